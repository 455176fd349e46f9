// Stand-in for TextMeshPro's TMPro.TMP_InputField; the host plays a submit by invoking onSubmit with the text.
using UnityEngine;
using UnityEngine.Events;

namespace TMPro
{
    public class TMP_InputField : MonoBehaviour
    {
        public string text { get; set; }
        public UnityEvent<string> onSubmit { get; } = new UnityEvent<string>();

        public void SetTextWithoutNotify(string input)
        {
            text = input;
        }
    }
}
