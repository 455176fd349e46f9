// Stand-in for Unity's UnityEngine.FilterMode.
namespace UnityEngine
{
    public enum FilterMode
    {
        Point,
        Bilinear
    }
}
