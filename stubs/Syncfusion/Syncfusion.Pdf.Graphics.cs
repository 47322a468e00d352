// Stand-in for Syncfusion.Pdf.Graphics (Syncfusion Essential PDF, paid, not served): PdfBitmap reads a JPEG (kept as it is,
// DCTDecode) or a PNG (decoded and deflated again, alpha as a soft mask); PdfGraphics records where images are drawn on its
// page, and PdfDocument.Save writes them out.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace Syncfusion.Pdf.Graphics
{
    /// <summary>
    /// Only Paginate exists in this stub, while the library's PdfLayoutType also has OnePage.
    /// </summary>
    public enum PdfLayoutType { Paginate }

    /// <summary>The drawing surface of a page: what is drawn is kept in order, in points from the page's top-left margin.</summary>
    public class PdfGraphics
    {
        internal PdfGraphics() { }

        /// <summary>
        /// This stub's graphics can only place images, which are kept in this list for
        /// PdfDocument.Save to write out, while the library's PdfGraphics also draws text, lines
        /// and shapes.
        /// </summary>
        internal List<(PdfBitmap Image, float X, float Y)> Images { get; } = new List<(PdfBitmap, float, float)>();

        /// <summary>Draws the image at its physical size with its top-left corner at (x, y).</summary>
        public void DrawImage(PdfBitmap image, float x, float y) => Images.Add((image ?? throw new ArgumentNullException(nameof(image)), x, y));
    }

    public class PdfBitmap
    {
        /// <summary>Reads a JPEG or PNG image; anything else is rejected.</summary>
        public PdfBitmap(Stream stream)
        {
            var memory = new MemoryStream();
            stream.CopyTo(memory);
            var bytes = memory.ToArray();
            // This stub accepts only JPEG and PNG and throws ArgumentException for anything else,
            // while the library's PdfBitmap also reads formats such as BMP, GIF and TIFF.
            if (bytes.Length > 3 && bytes[0] == 0xFF && bytes[1] == 0xD8)
                ReadJpeg(bytes);
            else if (bytes.Length > 8 && bytes.Take(8).SequenceEqual(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }))
                ReadPng(bytes);
            else
                throw new ArgumentException("PdfBitmap: the stream is not a JPEG or PNG image");
            PhysicalDimension = new SizeF(PixelWidth, PixelHeight);
        }

        /// <summary>The drawn size in points (one point per pixel).</summary>
        public SizeF PhysicalDimension { get; }

        internal int PixelWidth { get; private set; }
        internal int PixelHeight { get; private set; }
        internal string ColorSpace { get; private set; }
        internal int BitsPerComponent { get; private set; }
        internal string Filter { get; private set; }
        internal byte[] Data { get; private set; }
        internal byte[] SoftMask { get; private set; }

        void ReadJpeg(byte[] bytes)
        {
            int pos = 2;
            while (pos + 9 < bytes.Length)
            {
                if (bytes[pos] != 0xFF) { pos++; continue; }
                int marker = bytes[pos + 1];
                int length = (bytes[pos + 2] << 8) | bytes[pos + 3];
                bool startOfFrame = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
                if (startOfFrame)
                {
                    BitsPerComponent = bytes[pos + 4];
                    PixelHeight = (bytes[pos + 5] << 8) | bytes[pos + 6];
                    PixelWidth = (bytes[pos + 7] << 8) | bytes[pos + 8];
                    ColorSpace = bytes[pos + 9] == 1 ? "/DeviceGray" : bytes[pos + 9] == 4 ? "/DeviceCMYK" : "/DeviceRGB";
                    Filter = "/DCTDecode";
                    Data = bytes;
                    return;
                }
                pos += 2 + (marker == 0xD8 || (marker >= 0xD0 && marker <= 0xD7) ? 0 : length);
            }
            throw new ArgumentException("PdfBitmap: no frame header in the JPEG image");
        }

        void ReadPng(byte[] bytes)
        {
            int width = 0, height = 0, depth = 0, colorType = 0, interlace = 0;
            byte[] palette = null;
            var compressed = new MemoryStream();
            for (int pos = 8; pos + 8 <= bytes.Length;)
            {
                int length = BigEndian(bytes, pos);
                var type = Encoding.ASCII.GetString(bytes, pos + 4, 4);
                int data = pos + 8;
                if (type == "IHDR")
                {
                    width = BigEndian(bytes, data);
                    height = BigEndian(bytes, data + 4);
                    depth = bytes[data + 8];
                    colorType = bytes[data + 9];
                    interlace = bytes[data + 12];
                }
                else if (type == "PLTE")
                    palette = bytes.Skip(data).Take(length).ToArray();
                else if (type == "IDAT")
                    compressed.Write(bytes, data, length);
                else if (type == "IEND")
                    break;
                pos = data + length + 4;
            }
            if (interlace != 0)
                throw new NotSupportedException("PdfBitmap: interlaced PNG images are not supported");
            int channels = colorType == 2 ? 3 : colorType == 4 ? 2 : colorType == 6 ? 4 : 1;
            int stride = (width * channels * depth + 7) / 8;
            var pixels = Unfilter(Inflate(compressed.ToArray()), height, stride, Math.Max(1, channels * depth / 8));
            PixelWidth = width;
            PixelHeight = height;
            BitsPerComponent = depth;
            Filter = "/FlateDecode";
            if (colorType == 4 || colorType == 6)
            {
                // the alpha channel goes to a soft mask
                int sample = depth / 8, colorChannels = channels - 1;
                var color = new MemoryStream();
                var alpha = new MemoryStream();
                for (int p = 0; p < pixels.Length; p += channels * sample)
                {
                    color.Write(pixels, p, colorChannels * sample);
                    alpha.Write(pixels, p + colorChannels * sample, sample);
                }
                Data = Deflate(color.ToArray());
                SoftMask = Deflate(alpha.ToArray());
                ColorSpace = colorChannels == 1 ? "/DeviceGray" : "/DeviceRGB";
            }
            else
            {
                Data = Deflate(pixels);
                ColorSpace = colorType == 2 ? "/DeviceRGB" : colorType == 0 ? "/DeviceGray"
                    : $"[/Indexed /DeviceRGB {palette.Length / 3 - 1} <{string.Concat(palette.Select(b => b.ToString("X2")))}>]";
            }
        }

        static int BigEndian(byte[] bytes, int at) => (bytes[at] << 24) | (bytes[at + 1] << 16) | (bytes[at + 2] << 8) | bytes[at + 3];

        static byte[] Inflate(byte[] data)
        {
            using (var zlib = new ZLibStream(new MemoryStream(data), CompressionMode.Decompress))
            using (var result = new MemoryStream())
            {
                zlib.CopyTo(result);
                return result.ToArray();
            }
        }

        internal static byte[] Deflate(byte[] data)
        {
            var result = new MemoryStream();
            using (var zlib = new ZLibStream(result, CompressionLevel.Optimal, true))
                zlib.Write(data, 0, data.Length);
            return result.ToArray();
        }

        /// <summary>Undoes the PNG row filters (None, Sub, Up, Average, Paeth).</summary>
        static byte[] Unfilter(byte[] raw, int height, int stride, int bpp)
        {
            var pixels = new byte[height * stride];
            for (int y = 0; y < height; y++)
            {
                int filter = raw[y * (stride + 1)], source = y * (stride + 1) + 1, row = y * stride;
                for (int x = 0; x < stride; x++)
                {
                    int a = x >= bpp ? pixels[row + x - bpp] : 0;
                    int b = y > 0 ? pixels[row - stride + x] : 0;
                    int c = x >= bpp && y > 0 ? pixels[row - stride + x - bpp] : 0;
                    int predictor = filter == 1 ? a : filter == 2 ? b : filter == 3 ? (a + b) / 2 : filter == 4 ? Paeth(a, b, c) : 0;
                    pixels[row + x] = (byte)(raw[source + x] + predictor);
                }
            }
            return pixels;
        }

        static int Paeth(int a, int b, int c)
        {
            int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
            return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
        }
    }
}
