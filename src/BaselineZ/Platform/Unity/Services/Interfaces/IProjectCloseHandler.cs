namespace Talneto.BaselineZ.Platform.Unity.Services.Interfaces
{
    public interface IProjectCloseHandler
    {
        int ProjectCloseCallbackIndex { get; }
        void OnProjectClose();
    }
}
