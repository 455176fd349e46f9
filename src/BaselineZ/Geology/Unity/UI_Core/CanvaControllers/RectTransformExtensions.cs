using UnityEngine;

namespace Talneto.BaselineZ.Geology.Unity.UI_Core.CanvaControllers
{
    public static class RectTransformExtensions
    {
        public static void SetWidth(this RectTransform rectTransform, float width)
        {
            rectTransform.sizeDelta = new Vector2(width, rectTransform.sizeDelta.y);
        }
    }
}
