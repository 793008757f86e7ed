// STAND-IN for iTextSharp's XMLWorker (itextsharp.xmlworker is not served here).
// ParseXHtml hands the XHTML on to iTextSharp.LGPLv2.Core's own HTML parser (HtmlWorker) and adds
// the elements it gives to the document. Images on the web are left out: there is no network here,
// and XMLWorker too leaves out an image it cannot retrieve.
using System.IO;
using System.Text.RegularExpressions;
using iTextSharp.text;
using iTextSharp.text.html.simpleparser;
using iTextSharp.text.pdf;

namespace iTextSharp.tool.xml.html { }

namespace iTextSharp.tool.xml
{
    public class XMLWorkerHelper
    {
        public static XMLWorkerHelper GetInstance() { return new XMLWorkerHelper(); }

        public void ParseXHtml(iTextSharp.text.pdf.PdfWriter writer, iTextSharp.text.Document doc, System.IO.TextReader reader)
        {
            string html = Regex.Replace(reader.ReadToEnd(), @"<img\b[^>]*\bsrc\s*=\s*['""]https?:[^>]*>", "", RegexOptions.IgnoreCase);
            foreach (IElement element in HtmlWorker.ParseToList(new StringReader(html), new StyleSheet()))
            {
                CompleteRows(element);
                doc.Add(element);
            }
        }

        /// <summary>
        /// XMLWorker fills a row that has fewer cells than its table has columns; HtmlWorker leaves
        /// such a row out. The rows of the table and of the tables in its cells are filled here with
        /// empty borderless cells.
        /// </summary>
        private static void CompleteRows(IElement element)
        {
            PdfPTable table = element as PdfPTable;
            if (table == null)
                return;
            table.DefaultCell.Border = Rectangle.NO_BORDER;
            table.CompleteRow();
            foreach (PdfPRow row in table.Rows)
                foreach (PdfPCell cell in row.GetCells())
                    if (cell != null && cell.CompositeElements != null)
                        foreach (IElement inner in cell.CompositeElements)
                            CompleteRows(inner);
        }
    }
}
