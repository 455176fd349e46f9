using System.ComponentModel;

namespace Talneto.BaselineZ.Geology.Unity.Viewer.ViewModels
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        // Sharing the change with the other users is the multi-user server's part, which is not here.
        public void SetAndSyncValue(string propertyName, object value)
        {
            GetType().GetProperty(propertyName).SetValue(this, value);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
