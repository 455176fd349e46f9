using Talneto.BaselineZ.Example;
using Talneto.BaselineZ.Geology.Core.Objects.ColorTables;
using Talneto.BaselineZ.Geology.Unity.Services;
using Talneto.BaselineZ.Platform.Unity.Services;
using Talneto.BaselineZPlatform.Platform.Unity.Services;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Talneto.BaselineZ.Tests
{
    public class ColorsetServiceTests
    {
        private static readonly Color Red = new Color(1f, 0f, 0f);
        private static readonly Color Green = new Color(0f, 1f, 0f);
        private static readonly Color Blue = new Color(0f, 0f, 1f);

        private readonly ColorTableService m_colorTableService = new ColorTableService();
        private readonly ColorsetService m_service;

        public ColorsetServiceTests()
        {
            m_service = new ColorsetService(ApplicationType.PCVR, m_colorTableService);
        }

        [Fact]
        public void TextureByNameIsAGradientWithTheEntriesAtTheBlockEndsAndIsCached()
        {
            m_colorTableService.RegisterColorTable(Program.CreateTable("Rainbow", false, 2, Red, Green, Blue));

            var texture = m_service.GetTextureFromColorset("Rainbow");
            Assert.Equal(("table_Rainbow", 19, FilterMode.Bilinear, 5), (texture.name, texture.width, texture.filterMode, texture.mipmapCount));
            Assert.Equal(new[] { Red, Green, Blue }, new[] { texture.GetPixel(0, 0), texture.GetPixel(9, 0), texture.GetPixel(18, 0) });
            Assert.Same(texture, m_service.GetTextureFromColorset("Rainbow"));
            Assert.Same(texture, m_service.CreateTextureFromColorset("Rainbow"));
        }

        [Theory]
        [InlineData(3, true, "table_Set_discrete", FilterMode.Point)]
        [InlineData(50, false, "table_Set", FilterMode.Bilinear)]
        public void DiscreteOrLargeTablesGetOnePixelPerEntry(int count, bool isDiscrete, string name, FilterMode filterMode)
        {
            var colors = Enumerable.Range(0, count).Select(i => new Color(i / (float)count, 0f, 0f)).ToArray();
            m_colorTableService.RegisterColorTable(Program.CreateTable("Set", isDiscrete, 2, colors));

            var texture = m_service.GetTextureFromColorset("Set");
            Assert.Equal((name, count, filterMode), (texture.name, texture.width, texture.filterMode));
            Assert.Equal(colors[count - 1], texture.GetPixel(count - 1, 0));
        }

        [Fact]
        public void NameWithoutTableFallsBackToACachedTextureContainingIt()
        {
            m_colorTableService.RegisterColorTable(Program.CreateTable("Rainbow", false, 2, Red, Blue));

            Assert.Null(m_service.GetTextureFromColorset("Rain"));
            var texture = m_service.GetTextureFromColorset("Rainbow");
            Assert.Same(texture, m_service.GetTextureFromColorset("Rain"));
            Assert.False(m_service.IsColorsetNameMatch("Rainbow", ""));
            Assert.Null(m_service.GetTextureFromColorset("Unknown"));
            Assert.Null(m_service.CreateTextureFromColorset(""));
        }

        [Fact]
        public void TextureFromTableLaysIntervalsOutByPositionAndReplacesTheCachedOne()
        {
            var table = Program.CreateTable("Ramp", false, 2, Red, Green, Blue);
            table.Entries[1].Position = 0.25;

            var first = m_service.CreateTextureFromColorset(table);
            var texture = m_service.CreateTextureFromColorset(table);
            Assert.NotSame(first, texture);
            Assert.Same(texture, m_service.GetTextureFromColorset("Ramp"));
            Assert.Equal(("table_Ramp", 256), (texture.name, texture.width));
            Assert.Equal(new[] { Red, Green, new Color(0f, 0.5f, 0.5f) }, new[] { texture.GetPixel(0, 0), texture.GetPixel(64, 0), texture.GetPixel(160, 0) });
        }

        [Theory]
        [InlineData(0, 5f / 6f)]
        [InlineData(1, 1f / 3f)]
        public void HsvMinAndHsvMaxGoOppositeWaysRoundTheHueCircle(int colorInterpolation, float middleHue)
        {
            var texture = m_service.CreateTextureFromColorset(Program.CreateTable("Hue", false, colorInterpolation, Red, Blue));

            Color.RGBToHSV(texture.GetPixel(128, 0), out float hue, out _, out _);
            Assert.Equal(middleHue, hue, 2);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(2)]
        public void NonlinearGradientBendsTheRampAndTwoColorsStartFromColorAbove(int colorInterpolation)
        {
            var table = Program.CreateTable("Grey", false, colorInterpolation, new Color(0f, 0f, 0f), new Color(1f, 1f, 1f));
            table.Entries[0].IntervalAbove.UseNonlinearGradient = true;
            table.Entries[0].IntervalAbove.NonlinearGradient = 0.75;
            Assert.Equal(0.015625f, m_service.CreateTextureFromColorset(table).GetPixel(128, 0).r, 4);

            table.Entries[0].UseTwoColors = true;
            table.Entries[0].ColorAbove = Color.gray;
            Assert.Equal(Color.gray, m_service.CreateTextureFromColorset(table).GetPixel(0, 0));
        }

        [Fact]
        public void TableOver256EntriesGetsOnePixelPerEntry()
        {
            var colors = Enumerable.Range(0, 300).Select(i => new Color(i / 300f, 0f, 0f)).ToArray();

            var texture = m_service.CreateTextureFromColorset(Program.CreateTable("Large", false, 2, colors));
            Assert.Equal(300, texture.width);
            Assert.Equal(colors[299], texture.GetPixel(299, 0));
        }

        [Fact]
        public void ProjectCloseDropsOnlyTheProjectTablesTextures()
        {
            m_colorTableService.RegisterColorTable(Program.CreateTable("App", false, 2, Red, Blue));
            m_colorTableService.RegisterProjectColorTable(Program.CreateTable("Project", false, 2, Red, Blue));
            m_service.GetTextureFromColorset("App");
            m_service.GetTextureFromColorset("Project");

            m_service.OnProjectClose();
            m_colorTableService.Reset();
            Assert.Equal(new[] { "App" }, m_service.GetColorsetTextures().Keys);
            Assert.Null(m_service.GetTextureFromColorset("Project"));
        }
    }
}
