using Talneto.BaselineZ.Geology.Core.Objects.ColorTables;
using Talneto.BaselineZPlatform.Platform.Unity.Services;
using Xunit;

namespace Talneto.BaselineZ.Tests
{
    public class ColorTableTests
    {
        [Fact]
        public void MinAndMaxFollowAddedAndInsertedEntries()
        {
            var table = new ColorTable("Depth");
            table.AddEntry(new ColorTableEntry { Value = 5 });
            table.AddEntry(new ColorTableEntry { Value = 2 });
            Assert.Equal((2.0, 5.0), (table.Min, table.Max));

            table.InsertEntry(new ColorTableEntry { Value = 9 });
            Assert.Equal(9, table.Entries[0].Value);
            Assert.Equal((2.0, 9.0), (table.Min, table.Max));
        }

        [Theory]
        [InlineData(false, 0.75, 1.0)]
        [InlineData(true, 0.75, 6.0)]
        [InlineData(true, 0.25, -6.0)]
        public void GetPowerIsOneOrASignedNonlinearPower(bool useNonlinearGradient, double nonlinearGradient, double power)
        {
            var intervalAbove = new ColorTableEntryIntervalAbove { UseNonlinearGradient = useNonlinearGradient, NonlinearGradient = nonlinearGradient };
            Assert.Equal(power, new ColorTableEntry { IntervalAbove = intervalAbove }.GetPower(), 9);
        }

        [Fact]
        public void RegistryFindsProjectTablesFirstAndResetDropsOnlyThem()
        {
            var service = new ColorTableService();
            var appTable = new ColorTable("Porosity");
            var projectTable = new ColorTable("Porosity");
            service.RegisterColorTable(appTable);
            service.RegisterColorTable(new ColorTable("Rainbow"));
            service.RegisterProjectColorTable(projectTable);

            Assert.Same(projectTable, service.FindColorTable("Porosity"));
            Assert.Null(service.FindColorTable("bow"));
            Assert.Equal("Rainbow", service.FindColorTableLoosly("bow").Name);
            Assert.Equal(new[] { projectTable }, service.GetProjectColorTables());

            service.Reset();
            Assert.Same(appTable, service.FindColorTable("Porosity"));
            Assert.Empty(service.GetProjectColorTables());
        }
    }
}
