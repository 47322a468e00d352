// Stand-in for Syncfusion.Pdf (Syncfusion Essential PDF, paid, not served): a document of pages built in memory; Save writes a
// small, valid PDF 1.4 with each page's drawn images (PdfGraphics.DrawImage).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Syncfusion.Pdf.Graphics;

namespace Syncfusion.Pdf
{
    public class PdfMargins
    {
        /// <summary>The margin on every side, in points.</summary>
        public float All { get; set; } = 40;
    }

    public class PdfPageSettings
    {
        /// <summary>The size of the pages added from now on, in points (A4 unless set).</summary>
        public float Width { get; set; } = 595;
        public float Height { get; set; } = 842;
        public PdfMargins Margins { get; } = new PdfMargins();
    }

    public class PdfPage
    {
        internal PdfPage(float width, float height, float margin)
        {
            Width = width;
            Height = height;
            Margin = margin;
        }

        internal float Width { get; }
        internal float Height { get; }
        internal float Margin { get; }

        public PdfGraphics Graphics { get; } = new PdfGraphics();
    }

    public class PdfPageCollection : IEnumerable<PdfPage>
    {
        readonly PdfDocument document;
        readonly List<PdfPage> pages = new List<PdfPage>();

        internal PdfPageCollection(PdfDocument document) { this.document = document; }

        /// <summary>Adds a page of the document's current PageSettings size and margins.</summary>
        public PdfPage Add()
        {
            var settings = document.PageSettings;
            var page = new PdfPage(settings.Width, settings.Height, settings.Margins.All);
            pages.Add(page);
            return page;
        }

        internal void Clear() => pages.Clear();

        public IEnumerator<PdfPage> GetEnumerator() => pages.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => pages.GetEnumerator();
    }

    public class PdfDocument
    {
        bool closed;

        public PdfDocument()
        {
            Pages = new PdfPageCollection(this);
        }

        public PdfPageSettings PageSettings { get; } = new PdfPageSettings();
        public PdfPageCollection Pages { get; }

        /// <summary>Writes the document as PDF to the stream (left open, positioned after the PDF).</summary>
        public void Save(Stream stream)
        {
            if (closed)
                throw new ObjectDisposedException(nameof(PdfDocument));
            var objects = new List<byte[]>();
            int Add(byte[] body) { objects.Add(body); return objects.Count; }
            int catalog = Add(null), pagesId = Add(null);
            var kids = new List<int>();
            foreach (var page in Pages)
            {
                int pageId = Add(null);
                kids.Add(pageId);
                var resources = new StringBuilder();
                var content = new StringBuilder();
                int n = 0;
                foreach (var (image, x, y) in page.Graphics.Images)
                {
                    var mask = image.SoftMask == null ? ""
                        : $" /SMask {Add(StreamObject($"/Type /XObject /Subtype /Image /Width {image.PixelWidth} /Height {image.PixelHeight} /ColorSpace /DeviceGray /BitsPerComponent {image.BitsPerComponent} /Filter /FlateDecode", image.SoftMask))} 0 R";
                    int imageId = Add(StreamObject($"/Type /XObject /Subtype /Image /Width {image.PixelWidth} /Height {image.PixelHeight} /ColorSpace {image.ColorSpace} /BitsPerComponent {image.BitsPerComponent} /Filter {image.Filter}{mask}", image.Data));
                    var name = "Im" + ++n;
                    resources.Append($"/{name} {imageId} 0 R ");
                    var size = image.PhysicalDimension;
                    float left = page.Margin + x, bottom = page.Height - (page.Margin + y) - size.Height;
                    content.Append($"q {F(size.Width)} 0 0 {F(size.Height)} {F(left)} {F(bottom)} cm /{name} Do Q\n");
                }
                int contentId = Add(StreamObject("", Encoding.ASCII.GetBytes(content.ToString())));
                objects[pageId - 1] = Ascii($"<< /Type /Page /Parent {pagesId} 0 R /MediaBox [0 0 {F(page.Width)} {F(page.Height)}] /Resources << /XObject << {resources}>> >> /Contents {contentId} 0 R >>");
            }
            objects[pagesId - 1] = Ascii($"<< /Type /Pages /Kids [{string.Join(" ", kids.Select(k => k + " 0 R"))}] /Count {kids.Count} >>");
            objects[catalog - 1] = Ascii($"<< /Type /Catalog /Pages {pagesId} 0 R >>");

            var output = new MemoryStream();
            void Write(byte[] bytes) => output.Write(bytes, 0, bytes.Length);
            Write(Ascii("%PDF-1.4\n"));
            Write(new byte[] { (byte)'%', 0xE2, 0xE3, 0xCF, 0xD3, (byte)'\n' });
            var offsets = new List<long>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(output.Position);
                Write(Ascii($"{i + 1} 0 obj\n"));
                Write(objects[i]);
                Write(Ascii("\nendobj\n"));
            }
            long xref = output.Position;
            var table = new StringBuilder($"xref\n0 {objects.Count + 1}\n0000000000 65535 f \n");
            foreach (var offset in offsets)
                table.Append(offset.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
            table.Append($"trailer\n<< /Size {objects.Count + 1} /Root {catalog} 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            Write(Ascii(table.ToString()));
            output.Position = 0;
            output.CopyTo(stream);
        }

        /// <summary>Closes the document; its pages are let go.</summary>
        public void Close(bool completely)
        {
            // The `completely` argument is ignored here: every call marks the document closed, so
            // a later Save throws, and drops all its pages. In Syncfusion, the argument decides
            // how fully the document is closed.
            closed = true;
            Pages.Clear();
        }

        static byte[] StreamObject(string dictionary, byte[] data)
        {
            var head = Ascii($"<< {dictionary} /Length {data.Length} >>\nstream\n");
            return head.Concat(data).Concat(Ascii("\nendstream")).ToArray();
        }

        static byte[] Ascii(string text) => Encoding.ASCII.GetBytes(text);

        static string F(float value) => value.ToString("0.###", CultureInfo.InvariantCulture);
    }
}
