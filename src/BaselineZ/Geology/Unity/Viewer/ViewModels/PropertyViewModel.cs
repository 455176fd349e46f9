/*
 * Holds one property's display state for the inspectors; every setter is plain, so PropertyChanged
 * comes only from SetAndSyncValue, and PropertyRange starts at the full range 0..1.
 */
using Talneto.BaselineZ.Geology.Core.Objects;
using Talneto.BaselineZ.Platform.Unity.Controllers;
using UnityEngine;

namespace Talneto.BaselineZ.Geology.Unity.Viewer.ViewModels
{
    public class PropertyViewModel : ViewModelBase, IPropertyViewModel, IColorSetProvider
    {
        public Property Property { get; set; }
        public string ColorSet { get; set; }
        public bool InvertRange { get; set; }
        public bool PropertyFilter { get; set; }
        public Vector2 PropertyRange { get; set; } = new Vector2(0f, 1f);
    }
}
