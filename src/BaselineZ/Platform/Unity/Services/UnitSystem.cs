namespace Talneto.BaselineZ.Platform.Unity.Services
{
    public enum UnitSystem
    {
        SI,
        Field
    }
}
