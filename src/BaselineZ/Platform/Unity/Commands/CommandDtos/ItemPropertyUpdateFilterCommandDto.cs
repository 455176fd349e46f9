using Talneto.BaselineZ.Platform.Core.Objects;

namespace Talneto.BaselineZ.Platform.Unity.Commands.CommandDtos
{
    public class ItemPropertyUpdateFilterCommandDto
    {
        public ItemDescriptor ItemDescriptor { get; set; }
    }
}
