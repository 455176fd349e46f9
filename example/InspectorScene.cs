/*
 * Builds one GameObject per serialized field name of an inspector control, each with the UI
 * components that field needs. Load then creates the control, fills those fields by reflection,
 * injects it and calls Awake, in that order. Get and Submit drive and read the same parts
 * afterwards.
 */
using Talneto.BaselineZ.Platform.Unity.UIControl.CanvasUtils;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Talneto.BaselineZ.Example
{
    // Plays the scene's part for a colour-set range control: its parts, its serialized fields, injection and Awake.
    public class InspectorScene
    {
        /// <summary>
        /// Keys must equal the control's serialized field names, since Load looks each one up by
        /// field.Name; a serialized field with no key here throws KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<string, GameObject> m_objects = new Dictionary<string, GameObject>()
        {
            { "m_minSlider", new GameObject("MinSlider", typeof(RectTransform), typeof(Slider), typeof(CanvasSliderHelper)) },
            { "m_maxSlider", new GameObject("MaxSlider", typeof(RectTransform), typeof(Slider), typeof(CanvasSliderHelper)) },
            { "m_minInputField", new GameObject("MinInputField", typeof(TMP_InputField)) },
            { "m_maxInputField", new GameObject("MaxInputField", typeof(TMP_InputField)) },
            { "m_minInputFieldReset", new GameObject("MinReset", typeof(Button)) },
            { "m_maxInputFieldReset", new GameObject("MaxReset", typeof(Button)) },
            { "m_colorSetRangeImage", new GameObject("ColorSetRangeImage", typeof(RectTransform), typeof(RawImage)) }
        };

        public InspectorScene()
        {
            Get<Slider>("m_maxSlider").value = 1f;
            Get<RectTransform>("m_colorSetRangeImage").sizeDelta = new Vector2(200f, 20f);
        }

        public T Get<T>(string fieldName) => m_objects[fieldName].GetComponent<T>();

        public T Load<T>(DiContainer container) where T : MonoBehaviour
        {
            var control = new GameObject(typeof(T).Name, typeof(T)).GetComponent<T>();
            // GetFields does not return private fields of base classes, so private serialized
            // fields declared there are left unset.
            foreach (var field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (field.IsDefined(typeof(SerializeField)))
                {
                    field.SetValue(control, m_objects[field.Name].GetComponent(field.FieldType));
                }
            }

            container.Inject(control);
            // Runs after injection so Awake already has the services; a T with no non-public Awake
            // makes GetMethod return null and this call throw.
            typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, null);
            return control;
        }

        public void Submit(string fieldName, string text)
        {
            var inputField = Get<TMP_InputField>(fieldName);
            inputField.text = text;
            // Setting text does not submit, so onSubmit is invoked as pressing Enter would.
            inputField.onSubmit.Invoke(text);
        }
    }
}
