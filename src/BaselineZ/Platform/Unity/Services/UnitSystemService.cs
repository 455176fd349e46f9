/*
 * Holds the current unit system, raises an event when it changes, and converts values to and from
 * SI by property template name. Only Field with a listed template scales; anything else passes
 * through unchanged.
 */
using Talneto.BaselineZ.Platform.Unity.Services.Interfaces;
using System;
using System.Collections.Generic;

namespace Talneto.BaselineZ.Platform.Unity.Services
{
    public class UnitSystemService : IUnitSystemService
    {
        // Field units per SI unit, by property template name; other properties convert 1:1.
        private static readonly Dictionary<string, double> m_fieldFactors = new Dictionary<string, double>()
        {
            { "Depth", 3.28084 },
            { "Pressure", 1.0 / 6894.757 }
        };

        private UnitSystem m_unitSystem = UnitSystem.SI;

        public event EventHandler<UnitSystemEventArgs> UnitSystemChanged;

        public UnitSystem CurrentUnitSystem
        {
            get => m_unitSystem;
            set
            {
                // Setting the same system again raises no UnitSystemChanged.
                if (m_unitSystem != value)
                {
                    m_unitSystem = value;
                    UnitSystemChanged?.Invoke(this, new UnitSystemEventArgs());
                }
            }
        }

        public double ToSIValue(double value, string propertyTemplateName)
        {
            // Inverse of FromSIValue: 4921.26 for Depth in Field gives 1500.
            return value / GetFactor(propertyTemplateName);
        }

        public double FromSIValue(double value, string propertyTemplateName)
        {
            return value * GetFactor(propertyTemplateName);
        }

        private double GetFactor(string propertyTemplateName)
        {
            // Depth in Field uses 3.28084, so 1500 becomes 4921.26. In SI the lookup is skipped,
            // so a null template name throws from TryGetValue only in Field.
            return m_unitSystem == UnitSystem.Field && m_fieldFactors.TryGetValue(propertyTemplateName, out double factor) ? factor : 1.0;
        }
    }
}
