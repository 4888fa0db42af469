// Stand-in for PdfSharp.Xps's XPS-to-PDF renderer: it writes one PDF page per fixed page of the
// chosen document, holding that page's text (the UnicodeString of its Glyphs) as plain paragraphs.
// It draws no shapes or images and keeps no positions.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace PdfSharp.Xps
{
    public static class XpsConverter
    {
        /// <summary>
        /// Converts the document at docIndex of the XPS package xpsFile into the PDF file pdfFile.
        /// </summary>
        public static void Convert(string xpsFile, string pdfFile, int docIndex)
        {
            using (ZipArchive xps = ZipFile.OpenRead(xpsFile))
            using (FileStream output = new FileStream(pdfFile, FileMode.Create))
            {
                ZipArchiveEntry sequence = xps.Entries.First(e => e.FullName.EndsWith(".fdseq", StringComparison.OrdinalIgnoreCase));
                string docPart = Sources(xps, sequence.FullName, "DocumentReference").ElementAt(docIndex);

                Document pdf = new Document();
                PdfWriter writer = PdfWriter.GetInstance(pdf, output);
                foreach (string pagePart in Sources(xps, docPart, "PageContent"))
                {
                    XElement page = Read(xps, pagePart);
                    float width = (float)(double?)page.Attribute("Width") * 72 / 96;
                    float height = (float)(double?)page.Attribute("Height") * 72 / 96;
                    pdf.SetPageSize(new Rectangle(width, height));
                    if (pdf.IsOpen())
                    {
                        pdf.NewPage();
                    }
                    else
                    {
                        pdf.Open();
                    }
                    writer.PageEmpty = false;
                    foreach (XElement glyphs in page.Descendants().Where(e => e.Name.LocalName == "Glyphs"))
                    {
                        pdf.Add(new Paragraph((string)glyphs.Attribute("UnicodeString") ?? ""));
                    }
                }
                pdf.Close();
            }
        }

        /// <summary>
        /// The part names that the elements named element in part point to with their Source.
        /// </summary>
        private static string[] Sources(ZipArchive xps, string part, string element)
        {
            string folder = part.Contains("/") ? part.Substring(0, part.LastIndexOf('/') + 1) : "";
            return Read(xps, part).Descendants().Where(e => e.Name.LocalName == element)
                .Select(e => (string)e.Attribute("Source"))
                .Select(s => s.StartsWith("/") ? s.Substring(1) : folder + s)
                .ToArray();
        }

        private static XElement Read(ZipArchive xps, string part)
        {
            ZipArchiveEntry entry = xps.Entries.First(e => string.Equals(e.FullName, Uri.UnescapeDataString(part), StringComparison.OrdinalIgnoreCase));
            using (Stream stream = entry.Open())
            {
                return XElement.Load(stream);
            }
        }
    }
}
