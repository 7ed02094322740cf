// Stand-in for UnityEngine's Texture and Texture2D: no image is drawn; a Texture2D holds black RGB24
// pixels (ReadPixels leaves them so, the screen being blank) and encodes a real PNG.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        readonly int m_width;
        readonly int m_height;
        readonly byte[] m_pixels;

        /// <summary>
        /// The format and mipChain arguments are ignored: every texture keeps 3 bytes per pixel and
        /// has no mipmaps.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            m_width = width;
            m_height = height;
            m_pixels = new byte[width * height * 3];
        }

        /// <summary>
        /// ReadPixels and Apply do nothing, while Unity copies the screen area into the texture and
        /// uploads it, so the pixels here stay as they were allocated.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            WriteInt(header, 0, m_width);
            WriteInt(header, 4, m_height);
            header[8] = 8;
            header[9] = 2;
            WriteChunk(png, "IHDR", header);
            MemoryStream data = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(data, CompressionLevel.Fastest, true))
            {
                int stride = m_width * 3;
                for (int y = m_height - 1; y >= 0; y--)
                {
                    zlib.WriteByte(0);
                    zlib.Write(m_pixels, y * stride, stride);
                }
            }
            WriteChunk(png, "IDAT", data.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteInt(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        static void WriteChunk(Stream png, string type, byte[] data)
        {
            byte[] buffer = new byte[12 + data.Length];
            WriteInt(buffer, 0, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, buffer, 4);
            Array.Copy(data, 0, buffer, 8, data.Length);
            WriteInt(buffer, 8 + data.Length, (int)Crc32(buffer, 4, 4 + data.Length));
            png.Write(buffer, 0, buffer.Length);
        }

        static uint Crc32(byte[] buffer, int offset, int count)
        {
            uint crc = 0xFFFFFFFF;
            for (int i = offset; i < offset + count; i++)
            {
                crc ^= buffer[i];
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            }
            return ~crc;
        }
    }
}
