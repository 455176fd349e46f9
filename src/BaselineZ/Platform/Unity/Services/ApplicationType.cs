namespace Talneto.BaselineZ.Platform.Unity.Services
{
    public enum ApplicationType
    {
        OCULUS,
        PCVR,
        PCIGLOO
    }
}
