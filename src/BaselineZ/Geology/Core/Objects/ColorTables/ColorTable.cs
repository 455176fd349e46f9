/*
 * Keeps an ordered list of color entries. After each add or prepend through its methods, it
 * rescans them to set the inherited Min and Max to the smallest and largest entry Value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Talneto.BaselineZ.Geology.Core.Objects.ColorTables
{
    public class ColorTable : ColorTableBase
    {
        public List<ColorTableEntry> Entries { get; }
        public bool IsDiscrete { get; }

        public ColorTable(string name, bool isDiscrete = false) : base(name)
        {
            IsDiscrete = isDiscrete;
            Entries = new List<ColorTableEntry>();
        }

        public void AddEntry(ColorTableEntry entry)
        {
            Entries.Add(entry);
            UpdateRanges();
        }

        public void InsertEntry(ColorTableEntry entry)
        {
            Entries.Insert(0, entry);
            UpdateRanges();
        }

        /// <summary>
        /// Rescans every entry on each call. Adding straight to Entries skips this and leaves Min
        /// and Max stale.
        /// </summary>
        private void UpdateRanges()
        {
            double lowest = 1e10;
            double highest = -1e10;

            foreach (var entry in Entries)
            {
                lowest = Math.Min(lowest, entry.Value);
                highest = Math.Max(highest, entry.Value);
            }

            Min = lowest;
            Max = highest;
        }
    }
}
