/*
 * Holds two in-memory lists of color tables and finds tables by name, searching the project list
 * before the general one, so a project table shadows a general table of the same name. Reset
 * empties only the project list.
 */
using Talneto.BaselineZ.Geology.Core.Objects.ColorTables;
using Talneto.BaselineZPlatform.Platform.Unity.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Talneto.BaselineZPlatform.Platform.Unity.Services
{
    public class ColorTableService : IColorTableService
    {
        public void RegisterColorTable(ColorTableBase colorTable)
        {
            m_colorTables.Add(colorTable);
        }

        public void RegisterProjectColorTable(ColorTableBase colorTable)
        {
            m_projectColorTables.Add(colorTable);
        }

        public ColorTableBase FindColorTable(string name)
        {
            return m_projectColorTables.Concat(m_colorTables).FirstOrDefault(x => x.Name == name);
        }

        public ColorTableBase FindColorTableLoosly(string name)
        {
            // This is a substring match in list order: the first table whose name contains the
            // argument wins, and an empty argument matches the first table of all.
            return m_projectColorTables.Concat(m_colorTables).FirstOrDefault(x => x.Name.Contains(name));
        }

        public IEnumerable<ColorTableBase> GetProjectColorTables()
        {
            return m_projectColorTables;
        }

        public void Reset()
        {
            m_projectColorTables.Clear();
        }

        private List<ColorTableBase> m_colorTables = new List<ColorTableBase>();
        private List<ColorTableBase> m_projectColorTables = new List<ColorTableBase>();
    }
}
