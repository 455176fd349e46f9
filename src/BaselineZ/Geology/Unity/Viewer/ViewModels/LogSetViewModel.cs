/*
 * Holds a log set's properties, an index choosing the active one, its colour-set name, an
 * inversion flag and a range starting at 0..1.
 */
using Talneto.BaselineZ.Geology.Core.Objects;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Talneto.BaselineZ.Geology.Unity.Viewer.ViewModels
{
    public class LogSetViewModel : ViewModelBase
    {
        public List<Property> Properties { get; } = new List<Property>();
        public int ActivePropertyIndex { get; set; }
        public string ColorSet { get; set; }
        public bool InvertRange { get; set; }
        public Vector2 PropertyRange { get; set; } = new Vector2(0f, 1f);

        /// <summary>
        /// ElementAtOrDefault gives the default rather than throwing when the index is outside the
        /// list, including on an empty list.
        /// </summary>
        public Property GetActiveProperty() => Properties.ElementAtOrDefault(ActivePropertyIndex);
    }
}
