// Stand-in for the Unity engine's Texture, Texture2D, Material and Renderer (not the real engine; nothing is drawn).
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        byte[] data;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        // Keeps the bytes; a PNG's size is read from its header.
        public bool LoadImage(byte[] data)
        {
            this.data = data;
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P')
            {
                width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
                height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            }
            return true;
        }

        public byte[] EncodeToPNG() => data;
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }

    public class Renderer : Component
    {
        Material shared;
        public Material material { get => shared ??= new Material(); set => shared = value; }
    }
}
