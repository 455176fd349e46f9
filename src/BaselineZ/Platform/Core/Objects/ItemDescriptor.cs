/*
 * Takes the item's name once, at construction; later renames are not seen.
 */
namespace Talneto.BaselineZ.Platform.Core.Objects
{
    public class ItemDescriptor
    {
        public string Name { get; }

        public ItemDescriptor(Item item)
        {
            Name = item.Name;
        }
    }
}
