namespace Talneto.BaselineZ.Platform.Core.Objects
{
    public class Item
    {
        public string Name { get; }

        public Item(string name)
        {
            Name = name;
        }
    }
}
