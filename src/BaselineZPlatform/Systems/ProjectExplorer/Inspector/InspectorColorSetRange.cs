/*
 * Inspector row that shows a property's color set as a gradient strip and lets the user pick a
 * sub-range with two sliders, two text fields and two reset buttons, writing the result to
 * PropertyRange through SetAndSyncValue. PropertyRange is kept normalized. Sliders use it directly
 * and the resets write 0 and 1, while the text fields show and accept values in the current unit
 * system through PropertyRangeResolver and IUnitSystemService. Redraws run from the view model's
 * change notices and use SetValueWithoutNotify so they don't call the handlers again. Filter
 * commands go out only when an edit ends.
 */
using Talneto.BaselineZ.Geology.Core.Objects;
using Talneto.BaselineZ.Geology.Unity.Services.Interfaces;
using Talneto.BaselineZ.Geology.Unity.UI_Core.CanvaControllers;
using Talneto.BaselineZ.Geology.Unity.UI_Core.UIControllers;
using Talneto.BaselineZ.Geology.Unity.Viewer.ViewModels;
using Talneto.BaselineZ.Platform.Core.Objects;
using Talneto.BaselineZ.Platform.Unity.Commands.CommandDtos;
using Talneto.BaselineZ.Platform.Unity.Controllers;
using Talneto.BaselineZ.Platform.Unity.Services.Interfaces;
using Talneto.BaselineZ.Platform.Unity.UIControl.CanvasUtils;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Talneto.BaselineZPlatform.Systems.ProjectExplorer.Inspector
{
    public class InspectorColorSetRange : InspectorPropertyUI
    {
        [SerializeField] private CanvasSliderHelper m_minSlider = null;
        [SerializeField] private CanvasSliderHelper m_maxSlider = null;
        [SerializeField] private TMP_InputField m_minInputField = null;
        [SerializeField] private TMP_InputField m_maxInputField = null;
        [SerializeField] private Button m_minInputFieldReset = null;
        [SerializeField] private Button m_maxInputFieldReset = null;
        [SerializeField] private RawImage m_colorSetRangeImage = null;

        private IUnitSystemService m_unitSystemService = null;
        private IColorsetService m_colorsetService = null;

        [Inject]
        private void Construct(IUnitSystemService unitSystemService, IColorsetService colorsetService)
        {
            m_unitSystemService = unitSystemService;
            m_colorsetService = colorsetService;
        }

        protected override void Awake()
        {
            base.Awake();
            m_minSlider.Slider.onValueChanged.AddListener(OnMinSliderChanged);
            m_maxSlider.Slider.onValueChanged.AddListener(OnMaxSliderChanged);
            m_minSlider.OnPointerDeselect += OnSliderDeselect;
            m_maxSlider.OnPointerDeselect += OnSliderDeselect;
            m_minInputField.onSubmit.AddListener(OnMinValueChanged);
            m_maxInputField.onSubmit.AddListener(OnMaxValueChanged);
            m_minInputFieldReset.onClick.AddListener(OnMinResetClick);
            m_maxInputFieldReset.onClick.AddListener(OnMaxResetClick);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            m_minSlider.Slider.onValueChanged.RemoveListener(OnMinSliderChanged);
            m_maxSlider.Slider.onValueChanged.RemoveListener(OnMaxSliderChanged);
            m_minSlider.OnPointerDeselect -= OnSliderDeselect;
            m_maxSlider.OnPointerDeselect -= OnSliderDeselect;
            m_minInputField.onSubmit.RemoveListener(OnMinValueChanged);
            m_maxInputField.onSubmit.RemoveListener(OnMaxValueChanged);
            m_minInputFieldReset.onClick.RemoveListener(OnMinResetClick);
            m_maxInputFieldReset.onClick.RemoveListener(OnMaxResetClick);

        }

        protected override void PropertyViewModelAdded(IPropertyViewModel propertyViewModel)
        {
            base.PropertyViewModelAdded(propertyViewModel);
            // Paired with the unsubscribe in PropertyViewModelRemoved, so unit changes refresh the
            // fields only while a view model is attached.
            m_unitSystemService.UnitSystemChanged += OnUnitSystemChanged;
        }


        protected override void PropertyViewModelRemoved(IPropertyViewModel propertyViewModel)
        {
            base.PropertyViewModelRemoved(propertyViewModel);
            m_unitSystemService.UnitSystemChanged -= OnUnitSystemChanged;
        }

        protected override void InitializeUI()
        {
            base.InitializeUI();
            UpdateImage();
            SetImage();
            UpdateMinValue();
            UpdateMaxValue();
        }

        protected override bool IsConditionFullfilled()
        {
            var isBaseConditionMet = base.IsConditionFullfilled();
            // The row shows only when the base condition holds and the property is not discrete. A
            // missing view model or property counts as not discrete.
            var isDiscrete = CurrentPropertyViewModel != null && CurrentPropertyViewModel.Property != null && CurrentPropertyViewModel.Property.IsDiscrete;

            return isBaseConditionMet && !isDiscrete;
        }

        protected override void OnPropertyViewModelChanged()
        {
            base.OnPropertyViewModelChanged();
            UpdateImage();
            SetImage();
            UpdateMinValue();
            UpdateMaxValue();
        }

        /// <summary>
        /// Each change redraws only what depends on it. A new color set swaps the texture and
        /// InvertRange recomputes the uv rect. A new range refreshes both ends, and each of those
        /// also recomputes the uv rect.
        /// </summary>
        protected override void OnPropertyViewModelPropertyChanged(string propertyName)
        {
            switch (propertyName)
            {
                case nameof(PropertyViewModel.ColorSet):
                    UpdateImage();
                    break;
                case nameof(PropertyViewModel.InvertRange):
                    SetImage();
                    break;
                case nameof(PropertyViewModel.PropertyRange):
                    UpdateMinValue();
                    UpdateMaxValue();
                    break;
            }
        }

        /// <summary>
        /// Shows the lower bound in display units, then keeps the handles apart. The max slider's
        /// minimum sits 0.05 above the lower bound, and its width shrinks to the remaining span.
        /// For example, with a strip 200 wide, a max slider maxValue of 1 and x = 0.3, minValue is
        /// 0.35 and the width is 0.65 × 200 = 130.
        /// </summary>
        private void UpdateMinValue()
        {
            m_minInputField.SetTextWithoutNotify(PropertyRangeResolver.DenormalizePropertyValueToDisplayString(m_unitSystemService, CurrentPropertyViewModel.Property, (CurrentPropertyViewModel as IColorSetProvider).PropertyRange.x));
            // The max slider's value is saved before its minimum moves and written back afterwards
            // without notification. The write-back is clamped to the new minimum.
            var tmpValue = m_maxSlider.Slider.value;
            m_maxSlider.Slider.minValue = (CurrentPropertyViewModel as IColorSetProvider).PropertyRange.x + 0.05f;
            m_minSlider.Slider.SetValueWithoutNotify((CurrentPropertyViewModel as IColorSetProvider).PropertyRange.x);
            m_maxSlider.GetComponent<RectTransform>().SetWidth((m_maxSlider.Slider.maxValue - m_maxSlider.Slider.minValue) * m_colorSetRangeImage.GetComponent<RectTransform>().rect.width);
            m_maxSlider.Slider.SetValueWithoutNotify(tmpValue);
            SetImage();
        }

        /// <summary>
        /// Mirrors UpdateMinValue for the upper bound. The min slider's maximum is 0.05 below y,
        /// and its width is maxValue times the strip width, which lines up with the strip when its
        /// minValue is 0. With y = 0.8 and a 200-wide strip, maxValue is 0.75 and the width is 150.
        /// </summary>
        private void UpdateMaxValue()
        {
            m_maxInputField.SetTextWithoutNotify(PropertyRangeResolver.DenormalizePropertyValueToDisplayString(m_unitSystemService, CurrentPropertyViewModel.Property, (CurrentPropertyViewModel as IColorSetProvider).PropertyRange.y));
            var tmpValue = m_minSlider.Slider.value;
            m_minSlider.Slider.maxValue = (CurrentPropertyViewModel as IColorSetProvider).PropertyRange.y - 0.05f;
            m_maxSlider.Slider.SetValueWithoutNotify((CurrentPropertyViewModel as IColorSetProvider).PropertyRange.y);
            m_minSlider.GetComponent<RectTransform>().SetWidth(m_minSlider.Slider.maxValue * m_colorSetRangeImage.GetComponent<RectTransform>().rect.width);
            m_minSlider.Slider.SetValueWithoutNotify(tmpValue);
            SetImage();
        }

        /// <summary>
        /// Leaves the current texture in place when no color set is named.
        /// </summary>
        private void UpdateImage()
        {
            if (string.IsNullOrEmpty(CurrentPropertyViewModel?.ColorSet))
            {
                return;
            }

            var colorTableTexture = m_colorsetService.GetTextureFromColorset(CurrentPropertyViewModel.ColorSet);
            m_colorSetRangeImage.texture = colorTableTexture;
        }

        /// <summary>
        /// Maps the whole color set onto the selected part of the strip through the uv rect.
        /// uvWidth is 1/(y − x), negated when inverted, and uvX puts texture coordinate 0 at strip
        /// position x. For x = 0.2 and y = 0.7, the rect starts at u = −0.4 with width 2, so the
        /// texture spans strip positions 0.2 to 0.7. Inverted, uvX = 1.4 and width −2 draw it
        /// reversed over the same span. Outside the span, the texture's wrap mode decides what
        /// shows.
        /// </summary>
        private void SetImage()
        {
            Rect uvRect = m_colorSetRangeImage.uvRect;
            var invertRange = CurrentPropertyViewModel.InvertRange;
            var uvWidth = (invertRange ? -1 : 1) / ((CurrentPropertyViewModel as IColorSetProvider).PropertyRange.y - (CurrentPropertyViewModel as IColorSetProvider).PropertyRange.x);
            var uvX = invertRange ? 1 + -uvWidth * (CurrentPropertyViewModel as IColorSetProvider).PropertyRange.x : -uvWidth * (CurrentPropertyViewModel as IColorSetProvider).PropertyRange.x;
            m_colorSetRangeImage.uvRect = new Rect(uvX, uvRect.y, uvWidth, uvRect.height);
        }

        /// <summary>
        /// Slider moves write the range at once but send no filter command; that waits for
        /// OnSliderDeselect.
        /// </summary>
        private void OnMinSliderChanged(float value)
        {
            this.SetAndSyncValue(nameof(PropertyViewModel.PropertyRange), new Vector2(value, (CurrentPropertyViewModel as IColorSetProvider).PropertyRange.y));
        }

        private void OnMaxSliderChanged(float value)
        {
            this.SetAndSyncValue(nameof(PropertyViewModel.PropertyRange), new Vector2((CurrentPropertyViewModel as IColorSetProvider).PropertyRange.x, value));
        }

        private void OnSliderDeselect()
        {
            UpdateFilter();
        }

        /// <summary>
        /// Text is taken in display units. It is parsed with float.Parse under the current culture
        /// and converted with ToSIValue for the property template. It is then paired with the
        /// stored upper bound denormalized, and the pair is normalized before storing. Empty text
        /// is ignored.
        /// </summary>
        private void OnMinValueChanged(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }
            Vector2 propertyRange = new Vector2((float)m_unitSystemService.ToSIValue(float.Parse(value), CurrentPropertyViewModel.Property.PropertyTemplate.Name), PropertyRangeResolver.DenormalizePropertyValue((CurrentPropertyViewModel as IColorSetProvider).PropertyRange.y, CurrentPropertyViewModel.Property));
            this.SetAndSyncValue(nameof(PropertyViewModel.PropertyRange), PropertyRangeResolver.Normalize(propertyRange, CurrentPropertyViewModel.Property));
            UpdateFilter();
        }

        private void OnMaxValueChanged(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }
            Vector2 propertyRange = new Vector2(PropertyRangeResolver.DenormalizePropertyValue((CurrentPropertyViewModel as IColorSetProvider).PropertyRange.x, CurrentPropertyViewModel.Property), (float)m_unitSystemService.ToSIValue(float.Parse(value), CurrentPropertyViewModel.Property.PropertyTemplate.Name));
            this.SetAndSyncValue(nameof(PropertyViewModel.PropertyRange), PropertyRangeResolver.Normalize(propertyRange, CurrentPropertyViewModel.Property));
            UpdateFilter();
        }

        /// <summary>
        /// Reset writes 0, the normalized bottom of the property's range, and keeps the upper
        /// bound.
        /// </summary>
        private void OnMinResetClick()
        {
            this.SetAndSyncValue(nameof(PropertyViewModel.PropertyRange), new Vector2(0.0f, (CurrentPropertyViewModel as IColorSetProvider).PropertyRange.y));
            UpdateFilter();
        }

        private void OnMaxResetClick()
        {
            this.SetAndSyncValue(nameof(PropertyViewModel.PropertyRange), new Vector2((CurrentPropertyViewModel as IColorSetProvider).PropertyRange.x, 1));
            UpdateFilter();
        }

        /// <summary>
        /// The stored range is normalized and does not change here; only the shown text is
        /// rewritten in the new units.
        /// </summary>
        private void OnUnitSystemChanged(object sender, UnitSystemEventArgs e)
        {
            UpdateMinValue();
            UpdateMaxValue();
        }

        /// <summary>
        /// Sends a filter update for the inspected item only when a view model is bound and the
        /// property has PropertyFilter set. Slider drags reach this once on release rather than on
        /// every move.
        /// </summary>
        private void UpdateFilter()
        {
            if (ViewModel != null && CurrentPropertyViewModel.PropertyFilter)
            {
                var dto = new ItemPropertyUpdateFilterCommandDto()
                {
                    ItemDescriptor = new ItemDescriptor(ViewModel.Item)
                };

                m_commandBusWithSync.DispatchAsync(dto);
            }
        }
    }
}
