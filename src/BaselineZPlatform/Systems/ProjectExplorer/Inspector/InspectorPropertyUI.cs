/*
 * Base for inspectors of an item's current property view model. Each SetViewModel moves
 * PropertyChanged subscriptions from every property view model of the old item to every one of the
 * new item, then the base class rebinds the item and shows the control only if it has a current
 * property view model. Changes from that current one reach OnPropertyViewModelPropertyChanged. A
 * change of the item's CurrentPropertyViewModel reaches OnPropertyViewModelChanged. Zenject
 * supplies the command bus through Construct.
 */
using Talneto.BaselineZ.Geology.Unity.UI_Core.UIControllers;
using Talneto.BaselineZ.Geology.Unity.Viewer.ViewModels;
using Talneto.BaselineZ.Platform.Unity.Commands;
using System.ComponentModel;
using Zenject;

namespace Talneto.BaselineZPlatform.Systems.ProjectExplorer.Inspector
{
    public abstract class InspectorPropertyUI : UIInspectorBase<ItemViewModel>
    {
        protected ICommandBus m_commandBusWithSync = null;

        protected IPropertyViewModel CurrentPropertyViewModel => ViewModel?.CurrentPropertyViewModel;

        [Inject]
        private void Construct(ICommandBus commandBusWithSync)
        {
            m_commandBusWithSync = commandBusWithSync;
        }

        public override void SetViewModel(ItemViewModel viewModel)
        {
            // Runs before base.SetViewModel, while ViewModel is still the old item; view models
            // added to the list after this call are never subscribed.
            ViewModel?.PropertyViewModels.ForEach(PropertyViewModelRemoved);
            viewModel?.PropertyViewModels.ForEach(PropertyViewModelAdded);
            base.SetViewModel(viewModel);
        }

        protected virtual void PropertyViewModelAdded(IPropertyViewModel propertyViewModel)
        {
            propertyViewModel.PropertyChanged += OnAnyPropertyViewModelPropertyChanged;
        }

        protected virtual void PropertyViewModelRemoved(IPropertyViewModel propertyViewModel)
        {
            propertyViewModel.PropertyChanged -= OnAnyPropertyViewModelPropertyChanged;
        }

        protected virtual void OnPropertyViewModelChanged()
        {
        }

        protected virtual void OnPropertyViewModelPropertyChanged(string propertyName)
        {
        }

        protected override void InitializeUI()
        {
        }

        protected override bool IsConditionFullfilled()
        {
            return base.IsConditionFullfilled() && CurrentPropertyViewModel != null;
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            if (propertyName == nameof(ItemViewModel.CurrentPropertyViewModel))
            {
                OnPropertyViewModelChanged();
            }
        }

        protected void SetAndSyncValue(string propertyName, object value)
        {
            // Throws NullReferenceException when there is no current property view model.
            CurrentPropertyViewModel.SetAndSyncValue(propertyName, value);
        }

        private void OnAnyPropertyViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Events from the item's other property view models are ignored until one becomes
            // current.
            if (sender == CurrentPropertyViewModel)
            {
                OnPropertyViewModelPropertyChanged(e.PropertyName);
            }
        }
    }
}
