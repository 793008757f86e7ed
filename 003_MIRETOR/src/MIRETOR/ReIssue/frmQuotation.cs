/*
 * Builds a quotation from the segment list, ticket list, fare object and totals passed to the
 * constructor, and saves it as an Excel workbook, a Word document, a PDF, or clipboard data,
 * depending on the radio button chosen. Load must run before Generate, because it is the only
 * caller of IsApplicationPIF (which sets IsAppPIF) and the only place quo is filled from the
 * licensing service. IsAppPIF then chooses between the branded FormatForPIF layout and the plainer
 * CommonFormat layout. The PDF path always uses FormatForPIF. Both builders send a city lookup
 * command per airport through clsFP.SendCommandAndGetResult, and CommonFormat also sends an
 * airline lookup. The clipboard path wraps the HTML in a header whose byte offsets are computed by
 * GetHtmlDataString and GetByteCount.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using MIRETOR.ProductLicensingService;
using Microsoft.Office.Interop.Excel;
using iTextSharp.text;
using iTextSharp.tool.xml.html;
using iTextSharp.text.pdf;
using iTextSharp.text.html.simpleparser;
using iTextSharp.tool.xml;
using System.Windows.Forms.VisualStyles;

namespace MIRETOR.ReIssue
{
    public class frmQuotation : Form
    {
        HostAccess.TerminalEmulationClass TE = new HostAccess.TerminalEmulationClass();
        /// <summary>
        /// Each segment produces one data row in either builder. The first segment also writes the
        /// opening tables and column headings, so the order of this list is the order of rows in
        /// the quotation.
        /// </summary>
        List<PNRSegment> mlstPNRSegment = new List<PNRSegment>();
        /// <summary>
        /// Only element 0 is ever read. Its GalileoPNR names the output file and keys the agency
        /// lookup, and its AccountCode and PaxType fill every row. Load and btnGenerate_Click both
        /// stop when the list is empty.
        /// </summary>
        List<PNRTicket> mlstPNRTicket = new List<PNRTicket>();
        /// <summary>
        /// TotalFare and BaseFare lose their first three characters and are then parsed as Int32.
        /// They must therefore be a three-character prefix followed by whole digits only. For
        /// example, XYZ15000 and XYZ12500 give a total of 15000, a base of 12500 and a tax of 2500.
        /// </summary>
        FareFiled mfarefiled = new FareFiled();
        /// <summary>
        /// Used only when IsAppPIF is true. Load makes one GetAgencyInfo call and then closes the
        /// client; nothing else in the form calls it.
        /// </summary>
        MIRETOR.ProductLicensingService.ProductLicensingClient prodLic = new MIRETOR.ProductLicensingService.ProductLicensingClient();
        /// <summary>
        /// Starts as a default instance and is replaced by the GetAgencyInfo result in Load.
        /// FormatForPIF reads its contact fields. Because pdf always calls FormatForPIF, a non-PIF
        /// PDF is built from this default instance.
        /// </summary>
        MIRETOR.ProductLicensingService.Quotation quo = new MIRETOR.ProductLicensingService.Quotation();
        /// <summary>
        /// Set to true only by IsApplicationPIF and never reset. GenerateFiles and
        /// btnGenerate_Click read the field directly, so they depend on Load having called
        /// IsApplicationPIF first.
        /// </summary>
        bool IsAppPIF = false;
        /// <summary>
        /// The constructor's penalty argument. It appears unchanged in the penalty column of every
        /// CommonFormat row and is not split across segments.
        /// </summary>
        double mTotalPenaltyandGST = 0;
        /// <summary>
        /// Printed in the closing Total Additional Collection row of both builders with default
        /// double-to-string conversion and no currency code. For example, 1500.5 appears as 1500.5.
        /// </summary>
        double mGrandTotal;
        /// <summary>
        /// Clipboard HTML header. Each &lt;&lt;&lt;&lt;&lt;&lt;&lt;&lt;N marker is nine characters
        /// long, and GetHtmlDataString replaces it with a nine-digit zero-padded number, so the
        /// header keeps its length after substitution. StartSelection and EndSelection reuse
        /// markers 3 and 4. The verbatim string keeps its line breaks and the leading spaces of the
        /// continuation lines, and all of these count in HeaderHTML.Length.
        /// </summary>
        private const string HeaderHTML = @"Version:0.9      
                                        StartHTML:<<<<<<<<1      
                                        EndHTML:<<<<<<<<2      
                                        StartFragment:<<<<<<<<3      
                                        EndFragment:<<<<<<<<4      
                                        StartSelection:<<<<<<<<3      
                                        EndSelection:<<<<<<<<4";

        /// <summary>
        /// GetHtmlDataString looks for these marker comments in its input to see whether the
        /// fragment is already delimited. It writes the markers itself when they are absent.
        /// </summary>
        public const string StartFragment = "<!--StartFragment-->";
        public const string EndFragment = "<!--EndFragment-->";

        /// <summary>
        /// Designer constructor. It builds the controls and passes the message label and both
        /// picture boxes to clsCommon.ImageLogo. Used on its own, it leaves the lists empty, so
        /// Load reports the missing PNR and closes the form.
        /// </summary>
        public frmQuotation()
        {
            InitializeComponent();

            clsCommon.ImageLogo(lblImageMessage, agencyLogo, SOLSARIALogo);
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the controls exist before any data is
        /// stored. The lists and the fare object are kept as references to the caller's objects.
        /// </summary>
        public frmQuotation(List<PNRSegment> lstPNRSegment, List<PNRTicket> lstPNRTicket, FareFiled fareFiled, double penalty, double grandTotal)
            : this()
        {
            try
            {
                // Runs before any assignment. If it throws, the message is shown and all five
                // fields keep their empty defaults, so Load later reports that the PNR was not
                // found.
                clsFP.GetSegmentTerminalDetail(TE, lstPNRSegment);
                mlstPNRSegment = lstPNRSegment;
                mlstPNRTicket = lstPNRTicket;
                mfarefiled = fareFiled;
                mTotalPenaltyandGST = penalty;
                mGrandTotal = grandTotal;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, clsCommon.GlbStrApp, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Sends ".CD" plus the airport code through clsFP.SendCommandAndGetResult and cuts a name
        /// from fixed positions in the reply. A reply with no "@" is returned whole, so the row
        /// then shows the raw reply text.
        /// </summary>
        public string CityCodeToCityName(string cityCode)
        {
            try
            {
                string cityData = clsFP.SendCommandAndGetResult(".CD" + cityCode);

                if (cityData.Contains("@"))
                {
                    // Moves past the first "@". The next line then skips three more characters and
                    // keeps 28, trimmed. With "@" at index 10, original characters 14 through 41
                    // are kept. Fewer than 31 characters after the "@" make Substring throw
                    // ArgumentOutOfRangeException, which is passed up to the HTML builder.
                    cityData = cityData.Substring(cityData.IndexOf("@") + 1);
                    cityData = cityData.Substring(3, 28).Trim();
                }
                return cityData;
            }
            catch
            {
                // The bare throw passes the exception up with its original stack trace. This
                // try/catch pattern is used throughout the form.
                throw;
            }
        }

        /// <summary>
        /// Compares the shared application title, exactly and case-sensitively, with a fixed title
        /// and sets IsAppPIF to true on a match. A later non-matching call returns the stored value
        /// instead of false.
        /// </summary>
        private Boolean IsApplicationPIF()
        {
            try
            {
                if (clsCommon.GlbStrApp == "Post Issuance Facilitator")
                {
                    IsAppPIF = true;
                }
                return IsAppPIF;
            }
            catch (Exception)
            {

                throw;
            }
        }

        private void frmQuotation_Load(object sender, EventArgs e)
        {
            try
            {
                // Makes Excel the default choice. With one of the grouped buttons checked,
                // GenerateFiles never reaches its last branch with FilePath still naming the
                // folder itself.
                rdoExcel.Checked = true;
                //Create directory
                string FilePath = Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);

                // This is the first call to IsApplicationPIF, and it fixes IsAppPIF for the rest
                // of the form's life. GenerateFiles later rebuilds the same folder path from the
                // field.
                FilePath += IsApplicationPIF() ? @"\PAT Quotations" : @"\Quotations";

                // Checked before the licensing call and before any file is deleted, so an empty
                // ticket list causes no remote call and no deletion. PerformClick closes the form
                // through btnClose_Click, and return ends Load.
                if (mlstPNRTicket.Count <= 0)
                {
                    MessageBox.Show("GalileoPNR not found, cannot generate file", clsCommon.GlbStrApp, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    btnClose.PerformClick();
                    return;
                }

                if (IsAppPIF)
                {
                    // Looks up agency contact details by the first ticket's PNR. The returned
                    // object supplies the landline, email and travel desk lines in FormatForPIF.
                    // The client is closed straight after this single call.
                    quo = prodLic.GetAgencyInfo(mlstPNRTicket[0].GalileoPNR);
                    prodLic.Close();
                }

                // A missing folder is created. An existing one is emptied instead, so every
                // session starts without earlier quotation files.
                DirectoryInfo di = new DirectoryInfo(FilePath);
                if (!di.Exists)
                {
                    di.Create();
                }
                else
                {
                    FileInfo[] files = di.GetFiles("*.*");
                    // The warning appears before any deletion and only when the folder holds
                    // files. This gives the user a chance to close files that would block the
                    // delete.
                    if (files.Length != 0)
                    {
                        MessageBox.Show("Please close all the file if is in use."
                        , clsCommon.GlbStrApp
                        , MessageBoxButtons.OK
                        , MessageBoxIcon.Warning);
                    }

                    foreach (FileInfo file in files)
                    {
                        try
                        {
                            // Clearing attributes first lets File.Delete remove read-only files,
                            // which would otherwise throw UnauthorizedAccessException. A file that
                            // still cannot be deleted, such as one open in another program, ends
                            // the loop through the rethrow. The remaining files are left in place
                            // and the error is shown by the outer catch.
                            file.Attributes = FileAttributes.Normal;
                            File.Delete(file.FullName);
                        }
                        catch
                        {
                            throw;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged through clsFP.FPCommandLog and shown, but the form stays open.
                // A later Generate then works with whatever state Load reached before the failure.
                clsFP.FPCommandLog(ex.Message);
                MessageBox.Show(ex.Message, clsCommon.GlbStrApp, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Renders FormatForPIF's HTML into an A4 PDF at the given path, whatever the value of
        /// IsAppPIF. The file is created or overwritten with FileShare.None, so opening the stream
        /// throws if another program holds the file.
        /// </summary>
        public void pdf(string path)
        {
            try
            {
                string FullHTML = FormatForPIF();
                Document doc = new Document(PageSize.A4);  //PDF 
                FileStream stream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
                PdfWriter pdf = PdfWriter.GetInstance(doc
                    , stream);

                // The document must be open before XMLWorker writes into it. The page events are
                // attached afterwards but before any page is completed, so they still run for the
                // first page.
                doc.Open();

                // Setting PageEvent a second time on an iTextSharp PdfWriter adds a handler rather
                // than replacing the first. As a result, Footer and Header both run at the end of
                // every page.
                pdf.PageEvent = new Footer();
                pdf.PageEvent = new Header();

                StringReader strReader = new StringReader(FullHTML);

                // XMLWorker parses the builder output as XHTML and lays it out into doc. The tags
                // therefore have to nest and close properly for the quotation table to come out
                // whole.
                XMLWorkerHelper.GetInstance().ParseXHtml(pdf, doc, strReader);

                // Closing the document finishes the last page, which fires OnEndPage for it, and
                // writes the end of the PDF. Only after this is the writer disposed.
                doc.Close();
                pdf.Dispose();
                // iTextSharp.LGPLv2.Core's writer flushes the stream it was given but leaves it
                // open, so it is closed here.
                stream.Dispose();
                strReader.Dispose();
                doc.Dispose();
                MessageBox.Show("Your File is ready and Saved to following Location " + Environment.NewLine + path, clsCommon.GlbStrApp
                    , MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes the quotation into the Desktop folder prepared in frmQuotation_Load. Excel output
        /// is made by writing the HTML to a temporary .html file, opening it in Excel and saving it
        /// as .xls. Word output is the same HTML saved under a .doc name, and PDF output is rendered by
        /// pdf.
        /// </summary>
        public void GenerateFiles(string fileName)
        {
            try
            {
                // Rebuilds the folder path from the IsAppPIF field, so it matches the folder Load
                // created and emptied.
                string FilePath = Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);

                FilePath += IsAppPIF ? @"\PAT Quotations" : @"\Quotations";

                if (rdoExcel.Checked)
                {
                    string filepat = FilePath + @"\" + fileName + ".xls";
                    // An older .xls with the same PNR name is deleted first. If that file is open,
                    // File.Delete throws and the exception reaches btnGenerate_Click before any
                    // HTML is written.
                    if (File.Exists(filepat))
                    {
                        MessageBox.Show("Please close all the file if is in use.", clsCommon.GlbStrApp, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        File.Delete(filepat);
                    }

                    // FilePath now names the intermediate .html file. The Replace on the following
                    // lines finds no .xls in it, so source holds the same path.
                    FilePath = FilePath + @"\" + fileName + ".html";

                    // fileExists records whether an .html of that name already existed. An
                    // existing file is reused as it is and kept afterwards. A new one is written
                    // here and deleted once the workbook is saved.
                    bool fileExists = false;
                    string source = FilePath.Replace(".xls", ".html");
                    if (File.Exists(FilePath))
                    {
                        fileExists = true;
                    }
                    else
                    {
                        StreamWriter Htmlfile = new StreamWriter(source);
                        string Html = IsAppPIF ? FormatForPIF() : CommonFormat();
                        Htmlfile.Write(Html);
                        Htmlfile.Close();
                    }

                    // Splits source into folder and file name by reading it as a DirectoryInfo and
                    // removing the name, which leaves a trailing backslash. The folder is then
                    // listed with the name as the search pattern, so the loop runs once when the
                    // .html exists. path + f.Name rebuilds the full path.
                    string path = source;
                    DirectoryInfo di = new DirectoryInfo(path);
                    string name = di.Name;
                    path = path.Replace(name, "");
                    di = new DirectoryInfo(path);
                    FileInfo[] file = di.GetFiles(name);
                    foreach (FileInfo f in file)
                    {

                        // Excel is started for each matching file, and Quit runs in finally, so
                        // Excel is asked to exit even when opening, editing or saving throws.
                        Microsoft.Office.Interop.Excel.Application ExcelApp = null;
                        try
                        {
                            ExcelApp = new Microsoft.Office.Interop.Excel.Application();

                            // Excel opens the HTML file and turns its table markup into cells.
                            // Every optional argument is passed as Type.Missing, which keeps
                            // Excel's defaults.
                            Workbook workbook = ExcelApp.Workbooks.Open(path + f.Name, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                            // Turns off text wrapping on every cell of the active sheet, not only
                            // the cells that were filled.
                            workbook.Application.Cells.WrapText = false;

                            // PIF layout only. Each column B cell in rows 2 to 5 is assigned to
                            // the column E cell on the same row, and column B is then cleared.
                            // Indexes are row then column, counted from 1, so [2, 5] is E2. Font
                            // settings follow for the moved cells.
                            if (IsAppPIF)
                            {
                                workbook.Application.Cells[2, 5] = workbook.Application.Cells[2, 2];
                                workbook.Application.Cells[3, 5] = workbook.Application.Cells[3, 2];
                                workbook.Application.Cells[4, 5] = workbook.Application.Cells[4, 2];
                                workbook.Application.Cells[5, 5] = workbook.Application.Cells[5, 2];

                                workbook.Application.Cells[2, 2] = "";
                                workbook.Application.Cells[3, 2] = "";
                                workbook.Application.Cells[4, 2] = "";
                                workbook.Application.Cells[5, 2] = "";

                                workbook.Application.Cells[2, 5].Font.FontStyle = "Arial";
                                workbook.Application.Cells[2, 5].Font.Size = "7";
                                workbook.Application.Cells[3, 5].Font.FontStyle = "Arial";
                                workbook.Application.Cells[3, 5].Font.Size = "7";
                                workbook.Application.Cells[4, 5].Font.FontStyle = "Arial";
                                workbook.Application.Cells[4, 5].Font.Size = "7";

                                // This FontStyle assignment covers the whole sheet, whereas size 7
                                // is set only on E2 to E5.
                                workbook.Application.Cells.Font.FontStyle = "Arial";
                                workbook.Application.Cells[5, 5].Font.Size = "7";
                            }


                            // Same base name and folder with the .xls extension. xlExcel5 selects
                            // the Excel 5.0/95 binary workbook format, which matches that
                            // extension.
                            source = source.Replace(".html", ".xls");
                            workbook.SaveAs(source, Microsoft.Office.Interop.Excel.XlFileFormat.xlExcel5,
                                Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                            // The workbook is closed before the .html is deleted, so Excel no
                            // longer holds the file. A pre-existing .html, marked by fileExists,
                            // is kept.
                            workbook.Close(Type.Missing, Type.Missing, Type.Missing);
                            if (!fileExists) { File.Delete(path + name); }
                            MessageBox.Show("Your File is ready and Saved to following Location " + Environment.NewLine + source, clsCommon.GlbStrApp, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        catch
                        {
                            throw;
                        }
                        finally
                        {
                            if (ExcelApp != null)
                            {
                                ExcelApp.Quit();
                            }
                        }

                    }
                }
                else if (rdoPdf.Checked)
                {
                    // The PDF builds its HTML through FormatForPIF inside pdf, even when IsAppPIF
                    // is false.
                    pdf(FilePath + @"\" + fileName + ".pdf");
                }
                else
                {
                    // Copy is handled in btnGenerate_Click and Load checks Excel, so this branch
                    // is reached with Word selected. The file holds the same HTML as the other
                    // outputs and differs only in its extension.
                    if (rdoWord.Checked)
                    {
                        FilePath = FilePath + @"\" + fileName + ".doc";
                    }

                    // StreamWriter opened on a path overwrites any existing file of that name.
                    StreamWriter file = new StreamWriter(FilePath);
                    string Html = IsAppPIF ? FormatForPIF() : CommonFormat();
                    file.Write(Html);
                    file.Close();
                    MessageBox.Show("Your File is ready and Saved to following Location " + Environment.NewLine + FilePath, clsCommon.GlbStrApp, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Builds the branded layout. An outer table holds a header block with the date and agency
        /// contacts, a notice paragraph, an offer table with one row per segment and a total row,
        /// and closing contact and notice text. Output differs by selected format in a few cells:
        /// the logo cell, line breaks in the notice and cabin cells, the separator rows between
        /// segments, and the last notice sentences.
        /// </summary>
        private string FormatForPIF()
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                string CorpEmail = quo.CorporateEmail;
                string CorpLandline = quo.CorporateLandline;
                string Tcname = quo.TCName;

                string TravelDesk = quo.TravelDesk;
                string TravelDeskEmail = quo.TravelDeskEmail;
                string TravelDeskTelephone = quo.TravelDeskTelephone;

                // Every value below is recomputed for each segment, including those that depend
                // only on mfarefiled or the first ticket. Each iteration makes two city lookups,
                // so three segments mean six lookups.
                for (int i = 0; i < mlstPNRSegment.Count; i++)
                {
                    string date = DateTime.Now.ToString("MMM dd,yyyy");
                    // A fare string shorter than three characters makes Substring throw. A
                    // remainder with a decimal point, a separator or no digits makes
                    // Convert.ToInt32 throw. Either exception reaches btnGenerate_Click, and no
                    // file is written.
                    string total = mfarefiled.TotalFare.Substring(3);
                    string basefare = mfarefiled.BaseFare.Substring(3);
                    int tax = Convert.ToInt32(total) - Convert.ToInt32(basefare);

                    string strFromcode = mlstPNRSegment[i].DepartureAirport;
                    strFromcode = CityCodeToCityName(strFromcode);
                    string strStartTime = mlstPNRSegment[i].DepartureTime;
                    // Inserts a colon after the first two characters, so "0930" becomes "09:30". A
                    // value with fewer than two characters throws, and a three-digit "930" becomes
                    // "93:0".
                    strStartTime = strStartTime.Substring(0, 2) + ":" + strStartTime.Substring(2);
                    string DepTerminalDetail = mlstPNRSegment[i].DepartureTerminal;
                    string strFromlocationcode = mlstPNRSegment[i].DepartureAirport;
                    string strTocode = mlstPNRSegment[i].ArrivalAirport;
                    strTocode = CityCodeToCityName(strTocode);
                    string strArrivalTime = mlstPNRSegment[i].ArrivalTime;
                    strArrivalTime = strArrivalTime.Substring(0, 2) + ":" + strArrivalTime.Substring(2);
                    string ArrTerminalDetail = mlstPNRSegment[i].ArrivalTerminal;
                    string strTolocationcode = mlstPNRSegment[i].ArrivalAirport;
                    string ArrDate = mlstPNRSegment[i].ArrivalDate;
                    string AccCode = mlstPNRTicket[0].AccountCode;
                    // Only presence matters here: any non-empty account code on the first ticket
                    // labels every row Corporate, and an empty or null one labels them Public.
                    AccCode = string.IsNullOrEmpty(AccCode) ? "Public" : "Corporate";
                    string Model = mlstPNRSegment[i].Equipment;
                    string Baggage = mlstPNRSegment[i].Baggage;
                    // An empty baggage value leaves the line blank instead of printing a label
                    // with nothing after it.
                    Baggage = string.IsNullOrEmpty(Baggage) ? "" : "Baggage : " + Baggage;
                    string FlightArl = mlstPNRSegment[i].Flight;
                    string FlightMumb = mlstPNRSegment[i].FlightNumber;
                    // Duration holds FlightDate and is printed after the departure time in the
                    // Departure cell. The journey time, JouTime, fills the Duration column.
                    string Duration = mlstPNRSegment[i].FlightDate;
                    string JouTime = mlstPNRSegment[i].flighingTime;
                    string PaxType = mlstPNRTicket[0].PaxType;
                    // Uses substring tests on the first ticket's code. ADT and CHD become words;
                    // any other code, such as INF, is printed as written. A null PaxType throws
                    // NullReferenceException here.
                    if (PaxType.Contains("ADT"))
                    { PaxType = "Adult"; }
                    else if (PaxType.Contains("CHD"))
                    { PaxType = "Child"; }
                    else if (PaxType.Contains("Infant"))
                    { PaxType = "Infant"; }

                    string AirlineCode = mlstPNRSegment[i].Flight;
                    // Matches the Flight value by substring against three carrier codes to choose
                    // a display name and, further down, a logo. Because Contains is used, a value
                    // that includes one of those letter pairs anywhere also matches. The first
                    // test that succeeds wins.
                    if (AirlineCode.Contains("AI"))
                    {
                        AirlineCode = "Air India";
                    }
                    else if (AirlineCode.Contains("9W"))
                    {
                        AirlineCode = "Jet Airways";
                    }
                    else if (AirlineCode.Contains("UK"))
                    {
                        AirlineCode = "British Airways";
                    }



                    // The first segment opens the whole document: the outer layout table, the
                    // header block, the notice, and the offer table with its title and headings.
                    // It then writes its own row. Later segments only append rows to the offer
                    // table, which stays open until after the loop.
                    if (i == 0)
                    {
                        sb.Append("");
                        sb.Append("<table style='width:100%;background-color:#fff!important;' cellpadding='0' cellspacing='0' >");

                        sb.Append("<tr>");
                        sb.Append("<td>");
                        sb.Append("<table cellspacing='0' style='width: 100%; vertical-align:top; '>");
                        sb.Append("<tr>");
                        sb.Append("<td style='height:30px' colspan='2'></td>");
                        sb.Append("</tr>");
                        sb.Append("<tr>");
                        sb.Append("<td>");
                        sb.Append("<table cellspacing='0' style='width: 100%; vertical-align:top;'>");
                        sb.Append("<tr>");
                        sb.Append("<td style='text-align: left;font-family:Arial; font-size: 8px;'>");
                        sb.Append("<table style='width: 100%; vertical-align:top; '>");
                        sb.Append("<tr>");
                        // In the PDF the logo comes from the Header page event, so this cell only
                        // keeps a 200px-wide blank space.
                        if (rdoPdf.Checked)
                        {
                            sb.Append("<td style='width:200px'></td>");
                        }
                        else
                        {
                            sb.Append("<td><img src='https://patindia.contosovoyages.example/Images/logo_quotation.png' alt='Logo' style='width:200px' /></td>");

                        }
                        // The labels in this cell line up one for one with the values in the next
                        // cell: date, agency name, landline and email, each followed by <br />.
                        sb.Append("<td style='text-align: left; font-family: Arial; font-size: 8px; width: 15%'>");
                        sb.Append("<table style='width: 100%; vertical-align: top;'>");
                        sb.Append("<tr>");
                        sb.Append("<td style='text-align: left; font-family: Arial; font-size: 8px;'>Date:&nbsp;&nbsp;&nbsp;<br />");
                        sb.Append("Agency:&nbsp;&nbsp;&nbsp;<br />");
                        sb.Append("Telephone:&nbsp;&nbsp;&nbsp;<br />");
                        sb.Append("Agency e-mail:&nbsp;&nbsp;&nbsp;<br />");
                        sb.Append("</td>");
                        sb.Append("</tr>");
                        sb.Append("</table>");
                        sb.Append("</td>");
                        sb.Append("<td style='text-align: left; font-family: Arial; font-size: 8px; width: 40%'>");
                        sb.Append("<table style='width: 100%; vertical-align: top;'>");
                        sb.Append("<tr>");
                        sb.Append("<td style='text-align: left; font-family: Arial; font-size: 8px;'>&nbsp;&nbsp;&nbsp;" + date + "<br />");
                        sb.Append("&nbsp;&nbsp;&nbsp;CONTOSO VOYAGES<br />");
                        sb.Append("&nbsp;&nbsp;&nbsp;" + CorpLandline + "<br />");
                        sb.Append("&nbsp;&nbsp;&nbsp;" + CorpEmail + "<br />");

                        sb.Append("</td>");
                        sb.Append("</tr>");
                        sb.Append("</table>");
                        sb.Append("</td>");
                        sb.Append("</tr>");
                        sb.Append("</table>");
                        sb.Append("</td>");
                        sb.Append("</tr>");
                        sb.Append("</table>");
                        sb.Append("</td>");
                        sb.Append("</tr>");
                        sb.Append("</table>");
                        sb.Append("</td>");
                        sb.Append("</tr>");
                        sb.Append("<tr>");
                        sb.Append("<td style='height:10px'></td>");
                        sb.Append("</tr>");
                        sb.Append("<tr>");

                        // Excel gets a line break between the two sentences of the notice, while
                        // the other formats keep them in one paragraph.
                        if (rdoExcel.Checked)
                        {
                            sb.Append("<td style='text-align: left; padding-left:10px; font-family:Arial; font-size: 8px;'>Please refer to the proposal(s) below for your travel arrangements. Please note that an offer is not a confirmed reservation nor does it entitle you to travel on the listed flight(s).<br/>We therefore encourage you to contact us promptly in order to confirm one or more offer(s).</td>");
                        }
                        else
                        {
                            sb.Append("<td style='text-align: left; padding-left:10px; font-family:Arial; font-size: 8px;'>Please refer to the proposal(s) below for your travel arrangements. Please note that an offer is not a confirmed reservation nor does it entitle you to travel on the listed flight(s). We therefore encourage you to contact us promptly in order to confirm one or more offer(s).</td>");
                        }
                        sb.Append("</tr>");
                        sb.Append("<tr>");
                        sb.Append("<td style='height:10px'></td>");
                        sb.Append("</tr>");
                        sb.Append("<tr>");
                        sb.Append("<td style='padding-bottom:10px'>");
                        sb.Append("<table style='width: 100%; border-left: 2px solid #ccc; border-right: 2px solid #ccc; border-top: 2px solid #ccc; border-bottom: 2px solid #ccc; ' cellspacing='0'>");
                        sb.Append("<tr>");
                        // The title spans six columns. Flight, Departure, Arrival, the two-column
                        // Duration and Fare Type give 1 + 1 + 1 + 2 + 1 = 6, and the total row
                        // after the loop uses the same span.
                        sb.Append("<td colspan='6' style='font-size: 8px; height: 25px; font-weight: bold; color: #06F; padding: 5px; font-family: Arial; font-size: 8px; border-bottom: 2px solid #CCC;  '>Offer 1 changed Itinerary </td>");
                        sb.Append("</tr>");
                        sb.Append("<tr style='font-size: 8px; border:2px solid #ccc; padding: 10px; height: 24px; font-family: arial;background-color:#edeaea'>");
                        sb.Append("<th scope='col' style='border-right: 2px solid #ccc;  border-bottom: 2px solid #ccc;text-align:center '>Flight</th>");
                        sb.Append("<th scope='col' style='border-right: 2px solid #ccc;  border-bottom: 2px solid #ccc;text-align:center '>Departure</th>");
                        sb.Append("<th scope='col' style='border-right: 2px solid #ccc;  border-bottom: 2px solid #ccc;text-align:center '>Arrival</th>");
                        sb.Append("<th colspan='2' scope='col' style='border-right: 2px solid #ccc;   border-bottom: 2px solid #ccc;text-align:center '>Duration</th>");
                        sb.Append("<th scope='col' style='border-bottom: 2px solid #ccc;text-align:center'>Fare Type (INR)</th>");
                        sb.Append("</tr>");
                        sb.Append("<tr>");
                        // The logo image and the display name are chosen by the name set above. An
                        // unmatched carrier gets a cell with only the raw flight value, number and
                        // equipment.
                        if (AirlineCode.Contains("Air India"))
                        {
                            sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 0px; padding-bottom: 4px; border-right: 2px solid #ccc;border-bottom: 2px solid #ccc;  font-family: Arial; font-size: 8px; width: 10%; '><img alt='Logo Not Found' src='https://patindia.contosovoyages.example/Images/AirLogo/smAI.gif' /><br />" + AirlineCode + " " + FlightArl + "-" + FlightMumb + " " + Model + "<br /></td>");
                        }
                                
                        else if (AirlineCode.Contains("Jet Airways"))
                        {
                            sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 0px; padding-bottom: 4px; border-right: 2px solid #ccc;border-bottom: 2px solid #ccc;  font-family: Arial; font-size: 8px; width: 10%; '><img alt='Logo Not Found' src='https://patindia.contosovoyages.example/Images/AirLogo/sm9w.gif' /><br />" + AirlineCode + " " + FlightArl + "-" + FlightMumb + " " + Model + "<br /></td>");
                        }
                                
                        else if (AirlineCode.Contains("British Airways"))
                        {
                            sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 0px; padding-bottom: 4px; border-right: 2px solid #ccc;border-bottom: 2px solid #ccc;  font-family: Arial; font-size: 8px; width: 10%; '><img alt='Logo Not Found' src='https://patindia.contosovoyages.example/Images/AirLogo/smuk.gif' /><br />" + AirlineCode + " " + FlightArl + "-" + FlightMumb + " " + Model + "<br /></td>");
                        }
                        else
                        {
                            sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 0px; padding-bottom: 4px; border-right: 2px solid #ccc;border-bottom: 2px solid #ccc;  font-family: Arial; font-size: 8px; width: 10%; '>" + FlightArl + "-" + FlightMumb + " " + Model + "<br /></td>");
                        }
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 0px; padding-bottom: 4px; border-right: 2px solid #ccc;border-bottom: 2px solid #ccc; font-family: Arial; font-size: 8px; width: 10%; '>" + strStartTime + "," + Duration + " " + strFromcode + " (" + strFromlocationcode + "), Terminal " + DepTerminalDetail + "<br /></td>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 0px; padding-bottom: 4px; border-right: 2px solid #ccc;border-bottom: 2px solid #ccc; font-family: Arial; font-size: 8px; width: 10%; '>" + strArrivalTime + "," + ArrDate + " " + strTocode + " (" + strTolocationcode + "), Terminal " + ArrTerminalDetail + "<br /></td>");
                        sb.Append("<td colspan='2' style='padding-left: 4px; padding-right: 4px; padding-top: 0px; padding-bottom: 4px; border-right: 2px solid #ccc;border-bottom: 2px solid #ccc; font-family: Arial; font-size: 8px; width: 5%;text-align:center  '>" + JouTime + "</td>");
                        // The Fare Type column holds a nested table with two rows of seven cells.
                        // The heading row has two blank cells, then Base, Tax, Total, Other and
                        // Fee. The value row has the fare category, passenger type, base, tax,
                        // total, cabin and baggage, and the change fee.
                        sb.Append("<td style=' padding:0px;  font-family: Arial; font-size: 8px; width: 50%;'>");
                        sb.Append("<table cellspacing='0' cellpadding='0' style='width: 100%; border-color: #ccc !important; text-align:center; vertical-align: top;'>");
                        sb.Append("<tbody>");
                        sb.Append("<tr>");
                        sb.Append("<td style=' border-bottom:2px solid #ccc; '>");
                        sb.Append("<table cellspacing='0' cellpadding='0' style='width: 100%; vertical-align: top; border-color: #ccc !important; '>");
                        sb.Append("<tbody>");
                        sb.Append("<tr style='vertical-align:top; padding-top:0px; text-align:center; margin-top:0px;'>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 8px; border-right: 2px solid #fff; vertical-align: top; width: 13%;' > </td>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 8px; border-right: 2px solid #ccc; vertical-align: top; width: 10%; '></td>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 8px; border-right: 2px solid #ccc; vertical-align: top; width: 9%; '>Base</td>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 8px; border-right: 2px solid #ccc; vertical-align: top; width: 13%; '>Tax</td>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 8px; border-right: 2px solid #ccc; vertical-align: top; width: 9%; '>Total</td>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 8px; border-right: 2px solid #ccc; vertical-align: top; width: 23%; '>Other</td>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 8px; vertical-align: top; width: 24%; '>Fee</td>");
                        sb.Append("</tr>");
                        sb.Append("</tbody>");
                        sb.Append("</table>");
                        sb.Append("</td>");
                        sb.Append("</tr>");
                        sb.Append("<tr>");
                        sb.Append("<td style=' border-bottom:2px solid #ccc; '>");
                        sb.Append("<table cellspacing='0' cellpadding='0' style='width: 100%; vertical-align: top; border-color: #ccc !important; '>");
                        sb.Append("<tbody>");
                        sb.Append("<tr style='vertical-align: top; padding-top: 0px; text-align: center; margin-top: 0px;'>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 8px; border-right: 2px solid #ccc; vertical-align: middle; width: 13%;' >" + AccCode + "</td>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 8px; border-right: 2px solid #ccc; vertical-align: middle; width: 10%; '>" + PaxType + " </td>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 8px; border-right: 2px solid #ccc; vertical-align: middle; width: 9%; '>" + basefare + " </td>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 8px; border-right: 2px solid #ccc; vertical-align: middle; width: 13%; '>" + tax + " </td>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 8px; border-right: 2px solid #ccc; vertical-align: middle; width: 9%; '>" + total + " </td>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 10px; padding-bottom: 10px; font-family: Arial; font-size: 8px; border-right: 2px solid #ccc; vertical-align: top; width: 23%; '><br />Cabin : " + mfarefiled.FareType + "<br />" + Baggage + "<br /><br /><br /></td>");
                        // The Fee cell shows mfarefiled.changeFeeAmount as stored. The penalty
                        // passed to the constructor appears only in CommonFormat.
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 8px; vertical-align: middle; width: 24%; '>Reissue:" + mfarefiled.changeFeeAmount + "</td>");
                        sb.Append("</tr>");
                        sb.Append("</tbody>");
                        sb.Append("</table>");
                        sb.Append("</td>");
                        sb.Append("</tr>");
                        sb.Append("</tbody>");
                        sb.Append("</table>");
                        sb.Append("</td>");
                        sb.Append("</tr>");
                    }

                    if (i != 0)
                    {
                        // Formats other than Excel get an empty row before each later segment's
                        // row. Excel output places the rows directly after one another.
                        if (!rdoExcel.Checked)
                        {
                            sb.Append("<tr>");
                            sb.Append("</tr>");
                        }

                        sb.Append("<tr>");
                        if (AirlineCode.Contains("Air India"))
                        {
                            sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 0px; padding-bottom: 4px; border-right: 2px solid #ccc;border-bottom: 2px solid #ccc;  font-family: Arial; font-size: 8px; width: 10%; '><img alt='Logo Not Found' src='https://patindia.contosovoyages.example/Images/AirLogo/smAI.gif' /><br />" + AirlineCode + " " + FlightArl + "-" + FlightMumb + " " + Model + "<br /></td>");
                        }

                        else if (AirlineCode.Contains("Jet Airways"))
                        {
                            sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 0px; padding-bottom: 4px; border-right: 2px solid #ccc;border-bottom: 2px solid #ccc;  font-family: Arial; font-size: 8px; width: 10%; '><img alt='Logo Not Found' src='https://patindia.contosovoyages.example/Images/AirLogo/sm9w.gif' /><br />" + AirlineCode + " " + FlightArl + "-" + FlightMumb + " " + Model + "<br /></td>");
                        }

                        else if (AirlineCode.Contains("British Airways"))
                        {
                            sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 0px; padding-bottom: 4px; border-right: 2px solid #ccc;border-bottom: 2px solid #ccc;  font-family: Arial; font-size: 8px; width: 10%; '><img alt='Logo Not Found' src='https://patindia.contosovoyages.example/Images/AirLogo/smuk.gif' /><br />" + AirlineCode + " " + FlightArl + "-" + FlightMumb + " " + Model + "<br /></td>");
                        }
                        else
                        {
                            sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 0px; padding-bottom: 4px; border-right: 2px solid #ccc;border-bottom: 2px solid #ccc;  font-family: Arial; font-size: 8px; width: 10%; '>" + FlightArl + "-" + FlightMumb + " " + Model + "<br /></td>");
                        }
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 0px; padding-bottom: 4px; border-right: 2px solid #ccc;border-bottom: 2px solid #ccc; font-family: Arial; font-size: 8px; width: 10%; '>" + strStartTime + "," + Duration + " " + strFromcode + " (" + strFromlocationcode + "), Terminal " + DepTerminalDetail + "<br /></td>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 0px; padding-bottom: 4px; border-right: 2px solid #ccc;border-bottom: 2px solid #ccc; font-family: Arial; font-size: 8px; width: 10%; '>" + strArrivalTime + "," + ArrDate + " " + strTocode + " (" + strTolocationcode + "), Terminal " + ArrTerminalDetail + "<br /></td>");
                        sb.Append("<td colspan='2' style='padding-left: 4px; padding-right: 4px; padding-top: 0px; padding-bottom: 4px; border-right: 2px solid #ccc;border-bottom: 2px solid #ccc; font-family: Arial; font-size: 8px; width: 5%;text-align:center  '>" + JouTime + "</td>");
                        sb.Append("<td style=' padding:0px;  font-family: Arial; font-size: 8px; width: 50%;'>");
                        sb.Append("<table cellspacing='0' cellpadding='0' style='width: 100%; border-color: #ccc !important; text-align:center; vertical-align: top;'>");
                        sb.Append("<tbody>");
                        sb.Append("<tr>");
                        sb.Append("<td style=' border-bottom:2px solid #ccc; '>");
                        sb.Append("<table cellspacing='0' cellpadding='0' style='width: 100%; vertical-align: top; border-color: #ccc !important; '>");
                        sb.Append("<tbody>");
                        sb.Append("<tr style='vertical-align: top; padding-top: 0px; text-align: center; margin-top: 0px;'>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 8px; border-right: 2px solid #ccc; vertical-align: middle; width: 13%;' >" + AccCode + "</td>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 8px; border-right: 2px solid #ccc; vertical-align: middle; width: 10%; '>" + PaxType + " </td>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 8px; border-right: 2px solid #ccc; vertical-align: middle; width: 9%; '>" + basefare + " </td>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 8px; border-right: 2px solid #ccc; vertical-align: middle; width: 13%; '>" + tax + " </td>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 8px; border-right: 2px solid #ccc; vertical-align: middle; width: 9%; '>" + total + " </td>");
                        // Excel gets a compact cabin cell. The other formats pad it with line
                        // breaks above and below.
                        if (rdoExcel.Checked)
                        {
                            sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 10px; padding-bottom: 10px; font-family: Arial; font-size: 8px; border-right: 2px solid #ccc; vertical-align: top; width: 23%; '>Cabin : " + mfarefiled.FareType + "<br />" + Baggage + "</td>");
                        }
                        else
                        {
                            sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 10px; padding-bottom: 10px; font-family: Arial; font-size: 8px; border-right: 2px solid #ccc; vertical-align: top; width: 23%; '><br /><br />Cabin : " + mfarefiled.FareType + "<br />" + Baggage + "<br /><br /><br /><br /></td>");
                        }
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 8px; vertical-align: middle; width: 24%; '>Reissue:" + mfarefiled.changeFeeAmount + "</td>");
                        sb.Append("</tr>");
                        sb.Append("</tbody>");
                        sb.Append("</table>");
                        sb.Append("</td>");
                        sb.Append("</tr>");
                        sb.Append("</tbody>");
                        sb.Append("</table>");
                        sb.Append("</td>");
                        sb.Append("</tr>");
                    }
                }
                // Runs once after the loop. With an empty segment list, only this row and the
                // closing tags that follow are produced.
                sb.Append("<tr>");
                sb.Append("<td colspan='6' style='font-size: 9px; padding-left: 5px; height: 30px; font-family: Arial;  border-top: 2px solid #CCC; '><b>Total Additional Collection " + mGrandTotal + ".</b><br/>Penalty fees may apply in addition to any difference in the fare. Please contact your agent for more details.</td>");
                sb.Append("</tr>");

                // Closes the offer table and the outer cell and row that hold it; both were opened
                // for the first segment.
                sb.Append("</table>");
                sb.Append("</td>");
                sb.Append("</tr>");
                sb.Append("<tr>");
                sb.Append("<td style='height:10px'></td>");
                sb.Append("</tr>");

                sb.Append("<tr>");
                sb.Append("<td style='height:10px'></td>");
                sb.Append("</tr>");

                sb.Append("<tr>");
                sb.Append("<td style='text-align: left;font-family:Arial; font-size: 8px;'>IMPORTANT:-</td>");
                sb.Append("</tr>");
                sb.Append("<tr>");

                // The closing text comes in three versions. Excel breaks the final two sentences
                // with <br/>, and Word runs them together. PDF leaves them out, because the Footer
                // page event draws the same notice on every page.
                if (rdoExcel.Checked)
                {
                    sb.Append("<td style='text-align: left;font-family:Arial; font-size: 8px;'>Fares are not guaranteed until the booking is ticketed.<br />A time limit is automatically generated if a reservation is on hold. There is no manual adjustment to the time limit permitted.<br />We recommend that you carry your hotel confirmation documentation, flight tickets, credit card(s) and your travel itinerary.<br />Please let us know for any further assistance.<br /> <br /><br />" + Tcname + TravelDesk + "<br /> CONTOSO VOYAGES<br /> Tel. : " + TravelDeskTelephone + "<br />" + TravelDeskEmail + "<br /> <br />contosovoyages.example/in<br /> <br />Please see below for the Emergency Travel Service (ETS) Centre contact numbers:<br />Hours of Operation: 1900 - 0900 Monday-Friday<br />24 hours- Saturday/ Sunday /Holidays<br /><br />Toll Free within India:1800 000 0000<br />For callers outside India, please dial: 0124-0000001 or 0124-0000002 or 0124-0000003 or 0124-0000004. <br /><br /> <br /><br />Contoso Voyages ('CV') is a joint venture that is not wholly-owned by Contoso Holdings or any of its subsidiaries ('Contoso').<br/>Contoso Voyages, Contoso and the Contoso logo are trademarks of Contoso, and are used under limited license.</td>");
                }
                else if(rdoPdf.Checked)
                {
                    sb.Append("<td style='text-align: left;font-family:Arial; font-size: 8px;'>Fares are not guaranteed until the booking is ticketed.<br />A time limit is automatically generated if a reservation is on hold. There is no manual adjustment to the time limit permitted.<br />We recommend that you carry your hotel confirmation documentation, flight tickets, credit card(s) and your travel itinerary.<br />Please let us know for any further assistance.<br /> <br /><br />" + Tcname + TravelDesk + "<br /> CONTOSO VOYAGES<br /> Tel. : " + TravelDeskTelephone + "<br />" + TravelDeskEmail + "<br /> <br />contosovoyages.example/in<br /> <br />Please see below for the Emergency Travel Service (ETS) Centre contact numbers:<br />Hours of Operation: 1900 - 0900 Monday-Friday<br />24 hours- Saturday/ Sunday /Holidays<br /><br />Toll Free within India:1800 000 0000<br />For callers outside India, please dial: 0124-0000001 or 0124-0000002 or 0124-0000003 or 0124-0000004. <br /><br /> <br /><br /></td>");
                }
                else
                {
                    sb.Append("<td style='text-align: left;font-family:Arial; font-size: 8px;'>Fares are not guaranteed until the booking is ticketed.<br />A time limit is automatically generated if a reservation is on hold. There is no manual adjustment to the time limit permitted.<br />We recommend that you carry your hotel confirmation documentation, flight tickets, credit card(s) and your travel itinerary.<br />Please let us know for any further assistance.<br /> <br /><br />" + Tcname + TravelDesk + "<br /> CONTOSO VOYAGES<br /> Tel. : " + TravelDeskTelephone + "<br />" + TravelDeskEmail + "<br /> <br />contosovoyages.example/in<br /> <br />Please see below for the Emergency Travel Service (ETS) Centre contact numbers:<br />Hours of Operation: 1900 - 0900 Monday-Friday<br />24 hours- Saturday/ Sunday /Holidays<br /><br />Toll Free within India:1800 000 0000<br />For callers outside India, please dial: 0124-0000001 or 0124-0000002 or 0124-0000003 or 0124-0000004. <br /><br /> <br /><br />Contoso Voyages ('CV') is a joint venture that is not wholly-owned by Contoso Holdings or any of its subsidiaries ('Contoso').Contoso Voyages, Contoso and the Contoso logo are trademarks of Contoso, and are used under limited license.</td>");
                }
                sb.Append("</tr>");
                // Closes the outer layout table opened for the first segment.
                sb.Append("</table>");

                return sb.ToString();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Builds the plainer layout used for Excel, Word and Copy when IsAppPIF is false. It has
        /// no header block or notice text, and it uses 12px fonts. A penalty column showing
        /// mTotalPenaltyandGST takes the place of the Other and Fee cells. The airline name comes
        /// from a ".AD" lookup for each segment instead of a fixed map.
        /// </summary>
        private string CommonFormat()
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                for (int i = 0; i < mlstPNRSegment.Count; i++)
                {
                    // The same parsing rules as in FormatForPIF apply. For XYZ15000 and XYZ12500
                    // the tax is 2500, and malformed fare strings throw before any row is written.
                    string total = mfarefiled.TotalFare.Substring(3);
                    string basefare = mfarefiled.BaseFare.Substring(3);
                    int tax = Convert.ToInt32(total) - Convert.ToInt32(basefare);

                    string strFromcode = mlstPNRSegment[i].DepartureAirport;
                    strFromcode = CityCodeToCityName(strFromcode);
                    string strStartTime = mlstPNRSegment[i].DepartureTime;
                    strStartTime = strStartTime.Substring(0, 2) + ":" + strStartTime.Substring(2);
                    string DepTerminalDetail = mlstPNRSegment[i].DepartureTerminal;
                    string strFromlocationcode = mlstPNRSegment[i].DepartureAirport;
                    string strTocode = mlstPNRSegment[i].ArrivalAirport;
                    strTocode = CityCodeToCityName(strTocode);
                    string strArrivalTime = mlstPNRSegment[i].ArrivalTime;
                    strArrivalTime = strArrivalTime.Substring(0, 2) + ":" + strArrivalTime.Substring(2);
                    string ArrTerminalDetail = mlstPNRSegment[i].ArrivalTerminal;
                    string strTolocationcode = mlstPNRSegment[i].ArrivalAirport;
                    string ArrDate = mlstPNRSegment[i].ArrivalDate;
                    string AccCode = mlstPNRTicket[0].AccountCode;
                    AccCode = string.IsNullOrEmpty(AccCode) ? "Public" : "Corporate";
                    string Model = mlstPNRSegment[i].Equipment;
                    string FlightMumb = mlstPNRSegment[i].FlightNumber;
                    string Duration = mlstPNRSegment[i].FlightDate;
                    string JouTime = mlstPNRSegment[i].flighingTime;
                    string PaxType = mlstPNRTicket[0].PaxType;
                    string Currency = mlstPNRTicket[0].BaseFareCurrency == "INR" ? "INR" : "LKR";
                    if (PaxType.Contains("ADT"))
                    { PaxType = "Adult"; }
                    else if (PaxType.Contains("CHD"))
                    { PaxType = "Child"; }
                    else if (PaxType.Contains("Infant"))
                    { PaxType = "Infant"; }

                    string FlightArl = mlstPNRSegment[i].Flight;
                    string AirlineCode = mlstPNRSegment[i].Flight;

                    bool plogo = false;
                    // A non-blank Flight value is trimmed and sent as ".AD" plus the code. The
                    // reply is padded to at least ten characters, its first ten are dropped, "@"
                    // is removed and the rest is trimmed. PadRight keeps Substring(10) from
                    // throwing, so a four-character reply gives an empty name.
                    if (AirlineCode != null)
                    {
                        if (AirlineCode.Trim() != "")
                        {
                            AirlineCode = AirlineCode.Trim();
                            string cityCommand = clsFP.SendCommandAndGetResult(".AD" + AirlineCode);
                            FlightArl = cityCommand.PadRight(10).Substring(10).Replace("@", "").Trim();
                            // plogo marks that a code was present, so the row shows a logo image
                            // built from the trimmed code. A null or blank code shows the Logo Not
                            // Found text instead, and FlightArl keeps the raw value.
                            plogo = true;
                        }
                    }

                    // The first segment opens an outer table and, inside its second row, the
                    // bordered segment table. The closing tags written after the loop depend on
                    // both tables being open.
                    if (i == 0)
                    {
                        sb.Append("<table>");
                        sb.Append("<tr>");
                        sb.Append("<td style='height:10px'></td>");
                        sb.Append("</tr>");
                        sb.Append("<tr>");
                        sb.Append("<td style='padding-bottom:10px'>");
                        sb.Append("<table style='width: 100%; border-left: 2px solid #ccc; border-right: 2px solid #ccc; border-top: 2px solid #ccc; border-bottom: 2px solid #ccc; ' cellspacing='0'>");
                        // There are four heading cells, so the total row after the loop spans four
                        // columns. The fourth heading is blank and sits above the nested fare
                        // table.
                        sb.Append("<tr style='font-size: 12px; border:2px solid #ccc; padding: 10px; height: 24px; font-family: arial;background-color:#edeaea'>");
                        sb.Append("<th scope='col' style='border-right: 2px solid #ccc;  border-bottom: 2px solid #ccc;text-align:center '>Flight</th>");
                        sb.Append("<th scope='col' style='border-right: 2px solid #ccc;  border-bottom: 2px solid #ccc;text-align:center '>Departure</th>");
                        sb.Append("<th scope='col' style='border-right: 2px solid #ccc;  border-bottom: 2px solid #ccc;text-align:center '>Arrival</th>");
                        sb.Append("<th scope='col' style='border-right: 2px solid #ccc;  border-bottom: 2px solid #ccc;text-align:center '></th>");
                        sb.Append("</tr>");
                        sb.Append("<tr>");
                        if (plogo)
                        {
                            string source = "https://etk.airlinelogos.example:443/work/images/airlineLogos/" + AirlineCode + ".gif";
                            sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 0px; padding-bottom: 4px; border-right: 2px solid #ccc;border-bottom: 2px solid #ccc;  font-family: Arial; font-size: 12px; width: 10%; '><img alt='Logo Not Found' src='" + source + "' height='22' width='22' /><br />" + FlightArl + " " + AirlineCode + "-" + FlightMumb + " " + Model + "<br /></td>");
                        }
                        else
                        {
                            sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 0px; padding-bottom: 4px; border-right: 2px solid #ccc;border-bottom: 2px solid #ccc;  font-family: Arial; font-size: 12px; width: 10%; '>Logo Not Found<br />" + FlightArl + " " + AirlineCode + "-" + FlightMumb + " " + Model + "<br /></td>");
                        }
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 0px; padding-bottom: 4px; border-right: 2px solid #ccc;border-bottom: 2px solid #ccc; font-family: Arial; font-size: 12px; width: 10%; '>" + strStartTime + "," + Duration + " " + strFromcode + " (" + strFromlocationcode + "), Terminal " + DepTerminalDetail + "<br /></td>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 0px; padding-bottom: 4px; border-right: 2px solid #ccc;border-bottom: 2px solid #ccc; font-family: Arial; font-size: 12px; width: 10%; '>" + strArrivalTime + "," + ArrDate + " " + strTocode + " (" + strTolocationcode + "), Terminal " + ArrTerminalDetail + "<br /></td>");
                        sb.Append("<td style=' padding:0px;  font-family: Arial; font-size: 12px; width: 50%;'>");
                        sb.Append("<table cellspacing='0' cellpadding='0' style='width: 100%; border-color: #ccc !important; text-align:center; vertical-align: top;'>");
                        sb.Append("<tbody>");
                        sb.Append("<tr>");
                        sb.Append("<td style=' border-bottom:2px solid #ccc; '>");
                        sb.Append("<table cellspacing='0' cellpadding='0' style='width: 100%; vertical-align: top; border-color: #ccc !important; '>");
                        sb.Append("<tbody>");
                        sb.Append("<tr style='vertical-align:top; padding-top:0px; text-align:center; margin-top:0px;'>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 12px; border-right: 2px solid #fff; vertical-align: top; width: 13%;' > </td>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 12px; border-right: 2px solid #ccc; vertical-align: top; width: 10%; '></td>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 12px; border-right: 2px solid #ccc; vertical-align: top; width: 9%; '>Base</td>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 12px; border-right: 2px solid #ccc; vertical-align: top; width: 13%; '>Tax</td>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 12px; border-right: 2px solid #ccc; vertical-align: top; width: 9%; '>Total</td>");
                        // With the two-column penalty cell, the heading row and the value row of
                        // the nested table both count seven columns, so their cells line up.
                        sb.Append("<td colspan='2' style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 12px; border-right: 2px solid #ccc; vertical-align: top; width: 9%; '>Penalty Charges + GST</td>");
                        sb.Append("</tr>");
                        sb.Append("</tbody>");
                        sb.Append("</table>");
                        sb.Append("</td>");
                        sb.Append("</tr>");
                        sb.Append("<tr>");
                        sb.Append("<td style=' border-bottom:2px solid #ccc; '>");
                        sb.Append("<table cellspacing='0' cellpadding='0' style='width: 100%; vertical-align: top; border-color: #ccc !important; '>");
                        sb.Append("<tbody>");
                        sb.Append("<tr style='vertical-align: top; padding-top: 0px; text-align: center; margin-top: 0px;'>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 12px; border-right: 2px solid #ccc; vertical-align: middle; width: 13%;' >" + AccCode + "</td>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 12px; border-right: 2px solid #ccc; vertical-align: middle; width: 10%; '>" + PaxType + " </td>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 12px; border-right: 2px solid #ccc; vertical-align: middle; width: 9%; '>" + basefare + " </td>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 12px; border-right: 2px solid #ccc; vertical-align: middle; width: 13%; '>" + tax + " </td>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 12px; border-right: 2px solid #ccc; vertical-align: middle; width: 9%; '>" + total + " </td>");
                        // The same penalty total is repeated on every segment row.
                        sb.Append("<td colspan='2' style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 12px; border-right: 2px solid #ccc; vertical-align: middle; width: 9%; '>" + mTotalPenaltyandGST +" </td>");
                        sb.Append("</tr>");
                        sb.Append("</tbody>");
                        sb.Append("</table>");
                        sb.Append("</td>");
                        sb.Append("</tr>");
                        sb.Append("</tbody>");
                        sb.Append("</table>");
                        sb.Append("</td>");
                        sb.Append("</tr>");
                    }

                    if (i != 0)
                    {
                        // Formats other than Excel get an empty row before each later segment's
                        // row.
                        if (!rdoExcel.Checked)
                        {
                            sb.Append("<tr>");
                            sb.Append("</tr>");
                        }

                        sb.Append("<tr>");
                        if (plogo)
                        {
                            string source = "https://etk.airlinelogos.example:443/work/images/airlineLogos/" + AirlineCode + ".gif";
                            sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 0px; padding-bottom: 4px; border-right: 2px solid #ccc;border-bottom: 2px solid #ccc;  font-family: Arial; font-size: 12px; width: 10%; '><img alt='Logo Not Found' src='" + source + "' height='22' width='22' /><br />" + FlightArl + " " + AirlineCode + "-" + FlightMumb + " " + Model + "<br /></td>");
                        }
                        else
                        {
                            sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 0px; padding-bottom: 4px; border-right: 2px solid #ccc;border-bottom: 2px solid #ccc;  font-family: Arial; font-size: 12px; width: 10%; '>Logo Not Found<br />" + FlightArl + " " + AirlineCode + "-" + FlightMumb + " " + Model + "<br /></td>");
                        }
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 0px; padding-bottom: 4px; border-right: 2px solid #ccc;border-bottom: 2px solid #ccc; font-family: Arial; font-size: 12px; width: 10%; '>" + strStartTime + "," + Duration + " " + strFromcode + " (" + strFromlocationcode + "), Terminal " + DepTerminalDetail + "<br /></td>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 0px; padding-bottom: 4px; border-right: 2px solid #ccc;border-bottom: 2px solid #ccc; font-family: Arial; font-size: 12px; width: 10%; '>" + strArrivalTime + "," + ArrDate + " " + strTocode + " (" + strTolocationcode + "), Terminal " + ArrTerminalDetail + "<br /></td>");
                        sb.Append("<td style=' padding:0px;  font-family: Arial; font-size: 12px; width: 50%;'>");
                        sb.Append("<table cellspacing='0' cellpadding='0' style='width: 100%; border-color: #ccc !important; text-align:center; vertical-align: top;'>");
                        sb.Append("<tbody>");
                        sb.Append("<tr>");
                        sb.Append("<td style=' border-bottom:2px solid #ccc; '>");
                        sb.Append("<table cellspacing='0' cellpadding='0' style='width: 100%; vertical-align: top; border-color: #ccc !important; '>");
                        sb.Append("<tbody>");
                        sb.Append("<tr style='vertical-align: top; padding-top: 0px; text-align: center; margin-top: 0px;'>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 12px; border-right: 2px solid #ccc; vertical-align: middle; width: 13%;' >" + AccCode + "</td>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 12px; border-right: 2px solid #ccc; vertical-align: middle; width: 10%; '>" + PaxType + " </td>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 12px; border-right: 2px solid #ccc; vertical-align: middle; width: 9%; '>" + basefare + " </td>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 12px; border-right: 2px solid #ccc; vertical-align: middle; width: 13%; '>" + tax + " </td>");
                        sb.Append("<td style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 12px; border-right: 2px solid #ccc; vertical-align: middle; width: 9%; '>" + total + " </td>");
                        sb.Append("<td colspan='2' style='padding-left: 4px; padding-right: 4px; padding-top: 4px; padding-bottom: 4px; font-family: Arial; font-size: 12px; border-right: 2px solid #ccc; vertical-align: middle; width: 9%; '>" + mTotalPenaltyandGST + " </td>");
                        sb.Append("</tr>");
                        sb.Append("</tbody>");
                        sb.Append("</table>");
                        sb.Append("</td>");
                        sb.Append("</tr>");
                        sb.Append("</tbody>");
                        sb.Append("</table>");
                        sb.Append("</td>");
                        sb.Append("</tr>");
                    }

                }
                // The total row spans the four columns of the segment table. The grand total
                // appears with default double formatting.
                sb.Append("<tr>");
                sb.Append("<td colspan='4' style='font-size: 12px; padding-left: 5px; height: 30px; font-family: Arial;  border-top: 2px solid #CCC; '><b>Total Additional Collection " + mGrandTotal + ".</b><br/>Penalty fees may apply in addition to any difference in the fare. Please contact your agent for more details.</td>");
                sb.Append("</tr>");

                sb.Append("</table>");
                sb.Append("</td>");
                sb.Append("</tr>");
                sb.Append("<tr>");
                sb.Append("<td style='height:10px'></td>");
                sb.Append("</tr>");

                sb.Append("<tr>");
                sb.Append("<td style='height:10px'></td>");
                sb.Append("</tr>");
                // Closes the outer table. With no segments, the result holds only the total row
                // and these closing tags.
                sb.Append("</table>");
                return sb.ToString();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Disables the format panel and the button while working. The finally block always
        /// re-enables them, including after the early return for a missing ticket. Copy puts HTML
        /// and plain text on the clipboard; every other choice goes to GenerateFiles, with the
        /// first ticket's PNR as the file name.
        /// </summary>
        private void btnGenerate_Click(object sender, EventArgs e)
        {

            try
            {
                panselection.Enabled = false;
                btnGenerate.Enabled = false;

                string fileName = string.Empty;
                // Without a ticket there is no name for the file, so nothing is generated.
                if (mlstPNRTicket.Count > 0)
                {
                    fileName = mlstPNRTicket[0].GalileoPNR;
                }
                else
                {
                    MessageBox.Show("Ticket information is not found, cannot generate file", clsCommon.GlbStrApp, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if (rdoCopy.Checked)
                {
                    string str = IsAppPIF ? FormatForPIF() : CommonFormat();
                    // Both builders always append the closing tags, so this check does not skip a
                    // builder's result. It only guards against an empty string.
                    if (str != "")
                    {
                        // The clipboard HTML version is built from the untouched markup before the
                        // plain-text version strips the tags.
                        string HtmlData = GetHtmlDataString(str);
                        // Each "<br />" becomes a newline before tags are stripped, so those
                        // breaks survive in the plain text. The "<br/>" form without a space, used
                        // in the total row, is removed with the other tags instead.
                        str = Regex.Replace(str, "<br />", Environment.NewLine);
                        // Removes everything between angle brackets and keeps only cell text.
                        // Cells that do not end in <br /> therefore run straight into the next
                        // one.
                        str = Regex.Replace(str, "<[^>]*>", "");
                        // Runs after tag removal. Only &nbsp; is converted; other entities stay as
                        // written.
                        str = Regex.Replace(str, "&nbsp;", " ");

                        // The data object carries three entries: HTML for targets that accept rich
                        // content, Text, and the same text stored again by SetData(object) under
                        // its type name.
                        DataObject dataObject = new DataObject();
                        dataObject.SetData(DataFormats.Html, HtmlData);
                        dataObject.SetData(DataFormats.Text, str);
                        dataObject.SetData(str);
                        // Without the copy flag, the data stays on the clipboard only while this
                        // application runs.
                        Clipboard.SetDataObject(dataObject);
                        MessageBox.Show("Your File is ready to Copy", clsCommon.GlbStrApp, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    GenerateFiles(fileName);
                }
            }
            catch (Exception ex)
            {
                // The error is logged and shown. The finally block still restores the controls.
                clsFP.FPCommandLog(ex.Message);
                MessageBox.Show(ex.Message, clsCommon.GlbStrApp, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                panselection.Enabled = true;
                btnGenerate.Enabled = true;
            }

        }

        /// <summary>
        /// Load also ends through this handler, by calling PerformClick when there is no ticket.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                clsFP.FPCommandLog(ex.Message);
                MessageBox.Show(ex.Message, clsCommon.GlbStrApp, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// A shared one-character buffer, so that GetByteCount can measure one char at a time
        /// without allocating an array on every step.
        /// </summary>
        private static readonly char[] _byteCount = new char[1];

        /// <summary>
        /// Wraps HTML in the clipboard HTML format: the header, a doctype, then the markup with
        /// marker comments around the part to paste. There are three cases: the input already has
        /// markers; it has &lt;html&gt; or &lt;body&gt; but no markers; or it is bare markup, which
        /// is what the builders produce. All offsets are UTF-8 byte counts from the start of the
        /// result, so a non-ASCII character counts as more than one.
        /// </summary>
        static string GetHtmlDataString(string html)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(HeaderHTML);
                sb.AppendLine("<!DOCTYPE HTML  PUBLIC \"-//W3C//DTD HTML 4.0  Transitional//EN\">");
                int startFragment, endFragment;
                // Finds the existing markers and the html tags, ignoring case. offset1 is the
                // index just past the ">" of the opening html tag, or -1 when there is none.
                int startHTML = html.IndexOf(StartFragment, StringComparison.OrdinalIgnoreCase);
                int endHTML = html.LastIndexOf(EndFragment, StringComparison.OrdinalIgnoreCase);
                int startBody = html.IndexOf("<html", StringComparison.OrdinalIgnoreCase);
                int offset1 = startBody > -1 ? html.IndexOf('>', startBody) + 1 : -1;
                int htmlClose = html.LastIndexOf("</html", StringComparison.OrdinalIgnoreCase);

                if (startHTML < 0 && endHTML < 0)
                {
                    int sbody = html.IndexOf("<body", StringComparison.OrdinalIgnoreCase);
                    int offset = sbody > -1 ? html.IndexOf('>', sbody) + 1 : -1;
                    // Bare markup gets an <html><body> wrapper. StartFragment is measured after
                    // its marker comment and EndFragment before its own, so the two bracket
                    // exactly the given HTML. If 420 bytes precede it and the quotation is 9000
                    // ASCII bytes, they are 420 and 9420.
                    if (offset1 < 0 && offset < 0)
                    {
                        sb.Append(@"<html><body>");
                        sb.Append(StartFragment);
                        startFragment = GetByteCount(sb, 0, -1);
                        sb.Append(html);
                        endFragment = GetByteCount(sb, 0, -1);
                        sb.Append(EndFragment);
                        sb.Append(@"</body></html>");
                    }
                    else
                    {
                        // Copies the document up to the end of the opening html and body tags and
                        // inserts the start marker there. It then copies the body content up to
                        // </body>, or </html>, or the end. After the end marker come the rest of
                        // the input and a closing </html> if the input had none.
                        int body = html.LastIndexOf("</body", StringComparison.OrdinalIgnoreCase);
                        if (offset1 < 0)
                            sb.Append(@"<html>");
                        else
                            sb.Append(html, 0, offset1);
                        if (offset > -1)
                            sb.Append(html, (offset1 > -1 ? offset1 : 0), (offset - (offset1 > -1 ? offset1 : 0)));
                        sb.Append(StartFragment);
                        startFragment = GetByteCount(sb, 0, -1);
                        int istart = offset > -1 ? offset : (offset1 > -1 ? offset1 : 0);
                        int iend = body > -1 ? body : (htmlClose > -1 ? htmlClose : html.Length);
                        sb.Append(html, istart, iend - istart);
                        endFragment = GetByteCount(sb, 0, -1);
                        sb.Append(EndFragment);
                        if (iend < html.Length)
                            sb.Append(html, iend, html.Length - iend);
                        if (htmlClose < 0)
                            sb.Append(@"</html>");
                    }
                }
                else
                {
                    if (offset1 < 0)
                        sb.Append(@"<html>");
                    // The markers are already in the input, so it is copied whole, and their
                    // character positions are measured as bytes of the copied text.
                    // StartFragment.Length is added so the offset points past the marker comment.
                    // This holds because the marker is ASCII, one byte per character.
                    int adj = GetByteCount(sb, 0, -1);
                    sb.Append(html);
                    startFragment = adj + GetByteCount(sb, adj, adj + startHTML) + StartFragment.Length;
                    endFragment = adj + GetByteCount(sb, adj, adj + endHTML);
                    if (htmlClose < 0)
                        sb.Append(@"</html>");
                }
                // The markers are replaced only within the first HeaderHTML.Length characters,
                // which is where they sit. D9 gives nine digits, so 537 becomes 000000537, the
                // same width as the marker. Because of that, EndHTML can be measured before
                // markers 3 and 4 are filled and the total still holds.
                sb.Replace("<<<<<<<<1", HeaderHTML.Length.ToString("D9"), 0, HeaderHTML.Length);
                sb.Replace("<<<<<<<<2", GetByteCount(sb, 0, -1).ToString("D9"), 0, HeaderHTML.Length);
                sb.Replace("<<<<<<<<3", startFragment.ToString("D9"), 0, HeaderHTML.Length);
                sb.Replace("<<<<<<<<4", endFragment.ToString("D9"), 0, HeaderHTML.Length);
                return sb.ToString();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Adds up the UTF-8 byte counts of the characters from start up to, but not including,
        /// end; an end of -1 means the end of the builder. For example, "aé" gives 1 + 2 = 3. The
        /// count is a byte count, not a character count, as the header offsets require.
        /// </summary>
        private static int GetByteCount(StringBuilder sb, int start = 0, int end = -1)
        {
            try
            {
                int count = 0;
                end = end > -1 ? end : sb.Length;
                for (int i = start; i < end; i++)
                {
                    _byteCount[0] = sb[i];
                    count += System.Text.Encoding.UTF8.GetByteCount(_byteCount);
                }
                return count;
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Page event that draws the logo at the top of every page. The image is read each time a
        /// page ends from the file that appSettings QuotationLogo names (relative to the program).
        /// </summary>
        public class Header : PdfPageEventHelper
        {
            public override void OnEndPage(iTextSharp.text.pdf.PdfWriter writer, iTextSharp.text.Document doc)
            {

                Paragraph footer = new Paragraph("THANK YOU HEADER", FontFactory.GetFont(FontFactory.TIMES, 10, iTextSharp.text.Font.NORMAL));
                footer.Alignment = Element.ALIGN_RIGHT;

                // The configured name is joined to the program's base directory and read again on
                // every page. A missing QuotationLogo key gives null, and Path.Combine then throws
                // ArgumentNullException while the page is being finished.
                Image logo = Image.GetInstance(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, System.Configuration.ConfigurationManager.AppSettings["QuotationLogo"]));
                // The logo is stretched to exactly 280 by 38 points, whatever its proportions,
                // inside a 300-point-wide, single-column, borderless table.
                logo.ScaleAbsolute(280, 38);

                PdfPTable tabFot = new PdfPTable(new float[] { 1F });
                tabFot.TotalWidth = 300;
                tabFot.HorizontalAlignment = Element.ALIGN_CENTER;

                PdfPCell cabumangenere = new PdfPCell(logo);
                cabumangenere.Border = 0;
                cabumangenere.PaddingLeft = 10;
                tabFot.AddCell(cabumangenere);

                // Rows 0 to -1 means all rows. The table's top-left corner goes to x 0, 10 points
                // below the top edge; on A4, which is 842 points tall, that is y 832.
                tabFot.WriteSelectedRows(0, -1, 0, doc.PageSize.Height - 10, writer.DirectContent);
            }
        }

        /// <summary>
        /// Draws the same two-sentence notice at the bottom of every PDF page. This is why the PDF
        /// version of FormatForPIF leaves those sentences out.
        /// </summary>
        public class Footer : PdfPageEventHelper
        {
            public override void OnEndPage(iTextSharp.text.pdf.PdfWriter writer, iTextSharp.text.Document doc)
            {
                Paragraph footer = new Paragraph();

                // Environment.NewLine splits the notice into two lines inside the cell.
                string footerText = @"Contoso Voyages (CV) is a joint venture that is not wholly-owned by Contoso Holdings or any of its subsidiaries (Contoso)." +Environment.NewLine+ "Contoso Voyages, Contoso and the Contoso logo are trademarks of Contoso, and are used under limited license.";

                iTextSharp.text.Font myfont1 = FontFactory.GetFont("georgia", 7);
               
                Chunk chunknote = new Chunk(footerText, myfont1);
                Phrase phnote = new Phrase(chunknote);

                footer.Alignment = Element.ALIGN_JUSTIFIED;
                
                PdfPTable tabFot = new PdfPTable(new float[] { 1F });
                tabFot.TotalWidth = 1000;
                tabFot.HorizontalAlignment = Element.ALIGN_CENTER;

                footer.Add(phnote);

                PdfPCell cell = new PdfPCell(footer);
                cell.Border = 0;
                cell.PaddingLeft = 10;
                cell.PaddingRight = 10;
                cell.PaddingTop = 10;
                cell.PaddingBottom = 10;
                tabFot.AddCell(cell);

                // The table's top-left corner goes to x 10, y 80, measured from the bottom of the
                // page. The notice therefore sits in the bottom 80 points, inside 10 points of
                // padding on each side.
                tabFot.WriteSelectedRows(0, -1, 10, 80, writer.DirectContent);
            }
        }

        /// <summary>
        /// InitializeComponent never assigns components, so it stays null and only base.Dispose
        /// does work here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout. rdoExcel, rdoWord, rdoCopy and rdoPdf share panselection, so checking
        /// one clears the others. rdoHtml sits outside the panel and is hidden. The Copy To
        /// captions belong to buttons that GenerateFiles turns into files, while rdoCopy alone uses
        /// the clipboard.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmQuotation));
            this.btnGenerate = new System.Windows.Forms.Button();
            this.rdoHtml = new System.Windows.Forms.RadioButton();
            this.btnClose = new System.Windows.Forms.Button();
            this.panImageLogos = new System.Windows.Forms.Panel();
            this.lblImageMessage = new System.Windows.Forms.Label();
            this.agencyLogo = new System.Windows.Forms.PictureBox();
            this.SOLSARIALogo = new System.Windows.Forms.PictureBox();
            this.rdoExcel = new System.Windows.Forms.RadioButton();
            this.rdoWord = new System.Windows.Forms.RadioButton();
            this.rdoCopy = new System.Windows.Forms.RadioButton();
            this.lbl = new System.Windows.Forms.Label();
            this.panselection = new System.Windows.Forms.Panel();
            this.rdoPdf = new System.Windows.Forms.RadioButton();
            this.panImageLogos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.agencyLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SOLSARIALogo)).BeginInit();
            this.panselection.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnGenerate
            // 
            this.btnGenerate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnGenerate.BackgroundImage")));
            this.btnGenerate.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGenerate.ForeColor = System.Drawing.Color.White;
            this.btnGenerate.Location = new System.Drawing.Point(180, 256);
            this.btnGenerate.Name = "btnGenerate";
            this.btnGenerate.Size = new System.Drawing.Size(95, 30);
            this.btnGenerate.TabIndex = 5;
            this.btnGenerate.Text = "&Generate";
            this.btnGenerate.UseVisualStyleBackColor = true;
            this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
            // 
            // rdoHtml
            // 
            this.rdoHtml.AutoSize = true;
            this.rdoHtml.BackColor = System.Drawing.Color.Transparent;
            this.rdoHtml.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdoHtml.ForeColor = System.Drawing.Color.White;
            this.rdoHtml.Location = new System.Drawing.Point(177, 81);
            this.rdoHtml.Name = "rdoHtml";
            this.rdoHtml.Size = new System.Drawing.Size(157, 28);
            this.rdoHtml.TabIndex = 7;
            this.rdoHtml.TabStop = true;
            this.rdoHtml.Text = "Copy To HTML";
            this.rdoHtml.UseVisualStyleBackColor = false;
            this.rdoHtml.Visible = false;
            // 
            // btnClose
            // 
            this.btnClose.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnClose.BackgroundImage")));
            this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.ForeColor = System.Drawing.Color.White;
            this.btnClose.Location = new System.Drawing.Point(280, 256);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(95, 30);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // panImageLogos
            // 
            this.panImageLogos.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panImageLogos.Controls.Add(this.lblImageMessage);
            this.panImageLogos.Controls.Add(this.agencyLogo);
            this.panImageLogos.Controls.Add(this.SOLSARIALogo);
            this.panImageLogos.Location = new System.Drawing.Point(0, 3);
            this.panImageLogos.Name = "panImageLogos";
            this.panImageLogos.Size = new System.Drawing.Size(599, 61);
            this.panImageLogos.TabIndex = 8;
            // 
            // lblImageMessage
            // 
            this.lblImageMessage.AutoSize = true;
            this.lblImageMessage.Location = new System.Drawing.Point(389, 30);
            this.lblImageMessage.Name = "lblImageMessage";
            this.lblImageMessage.Size = new System.Drawing.Size(50, 13);
            this.lblImageMessage.TabIndex = 7;
            this.lblImageMessage.Text = "Message";
            this.lblImageMessage.Visible = false;
            // 
            // agencyLogo
            // 
            this.agencyLogo.BackColor = System.Drawing.Color.Transparent;
            this.agencyLogo.Location = new System.Drawing.Point(5, 3);
            this.agencyLogo.Name = "agencyLogo";
            this.agencyLogo.Size = new System.Drawing.Size(125, 55);
            this.agencyLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.agencyLogo.TabIndex = 6;
            this.agencyLogo.TabStop = false;
            // 
            // SOLSARIALogo
            // 
            this.SOLSARIALogo.BackColor = System.Drawing.Color.Transparent;
            this.SOLSARIALogo.Image = ((System.Drawing.Image)(resources.GetObject("SOLSARIALogo.Image")));
            this.SOLSARIALogo.Location = new System.Drawing.Point(471, 3);
            this.SOLSARIALogo.Name = "SOLSARIALogo";
            this.SOLSARIALogo.Size = new System.Drawing.Size(125, 55);
            this.SOLSARIALogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.SOLSARIALogo.TabIndex = 5;
            this.SOLSARIALogo.TabStop = false;
            // 
            // rdoExcel
            // 
            this.rdoExcel.AutoSize = true;
            this.rdoExcel.BackColor = System.Drawing.Color.Transparent;
            this.rdoExcel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdoExcel.ForeColor = System.Drawing.Color.White;
            this.rdoExcel.Location = new System.Drawing.Point(3, 4);
            this.rdoExcel.Name = "rdoExcel";
            this.rdoExcel.Size = new System.Drawing.Size(153, 28);
            this.rdoExcel.TabIndex = 10;
            this.rdoExcel.TabStop = true;
            this.rdoExcel.Text = "Copy To Excel";
            this.rdoExcel.UseVisualStyleBackColor = false;
            // 
            // rdoWord
            // 
            this.rdoWord.AutoSize = true;
            this.rdoWord.BackColor = System.Drawing.Color.Transparent;
            this.rdoWord.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdoWord.ForeColor = System.Drawing.Color.White;
            this.rdoWord.Location = new System.Drawing.Point(3, 32);
            this.rdoWord.Name = "rdoWord";
            this.rdoWord.Size = new System.Drawing.Size(151, 28);
            this.rdoWord.TabIndex = 11;
            this.rdoWord.TabStop = true;
            this.rdoWord.Text = "Copy To Word";
            this.rdoWord.UseVisualStyleBackColor = false;
            // 
            // rdoCopy
            // 
            this.rdoCopy.AutoSize = true;
            this.rdoCopy.BackColor = System.Drawing.Color.Transparent;
            this.rdoCopy.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdoCopy.ForeColor = System.Drawing.Color.White;
            this.rdoCopy.Location = new System.Drawing.Point(3, 60);
            this.rdoCopy.Name = "rdoCopy";
            this.rdoCopy.Size = new System.Drawing.Size(72, 28);
            this.rdoCopy.TabIndex = 12;
            this.rdoCopy.TabStop = true;
            this.rdoCopy.Text = "Copy";
            this.rdoCopy.UseVisualStyleBackColor = false;
            // 
            // lbl
            // 
            this.lbl.AutoSize = true;
            this.lbl.BackColor = System.Drawing.Color.Transparent;
            this.lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl.ForeColor = System.Drawing.Color.White;
            this.lbl.Location = new System.Drawing.Point(173, 108);
            this.lbl.Name = "lbl";
            this.lbl.Size = new System.Drawing.Size(232, 26);
            this.lbl.TabIndex = 13;
            this.lbl.Text = "Format for Quotation";
            // 
            // panselection
            // 
            this.panselection.BackColor = System.Drawing.Color.Transparent;
            this.panselection.Controls.Add(this.rdoPdf);
            this.panselection.Controls.Add(this.rdoExcel);
            this.panselection.Controls.Add(this.rdoCopy);
            this.panselection.Controls.Add(this.rdoWord);
            this.panselection.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panselection.Location = new System.Drawing.Point(177, 131);
            this.panselection.Name = "panselection";
            this.panselection.Size = new System.Drawing.Size(203, 119);
            this.panselection.TabIndex = 14;
            // 
            // rdoPdf
            // 
            this.rdoPdf.AutoSize = true;
            this.rdoPdf.BackColor = System.Drawing.Color.Transparent;
            this.rdoPdf.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdoPdf.ForeColor = System.Drawing.Color.White;
            this.rdoPdf.Location = new System.Drawing.Point(3, 88);
            this.rdoPdf.Name = "rdoPdf";
            this.rdoPdf.Size = new System.Drawing.Size(142, 28);
            this.rdoPdf.TabIndex = 15;
            this.rdoPdf.TabStop = true;
            this.rdoPdf.Text = "Copy To PDF";
            this.rdoPdf.UseVisualStyleBackColor = false;
            this.rdoPdf.Visible = true;
            // 
            // frmQuotation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(599, 437);
            this.Controls.Add(this.panselection);
            this.Controls.Add(this.lbl);
            this.Controls.Add(this.panImageLogos);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.rdoHtml);
            this.Controls.Add(this.btnGenerate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmQuotation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Quotation";
            this.Load += new System.EventHandler(this.frmQuotation_Load);
            this.panImageLogos.ResumeLayout(false);
            this.panImageLogos.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.agencyLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SOLSARIALogo)).EndInit();
            this.panselection.ResumeLayout(false);
            this.panselection.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Stays null, because the designer code adds no components that need disposal. Dispose
        /// checks it before use.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnGenerate;
        /// <summary>
        /// Hidden, outside the format panel, and never read by the form's logic.
        /// </summary>
        private System.Windows.Forms.RadioButton rdoHtml;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Panel panImageLogos;
        private System.Windows.Forms.PictureBox SOLSARIALogo;
        private System.Windows.Forms.PictureBox agencyLogo;
        private System.Windows.Forms.RadioButton rdoExcel;
        private System.Windows.Forms.RadioButton rdoWord;
        private System.Windows.Forms.RadioButton rdoCopy;
        private System.Windows.Forms.Label lbl;
        /// <summary>
        /// Disabled by btnGenerate_Click while output is produced and re-enabled in its finally
        /// block.
        /// </summary>
        private System.Windows.Forms.Panel panselection;
        private System.Windows.Forms.RadioButton rdoPdf;
        private System.Windows.Forms.Label lblImageMessage;
    }
}
