// Stand-in for Unity's UnityEngine.RectTransform, with its anchors together, so that rect is sizeDelta.
namespace UnityEngine
{
    public class RectTransform : Component
    {
        public Vector2 sizeDelta { get; set; }

        public Rect rect => new Rect(0f, 0f, sizeDelta.x, sizeDelta.y);
    }
}
