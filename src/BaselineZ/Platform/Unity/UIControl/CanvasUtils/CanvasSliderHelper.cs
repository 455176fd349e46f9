using System;
using UnityEngine;
using UnityEngine.UI;

namespace Talneto.BaselineZ.Platform.Unity.UIControl.CanvasUtils
{
    public class CanvasSliderHelper : MonoBehaviour
    {
        public event Action OnPointerDeselect;

        public Slider Slider => GetComponent<Slider>();

        // Called by the event system when the pointer lets go of the slider.
        public void OnPointerUp()
        {
            OnPointerDeselect?.Invoke();
        }
    }
}
