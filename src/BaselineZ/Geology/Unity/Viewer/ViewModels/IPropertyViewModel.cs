/*
 * Read-only access to one property's display state; writes go through SetAndSyncValue with a
 * property name and value, as InspectorPropertyUI does.
 */
using Talneto.BaselineZ.Geology.Core.Objects;
using System.ComponentModel;

namespace Talneto.BaselineZ.Geology.Unity.Viewer.ViewModels
{
    public interface IPropertyViewModel : INotifyPropertyChanged
    {
        Property Property { get; }
        string ColorSet { get; }
        bool InvertRange { get; }
        bool PropertyFilter { get; }
        void SetAndSyncValue(string propertyName, object value);
    }
}
