using Talneto.BaselineZ.Example;
using Talneto.BaselineZ.Geology.Unity.Viewer.ViewModels;
using Talneto.BaselineZ.Platform.Unity.Services;
using Talneto.BaselineZ.Platform.Unity.UIControl.CanvasUtils;
using Talneto.BaselineZPlatform.Systems.ProjectExplorer.Inspector;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Talneto.BaselineZ.Tests
{
    public class InspectorColorSetRangeTests : InspectorTestsBase
    {
        private readonly PropertyViewModel m_propertyViewModel = new PropertyViewModel { Property = Depth, ColorSet = "Rainbow", PropertyFilter = true };
        private readonly InspectorColorSetRange m_inspector;

        public InspectorColorSetRangeTests()
        {
            m_inspector = m_scene.Load<InspectorColorSetRange>(m_container);
            m_inspector.SetViewModel(Program.CreateItem("Well A", m_propertyViewModel));
        }

        [Fact]
        public void SliderMoveSetsTheRangeAndLettingGoSendsTheFilterCommand()
        {
            Assert.True(m_inspector.gameObject.activeSelf);
            Assert.Equal("table_Rainbow", m_scene.Get<RawImage>("m_colorSetRangeImage").texture.name);
            Assert.Equal(("1000", "3000"), Texts);

            m_scene.Get<Slider>("m_minSlider").value = 0.25f;
            Assert.Equal(new Vector2(0.25f, 1f), m_propertyViewModel.PropertyRange);
            Assert.Equal(("1500", "3000"), Texts);
            Assert.Empty(m_commands);

            m_scene.Get<CanvasSliderHelper>("m_minSlider").OnPointerUp();
            Assert.Equal("Well A", Assert.Single(m_commands).ItemDescriptor.Name);
        }

        [Fact]
        public void ValueSubmittedInTheCurrentUnitsBecomesTheNormalisedSIRange()
        {
            m_unitSystemService.CurrentUnitSystem = UnitSystem.Field;
            Assert.Equal(("3280.84", "9842.52"), Texts);

            m_scene.Submit("m_maxInputField", "8202.1");
            Assert.Equal(0.75f, m_propertyViewModel.PropertyRange.y, 4);
            Assert.Single(m_commands);

            m_scene.Submit("m_minInputField", "");
            Assert.Equal(0f, m_propertyViewModel.PropertyRange.x);
            Assert.Single(m_commands);
        }

        [Fact]
        public void ResetsGoBackToTheWholeRange()
        {
            m_propertyViewModel.SetAndSyncValue(nameof(PropertyViewModel.PropertyRange), new Vector2(0.2f, 0.6f));
            Assert.Equal((0.25f, 0.55f), (m_scene.Get<Slider>("m_maxSlider").minValue, m_scene.Get<Slider>("m_minSlider").maxValue));

            m_scene.Get<Button>("m_minInputFieldReset").onClick.Invoke();
            Assert.Equal(new Vector2(0f, 0.6f), m_propertyViewModel.PropertyRange);
            m_scene.Get<Button>("m_maxInputFieldReset").onClick.Invoke();
            Assert.Equal(new Vector2(0f, 1f), m_propertyViewModel.PropertyRange);
            Assert.Equal(("1000", "3000"), Texts);
            Assert.Equal(2, m_commands.Count);
        }

        [Fact]
        public void NoFilterCommandWithPropertyFilterOff()
        {
            m_propertyViewModel.PropertyFilter = false;

            m_scene.Get<CanvasSliderHelper>("m_maxSlider").OnPointerUp();
            m_scene.Submit("m_maxInputField", "2500");
            m_scene.Get<Button>("m_minInputFieldReset").onClick.Invoke();
            Assert.Empty(m_commands);
        }

        [Fact]
        public void UvRectStretchesTheColourSetOverTheRangeAndMirrorsItWhenInverted()
        {
            m_propertyViewModel.SetAndSyncValue(nameof(PropertyViewModel.PropertyRange), new Vector2(0.25f, 0.75f));
            Assert.Equal(new Rect(-0.5f, 0f, 2f, 1f), UvRect);

            m_propertyViewModel.SetAndSyncValue(nameof(PropertyViewModel.InvertRange), true);
            Assert.Equal(new Rect(1.5f, 0f, -2f, 1f), UvRect);
        }

        [Fact]
        public void DiscretePropertyHidesTheControl()
        {
            m_inspector.SetViewModel(Program.CreateItem("Well B", new PropertyViewModel { Property = Facies, ColorSet = "Rainbow" }));
            Assert.False(m_inspector.gameObject.activeSelf);
        }
    }
}
