/*
 * Base for color tables: a name, which ColorsetService uses as its texture cache key, plus display
 * settings. Min starts above Max, so a table has an inverted range until entries set it.
 */
using UnityEngine;

namespace Talneto.BaselineZ.Geology.Core.Objects.ColorTables
{
    public abstract class ColorTableBase
    {
        public string Name { get; set; }
        public bool IsLogarithmic { get; set; }
        public int LimitStrategy { get; set; } = 2;
        public Color UndefinedColor { get; set; } = Color.gray;
        public float UndefinedAlpha { get; set; } = 1;
        public double Min { get; set; } = 1E30;
        public double Max { get; set; } = -1E30;

        protected ColorTableBase(string name)
        {
            Name = name;
        }
    }
}
