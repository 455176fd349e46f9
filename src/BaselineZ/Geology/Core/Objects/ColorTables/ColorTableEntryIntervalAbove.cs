/*
 * Settings for the interval between an entry and the next. ColorsetService reads
 * ColorInterpolation to choose the blend and NonlinearGradient, through GetPower, to shape it.
 */
namespace Talneto.BaselineZ.Geology.Core.Objects.ColorTables
{
    public class ColorTableEntryIntervalAbove
    {
        // Transition settings for this entry
        public int ColorInterpolation { get; set; }                // 0=HsvMin, 1=HsvMax, 2=Rgb
        public double Brightness { get; set; }
        public double Saturation { get; set; }
        public double NonlinearGradient { get; set; }
        public bool UseEmphasize { get; set; }
        public bool UseNonlinearGradient { get; set; }
    }
}
