/*
 * Range editor for a log set's color set, with the same sliders, text fields, resets and uv
 * mapping as InspectorColorSetRange. It is bound to a LogSetViewModel, whose active property
 * supplies units and discreteness. Sliders and resets write the normalized PropertyRange directly;
 * typed text is converted from display units and normalized first. Change notices from the view
 * model drive every redraw, using SetValueWithoutNotify to avoid re-entering the handlers. It
 * listens for unit changes for its whole lifetime and sends no filter command after edits.
 */
using Talneto.BaselineZ.Geology.Unity.Services.Interfaces;
using Talneto.BaselineZ.Geology.Unity.UI_Core.CanvaControllers;
using Talneto.BaselineZ.Geology.Unity.UI_Core.UIControllers;
using Talneto.BaselineZ.Geology.Unity.Viewer.ViewModels;
using Talneto.BaselineZ.Platform.Unity.Controllers;
using Talneto.BaselineZ.Platform.Unity.Services.Interfaces;
using Talneto.BaselineZ.Geology.Core.Objects;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using System;

namespace Talneto.BaselineZPlatform.Systems.ProjectExplorer.Inspector
{
    public class InspectorSetsColorSetRange : UIInspectorBase<LogSetViewModel>
    {
        [SerializeField] private Slider m_minSlider = null;
        [SerializeField] private Slider m_maxSlider = null;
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
            m_minSlider.onValueChanged.AddListener(OnMinSliderChanged);
            m_maxSlider.onValueChanged.AddListener(OnMaxSliderChanged);
            m_minInputField.onSubmit.AddListener(OnMinValueChanged);
            m_maxInputField.onSubmit.AddListener(OnMaxValueChanged);
            m_minInputFieldReset.onClick.AddListener(OnMinResetClick);
            m_maxInputFieldReset.onClick.AddListener(OnMaxResetClick);
            // Subscribed for the component's lifetime rather than per view model, so unit changes
            // can arrive with no view model bound. UpdateMinValue and UpdateMaxValue return early
            // in that case.
            m_unitSystemService.UnitSystemChanged += OnUnitSystemChanged;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            m_minSlider.onValueChanged.RemoveListener(OnMinSliderChanged);
            m_maxSlider.onValueChanged.RemoveListener(OnMaxSliderChanged);
            m_minInputField.onSubmit.RemoveListener(OnMinValueChanged);
            m_maxInputField.onSubmit.RemoveListener(OnMaxValueChanged);
            m_minInputFieldReset.onClick.RemoveListener(OnMinResetClick);
            m_maxInputFieldReset.onClick.RemoveListener(OnMaxResetClick);
            m_unitSystemService.UnitSystemChanged -= OnUnitSystemChanged;


        }

        /// <summary>
        /// Does not call base.InitializeUI. It loads the texture, sets the uv rect, then refreshes
        /// both bounds, each of which recomputes the uv rect again.
        /// </summary>
        protected override void InitializeUI()
        {
            UpdateImage();
            SetImage();
            UpdateMinValue();
            UpdateMaxValue();
        }

        private void OnUnitSystemChanged(object sender, UnitSystemEventArgs e)
        {
            UpdateMinValue();
            UpdateMaxValue();
        }
        protected override bool IsConditionFullfilled()
        {
            var isBaseConditionMet = base.IsConditionFullfilled();
            // Discreteness comes from the active property; with none active, the row depends on
            // the base condition alone.
            var isDiscrete = ViewModel.GetActiveProperty() != null && ViewModel.GetActiveProperty().IsDiscrete;

            return isBaseConditionMet && !isDiscrete;
        }

        /// <summary>
        /// Same mapping as the single-property inspector: texture on ColorSet, uv rect on
        /// InvertRange, both bounds on PropertyRange.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            switch (propertyName)
            {
                case nameof(ViewModel.ColorSet):
                    UpdateImage();
                    break;
                case nameof(ViewModel.InvertRange):
                    SetImage();
                    break;
                case nameof(ViewModel.PropertyRange):
                    UpdateMinValue();
                    UpdateMaxValue();
                    break;
            }
        }

        private void UpdateMinValue()
        {
            if (ViewModel == null)
            {
                return;
            }
            m_minInputField.SetTextWithoutNotify(PropertyRangeResolver.DenormalizePropertyValueToDisplayString(m_unitSystemService, ViewModel.GetActiveProperty(), ViewModel.PropertyRange.x));
            var tmpValue = m_maxSlider.value;
            // Keeps the max handle at least 0.05 above the lower bound. The saved slider value is
            // written back afterwards without notification, clamped to the new minimum.
            m_maxSlider.minValue = ViewModel.PropertyRange.x + 0.05f;
            m_minSlider.SetValueWithoutNotify(ViewModel.PropertyRange.x);
            // Narrows the max slider to the span right of its minimum. With a 300-wide strip,
            // maxValue 1 and x = 0.5, minValue 0.55 gives a width of 0.45 × 300 = 135.
            m_maxSlider.GetComponent<RectTransform>().SetWidth((m_maxSlider.maxValue - m_maxSlider.minValue) * m_colorSetRangeImage.GetComponent<RectTransform>().rect.width);


            m_maxSlider.SetValueWithoutNotify(tmpValue);
            SetImage();
        }

        private void UpdateMaxValue()
        {
            if (ViewModel == null)
            {
                return;
            }
            m_maxInputField.SetTextWithoutNotify(PropertyRangeResolver.DenormalizePropertyValueToDisplayString(m_unitSystemService, ViewModel.GetActiveProperty(), ViewModel.PropertyRange.y));
            var tmpValue = m_minSlider.value;
            // Keeps the min handle at least 0.05 below the upper bound, so with y = 0.6 its
            // maximum is 0.55.
            m_minSlider.maxValue = ViewModel.PropertyRange.y - 0.05f;
            m_maxSlider.SetValueWithoutNotify(ViewModel.PropertyRange.y);
            // Width is maxValue times the strip width, which lines up with the strip when the min
            // slider's minValue is 0: 0.55 × 300 = 165.
            m_minSlider.GetComponent<RectTransform>().SetWidth(m_minSlider.maxValue * m_colorSetRangeImage.GetComponent<RectTransform>().rect.width);
            m_minSlider.SetValueWithoutNotify(tmpValue);
            SetImage();
        }

        private void UpdateImage()
        {
            if (string.IsNullOrEmpty(ViewModel?.ColorSet))
            {
                return;
            }

            var colorTableTexture = m_colorsetService.GetTextureFromColorset(ViewModel.ColorSet);
            m_colorSetRangeImage.texture = colorTableTexture;
        }

        /// <summary>
        /// Same uv mapping as the single-property inspector. For x = 0 and y = 0.5, uvWidth is 2
        /// and uvX is 0, so the whole color set fills the strip's left half. Inverted, uvX = 1 and
        /// width −2 draw it reversed there.
        /// </summary>
        private void SetImage()
        {
            Rect uvRect = m_colorSetRangeImage.uvRect;
            var invertRange = ViewModel.InvertRange;
            var uvWidth = (invertRange ? -1 : 1) / (ViewModel.PropertyRange.y - ViewModel.PropertyRange.x);
            var uvX = invertRange ? 1 + -uvWidth * ViewModel.PropertyRange.x : -uvWidth * ViewModel.PropertyRange.x;
            m_colorSetRangeImage.uvRect = new Rect(uvX, uvRect.y, uvWidth, uvRect.height);
        }

        /// <summary>
        /// Each slider move writes the range straight away; no filter command follows.
        /// </summary>
        private void OnMinSliderChanged(float value)
        {
            ViewModel.SetAndSyncValue(nameof(ViewModel.PropertyRange), new Vector2(value, ViewModel.PropertyRange.y));
        }

        private void OnMaxSliderChanged(float value)
        {
            ViewModel.SetAndSyncValue(nameof(ViewModel.PropertyRange), new Vector2(ViewModel.PropertyRange.x, value));
        }

        /// <summary>
        /// Empty text is ignored. Other text is parsed with float.Parse under the current culture
        /// and converted with ToSIValue for the active property's template. It is then paired with
        /// the stored upper bound denormalized, and the pair is normalized before storing.
        /// </summary>
        private void OnMinValueChanged(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }
            Vector2 propertyRange = new Vector2((float)m_unitSystemService.ToSIValue(float.Parse(value), ViewModel.GetActiveProperty().PropertyTemplate.Name), PropertyRangeResolver.DenormalizePropertyValue(ViewModel.PropertyRange.y, ViewModel.GetActiveProperty()));
            ViewModel.SetAndSyncValue(nameof(ViewModel.PropertyRange), PropertyRangeResolver.Normalize(propertyRange, ViewModel.GetActiveProperty()));
        }

        private void OnMaxValueChanged(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }
            Vector2 propertyRange = new Vector2(PropertyRangeResolver.DenormalizePropertyValue(ViewModel.PropertyRange.x, ViewModel.GetActiveProperty()), (float)m_unitSystemService.ToSIValue(float.Parse(value), ViewModel.GetActiveProperty().PropertyTemplate.Name));
            ViewModel.SetAndSyncValue(nameof(ViewModel.PropertyRange), PropertyRangeResolver.Normalize(propertyRange, ViewModel.GetActiveProperty()));
        }

        /// <summary>
        /// Reset writes 0, the normalized bottom of the range, and keeps the upper bound; the max
        /// reset below writes 1 the same way.
        /// </summary>
        private void OnMinResetClick()
        {
            ViewModel.SetAndSyncValue(nameof(ViewModel.PropertyRange), new Vector2(0.0f, ViewModel.PropertyRange.y));
        }

        private void OnMaxResetClick()
        {
            ViewModel.SetAndSyncValue(nameof(ViewModel.PropertyRange), new Vector2(ViewModel.PropertyRange.x, 1));
        }
    }
}
