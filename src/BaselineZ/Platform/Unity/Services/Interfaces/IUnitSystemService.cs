using System;

namespace Talneto.BaselineZ.Platform.Unity.Services.Interfaces
{
    public interface IUnitSystemService
    {
        event EventHandler<UnitSystemEventArgs> UnitSystemChanged;
        double ToSIValue(double value, string propertyTemplateName);
        double FromSIValue(double value, string propertyTemplateName);
    }
}
