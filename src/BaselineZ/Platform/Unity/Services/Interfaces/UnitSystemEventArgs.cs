using System;

namespace Talneto.BaselineZ.Platform.Unity.Services.Interfaces
{
    public class UnitSystemEventArgs : EventArgs
    {
    }
}
