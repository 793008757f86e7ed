// STAND-IN for iTextSharp's XMLWorker (itextsharp.xmlworker is not served here).
// Placeholder; the quotation issue hands the XHTML on to iTextSharp.LGPLv2.Core's parser.
namespace iTextSharp.tool.xml.html { }

namespace iTextSharp.tool.xml
{
    public class XMLWorkerHelper
    {
        public static XMLWorkerHelper GetInstance() { return new XMLWorkerHelper(); }

        public void ParseXHtml(iTextSharp.text.pdf.PdfWriter writer, iTextSharp.text.Document doc, System.IO.TextReader reader)
        {
        }
    }
}
