// Stand-in for Unity's UnityEngine.Texture, written from its callers.
namespace UnityEngine
{
    public class Texture
    {
        public string name { get; set; }
        public int width { get; protected set; }
        public int height { get; protected set; }
        public int mipmapCount { get; protected set; }
        public TextureWrapMode wrapMode { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }
}
