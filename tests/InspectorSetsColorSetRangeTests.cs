using Talneto.BaselineZ.Geology.Unity.Viewer.ViewModels;
using Talneto.BaselineZ.Platform.Unity.Services;
using Talneto.BaselineZPlatform.Systems.ProjectExplorer.Inspector;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Talneto.BaselineZ.Tests
{
    public class InspectorSetsColorSetRangeTests : InspectorTestsBase
    {
        [Fact]
        public void ShowsAndEditsTheActivePropertysRangeWithNoFilterCommand()
        {
            var logSet = new LogSetViewModel { ColorSet = "Rainbow" };
            logSet.Properties.Add(Depth);
            Assert.True(Show(logSet).gameObject.activeSelf);
            Assert.Equal(("1000", "3000"), Texts);

            m_scene.Get<Slider>("m_minSlider").value = 0.25f;
            m_scene.Submit("m_maxInputField", "2500");
            Assert.Equal(new Vector2(0.25f, 0.75f), logSet.PropertyRange);
            Assert.Equal(("1500", "2500"), Texts);
            Assert.Equal(0.7f, m_scene.Get<Slider>("m_minSlider").maxValue, 4);

            m_scene.Get<Button>("m_minInputFieldReset").onClick.Invoke();
            Assert.Equal(0.05f, m_scene.Get<Slider>("m_maxSlider").minValue, 4);
            m_unitSystemService.CurrentUnitSystem = UnitSystem.Field;
            Assert.Equal(("3280.84", "8202.1"), Texts);

            logSet.SetAndSyncValue(nameof(LogSetViewModel.InvertRange), true);
            Assert.Equal(1f, UvRect.x);
            Assert.Empty(m_commands);
        }

        [Fact]
        public void DiscreteActivePropertyHidesTheControl()
        {
            var logSet = new LogSetViewModel { ColorSet = "Rainbow", ActivePropertyIndex = 1 };
            logSet.Properties.AddRange(new[] { Depth, Facies });
            Assert.False(Show(logSet).gameObject.activeSelf);
        }

        private InspectorSetsColorSetRange Show(LogSetViewModel logSet)
        {
            var inspector = m_scene.Load<InspectorSetsColorSetRange>(m_container);
            inspector.SetViewModel(logSet);
            return inspector;
        }
    }
}
