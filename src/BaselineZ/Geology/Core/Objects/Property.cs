namespace Talneto.BaselineZ.Geology.Core.Objects
{
    public class Property
    {
        public PropertyTemplate PropertyTemplate { get; set; }
        public bool IsDiscrete { get; set; }

        // The value range in SI units that a normalised property range stretches over.
        public double Min { get; set; }
        public double Max { get; set; }
    }
}
