// Stand-in for Unity's UnityEngine.UI.Button; the host plays the click by invoking onClick.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }
}
