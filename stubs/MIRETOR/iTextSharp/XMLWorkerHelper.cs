// STAND-IN for iTextSharp's XMLWorker (itextsharp.xmlworker is not served here).
// ParseXHtml hands the XHTML on to iTextSharp.LGPLv2.Core's own HTML parser (HtmlWorker) and adds
// the elements it gives to the document. Images on the web are left out: there is no network here,
// and XMLWorker too leaves out an image it cannot retrieve.
using System.IO;
using System.Text.RegularExpressions;
using iTextSharp.text;
using iTextSharp.text.html.simpleparser;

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
                doc.Add(element);
            }
        }
    }
}
