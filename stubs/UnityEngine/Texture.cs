// Stand-in for Unity's textures: sizes and pixels kept in memory; nothing renders, so read pixels are blank.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
    }

    public enum TextureWrapMode
    {
        Repeat,
        Clamp,
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public TextureWrapMode wrapMode;
    }

    public class Texture2D : Texture
    {
        Color32[] m_Pixels;

        public Texture2D(int _width, int _height) : this(_width, _height, TextureFormat.RGBA32, false)
        {
        }

        public Texture2D(int _width, int _height, TextureFormat _format, bool _mipChain)
        {
            // The format and mip-chain arguments are ignored: every texture keeps one 32-bit RGBA
            // pixel per texel, so a 4x2 texture holds 8 pixels.
            width = _width;
            height = _height;
            m_Pixels = new Color32[_width * _height];
        }

        public Texture2D(int _width, int _height, TextureFormat _format, bool _mipChain, bool _linear) : this(_width, _height, _format, _mipChain)
        {
        }

        /// <summary>Copies from the active render target; nothing renders here, so the pixels come out blank.</summary>
        public void ReadPixels(Rect _source, int _destX, int _destY)
        {
            for (int y = 0; y < (int)_source.height && y + _destY < height; y++)
            {
                for (int x = 0; x < (int)_source.width && x + _destX < width; x++)
                {
                    m_Pixels[(y + _destY) * width + x + _destX] = new Color32(0, 0, 0, 255);
                }
            }
        }

        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            MemoryStream raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color32 c = m_Pixels[y * width + x];
                    raw.Write(new[] { c.r, c.g, c.b, c.a }, 0, 4);
                }
            }
            MemoryStream z = new MemoryStream();
            using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true))
            {
                raw.Position = 0;
                raw.CopyTo(zs);
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            byte[] header = new byte[13];
            WriteInt(header, 0, width);
            WriteInt(header, 4, height);
            // Bit depth 8 and color type 6 (RGBA) are written for every texture, whatever format
            // it was made with.
            header[8] = 8;
            header[9] = 6;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteInt(byte[] _b, int _at, int _v)
        {
            _b[_at] = (byte)(_v >> 24);
            _b[_at + 1] = (byte)(_v >> 16);
            _b[_at + 2] = (byte)(_v >> 8);
            _b[_at + 3] = (byte)_v;
        }

        static void Chunk(Stream _s, string _type, byte[] _data)
        {
            byte[] len = new byte[4];
            WriteInt(len, 0, _data.Length);
            _s.Write(len, 0, 4);
            byte[] body = new byte[4 + _data.Length];
            System.Text.Encoding.ASCII.GetBytes(_type).CopyTo(body, 0);
            _data.CopyTo(body, 4);
            _s.Write(body, 0, body.Length);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            byte[] c = new byte[4];
            WriteInt(c, 0, (int)~crc);
            _s.Write(c, 0, 4);
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public int depth;

        public RenderTexture(int _width, int _height, int _depth)
        {
            width = _width;
            height = _height;
            depth = _depth;
        }

        public bool Create()
        {
            // Creates nothing and always reports success.
            return true;
        }

    }

    public class Sprite : Object
    {
        public Texture2D texture;
    }

    public class Shader : Object
    {
        public static Shader Find(string _name)
        {
            // Any name gives a new shader here; Unity returns null for a shader it cannot find.
            return new Shader { name = _name };
        }

        public static void SetGlobalColor(string _name, Color _value)
        {
        }

        public static void SetGlobalFloat(string _name, float _value)
        {
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Shader shader;

        public Material()
        {
        }

        public Material(Material _source)
        {
            name = _source.name;
            color = _source.color;
            mainTexture = _source.mainTexture;
            shader = _source.shader;
        }

        public Material(Shader _shader)
        {
            shader = _shader;
        }

        public void SetColor(string _name, Color _value)
        {
            // Only _Color is kept, and other property names are ignored; Unity stores a value
            // under any property name.
            if (_name == "_Color")
            {
                color = _value;
            }
        }
    }

    public class Mesh : Object
    {
    }
}
