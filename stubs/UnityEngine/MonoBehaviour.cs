// Stand-in for Unity's UnityEngine.MonoBehaviour; the host calls Awake and OnDestroy.
namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
    }
}
