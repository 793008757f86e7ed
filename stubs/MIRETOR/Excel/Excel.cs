// STAND-IN for Microsoft Excel (a host program; no COM here).
// Only what frmQuotation.GenerateFiles calls: `new Application()` gives ApplicationClass, a managed
// object instead of the Excel process. Workbooks.Open reads the file into a workbook, the
// application's Cells keep the values and font settings written to them, SaveAs writes the opened
// content under the new name (Excel itself opens HTML saved as .xls), Close and Quit end.
// Workbooks and _Workbook are the declarations in src/Microsoft/Office/Interop/Excel/Workbooks.cs.
using System.Collections;
using System.Collections.Generic;
using System.IO;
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

    public class ApplicationClass : Application
    {
        private readonly WorkbooksClass m_Workbooks;

        public ApplicationClass()
        {
            m_Workbooks = new WorkbooksClass(this);
        }

        public Workbooks Workbooks { get { return m_Workbooks; } }

        /// <summary>The cells of the active (last opened, still open) workbook.</summary>
        public Range Cells { get { return m_Workbooks.Active.Cells; } }

        public void Quit()
        {
            m_Workbooks.CloseAll();
        }
    }

    public class WorkbooksClass : Workbooks
    {
        private readonly ApplicationClass m_Application;
        private readonly List<WorkbookClass> m_Open = new List<WorkbookClass>();

        internal WorkbooksClass(ApplicationClass application)
        {
            m_Application = application;
        }

        internal WorkbookClass Active { get { return m_Open[m_Open.Count - 1]; } }

        /// <summary>Opens the file; the optional arguments are not used.</summary>
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            WorkbookClass workbook = new WorkbookClass(m_Application, this, File.ReadAllBytes(Filename));
            m_Open.Add(workbook);
            return workbook;
        }

        internal void Remove(WorkbookClass workbook)
        {
            m_Open.Remove(workbook);
        }

        internal void CloseAll()
        {
            m_Open.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return m_Open.GetEnumerator();
        }
    }

    public class WorkbookClass : Workbook
    {
        private readonly ApplicationClass m_Application;
        private readonly WorkbooksClass m_Workbooks;
        private readonly byte[] m_Content;

        internal WorkbookClass(ApplicationClass application, WorkbooksClass workbooks, byte[] content)
        {
            m_Application = application;
            m_Workbooks = workbooks;
            m_Content = content;
            Cells = new RangeClass();
        }

        internal RangeClass Cells { get; private set; }

        public Application Application { get { return m_Application; } }

        /// <summary>Closes the workbook without saving; the arguments are not used.</summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            m_Workbooks.Remove(this);
        }

        /// <summary>Writes the opened content to Filename; the other arguments are not used.</summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            File.WriteAllBytes((string)Filename, m_Content);
        }
    }

    /// <summary>
    /// All cells of a sheet, or one cell: the indexer gives the cell at (row, column), and assigning a
    /// cell to another copies its value.
    /// </summary>
    public class RangeClass : Range
    {
        private readonly Dictionary<string, RangeClass> m_Cells;

        internal RangeClass()
        {
            m_Cells = new Dictionary<string, RangeClass>();
            Font = new FontClass();
        }

        public object Value { get; set; }

        public object WrapText { get; set; }

        public Font Font { get; private set; }

        public dynamic this[object RowIndex, object ColumnIndex]
        {
            get
            {
                string key = RowIndex + "," + ColumnIndex;
                if (!m_Cells.ContainsKey(key))
                    m_Cells[key] = new RangeClass();
                return m_Cells[key];
            }
            set
            {
                RangeClass cell = (RangeClass)this[RowIndex, ColumnIndex];
                RangeClass from = value as RangeClass;
                cell.Value = from != null ? from.Value : value;
            }
        }
    }

    public class FontClass : Font
    {
        public object FontStyle { get; set; }
        public object Size { get; set; }
    }
}
