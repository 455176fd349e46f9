namespace Talneto.BaselineZ.Platform.Core.Services.Interfaces
{
    public interface IService
    {
    }
}
