/*
 * Binds an inspector control to one view model at a time. SetViewModel moves the PropertyChanged
 * subscription from the old view model to the new one, keeps the GameObject active only while
 * IsConditionFullfilled holds, and only then calls InitializeUI. Changes reach subclasses through
 * OnPropertyChanged.
 */
using System.ComponentModel;
using UnityEngine;

namespace Talneto.BaselineZ.Geology.Unity.UI_Core.UIControllers
{
    public abstract class UIInspectorBase<T> : MonoBehaviour where T : class, INotifyPropertyChanged
    {
        public T ViewModel { get; private set; }

        // The app hands in the selected view model; the control shows only while its condition holds.
        public virtual void SetViewModel(T viewModel)
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= OnViewModelPropertyChanged;
            }

            ViewModel = viewModel;
            bool show = ViewModel != null && IsConditionFullfilled();
            gameObject.SetActive(show);
            // Subscribes even when the condition fails and the control stays hidden, so
            // OnPropertyChanged still fires while it is inactive.
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged += OnViewModelPropertyChanged;
            }

            if (show)
            {
                InitializeUI();
            }
        }

        protected virtual void Awake()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected abstract void InitializeUI();

        protected virtual bool IsConditionFullfilled()
        {
            return ViewModel != null;
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }
    }
}
