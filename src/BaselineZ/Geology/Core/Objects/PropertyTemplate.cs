namespace Talneto.BaselineZ.Geology.Core.Objects
{
    public class PropertyTemplate
    {
        public string Name { get; set; }
    }
}
