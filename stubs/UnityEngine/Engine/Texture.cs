// Stand-in for the engine's textures and sprites (UnityEngine): Texture, Texture2D (pixels in memory, PNG encoding), RenderTexture and Sprite.
using System.IO;
using System.IO.Compression;
using System.IO.Hashing;
using System.Text;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }

        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        Color32[] pixels;

        Texture2D()
        {
            pixels = new Color32[0];
        }

        static Texture2D white;

        /// <summary>A 4x4 white texture.</summary>
        public static Texture2D whiteTexture
        {
            get
            {
                if (white == null)
                {
                    white = new Texture2D(4, 4);
                    for (int i = 0; i < white.pixels.Length; i++)
                        white.pixels[i] = new Color32(255, 255, 255, 255);
                }
                return white;
            }
        }

        public Texture2D(int width, int height)
        {
            base.width = width;
            base.height = height;
            pixels = new Color32[width * height];
        }

        /// <summary>Copies the given screen area into the texture at (destX, destY). Nothing is drawn, so the screen reads as opaque black.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            int w = Mathf.RoundToInt(source.width);
            int h = Mathf.RoundToInt(source.height);
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    int px = destX + x, py = destY + y;
                    if (px >= 0 && py >= 0 && px < width && py < height)
                        pixels[py * width + px] = new Color32(0, 0, 0, 255);
                }
        }

        /// <summary>Uploads the pixels to the graphics card in the engine; here the pixels already are the texture.</summary>
        public void Apply()
        {
        }

        /// <summary>A PNG file (8-bit RGBA) of the pixels; the texture's bottom row is the image's last row.</summary>
        public byte[] EncodeToPNG()
        {
            return Png.Encode(width, height, pixels);
        }
    }

    public class RenderTexture : Texture
    {
        /// <summary>A new render texture of the same size as the given one.</summary>
        public RenderTexture(RenderTexture textureToCopy)
        {
            width = textureToCopy != null ? textureToCopy.width : 256;
            height = textureToCopy != null ? textureToCopy.height : 256;
        }

        RenderTexture()
        {
        }

        /// <summary>Frees the texture's memory on the device; nothing is held here.</summary>
        public void Release()
        {
        }
    }

    public sealed class Sprite : Object
    {
    }

    internal static class Png
    {
        static readonly byte[] signature = { 137, 80, 78, 71, 13, 10, 26, 10 };

        internal static byte[] Encode(int width, int height, Color32[] pixels)
        {
            using (MemoryStream file = new MemoryStream())
            {
                file.Write(signature, 0, signature.Length);
                byte[] header = new byte[13];
                WriteBigEndian(header, 0, width);
                WriteBigEndian(header, 4, height);
                header[8] = 8;
                header[9] = 6;
                WriteChunk(file, "IHDR", header);
                using (MemoryStream raw = new MemoryStream())
                {
                    using (ZLibStream zlib = new ZLibStream(raw, CompressionLevel.Optimal, true))
                    {
                        byte[] row = new byte[1 + width * 4];
                        for (int y = height - 1; y >= 0; y--)
                        {
                            for (int x = 0; x < width; x++)
                            {
                                Color32 c = pixels[y * width + x];
                                row[1 + x * 4] = c.r;
                                row[2 + x * 4] = c.g;
                                row[3 + x * 4] = c.b;
                                row[4 + x * 4] = c.a;
                            }
                            zlib.Write(row, 0, row.Length);
                        }
                    }
                    WriteChunk(file, "IDAT", raw.ToArray());
                }
                WriteChunk(file, "IEND", new byte[0]);
                return file.ToArray();
            }
        }

        static void WriteChunk(Stream stream, string type, byte[] data)
        {
            byte[] length = new byte[4];
            WriteBigEndian(length, 0, data.Length);
            stream.Write(length, 0, 4);
            byte[] typeBytes = Encoding.ASCII.GetBytes(type);
            stream.Write(typeBytes, 0, 4);
            stream.Write(data, 0, data.Length);
            Crc32 crc = new Crc32();
            crc.Append(typeBytes);
            crc.Append(data);
            byte[] sum = new byte[4];
            WriteBigEndian(sum, 0, (int) crc.GetCurrentHashAsUInt32());
            stream.Write(sum, 0, 4);
        }

        static void WriteBigEndian(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte) (value >> 24);
            buffer[offset + 1] = (byte) (value >> 16);
            buffer[offset + 2] = (byte) (value >> 8);
            buffer[offset + 3] = (byte) value;
        }
    }
}
