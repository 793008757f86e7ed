// STAND-IN for Microsoft Excel (a host program; no COM here).
// Placeholder declarations only; the quotation issue gives them their working behaviour.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlSaveAsAccessMode { xlNoChange = 1, xlShared = 2, xlExclusive = 3 }
    public enum XlFileFormat { xlExcel5 = 39 }

    public interface Workbook : _Workbook { }

    public interface Font
    {
        object FontStyle { get; set; }
        object Size { get; set; }
    }

    public interface Range
    {
        object WrapText { get; set; }
        Font Font { get; }
        dynamic this[object RowIndex, object ColumnIndex] { get; set; }
    }

    [CoClass(typeof(ApplicationClass))]
    [ComImport, Guid("000208D5-0000-0000-C000-000000000046")]
    public interface Application
    {
        Workbooks Workbooks { get; }
        Range Cells { get; }
        void Quit();
    }

    public class ApplicationClass
    {
    }
}
