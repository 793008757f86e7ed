/*
 * Generates a reissue quotation and checks what it writes. Generate writes terminal screens
 * (itinerary, SVC details, equipment, city and airline decodes) into a temporary folder and points
 * TerminalScreens and XDG_DESKTOP_DIR at it. It then reads the itinerary through clsFP, opens
 * frmQuotation with fixed fare amounts, checks one output radio button and presses Generate, with
 * message boxes closed and recorded by Dialogs.Run. The result is the clipboard contents, the
 * written file, or the strings a written PDF shows. The theory checks city names, times and
 * amounts for each output, and the fact checks that the form closes when it has no tickets.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using MIRETOR.ReIssue;
using Xunit;

namespace MIRETOR.Tests
{
    public class QuotationTests
    {
        /// <summary>
        /// Set once for the type: the date 30 days ahead, as a two-digit day and an upper-case
        /// three-letter month.
        /// </summary>
        static readonly string Flight = DateTime.Today.AddDays(30).ToString("ddMMM", CultureInfo.InvariantCulture).ToUpperInvariant();

        /// <summary>
        /// Each key names the entry its lines answer, as key + ".txt". In the SVC lines, padding to
        /// 21 and then 37 puts the equipment at column 21 and the duration at column 58. The
        /// terminal line puts departure terminal 2 at column 32 and arrival terminal 3 at column
        /// 58.
        /// </summary>
        static Dictionary<string, string[]> Screens()
        {
            return new Dictionary<string, string[]>
            {
                ["_IA"] = new[] { " 1. AI  864 Y " + Flight + " BOMDEL HK1  0930  1140 O*", " 2. AI  665 Y " + Flight + " DELBOM HK1  1900  2110 O*" },
                ["_SVC"] = new[] { "SVC SEGMENT DETAILS",
                    " 1 AI  864 Y BOMDEL".PadRight(21) + "32N".PadRight(37) + "2:10",
                    ("  DEPARTURE TERMINAL".PadRight(32) + "2   ARRIVAL TERMINAL").PadRight(58) + "3",
                    " 2 AI  665 Y DELBOM".PadRight(21) + "32N".PadRight(37) + "2:10" },
                [".ED32N"] = new[] { "32N    AIRBUS A320NEO" },
                [".CDBOM"] = new[] { "CITY DECODE", "   " + "MUMBAI".PadRight(28) + "IN" },
                [".CDDEL"] = new[] { "CITY DECODE", "   " + "DELHI".PadRight(28) + "IN" },
                [".ADAI"] = new[] { "AI        AIR INDIA" },
            };
        }

        static T Find<T>(Form form, string name) where T : Control
        {
            // The search is recursive, and Single throws unless exactly one control has the name.
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Opens the quotation for a reissue (new fare INR 12500 on a base of 10000, change fee 3000,
        /// penalty and GST 3540, total to collect 6040), picks the output and presses Generate.
        /// Returns the clipboard text or the text of the file written under the Desktop folder.
        /// </summary>
        static string Generate(string output, bool pif, out List<string> boxes)
        {
            string work = Path.Combine(Path.GetTempPath(), "quot_" + Guid.NewGuid().ToString("N"));
            string screens = Path.Combine(work, "screens");
            Directory.CreateDirectory(screens);
            foreach (var screen in Screens())
                File.WriteAllLines(Path.Combine(screens, screen.Key + ".txt"), screen.Value);
            // These variables are process-wide; the finally block sets them back to null.
            Environment.SetEnvironmentVariable("TerminalScreens", screens);
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Path.Combine(work, "Desktop"));
            // GlbStrApp is static, so its value is saved here and restored in finally; the PIF
            // name switches the form to the agency-details layout.
            string app = clsCommon.GlbStrApp;
            if (pif) clsCommon.GlbStrApp = "Post Issuance Facilitator";
            try
            {
                StandIn.ServiceStandIn.Start();
                WindowsFormsSynchronizationContext.AutoInstall = false; // as Program.Main does
                var segments = clsFP.GetAllItinerary(new HostAccess.TerminalEmulationClass());
                var tickets = new List<PNRTicket> { new PNRTicket { GalileoPNR = "ABC123", PaxType = "ADT", BaseFareCurrency = "INR" } };
                var fare = new FareFiled { BaseFare = "INR10000", TotalFare = "INR12500", FareType = "ECONOMY", changeFeeAmount = "3000" };
                using (var form = new frmQuotation(segments, tickets, fare, 3540, 6040))
                {
                    // The boxes raised while loading are recorded first, and those from Generate
                    // are appended below.
                    boxes = Dialogs.Run(() => form.Show());
                    Find<RadioButton>(form, output).Checked = true;
                    boxes.AddRange(Dialogs.Run(() => Find<Button>(form, "btnGenerate").PerformClick()));
                }
                // HTML and plain text are joined, so an assertion passes if either clipboard
                // format holds the text.
                if (output == "rdoCopy")
                    return Clipboard.GetData(DataFormats.Html) + Clipboard.GetText();
                // MONO_IOMAP=all maps Desktop\Quotations to a folder; without it the name holds the '\'
                string[] files = Directory.GetFiles(work, "*ABC123.*", SearchOption.AllDirectories);
                // Exactly one file named after the PNR must be found anywhere under the work
                // folder, wherever the Desktop path led.
                Assert.Single(files);
                // Excel and Word outputs are read back as plain text.
                if (!files[0].EndsWith(".pdf"))
                    return File.ReadAllText(files[0]);
                // the PDF's text: the strings its pages show, in order
                var pdf = new PdfReader(files[0]);
                var text = new StringBuilder();
                // PdfReader numbers pages from 1. Only the literal-string operands of Tj operators
                // are taken, and the replace below drops escape backslashes, so "\(BOM\)" reads
                // back as "(BOM)".
                for (int page = 1; page <= pdf.NumberOfPages; page++)
                    foreach (Match shown in Regex.Matches(Encoding.GetEncoding(1252).GetString(pdf.GetPageContent(page)), @"\(((?:[^()\\]|\\.)*)\)\s*Tj"))
                        text.Append(Regex.Replace(shown.Groups[1].Value, @"\\(.)", "$1"));
                return text.ToString();
            }
            finally
            {
                clsCommon.GlbStrApp = app;
                Environment.SetEnvironmentVariable("TerminalScreens", null);
                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", null);
                Directory.Delete(work, true);
            }
        }

        /// <summary>
        /// Copy and Word run in the normal mode, and Excel and PDF in the PIF mode.
        /// </summary>
        [Theory]
        [InlineData("rdoCopy", false)]
        [InlineData("rdoExcel", true)]
        [InlineData("rdoWord", false)]
        [InlineData("rdoPdf", true)]
        public void WritesTheSegmentsWithCityNamesAndTheAmounts(string output, bool pif)
        {
            List<string> boxes;
            string content = Generate(output, pif, out boxes);

            // Exactly one box comes up across showing the form and generating.
            Assert.Single(boxes);   // "ready" / "ready to Copy"
            Assert.Contains("ready", boxes[0]);
            // 2500 is the new fare less the base (12500 - 10000), and 09:30 and 21:10 come from
            // the screen times 0930 and 2110.
            foreach (string text in new[] { "MUMBAI", "DELHI", "(BOM)", "(DEL)", "09:30", "21:10", "10000", "2500", "12500", "6040" })
                Assert.Contains(text, content);
            // The PIF output shows the change fee of 3000; the normal output shows the airline
            // name from .ADAI and the 3540 amount.
            if (pif)
            {
                // the agency details come from GetAgencyInfo(ABC123) on the service stand-in
                foreach (string text in new[] { "+91 22 4000 1000", "travel@acmecorp.example", "ACME CORP TRAVEL DESK", "desk@acmecorp.example" })
                    Assert.Contains(text, content);
                Assert.Contains("3000", content);
            }
            else
            {
                Assert.Contains("AIR INDIA", content);
                Assert.Contains("3540", content);
            }
        }

        [Fact]
        public void ClosesWithoutTicketsAndReportsIt()
        {
            // The parameterless constructor gives the form no PNR or tickets.
            using (var form = new frmQuotation())
            {
                var boxes = Dialogs.Run(() => form.Show());
                // Each recorded box reads "title: text", with the application name as the title.
                Assert.Equal(new[] { clsCommon.GlbStrApp + ": GalileoPNR not found, cannot generate file" }, boxes);
                // Either outcome counts, since the form may be closed and disposed or only hidden.
                Assert.True(form.IsDisposed || !form.Visible);
            }
        }
    }
}
