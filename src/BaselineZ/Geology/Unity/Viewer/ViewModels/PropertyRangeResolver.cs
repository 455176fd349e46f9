/*
 * Maps between a property's Min..Max values and 0..1 slider positions, and formats a position as
 * text in the current unit system.
 */
using Talneto.BaselineZ.Geology.Core.Objects;
using Talneto.BaselineZ.Platform.Unity.Services.Interfaces;
using UnityEngine;

namespace Talneto.BaselineZ.Geology.Unity.Viewer.ViewModels
{
    public static class PropertyRangeResolver
    {
        public static float DenormalizePropertyValue(float normalizedValue, Property property)
        {
            // Linear: with Min 1000 and Max 3000, 0.25 gives 1500; positions outside 0..1
            // extrapolate past Min or Max.
            return (float)(property.Min + normalizedValue * (property.Max - property.Min));
        }

        public static Vector2 Normalize(Vector2 range, Property property)
        {
            return new Vector2(Normalize(range.x, property), Normalize(range.y, property));
        }

        public static string DenormalizePropertyValueToDisplayString(IUnitSystemService unitSystemService, Property property, float normalizedValue)
        {
            double value = unitSystemService.FromSIValue(DenormalizePropertyValue(normalizedValue, property), property.PropertyTemplate.Name);
            // Keeps at most three decimals and drops trailing zeros, so 4921.26 stays and 1500
            // prints as 1500.
            return value.ToString("0.###");
        }

        private static float Normalize(float value, Property property)
        {
            // Inverse of DenormalizePropertyValue: 2500 on 1000..3000 gives 0.75. Min equal to Max
            // divides floating point by zero, giving NaN or infinity, not an exception.
            return (float)((value - property.Min) / (property.Max - property.Min));
        }
    }
}
