/*
 * Describes one stop of a color table: its colors, Value and Position, and how the interval up to
 * the next entry is shaded.
 */
using UnityEngine;

namespace Talneto.BaselineZ.Geology.Core.Objects.ColorTables
{
    public class ColorTableEntry
    {
        // Basic settings
        public string Name { get; set; }
        public Color ColorBelow { get; set; }
        public Color ColorAbove { get; set; }
        public double Value { get; set; }
        public int Pattern { get; set; }

        public double Position { get; set; }

        // Transition settings for this entry
        public bool UseTwoColors { get; set; }
        public ColorTableEntryIntervalAbove IntervalAbove { get; set; }

        /// <summary>
        /// Returns the exponent GetLabda applies across the interval above this entry: 1 when the
        /// nonlinear gradient is off, otherwise (NonlinearGradient - 0.5) * 20 pushed one further
        /// from zero, so 0.6 gives 3, 0.4 gives -3 and 0.5 gives -1. IntervalAbove must not be
        /// null.
        /// </summary>
        public double GetPower()
        {
            double power = 1.0;
            if (IntervalAbove.UseNonlinearGradient)
            {
                power = (IntervalAbove.NonlinearGradient - 0.5) * 20.0;
                power += (power > 0) ? 1.0 : -1.0;
            }
            return power;
        }
    }

}
