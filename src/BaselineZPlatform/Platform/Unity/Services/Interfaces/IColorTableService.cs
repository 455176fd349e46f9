/*
 * Registry of color tables. ColorsetService uses FindColorTable to resolve names when building
 * textures and GetProjectColorTables to evict textures when a project closes.
 */
using Talneto.BaselineZ.Geology.Core.Objects.ColorTables;
using Talneto.BaselineZ.Platform.Core.Services.Interfaces;
using System.Collections.Generic;

namespace Talneto.BaselineZPlatform.Platform.Unity.Services.Interfaces
{
    public interface IColorTableService : IService
    {
        void RegisterColorTable(ColorTableBase colorTable);
        ColorTableBase FindColorTable(string name);
        ColorTableBase FindColorTableLoosly(string name);
        void RegisterProjectColorTable(ColorTableBase colorTable);
        IEnumerable<ColorTableBase> GetProjectColorTables();
    }
}
