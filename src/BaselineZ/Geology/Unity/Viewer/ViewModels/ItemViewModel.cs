/*
 * Pairs an Item with its property view models and the selected one; setting
 * CurrentPropertyViewModel directly raises no PropertyChanged, only SetAndSyncValue does.
 */
using Talneto.BaselineZ.Platform.Core.Objects;
using System.Collections.Generic;

namespace Talneto.BaselineZ.Geology.Unity.Viewer.ViewModels
{
    public class ItemViewModel : ViewModelBase
    {
        public Item Item { get; }
        public List<IPropertyViewModel> PropertyViewModels { get; } = new List<IPropertyViewModel>();
        public IPropertyViewModel CurrentPropertyViewModel { get; set; }

        public ItemViewModel(Item item)
        {
            Item = item;
        }
    }
}
