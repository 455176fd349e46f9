// Stand-in for Unity's UnityEngine.Texture2D, written from its callers: it keeps its pixels; there is no GPU to upload them to.
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        private readonly Color[] m_pixels;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear = false)
        {
            this.width = width;
            this.height = height;
            mipmapCount = mipChain ? (int)System.Math.Log2(System.Math.Max(width, height)) + 1 : 1;
            m_pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color)
        {
            m_pixels[y * width + x] = color;
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors, int miplevel)
        {
            for (int row = 0; row < blockHeight; row++)
            {
                for (int column = 0; column < blockWidth; column++)
                {
                    SetPixel(x + column, y + row, colors[row * blockWidth + column]);
                }
            }
        }

        /// <summary>
        /// Out-of-range coordinates throw here; Unity instead clamps or repeats them by the
        /// texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) => m_pixels[y * width + x];

        public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
        {
        }
    }
}
