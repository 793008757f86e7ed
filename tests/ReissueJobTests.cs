using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using StandIn;
using Xunit;

namespace MIRETOR.Tests
{
    /// <summary>
    /// The jobs of ReIssue.frmReissue run through the terminal stand-in: booking ABC123 of
    /// SHARMA/RAHULMR, ticket 098 1234 567890 (AI DEL-BOM-DEL, two segments), rebooked on a later
    /// date for the outbound flight. The screens are written at run time, dated from today.
    /// </summary>
    public class ReissueJobTests : IDisposable
    {
        const string Tkt = "0981234567890";
        const string Pif = "Post Issuance Facilitator";
        readonly string folder = Path.Combine(Path.GetTempPath(), "reissue_jobs_" + Guid.NewGuid().ToString("N"));
        readonly string before = Environment.GetEnvironmentVariable("TerminalScreens");
        global::ReIssue.frmReissue form;

        public ReissueJobTests()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
            WindowsFormsSynchronizationContext.AutoInstall = false; // as Program.Main does
            clsCommon.GlbStrApp = "MIRETOR";
            clsCommon.glbCountryCode = "IN";
            clsCommon.glbCurrency = "INR";
            clsCommon.glbIsReissueAllowed = true;
            clsCommon.glbUAPIUserId = string.Empty;
            ServiceStandIn.Start();
            // A new local database filled from the service: other tests empty its tables.
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MIRETOR.mdb"));
            clsCommon.glbdbUpdateOn = DateTime.Now.AddMinutes(-5);
            new MIRETOR.Entity.ServiceRequest().checkDBUpdate();
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("TerminalScreens", folder);
            Booking();
        }

        public void Dispose()
        {
            if (form != null)
                form.Dispose();
            clsCommon.GlbStrApp = "MIRETOR";
            clsCommon.glbIsReissueAllowed = false;
            Environment.SetEnvironmentVariable("TerminalScreens", before);
            Directory.Delete(folder, true);
        }

        #region Screens

        static string D(int days, string format = "ddMMMyy")
        {
            return DateTime.Today.AddDays(days).ToString(format).ToUpper();
        }

        /// <summary>A date as the form writes it into entries (en-GB "02Jan27").</summary>
        static string Dm(int days)
        {
            return DateTime.Today.AddDays(days).ToString("ddMMMyy");
        }

        /// <summary>A screen line with each text at its column: At(0, "A", 10, "B").</summary>
        static string At(params object[] parts)
        {
            var line = new System.Text.StringBuilder();
            for (int i = 0; i < parts.Length; i += 2)
                line.Append(new string(' ', Math.Max(0, (int)parts[i] - line.Length))).Append(parts[i + 1]);
            return line.ToString();
        }

        /// <summary>The screen file that answers an entry (or every entry starting with it).</summary>
        void Screen(string entry, params string[] lines)
        {
            string name = new string(entry.Select(c => "/\\:*?\"<>|".IndexOf(c) >= 0 || char.IsControl(c) ? '_' : c).ToArray());
            File.WriteAllLines(Path.Combine(folder, name + ".txt"), lines);
        }

        string[] Entries()
        {
            string log = Path.Combine(folder, "_entries.log");
            return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
        }

        void ClearEntries()
        {
            File.Delete(Path.Combine(folder, "_entries.log"));
        }

        /// <summary>
        /// The booking: ticket coupons 1 (DEL-BOM, in days1) and 2 (BOM-DEL, in 27 days) with their
        /// statuses; the PNR holds the outbound flight rebooked to day pnrDays1 and the unchanged
        /// return flight. Fare rule 1/2 of the DEL-BOM/BOM-DEL displays: change fee INR 3000 before
        /// and 4500 after departure, 2000/2500 for the return; no-show INR 1500 (24 hours, both fees).
        /// </summary>
        void Booking(string status1 = "OPEN", int days1 = 20, int pnrDays1 = 22, string fop = "CASH", string fareEnd = " NUC5000.00END ROE1.00", string paxLine = "")
        {
            string booked = D(-12, "ddMMM");
            string header = At(0, "ABC123/7Z 7ZZ9  AG", 27, "12345678 " + booked);
            string seg1 = At(1, "1. AI  131 Y  " + D(pnrDays1, "ddMMM") + " DELBOM HK1  0700  0905  O*");
            string seg2 = At(1, "2. AI  132 Y  " + D(27, "ddMMM") + " BOMDEL HK1  1800  2005  O*");
            Screen("QCA", "QCA - 7ZZ9 QUEUE COUNT ALL QUEUES", "TOTAL PNRS ON QUEUE      0");
            Screen("I", "IGNORED");
            Screen("IR", "IGNORED - ABC123");
            Screen("*R", header, " 1.1SHARMA/RAHULMR", seg1, seg2);
            Screen("*ABC123", header, " 1.1SHARMA/RAHULMR", seg1, seg2);
            Screen("*N", header, " 1.1SHARMA/RAHULMR", paxLine);
            Screen("*IA", seg1, seg2);
            Screen("*H", "NO HISTORY");
            Screen("*HTE", "TKT: 098 1234 567890     NAME: SHARMA/RAHULMR");
            Screen("*RI", " 1 TRANSFEE : 0", " 2 ATTENTION TO : RAHUL::ACME.EXAMPLE", " 3 IVMAIL : ACCOUNTS::ACME.EXAMPLE");
            Screen("OP/W*", "OP/W*", "DEL  N000001  AG/7ZZ9  ACTIVE");
            Screen("*TE/" + Tkt,
                "TKT: 098 1234 567890     NAME: SHARMA/RAHULMR",
                At(0, "ISSUED: " + D(-10), 29, fop),
                At(0, "PSEUDO: 7ZZ9", 31, "AI"),
                "   USE  CR FLT  CLS  DATE BRDOFF TIME  ST F/B        FARE   CPN",
                At(3, status1, 8, "AI", 11, "131", 17, "Y", 20, D(days1, "ddMMM"), 26, "DELBOM", 34, "0700", 42, "YOWIN", 61, "1"),
                At(42, "NVB" + D(days1, "ddMMM") + " NVA" + D(days1, "ddMMM")),
                At(3, "OPEN", 8, "AI", 11, "132", 17, "Y", 20, D(27, "ddMMM"), 26, "BOMDEL", 34, "1800", 42, "YOWIN", 61, "2"),
                At(42, "NVB" + D(27, "ddMMM") + " NVA" + D(27, "ddMMM")),
                "FARE INR     5000 TAX 250K3 TAX 200YQ TAX 236IN",
                "TOTAL INR      5686",
                "   NONREF/NON-END",
                "DEL AI BOM 2500.00 AI DEL 2500.00" + fareEnd,
                "RLOC 1G ABC123    AI XYZ789",
                "END");
            Screen("*HFF", "NO HISTORICAL FILED FARES");
            // Filed fares: 1 is the ticketed fare, 2 the quote of the new itinerary.
            Screen("*FF", "FQ1 S1-2      " + D(-10) + " INR 5686", At(1, "P1", 5, "SHARMA/RAHULMR", 30, "ADT", 37, "G", 40, Tkt),
                "FQ2 S1-2      " + D(0) + " INR 6300", At(1, "P1", 5, "SHARMA/RAHULMR", 30, "ADT", 37, "G"));
            Screen("*FF1", FiledFare("FQ1", D(days1, "ddMMM"), "2500.00", "5000", "250K3 TAX 200YQ TAX 236IN", "5686", " E " + Tkt, "/FCASH"));
            // The new fare drops the IN tax of the ticket and adds P2.
            Screen("*FF2", FiledFare("FQ2", D(pnrDays1, "ddMMM"), "3000.00", "5500", "300K3 TAX 400YQ TAX 100P2", "6300", "", ""));
            Screen(".CDDEL", "CITY/AIRPORT DECODE", At(0, "DEL INDIRA GANDHI INTL", 58, "DEL INDIA"));
            Screen(".CDBOM", "CITY/AIRPORT DECODE", At(0, "BOM CHHATRAPATI SHIVAJI INTL", 58, "BOM INDIA"));
            Screen("FDDELBOM", FareDisplay(" 1", "2500.00", "YOWIN"));
            Screen("FDBOMDEL", FareDisplay(" 2", "2500.00", "YOWIN"));
            foreach (string line in new[] { "1", "2" })
                Screen("FDC*" + line, "FARE TYPE DECODE", "--------  ----------------------", At(0, "YOWIN", 10, "ECONOMY RESTRICTED").PadRight(50));
            Screen("FN*1/31", FareRule31("3000", "4500"));
            Screen("FN*2/31", FareRule31("2000", "2500"));
            Screen("FN*1/16", "FARE RULES DISPLAY", " 16.PENALTIES", "   CHANGES".PadRight(50), "     ANY TIME",
                "       CHARGE INR 3000 FOR REISSUE/REVALIDATION.", "       FOR NO-SHOW CHARGE INR 1500.",
                "       NOTE - NO SHOW IS WHEN A PAX FAILS TO CHANGE BOOKING", "       ATLEAST 24 HOURS BEFORE DEPARTURE.",
                "       WHEN NOSHOW TICKET IS PRESENTED FOR REBOOKING BOTH", "       NOSHOW AND REBOOKING/REISSUE CHARGES APPLY.",
                "   CANCELLATIONS".PadRight(50), "     ANY TIME", "       CHARGE INR 3500 FOR CANCEL/REFUND.");
        }

        static string[] FiledFare(string fq, string date1, string fare1, string fare, string taxes, string total, string ticket, string fop)
        {
            return new[]
            {
                At(0, fq + " S1-2", 27, D(-10) + " 7ZZ9 AG INR " + total),
                At(1, "P1", 5, "SHARMA/RAHULMR", 31, "ADT", 37, "G" + ticket),
                At(1, "S1", 9, "YOWIN", 28, "20K", 36, date1, 46, date1),
                At(1, "S2", 9, "YOWIN", 28, "20K", 36, D(27, "ddMMM"), 46, D(27, "ddMMM")),
                " DEL AI BOM" + fare1 + "AI DEL2500.00NUC" + (double.Parse(fare1) + 2500).ToString("0.00") + "END ROE1.00",
                " FARE INR" + fare + " TAX " + taxes,
                " TOT INR" + total,
                " T P1/S1-2/CAI/ET" + fop + "/Z0"
            };
        }

        static string[] FareDisplay(string line, string fare, string basis)
        {
            return new[]
            {
                "FARE DISPLAY",
                "CX    FARE   FARE     C  AP  MIN/    SEASONS...... MR GI DT",
                At(0, " 9", 4, "AI", 8, "  1999.00", 18, "YSAVER", 56, "M"),
                At(0, line, 4, "AI", 8, fare.PadLeft(9), 18, basis, 56, "M"),
            };
        }

        static string[] FareRule31(string before, string after)
        {
            return new[]
            {
                "FARE RULES DISPLAY", " 31.VOLUNTARY CHANGES", " IN THE EVENT OF CHANGES TO TICKETED FLIGHTS",
                " BEFORE DEPARTURE", "   CHARGE INR " + before + " FOR REISSUE.", "   HIGHEST FEE OF ALL CHANGED FARE COMPONENTS.",
                "   REPRICE USING FARES IN EFFECT TODAY.", " OR -",
                " AFTER DEPARTURE", "   CHARGE INR " + after + " FOR REISSUE.", "   HIGHEST FEE OF ALL CHANGED FARE COMPONENTS.",
                " ENDORSEMENT BOX- NONREF"
            };
        }

        #endregion

        #region Form

        T Get<T>(string field)
        {
            return (T)typeof(global::ReIssue.frmReissue).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        void Set(string field, object value)
        {
            typeof(global::ReIssue.frmReissue).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, value);
        }

        object Call(string method, params object[] args)
        {
            MethodInfo m = typeof(global::ReIssue.frmReissue).GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
                .First(x => x.Name == method && x.GetParameters().Length == args.Length);
            try
            {
                return m.Invoke(form, args);
            }
            catch (TargetInvocationException ex)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        /// <summary>Runs code of the form; no message box may come up.</summary>
        void Run(Action act)
        {
            Exception error = null;
            List<string> boxes = Dialogs.Run(() =>
            {
                try { act(); }
                catch (Exception ex) { error = ex; }
            });
            Assert.True(boxes.Count == 0, "message box: " + string.Join(" | ", boxes));
            if (error != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
        }

        void Next()
        {
            Run(() => Call("btnTktNext_Click", form, EventArgs.Empty));
        }

        /// <summary>
        /// Opens the form as the options screen does, or in Post Issuance Facilitator mode as the back
        /// office launches it for the ticket, and binds the ticket as picking it does once the agent has
        /// answered the coupon-status question (the question itself is left out).
        /// </summary>
        void Open(string app = "MIRETOR", string tickets = Tkt)
        {
            clsCommon.GlbStrApp = "MIRETOR";
            Run(() =>
            {
                form = app == Pif ? new global::ReIssue.frmReissue(tickets, "ABC123", "7ZZ9", "ACME", "", "DEL", "Y", "") : new global::ReIssue.frmReissue();
                var combo = Get<ComboBox>("cmbTicket");
                var picked = (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), form, "cmbTicket_SelectedIndexChanged");
                combo.SelectedIndexChanged -= picked;
                form.Show();
                combo.SelectedIndexChanged += picked;
                Call("BindSegment", Tkt);
            });
        }

        #endregion

        [Fact]
        public void LoadsTheTicketAndChecksItCanBeReissued()
        {
            Open();
            Assert.Equal(new[] { "Please select Ticket Number", Tkt + "~SHARMA/RAHULMR" }, Get<ComboBox>("cmbTicket").Items.Cast<object>().Select(Convert.ToString));
            Assert.Equal("ReIssue(Full Reissue)", form.Text);
            Assert.Equal("Tickets", Get<string>("mTktTypeSelected"));
            var fq = Get<DataGridView>("grdFQ");
            Assert.Equal(new[] { "1", "2" }, fq.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[1].Value)));
            Assert.StartsWith("DEL / BOM / " + DateTime.Today.AddDays(22).ToString("d-MMM-yyyy"), Convert.ToString(fq.Rows[0].Cells[2].Value));
            var ticket = Get<PNRTicket>("mPNRTicket");
            Assert.Equal("CASH", ticket.FOP);
            Assert.Equal("G", ticket.FareBuildType);
            Assert.Equal("ABC123", ticket.GalileoPNR);
            Assert.True(Get<Button>("btnTktNext").Enabled);
        }

        /// <summary>Picks both segments for the quote, as the user ticks them.</summary>
        void PickSegments()
        {
            foreach (DataGridViewRow row in Get<DataGridView>("grdFQ").Rows)
                row.Cells[0].Value = true;
        }

        [Fact]
        public void QuotesTheNewFareFromTheChoicesPreviewsItAndTakesTheFiledFare()
        {
            Screen("FQ", "   PSGR  FARE     TAXES     TOTAL PSG DES", "FQ2  1  INR5500   800   INR6300  ADT",
                At(9, "GRAND TOTAL INCLUDING TAXES ****", 45, "INR      6300"), "THE FOLLOWING RULES FOR FARE BASIS YOWIN", "RULES VALIDATION MET");
            Open();
            PickSegments();
            Get<TextBox>("txtAccountCode").Text = "ACME1";
            Get<ComboBox>("cmbFareType").SelectedIndex = 3;
            Get<CheckBox>("chkUsePTCOnly").Checked = true;
            Get<ComboBox>("cmbPTC").SelectedItem = "STU-Student";
            Get<TextBox>("txtAge").Text = "22";
            Get<TextBox>("txtBrandedFareNo").Text = "2";
            Get<CheckBox>("chkCmdPreview").Checked = true;
            Next();

            string fq = "FQ-:ACME1/P1/S1.2/CAI/*:BF2**STU22";
            Assert.Equal("Fare Preview", Get<string>("mTktTypeSelected"));
            Assert.DoesNotContain(Get<TabPage>("TbTicket"), Get<TabControl>("tbReIssueTicket").TabPages.Cast<TabPage>());
            Assert.Contains("OP/W*", Entries());
            var preview = Get<DataGridView>("grdFarePreview");
            Assert.Equal(new[] { fq, fq + ".B" + DateTime.Now.ToString("ddMMMyy") }, preview.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[1].Value)));

            // A new quote is filed with the command built from the choices.
            Run(() => Assert.True((bool)Call("BuildFQFare")));
            Assert.Contains(fq, Entries());

            // The filed fare 2 is taken: its fare and taxes against the ticket, and the change fee.
            Get<TextBox>("txtFareNo").Text = "2";
            Next();
            Assert.Equal("Change Fee", Get<string>("mTktTypeSelected"));
            Assert.Equal("AI", Get<FareFiled>("mFareFiled").PlattingCarrier);
            var fare = Get<DataGridView>("grdTaxFare");
            Assert.Equal(new object[] { "5000", "5500", "500" }, Row(fare, 0));
            Assert.Equal("3000", Convert.ToString(fare.Rows[3].Cells[3].Value));
            Assert.Contains(Entries(), e => e == "FDDELBOM" + Dm(20) + ".T" + Dm(-10) + "/AI@YOWIN*ADT:P-PRI-ACME1");
            Assert.Contains("FN*1/31", Entries());

            // Check Fare Rule lists each fare basis with the fare display that found its rule.
            Run(() => Call("ChkFareRule_Click", form, EventArgs.Empty));
            using (Form rules = Application.OpenForms.Cast<Form>().Single(f => f.Name == "frmReissueFareRule"))
                Assert.Contains(((DataGridView)rules.Controls[0]).Rows.Cast<DataGridViewRow>(), r => Convert.ToString(r.Cells[1].Value) == "FDDELBOM" + Dm(20) + ".T" + Dm(-10) + "/AI@YOWIN*ADT:P-PRI-ACME1");
        }

        [Fact]
        public void NextWaitsForATicketAndCloseEndsTheForm()
        {
            Run(() =>
            {
                form = new global::ReIssue.frmReissue();
                form.Show();
            });
            Assert.False(Get<Button>("btnTktNext").Enabled);
            Get<Button>("btnClose").PerformClick();
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void BuildsAManualFareForTheChangedSegment()
        {
            Screen("FBC", "FBC        MANUAL FARE BUILD SCREEN");
            Screen("FBU", "DATA ACCEPTED");
            Screen("*fb", "*FB MANUAL FARE SCREEN");
            Screen("FBF", "MANUAL FARE FILED - TOTAL GENERATED");
            Open();
            Get<DataGridView>("grdFQ").Rows[1].Cells[0].Value = true;
            Get<CheckBox>("chkBuildManualFare").Checked = true;
            Next();
            Assert.Equal("Manual Fare", Get<string>("mTktTypeSelected"));
            var grid = Get<DataGridView>("grdManualFare");
            Assert.Equal("2", Convert.ToString(grid.Rows[0].Cells[1].Value));
            // The return flight is filed as fare segment 1 of the manual fare: basis, bag, stop-over.
            grid.Rows[0].Cells[2].Value = "O";
            grid.Rows[0].Cells[4].Value = "YFLEX";
            grid.Rows[0].Cells[7].Value = "20K";
            Get<TextBox>("txtManualPlattingCarrier").Text = "AI";
            Get<TextBox>("txtManualBaseFareCurr").Text = "INR";
            Get<TextBox>("txtManualBaseFare").Text = "3000";
            Get<TextBox>("txtManualBaseROE").Text = "1.00";
            Get<TextBox>("txtManualFareConstruction").Text = "BOM AI DEL3000.00NUC3000.00END ROE1.00";
            var tax = Get<DataGridView>("grdManualTax");
            tax.Rows[tax.Rows.Add()].SetValues("1", "K3", "150");
            Next();

            Assert.Equal("Change Fee", Get<string>("mTktTypeSelected"));
            Assert.Equal("MANUALFARE", Get<FareFiled>("mFareFiled").FQCommand);
            Assert.Equal("3000", Get<FareFiled>("mFareFiled").changeFeeAmount);
            string[] entries = Entries();
            foreach (string entry in new[] { "FBCP1/S2/CAI", "FBUX1/O", "FBUFB1/YFLEX+BG1/20K", "FBUFARE/INR3000+ROE/1.00+TAX1/150K3", "FBUFC/BOM AI DEL3000.00NUC3000.00END ROE1.00", "FBF" })
                Assert.Contains(entry, entries);
        }

        /// <summary>Takes the filed fare 2 for the new itinerary (the change fee step comes next).</summary>
        void Quote(string app = "MIRETOR")
        {
            Open(app);
            Get<TextBox>("txtFareNo").Text = "2";
            Next();
        }

        /// <summary>The fare build screen of filed fare 2 and the replies that file it and end the booking.</summary>
        void FareBuildScreens()
        {
            Screen("*FB2", new[] { "*FB2   MANUAL FARE BUILD FOR FILED FARE 2", "FARE INR5500   EQUIV INR5500   ROE 1.00",
                "TAX1 300K3   TAX2 400YQ   TAX3 100P2", "FC DEL AI BOM3000.00AI DEL2500.00NUC5500.00END ROE1.00",
                "BG1 20K  BG2 20K  NVB1 " + D(22, "ddMMM") + " NVA1 " + D(22, "ddMMM"), "NVB2 " + D(27, "ddMMM") + " NVA2 " + D(27, "ddMMM"),
                "PFC  TB1  TTL INR6300" }.Select(l => l.PadRight(64)).ToArray());
            Screen("FBU", "DATA ACCEPTED");
            Screen("FBF", "MANUAL FARE FILED - TOTAL GENERATED");
            Screen("R.MIRETOR", "ABC123/7Z 7ZZ9  AG 12345678");
            Screen("ER", "ABC123/7Z 7ZZ9  AG 12345678", " 1.1SHARMA/RAHULMR", " 1. AI  131 Y  " + D(22, "ddMMM") + " DELBOM HK1  0700  0905  O*");
            Screen("*FBTAX", "*FBTAX", "     1   590 K3    2   200 YQ    3   100 P2", "     4  3000 OB");
        }

        /// <summary>The change fee step as Next runs it once the agent confirmed the details.</summary>
        List<Tax> FileChangeFee(object inCollection = null)
        {
            // The dropped IN tax is not refunded: its collection is set to 0, as the form asks, or
            // cleared.
            Get<DataGridView>("grdAddRemoveTaxes").Rows.Cast<DataGridViewRow>().Single(r => Convert.ToString(r.Cells[0].Value) == "IN").Cells[3].Value = inCollection ?? 0;
            Get<ComboBox>("cmbServiceTax").SelectedItem = "18.00";
            object[] taxes = { 0, null };
            Run(() =>
            {
                Assert.True((bool)Call("AddRemoveTaxes", taxes));
                object[] fee = { taxes[0], taxes[1] };
                Assert.True((bool)Call("AddChangeFee", fee));
                taxes[1] = fee[1];
                Assert.True((bool)Call("CheckTaxes", taxes[1]));
            });
            return (List<Tax>)taxes[1];
        }

        [Fact]
        public void ChangeFeeGstAndTaxesAddedAndRemovedAreFiledOnTheFare()
        {
            FareBuildScreens();
            Quote();
            var taxes = Get<DataGridView>("grdAddRemoveTaxes");
            var rows = taxes.Rows.Cast<DataGridViewRow>().Where(r => r.Cells[0].Value != null).ToDictionary(r => Convert.ToString(r.Cells[0].Value));
            Assert.Equal(new[] { "K3", "YQ", "P2", "IN" }, rows.Keys);
            Assert.Equal(new object[] { "300", "250", "50" }, Row(taxes, rows["K3"].Index));
            Assert.Equal(new object[] { "100", "0", "100" }, Row(taxes, rows["P2"].Index));
            Assert.Equal(new object[] { "0", "236", "-236" }, Row(taxes, rows["IN"].Index));
            var fare = Get<DataGridView>("grdTaxFare");
            Assert.Equal("3000", Convert.ToString(fare.Rows[3].Cells[3].Value));
            Assert.True(Get<RadioButton>("rdoTax").Checked);

            // The ticketed amount of the new P2 tax, cleared, counts as none.
            rows["P2"].Cells[2].Value = "";
            List<Tax> filed = FileChangeFee("");
            Assert.Equal("540", Convert.ToString(fare.Rows[6].Cells[3].Value));
            string[] entries = Entries();
            foreach (string entry in new[] { "*FB2", "FBUTAX1/+TAX2/+TAX3/+TAX4/+TAX5/+TAX6/+TAX7/+TAX8/+TAX9/+TAX10/+TAX11/+TAX12/+TAX13/+TAX14/+TAX15/+TAX16/+TAX17/+TAX18/+TAX19/+TAX20/",
                "FBUTAX1/50K3+TAX2/200YQ+TAX3/100P2", "FBUTAX4/3000OB", "FBUTAX1/590K3", "FBUTTL/", "FBF", "*FBTAX" })
                Assert.Contains(entry, entries);
            Assert.Equal(new[] { "YQ 200", "P2 100", "OB 3000", "K3 590" }, filed.Select(t => t.TaxCode + " " + t.TaxAmt));
        }

        /// <summary>
        /// Next on the change fee step, the details confirmed: the net ticket data of a base fare
        /// written with decimals but not changed is kept without asking, and a change fee without
        /// GST goes on to the ticket modifiers.
        /// </summary>
        [Fact]
        public void ChangeFeeStepKeepsTheNetTicketDataOfAnUnchangedFareAndGoesOnWithoutGst()
        {
            FareBuildScreens();
            ExchangeScreens();
            Quote();
            var filed = Get<FareFiled>("mFareFiled");
            filed.NetTktData = true;
            filed.BaseFare = "INR5500.00";
            Get<DataGridView>("grdAddRemoveTaxes").Rows.Cast<DataGridViewRow>().Single(r => Convert.ToString(r.Cells[0].Value) == "IN").Cells[3].Value = 0;
            Get<ComboBox>("cmbServiceTax").SelectedItem = "0";
            Get<DataGridView>("grdTaxFare").Rows[6].Cells[3].Value = null;
            Screen("*FBTAX", "*FBTAX");

            List<string> boxes = NextConfirmed(DialogResult.Yes);
            Assert.Equal(new[] { "MIRETOR: Please verify all the details.\nClick on Yes to proceed or No to edit." }, boxes);
            Assert.True(filed.NetTktData);
            Assert.Equal("Ticket Modifiers", Get<string>("mTktTypeSelected"));
        }

        /// <summary>
        /// A partial reissue of a ticket issued before the Japanese TK tax, carrying a Japanese
        /// airport tax: once the agent goes on, the remark is written and the taxes are still filed.
        /// </summary>
        [Fact]
        public void JapaneseTaxWithoutTkIsNotedAndTheTaxesAreStillFiled()
        {
            Booking("USED", -3, -3);
            FareBuildScreens();
            Screen("*FF2", FiledFare("FQ2", D(27, "ddMMM"), "2500.00", "2700", "150K3 TAX 200YQ TAX 100P2 TAX 500JP", "3650", "", "").Where(l => !l.StartsWith(" S1")).ToArray());
            Quote();
            Get<PNRTicket>("mPNRTicket").TicketIssueDate = "01-Dec-2018";
            // Taxes lower than on the ticket are not refunded.
            foreach (DataGridViewRow row in Get<DataGridView>("grdAddRemoveTaxes").Rows)
                if (Convert.ToString(row.Cells[3].Value).StartsWith("-"))
                    row.Cells[3].Value = 0;
            ClearEntries();
            object[] taxes = { 0, null };
            bool filed = false;
            List<string> boxes = Dialogs.Run(() => filed = (bool)Call("AddRemoveTaxes", taxes), answer: DialogResult.Yes);
            Assert.True(filed);

            Assert.Equal(new[] { "MIRETOR: TK Tax of Japan does not exist do you want continue?" }, boxes);
            Assert.Contains("NP.H*TK tax of Japan to be collected for Tickets issued before 7th January", Entries());
            Assert.Contains(Entries(), e => e.StartsWith("FBUTAX") && e.Contains("JP"));
        }

        [Fact]
        public void CancelsTheSelectedSegments()
        {
            FareBuildScreens();
            Screen("X", "*");
            Quote(Pif);
            FileChangeFee();
            // With segment cancellation ticked (always in this mode) the itinerary is offered next.
            Run(() =>
            {
                Call("InitializeITNGrids");
                Call("AddTicketTab", Get<TabPage>("tbCancelSeg"));
            });
            var itinerary = Get<DataGridView>("grdItinerary");
            Assert.Equal(new[] { "1", "2" }, itinerary.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[1].Value)));
            ClearEntries();
            // The agent ticks the outbound segment and confirms the cancellation.
            itinerary.Rows[0].Cells[0].Value = true;
            var selected = new System.Text.StringBuilder("1.");
            Run(() => Assert.True((bool)Call("CancelSegment", selected)));
            string[] entries = Entries();
            Assert.Equal("X1", entries[0]);
            Assert.StartsWith("R.MIRETOR", entries[1]);
            Assert.EndsWith("+ER", entries[1]);
            Assert.Equal("ER", entries[2]);
        }

        /// <summary>The exchange mask of filed fare 2 for the ticket, and the reply to it once filled in.</summary>
        void ExchangeScreens()
        {
            Screen("TMU2Z", "TICKET MODIFIERS UPDATED");
            Screen("NP.H", "*");
            Screen("TMU2FEX" + Tkt, "*EX **TICKET FOR**: SHARMA/RAHULMR",
                "TKT NO:·0981234567890 CPN:·12..     TTL VALUE:·INR.........",
                "ORIG FOP:·.............. EXCH FOP:·......................",
                "PD T1:·........·.. 2:·........·.. 3:·........·.. 4:·........·.. ",
                "PD T5:·........·.. 6:·........·.. 7:·........·.. 8:·........·..",
                "COMM ON PENALTY:·........", ">");
            Screen("*EX **TICKET FOR**:", At(0, "*MR       TOTAL ADD COLLECT", 29, "4394"), ">");
        }

        /// <summary>Files the change fee and moves on to the ticket modifiers, as Next does after it.</summary>
        void Modifiers(string app)
        {
            FareBuildScreens();
            ExchangeScreens();
            Quote(app);
            FileChangeFee();
            Run(() =>
            {
                Call("AddTicketTab", Get<TabPage>("tbTicketModifiers"));
                Call("UpdateTMUScreen");
            });
        }

        [Fact]
        public void WritesTheTicketModifiersAndFillsTheExchangeMask()
        {
            Modifiers("MIRETOR");
            Assert.Equal("0", Get<TextBox>("txtCommission").Text);
            Get<TextBox>("txtCommission").Text = "3";
            Get<TextBox>("txtTourcode").Text = "ACMECORP";
            Get<TextBox>("txtEndorsement1").Text = "NONREF";
            Get<TextBox>("txtEndorsement2").Text = "VALID ON AI";
            Get<TextBox>("txtEndorsement3").Text = "CHNG PENALTY APPLY";
            ClearEntries();
            Next();

            Assert.Equal("ReIssue", Get<string>("mTktTypeSelected"));
            Assert.Equal("Add Collect 4394", Get<Label>("lblAddCollection").Text);
            Assert.Equal("4394", Get<TextBox>("txtFop1Cash").Text);
            string[] entries = Entries();
            Assert.Equal("TMU2Z3/TCACMECORP/EBNONREF*EBVALID ON AI*EBCHNG PENALTY APPLY", entries[0]);
            Assert.Equal("NP.H**TMU2Z@3/TCACMECORP/EBNONREF*EBVALID ON AI*EBCHNG PENALTY APPLY", entries[1]);
            Assert.Contains("TMU2FEX" + Tkt, entries);
            string mask = entries.Single(e => e.StartsWith("*EX **TICKET FOR**:"));
            Assert.Contains("TTL VALUE:·INR5000.....", mask);
            Assert.Contains("ORIG FOP:·S..............", mask);
            Assert.Contains("PD T1:·250.....·K3 2:·200.....·YQ 3:·236.....·IN 4:·........·.. PD T5:·........·..", mask);
            Assert.Contains("Tour code                ACMECORP", SecureLog("Ticket Modifiers after next"));
        }

        /// <summary>The secure log from the last block with this heading on.</summary>
        static string SecureLog(string heading)
        {
            string log = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SecureLog.txt"));
            return log.Substring(log.LastIndexOf(heading));
        }

        /// <summary>The replies of the reissue step in this mode: the filled mask, remarks, DI lines.</summary>
        void ReissueScreens()
        {
            Screen("*MR       TOTAL ADD COLLECT", "TICKET MODIFIERS UPDATED");
            Screen("RI.", "*");
            Screen("T.", "*");
            Screen("DI.", "*");
            Screen("*DI", "ABC123 DOCUMENT INFORMATION", At(0, "10", 5, "FREE TEXT-U1-CC1234-DEPT9"),
                At(0, "11", 5, "FREE TEXT-BA-"), At(0, "12", 5, "FREE TEXT-O-"));
        }

        /// <summary>Up to the ReIssue step with the additional collection of 4394.</summary>
        void AddCollection(string app)
        {
            Modifiers(app);
            ReissueScreens();
            Next();
            Assert.Equal("ReIssue", Get<string>("mTktTypeSelected"));
            ClearEntries();
        }

        /// <summary>
        /// The additional collection paid by card or invoice as the back office launches the form
        /// (then the remarks step), and by cash or card from the options screen in an office not
        /// allowed to issue: the agent is told the modifiers are updated, the exchange is saved
        /// and logged, and the form closes.
        /// </summary>
        [Theory]
        [InlineData(Pif, "Invoice", " /F·INV017788")]
        [InlineData("MIRETOR", "Cash", " /F·S$4394....")]
        [InlineData("MIRETOR", "Card", " /F·VI4111111111111111*D1228$4394")]
        public void ReissuesWithTheAdditionalCollectionPaid(string app, string fop, string fopEntry)
        {
            AddCollection(app);
            clsCommon.glbIsReissueAllowed = app == Pif;
            int logged = ServiceStandIn.Received.Count;
            Get<ComboBox>("cmbFop1").SelectedItem = fop;
            Get<TextBox>("txtFop1CardCode").Text = "VI";
            Get<TextBox>("txtFop1CardNo").Text = "4111111111111111";
            Get<DateTimePicker>("dtpFop1Cardexp").Value = new DateTime(2028, 12, 20);
            Get<DateTimePicker>("dtpFop1Cardexp").Checked = true;
            Get<TextBox>("txtInvoice2").Text = "7788";
            Get<CheckBox>("chkAgreeAmount").Checked = true;
            if (app == Pif)
            {
                Assert.DoesNotContain("Cash", Get<ComboBox>("cmbFop1").Items.Cast<object>());
                Next();
            }
            else
                Assert.Equal(new[] { "MIRETOR: TICKET MODIFIERS UPDATED" }, NextConfirmed());

            string[] entries = Entries();
            Assert.StartsWith("*MR       TOTAL ADD COLLECT  4394" + fopEntry, entries[0]);
            Assert.Equal("NP.H**ADDCOLL - 4394 for ticket no. " + Tkt, entries[1]);
            foreach (string entry in new[] { "NP.H** change fee -3000", "NP.H** Total additional collection - 4394" })
                Assert.Contains(entry, entries);
            if (app == Pif)
            {
                Assert.Equal("Remarks", Get<string>("mTktTypeSelected"));
                Assert.Contains("RI.QI 8 F TOTAL ADDITIONAL COST : INR 4394", entries);
                Assert.Contains("01-DATE CHANGE", Get<ComboBox>("cmbReasonCode").Items.Cast<object>());
                Assert.Equal("RAHUL@ACME.EXAMPLE", Get<TextBox>("txtItineraryEmail1").Text);
                Assert.Equal("CC1234", Get<TextBox>("txtUDID1_1").Text);
                Assert.Equal(new[] { Tkt }, Get<string[]>("tktno"));
            }
            else
            {
                Assert.Contains(ServiceStandIn.Received.Skip(logged), c => c.Operation == "LogReissue" && c.Body.Contains(Tkt));
                Assert.True(form.IsDisposed);
                Assert.Contains("FOP 1 =" + fop, SecureLog("Additional collection screen***"));
                if (fop == "Card")
                    Assert.Contains("Expiry =" + new DateTime(2028, 12, 20), SecureLog("Additional collection screen***"));
            }
        }

        /// <summary>
        /// An office allowed to issue: the exchange is saved, then the ticket is issued; the host
        /// wants a tour code, takes a plain TKP and asks for it to be confirmed with TKPDTAD.
        /// </summary>
        [Fact]
        public void IssuesTheTicketAfterTheTourCodePrompt()
        {
            AddCollection("MIRETOR");
            clsCommon.glbIsReissueAllowed = true;
            Screen("*FF2", FiledFare("FQ2", D(22, "ddMMM"), "3000.00", "5500", "300K3 TAX 400YQ TAX 100P2", "6300", "", "/FEX" + Tkt));
            Screen("TKP2", "TOUR CODE OR NET REMIT CODE REQUIRED");
            Screen("TKP", "TO CONFIRM ENTER TKPDTAD");
            Screen("TKPDTAD", "ELECTRONIC TKT GENERATED");
            Get<ComboBox>("cmbFop1").SelectedItem = "Cash";
            Get<CheckBox>("chkAgreeAmount").Checked = true;

            Assert.Contains("MIRETOR: Electronic Ticket Generated Successfully", NextConfirmed(DialogResult.Yes));
            Assert.Equal(new[] { "TKP2", "TKP", "TKPDTAD" }, Entries().Where(e => e.StartsWith("TKP")));
        }

        [Theory]
        [InlineData("rdoRefundYes", "Y")]
        [InlineData("rdoRefundNo", "N")]
        public void ReissuesWithAnEmdForTheRefundBalance(string answer, string mask)
        {
            Modifiers(Pif);
            ReissueScreens();
            Screen("*EX **TICKET FOR**:", "*ER REFUND DUE         INR      1200", "CREATE EMD Y/N ·.", ">");
            Screen("*ER REFUND DUE", "EMDRB *REFUND BALANCE ELECTRONIC MISCELLANEOUS DOCUMENT*", "ENDORSEMENT ·................................................",
                "·............................................................", "·.......................................                     ");
            Screen("EMDRB *REFUND BALANCE", "TICKET MODIFIERS UPDATED");
            Next();
            Assert.Equal("ReIssue", Get<string>("mTktTypeSelected"));
            Assert.True(Get<GroupBox>("grpRefund").Visible);
            Assert.False(Get<GroupBox>("grpAddCollect").Visible);
            // The agent answers the refund prompt, then gives the endorsements asked for.
            Get<RadioButton>(answer).Checked = true;
            Get<CheckBox>("chkAgreeAmount").Checked = true;
            ClearEntries();
            Next();
            Assert.True(Get<TextBox>("txtRefundEnd1").Visible);
            Get<TextBox>("txtRefundEnd1").Text = "NONREF";
            Get<TextBox>("txtRefundEnd2").Text = "VALID ON AI ONLY";
            Next();

            Assert.Equal("Remarks", Get<string>("mTktTypeSelected"));
            string[] entries = Entries();
            Assert.StartsWith("*ER REFUND DUE         INR      1200", entries[0]);
            Assert.Contains("CREATE EMD Y/N <TABSTOP/>" + mask, entries[0]);
            Assert.StartsWith("EMDRB *REFUND BALANCE ELECTRONIC MISCELLANEOUS DOCUMENT*", entries[1]);
            Assert.Contains("ENDORSEMENT <TABSTOP/>NONREF..........................................", entries[1]);
            Assert.Contains("<TABSTOP/>VALID ON AI ONLY............................................", entries[1]);
        }

        [Fact]
        public void IssuesTheChangeFeeEmd()
        {
            Quote();
            Screen("0SVC", "SVC SEGMENT ADDED");
            Screen("*IT", At(1, "1. AI  131 Y  " + D(22, "ddMMM") + " DELBOM HK1  0700  0905"), At(1, "2. AI  132 Y  " + D(27, "ddMMM") + " BOMDEL HK1  1800  2005"),
                At(1, "3. SVC AI HK1 DEL " + D(0, "ddMMM") + " - D/992/REISSUE FEE/3000"));
            Screen("EMDI", "EMD GENERATED 0982100000001", "TAB AND ENTER TO REDISPLAY PNR");
            Screen("R.MIRETOR", "ABC123/7Z 7ZZ9  AG 12345678");
            Screen("ER", "ABC123/7Z 7ZZ9  AG 12345678");
            // The EMD page as the issued ticket leaves it for a change fee collected by EMD.
            Run(() =>
            {
                Call("AddTicketTab", Get<TabPage>("tbIssueEMD"));
                Call("fillEMDData", "D", "992", "REISSUE FEE", "3000", "", "1", "0");
            });
            Get<TextBox>("txtEMDTicketNo").Text = "0982100000000";
            Get<TextBox>("txtEMDSTax1").Text = "540K3";
            Get<TextBox>("txtEMDCommission").Text = "0";
            Get<TextBox>("txtEMDEndorsements").Text = "NONREF";
            Get<ComboBox>("cmbEMDFop").SelectedItem = "Invoice";
            Get<TextBox>("txtEMDInvoice1").Text = "01";
            Get<TextBox>("txtEMDInvoice2").Text = "7788";
            ClearEntries();
            // The reply of the EMD entry is shown to the agent.
            Assert.EndsWith(": EMD GENERATED 0982100000001", Assert.Single(NextConfirmed()));

            string[] entries = Entries();
            Assert.Equal("0SVCAIEK1DEL" + D(0, "ddMMM") + "-N1/D/992/REISSUE FEE/3000", entries[0]);
            Assert.Contains("EMDI/SM3/Z0/FINV017788/ERNONREF/IC0982100000000/TX540K3", entries);
            // The form starts again on the ticket step.
            Assert.Equal("Tickets", Get<string>("mTktTypeSelected"));
            string emdLog = SecureLog("Issue EMD New");
            Assert.Contains("FOP 1                      Invoice", emdLog);
            Assert.Contains("Invoice 2                  7788", emdLog);
        }

        /// <summary>
        /// Next on a step that asks the agent to confirm (each prompt answered with answer, when
        /// given); the prompts shown are returned.
        /// </summary>
        List<string> NextConfirmed(DialogResult answer = DialogResult.None)
        {
            return Dialogs.Run(() => Call("btnTktNext_Click", form, EventArgs.Empty), answer: answer);
        }

        /// <summary>The screens of every step in the back office's mode, up to the queue.</summary>
        void PifScreens()
        {
            FareBuildScreens();
            ExchangeScreens();
            ReissueScreens();
            Screen("X", "*");
            Screen("QEB/3E3I/66*C0", "ON QUEUE-66 ABC123");
        }

        /// <summary>
        /// From the filed fare 2 to the remarks, in the back office's mode: the dropped IN tax is
        /// not refunded, GST at 18%, the details confirmed, the outbound segment cancelled, the
        /// additional collection paid by invoice; the reason and who ordered it are given.
        /// </summary>
        void ToRemarks()
        {
            Get<TextBox>("txtFareNo").Text = "2";
            Next();
            Get<DataGridView>("grdAddRemoveTaxes").Rows.Cast<DataGridViewRow>().Single(r => Convert.ToString(r.Cells[0].Value) == "IN").Cells[3].Value = 0;
            Get<ComboBox>("cmbServiceTax").SelectedItem = "18.00";
            Assert.Equal("540", Convert.ToString(Get<DataGridView>("grdTaxFare").Rows[6].Cells[3].Value));
            Assert.Equal(new[] { "MIRETOR: Please verify all the details.\nClick on Yes to proceed or No to edit." }, NextConfirmed());
            Assert.Equal("Cancel Segments", Get<string>("mTktTypeSelected"));
            Get<DataGridView>("grdItinerary").Rows[0].Cells[0].Value = true;
            Assert.Equal(new[] { "MIRETOR: Are you sure you want to cancel selected segments?" }, NextConfirmed());
            Assert.Equal("Ticket Modifiers", Get<string>("mTktTypeSelected"));
            Next();
            Get<ComboBox>("cmbFop1").SelectedItem = "Invoice";
            Get<TextBox>("txtInvoice2").Text = "7788";
            Get<CheckBox>("chkAgreeAmount").Checked = true;
            Next();
            Assert.Equal("Remarks", Get<string>("mTktTypeSelected"));
            Get<ComboBox>("cmbReasonCode").SelectedIndex = 0;
            Get<TextBox>("txtOrderBy").Text = "RSHARMA";
        }

        /// <summary>
        /// The whole wizard as the back office launches it, from the change fee to the queue. The
        /// steps that ask the agent to confirm (details, cancellation, queued) are answered.
        /// </summary>
        [Fact]
        public void WritesTheRemarksSavesLogsPostsAndQueuesTheBooking()
        {
            PifScreens();
            int logged = ServiceStandIn.Received.Count;
            Open(Pif);
            ToRemarks();
            Get<TextBox>("txtRemOtherRemarks").Text = "DATE CHANGE ON REQUEST";
            ClearEntries();
            Assert.Equal(new[] { "MIRETOR: Queued to Compleat" }, NextConfirmed());

            string[] entries = Entries();
            foreach (string entry in new[] { "RI.QI 8 F OTHRRMK : DATE CHANGE ON REQUEST", "NP.HJ*TK-XX2*FF2-TMU2/FFINV 01/Z", "NP.HJ*TK-XX2*G-4394*L-4394-01/N-4394",
                "NP.HJ*TK-XX2*TT-EXA+NP.HJ*TK-XX2*OLD TKT-" + Tkt + "/ADC-4394", "NP.HJ*TK-XX2*TICKETING OFFICE : 7ZZ9", "T.TAU/" + DateTime.Now.ToString("ddMMM"),
                "DI.4@FT-O-RSHARMA", "RI.2@ATTENTION TO : RAHUL::ACME.EXAMPLE", "RI.3@IVMAIL : ACCOUNTS::ACME.EXAMPLE", "QEB/3E3I/66*C0" })
                Assert.Contains(entry, entries);
            var calls = ServiceStandIn.Received.Skip(logged).ToList();
            Assert.Contains(calls, c => c.Operation == "LogChangeFee" && c.Body.Contains("Modified change fee INR 3000"));
            Assert.Contains(calls, c => c.Operation == "LogReissue" && c.Body.Contains(Tkt));
            Assert.Contains(calls, c => c.Operation == "PIFSynch" && c.Body.Contains("ABC123") && c.Body.Contains(">3000</sollezo:CP>"));
            Assert.True(form.IsDisposed);
        }

        /// <summary>
        /// The back office launches the form for both tickets of a booking of two passengers
        /// ("ticket_ticket"): the first is reissued up to the remarks, the agent asks for more
        /// exchanges, and the form starts again on the Tickets step for the second, with nothing
        /// of the first left in the GST boxes or the e-mail remarks; then it is queued.
        /// </summary>
        [Fact]
        public void ReissuesBothTicketsOfTheBookingOneAfterTheOther()
        {
            const string Tkt2 = "0981234567891";
            PifScreens();
            Screen("*HTE", "TICKET LIST", "NO      TICKET NUMBER    NAME", "  1.    " + Tkt + "    SHARMA/RAHULMR", "  2.    " + Tkt2 + "    SHARMA/PRIYAMRS", "END OF LIST");
            Screen("*TE/" + Tkt2, File.ReadAllLines(Path.Combine(folder, "_TE_" + Tkt + ".txt")).Select(l => l.Replace("567890 ", "567891 ").Replace("RAHULMR", "PRIYAMRS")).ToArray());
            foreach (string name in new[] { "_R", "_ABC123", "_N" })
            {
                string file = Path.Combine(folder, name + ".txt");
                File.WriteAllLines(file, File.ReadAllLines(file).SelectMany(l => l == " 1.1SHARMA/RAHULMR" ? new[] { l, " 2.1SHARMA/PRIYAMRS" } : new[] { l }));
            }
            Screen("TMU2FEX" + Tkt2, File.ReadAllLines(Path.Combine(folder, "TMU2FEX" + Tkt + ".txt")));
            Open(Pif, Tkt + "_" + Tkt2);
            for (int ticket = 1; ticket <= 2; ticket++)
            {
                int logged = ServiceStandIn.Received.Count;
                ToRemarks();
                Assert.Equal("", Get<TextBox>("txtItineraryEmail2").Text);
                // The agent clicked into the page before Next.
                Get<TextBox>("txtRemOtherRemarks").Focus();
                ClearEntries();
                var boxes = NextConfirmed(DialogResult.Yes);
                Assert.Single(Entries(), "RI.2@ATTENTION TO : RAHUL::ACME.EXAMPLE");
                Assert.Contains(ServiceStandIn.Received.Skip(logged), c => c.Operation == "PIFSynch" && c.Body.Contains(ticket == 1 ? Tkt : Tkt2) && c.Body.Contains(">540</sollezo:GSTCP>"));
                if (ticket == 1)
                {
                    Assert.Equal("MIRETOR: Do you want to proceed with more exchange transactions?", boxes[0]);
                    Assert.StartsWith("Ticket Image: Note:- Please Check the Ticket Coupon", boxes[1]);
                    Assert.Equal(2, boxes.Count);
                    Assert.Equal("Tickets", Get<string>("mTktTypeSelected"));
                    var tabs = Get<TabControl>("tbReIssueTicket");
                    Assert.Same(Get<TabPage>("TbTicket"), tabs.SelectedTab);
                    Assert.Same(tabs.TabPages[0], Get<Button>("btnTktNext").Parent);
                    Assert.Equal(Tkt2, Get<PNRTicket>("mPNRTicket").TicketNumber);
                }
                else
                    Assert.Equal(new[] { "MIRETOR: Queued to Compleat" }, boxes);
            }
            Assert.True(form.IsDisposed);
        }

        #region Fee rules

        /// <summary>
        /// A full reissue changes both fare components before departure: the highest fee of the
        /// changed components (3000 and 2000). A partial one, outbound flown, changes the return
        /// after departure (2500), and its quote is priced as of the ticket's issue and booking dates.
        /// </summary>
        [Theory]
        [InlineData("OPEN", 20, 22, "S1.2/CAI", "(Full Reissue)", "3000")]
        [InlineData("USED", -3, -3, "S2.T{issued}.B{booked}/CAI", "(Partial Reissue)", "2500")]
        public void ChangeFeeBeforeDepartureForAFullReissueAndAfterForAPartialOne(string status1, int days1, int pnrDays1, string segments, string kind, string fee)
        {
            Booking(status1, days1, pnrDays1);
            Screen("@LT", At(0, "LOCAL TIME", 14, "DEL 1805 " + D(0)));
            Screen(".CD DEL", "CITY/AIRPORT DECODE", "DEL DELHI INDIA");
            if (status1 == "USED")
                Screen("*FF2", FiledFare("FQ2", D(27, "ddMMM"), "2500.00", "2700", "150K3 TAX 200YQ TAX 100P2", "3150", "", "").Where(l => !l.StartsWith(" S1")).ToArray());
            Open();
            Assert.EndsWith(kind, form.Text);
            var rows = Get<DataGridView>("grdFQ").Rows.Cast<DataGridViewRow>().Where(r => status1 == "OPEN" || Convert.ToString(r.Cells[1].Value) == "2");
            foreach (DataGridViewRow row in rows)
                row.Cells[0].Value = true;
            string fq = null;
            Run(() => fq = (string)Call("BuildFQCommand"));
            Assert.Equal("FQP1/" + segments.Replace("{issued}", Dm(-10)).Replace("{booked}", Dm(-12)), fq);
            Get<TextBox>("txtFareNo").Text = "2";
            Next();
            Assert.Equal(fee, Get<FareFiled>("mFareFiled").changeFeeAmount);
            Assert.Equal(fee, Convert.ToString(Get<DataGridView>("grdTaxFare").Rows[3].Cells[3].Value));
        }

        /// <summary>
        /// The outbound coupon was not flown on its date: the no-show fee of the fare rule (1500,
        /// both fees apply) comes with the change fee, and GST is charged on each at its rate.
        /// </summary>
        [Theory]
        [InlineData("5.00", "18.00", "150", "270")]
        public void NoShowFeeAndGstOnBothAtTheChosenRates(string gst, string noShowGst, string feeGst, string noShowFeeGst)
        {
            Booking("OPEN", -1, 2);
            Quote();
            var fare = Get<DataGridView>("grdTaxFare");
            Assert.Equal(1500, Get<FareFiled>("mFareFiled").noShowAmount);
            Assert.Equal(new object[] { "3000", "1500" }, new object[] { Convert.ToString(fare.Rows[3].Cells[3].Value), Convert.ToString(fare.Rows[4].Cells[3].Value) });
            Get<ComboBox>("cmbServiceTax").SelectedItem = gst;
            Get<ComboBox>("cmbGSTonNOShow").SelectedItem = noShowGst;
            Assert.Equal(feeGst, Convert.ToString(fare.Rows[6].Cells[3].Value));
            Assert.Equal(noShowFeeGst, Convert.ToString(fare.Rows[7].Cells[3].Value));
        }

        /// <summary>The rule of the fare component that carries the no-show fee, no-show only, decides the fees.</summary>
        [Fact]
        public void NoShowOnlyRuleOfTheFirstComponentChargesTheNoShowFeeAlone()
        {
            Booking("OPEN", -1, 2);
            Screen("FN*1/16", "FARE RULES DISPLAY", " 16.PENALTIES", "   CHANGES".PadRight(50), "     ANY TIME",
                "       CHARGE INR 3000 FOR REISSUE/REVALIDATION.", "       FOR NO-SHOW CHARGE INR 1500.",
                "       NOTE - NO SHOW IS WHEN A PAX FAILS TO CHANGE BOOKING", "       ATLEAST 24 HOURS BEFORE DEPARTURE.");
            Quote();
            Assert.Equal(1500, Get<FareFiled>("mFareFiled").noShowAmount);
            Assert.Equal("0", Get<FareFiled>("mFareFiled").changeFeeAmount);
        }

        /// <summary>A change fee taken as Q surcharge goes into the fare construction beside a no-show filed as its own tax.</summary>
        [Fact]
        public void QSurchargeChangeFeeIsBuiltIntoTheFareBesideTheNoShowTax()
        {
            Booking("OPEN", -1, 2);
            FareBuildScreens();
            Quote();
            object rule = Get<object>("mChgFee");
            rule.GetType().GetField("<ChangeFeeType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(rule, "Q SURCHARGE");
            Set("mChgFee", rule);
            Get<DataGridView>("grdTaxFare").Rows[4].Cells[2].Value = "YR";
            Screen("*FBTAX", "*FBTAX");
            FileChangeFee();
            string[] entries = Entries();
            Assert.Contains(entries, e => e.StartsWith("FBUTAX") && e.EndsWith("/1500YR"));
            Assert.Contains(entries, e => e.StartsWith("FBUFC/"));
        }

        /// <summary>The blank entry and "0" leave the GST as it was; they do not recompute it.</summary>
        [Fact]
        public void GstEntriesBlankAndZeroLeaveTheGstAlone()
        {
            Quote();
            var gst = Get<ComboBox>("cmbServiceTax");
            var cell = Get<DataGridView>("grdTaxFare").Rows[6].Cells[3];
            gst.SelectedItem = "18.00";
            Assert.Equal("540", Convert.ToString(cell.Value));
            gst.SelectedIndex = 1;
            gst.SelectedIndex = 0;
            Assert.Equal("540", Convert.ToString(cell.Value));
        }

        #endregion

        #region Single rules

        /// <summary>Rebooked (HS) segments are sold again one entry each before the fare is quoted anew.</summary>
        [Fact]
        public void RebookedSegmentsAreSoldOneEntryEach()
        {
            Quote();
            Get<PNRTicket>("mPNRTicket").ChangeSegments = new List<PNRSegment>
            {
                new PNRSegment { Flight = "AI", FlightNumber = "131", SegmentClass = "Y", FlightDate = D(22, "dd-MMM-yyyy"), DepartureAirport = "DEL", ArrivalAirport = "BOM", SegmentStatus = "HS" },
                new PNRSegment { Flight = "AI", FlightNumber = "132", SegmentClass = "Y", FlightDate = D(27, "dd-MMM-yyyy"), DepartureAirport = "BOM", ArrivalAirport = "DEL", SegmentStatus = "HS" }
            };
            Screen("0AI", D(22, "ddMMM") + " DELBOM HS1", D(27, "ddMMM") + " BOMDEL HS1");
            Get<FareFiled>("mFareFiled").FQCommand = "FQBB";
            Screen("FQBB", "FQBB");
            ClearEntries();
            Run(() => Assert.Equal("SUCCESS", Call("CreateitineraryFQ")));

            Assert.Equal(new[] { "0AI  131  Y  " + D(22, "ddMMM") + "  DELBOMNN1", "0AI  132  Y  " + D(27, "ddMMM") + "  BOMDELNN1" }, Entries().Where(e => e.StartsWith("0AI")));
        }

        /// <summary>The endorsements of an EMD for the refund balance are sent in the filled screen.</summary>
        [Fact]
        public void EmdRefundEndorsementsGoOutWithThePayment()
        {
            AddCollection(Pif);
            Screen("*MR       TOTAL ADD COLLECT", "EMDRB *REFUND BALANCE ELECTRONIC MISCELLANEOUS DOCUMENT*", "ENDORSEMENT ·................................................");
            Screen("EMDRB *REFUND BALANCE", "TICKET MODIFIERS UPDATED");
            Get<ComboBox>("cmbFop1").SelectedItem = "Invoice";
            Get<TextBox>("txtRefundEnd1").Text = "NONREF";
            string mask = Get<string>("mstrReIssueFop");
            Run(() => Assert.True((bool)Call("UpdateReissueFop", mask)));
            string[] entries = Entries();
            Assert.StartsWith("EMDRB *REFUND BALANCE ELECTRONIC MISCELLANEOUS DOCUMENT*", entries[1]);
            Assert.Contains("ENDORSEMENT <TABSTOP/>NONREF....", entries[1]);
        }

        /// <summary>An original payment by card not shown as a card is written as code, number and expiry.</summary>
        [Fact]
        public void OriginalCardOfTheExchangeIsWrittenWithItsNumber()
        {
            Booking(fop: "VI4111XXXXXX1111/1228");
            Open();
            Get<TextBox>("txtOrgFopCCCode").Text = "VI";
            Get<TextBox>("txtOrgFopCardNo").Text = "4111111111111111";
            Get<DateTimePicker>("dtpOrgFopExp").Value = new DateTime(2028, 12, 20);
            object[] mask = { "TKT NO:·0981234567890 CPN:·12..     TTL VALUE:·INR.........\r\nORIG FOP:·.............. EXCH FOP:·......\r\n" };
            Run(() => Assert.True((bool)Call("UpdatePartialReissueCopy", mask)));
            Assert.Contains("ORIG FOP:·VI4111111111111111*D1228EXCH FOP", (string)mask[0]);
        }

        /// <summary>
        /// A fare display retried the other way round carries the account code once; one
        /// retried tax-inclusive (/B) is the one kept for the fare rules.
        /// </summary>
        [Theory]
        [InlineData(" NUC5000.00END ROE1.00", "ACME1", "FDBOMDEL{date}.T{issued}/AI@YOWIN*ADT:P-PRI-ACME1")]
        [InlineData(" INR5000END", "", "FDDELBOM{date}.T{issued}/AI/B@YOWIN*ADT:N")]
        public void FareDisplayRetriesKeepTheCommandSent(string fareEnd, string account, string kept)
        {
            Booking(fareEnd: fareEnd);
            Screen("FDDELBOM", FareDisplay(" 1", "2499.00", "YOWIN").Concat(new[] { "**TAX INCLUDED**" }).ToArray());
            Screen("FDDELBOM" + Dm(20) + ".T" + Dm(-10) + "/AI/B", FareDisplay(" 1", "2500.00", "YOWIN"));
            Open();
            Get<TextBox>("txtAccountCode").Text = account;
            Get<TextBox>("txtFareNo").Text = "2";
            Next();
            kept = kept.Replace("{date}", Dm(20)).Replace("{issued}", Dm(-10));
            Assert.Equal(kept, Get<List<FareDspl>>("mlstFareDspl")[0].FDCommand);
            Assert.Contains(kept, Entries());
        }

        /// <summary>A quote with the GST split (F2, G1, JN) against a ticketed K3 keeps the quoted sum as the new K3.</summary>
        [Fact]
        public void SplitGstOfTheQuoteIsTheNewK3()
        {
            Screen("*FF2", FiledFare("FQ2", D(22, "ddMMM"), "3000.00", "5500", "100.50F2 TAX 50G1 TAX 30JN TAX 400YQ TAX 236IN", "6316.50", "", ""));
            Quote();
            var k3 = Get<DataGridView>("grdAddRemoveTaxes").Rows.Cast<DataGridViewRow>().Single(r => Convert.ToString(r.Cells[0].Value) == "K3");
            Assert.Equal(new[] { "180.5", "250", "-69.5", "180.5" }, new[] { 1, 2, 3, 7 }.Select(c => Convert.ToString(k3.Cells[c].Value)));
        }

        /// <summary>A collected XF without its breakdown opens the XF/ZP cell of that row for entry.</summary>
        [Fact]
        public void MissingXfBreakdownOpensTheRowForEntry()
        {
            Screen("*FF2", FiledFare("FQ2", D(22, "ddMMM"), "3000.00", "5500", "300K3 TAX 400YQ TAX 236IN TAX 450XF", "6886", "", ""));
            Quote();
            var taxes = Get<DataGridView>("grdAddRemoveTaxes");
            var xf = taxes.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToString(r.Cells[0].Value) == "XF");
            xf.Cells[5].ReadOnly = true;
            object[] args = { 0, null };
            Assert.Equal(new[] { "MIRETOR: Please Enter XF." }, Dialogs.Run(() => Assert.False((bool)Call("AddRemoveTaxes", args))));
            Assert.False(xf.Cells[5].ReadOnly);
            Assert.Same(xf.Cells[5], taxes.CurrentCell);
        }

        /// <summary>With GST included in the change fee, that row (not the fare row) is sized to its caption.</summary>
        [Fact]
        public void GstIncludedInTheFeeRowFitsItsCaption()
        {
            Quote();
            object rule = Get<object>("mChgFee");
            rule.GetType().GetField("<STax>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(rule, "I");
            Set("mChgFee", rule);
            Run(() => Call("InitializeFareGrid"));
            var fare = Get<DataGridView>("grdTaxFare");
            Assert.Equal("GST on Change fee (Included in change Fee)", fare.Rows[6].Cells[0].Value);
            Assert.Equal(fare.Rows[6].GetPreferredHeight(6, DataGridViewAutoSizeRowMode.AllCells, true), fare.Rows[6].Height);
            Assert.Equal(fare.RowTemplate.Height, fare.Rows[0].Height);
        }

        /// <summary>With an infant in the booking the ETS entries are locked.</summary>
        [Fact]
        public void InfantInTheBookingLocksTheEtsEntries()
        {
            Booking(paxLine: " 2.I/1SHARMA/AARAVMSTR");
            Open();
            Assert.False(Get<CheckBox>("chkETS").Enabled);
            Assert.False(Get<TextBox>("txtETSReferences").Enabled);
        }

        /// <summary>With stored cards the EMD card box is relabelled like the payment card box.</summary>
        [Fact]
        public void StoredCardsRelabelBothCardBoxes()
        {
            Screen("QCA", "QCA - 7ZZ8 QUEUE COUNT ALL QUEUES", "TOTAL PNRS ON QUEUE      0");
            using (var db = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MIRETOR.mdb")))
            {
                db.Open();
                var insert = new Mono.Data.Sqlite.SqliteCommand("INSERT INTO CardMaster (PCC,CCID,BankName,CCType,CCNumber,CCExp,CCVNumber) VALUES ('7ZZ8',@id,'HDFC','VI','XXXX','1228','1111')", db);
                insert.Parameters.AddWithValue("@id", "1");
                insert.ExecuteNonQuery();
                try
                {
                    Open();
                    Assert.Equal("Credit Card", Get<Label>("lblCCCode").Text);
                    Assert.Equal("Credit Card", Get<Label>("lblEmdCCCode").Text);
                }
                finally
                {
                    new Mono.Data.Sqlite.SqliteCommand("DELETE FROM CardMaster WHERE PCC='7ZZ8'", db).ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// A charge block that does not apply (a day limit further out than the departure, or the
        /// carrier's private fare families named in it) is passed over, and the next block's fee is read.
        /// </summary>
        [Theory]
        [InlineData("   CHARGE INR 1000 FOR REISSUE", "   WHEN CHANGED 30 DAYS BEFORE DEPARTURE")]
        [InlineData("   WY F- FARE FAMILY IS USED", "   WY P- FARE FAMILY IS USED")]
        [InlineData("   AI F- FARE FAMILY IS USED", "   AI A- FARE FAMILY IS USED")]
        public void ChangeFeeOfTheBlockThatAppliesIsRead(string first, string second)
        {
            Screen("FN*1/31", "FARE RULES DISPLAY", " 31.VOLUNTARY CHANGES", " IN THE EVENT OF CHANGES TO TICKETED FLIGHTS",
                " BEFORE DEPARTURE", first, second, "   CHARGE INR 9000 FOR REISSUE.", " OR -",
                " IN THE EVENT OF CHANGES TO TICKETED FLIGHTS", " BEFORE DEPARTURE", "   CHARGE INR 2200 FOR REISSUE.", "   HIGHEST FEE OF ALL CHANGED FARE COMPONENTS.");
            Quote();
            Assert.Equal("2200", Get<FareFiled>("mFareFiled").changeFeeAmount);
        }

        /// <summary>
        /// With the terminal's filed fares full before the fare display and none of its own to
        /// cancel, the quote is not sent again and again: the display ends with no fare shown.
        /// </summary>
        [Fact]
        public void FareDisplayEndsWhenTheFiledFaresAreFullBeforeIt()
        {
            foreach (string sector in new[] { "DELBOM", "BOMDEL" })
                Screen("FD" + sector + Dm(20) + "/AI/B-", new[] { "FARE DISPLAY", "CX", "FARE", "AP", "MIN", "MAX", "SEASONS", At(0, "1", 3, "AI", 7, "2500.00", 16, "YOWIN"), "END" });
            Screen("FQBA", "FQBA", At(9, "GRAND TOTAL INCLUDING TAXES ****", 45, "INR      5686"), "END");
            Screen("F*Q", "F*Q", "DEL AI BOM 2500.00 AI DEL 2500.00 NUC5000.00END ROE1.00", "FARE INR 5000", "END");
            Screen("FQS", "MAXIMUM NUMBER OF FILED FARES EXCEEDED");
            Exception error = null;
            var run = new Thread(() =>
            {
                try
                {
                    Open();
                    Run(() => Call("btnFareDisplay_Click", form, EventArgs.Empty));
                }
                catch (Exception ex) { error = ex; }
            });
            run.SetApartmentState(ApartmentState.STA);
            run.IsBackground = true;
            run.Start();

            Assert.True(run.Join(60000), "the quote was sent again and again");
            Assert.Null(error);
            Assert.Single(Entries(), e => e.StartsWith("FQS"));
            Assert.DoesNotContain(Entries(), e => e.StartsWith("FX"));
        }

        /// <summary>The passenger number box, cancelled, stores nothing, so the next click asks again.</summary>
        [Fact]
        public void CancelledPassengerNumberIsAskedAgain()
        {
            Open();
            Set("mPaxNo", null);
            var asked = new List<string>();
            List<string> boxes = Dialogs.Run(() => Call("btnTktNext_Click", form, EventArgs.Empty), f =>
            {
                if (f == form) return false;
                asked.Add(f.Text);
                return true;
            });
            Assert.Empty(boxes);
            Assert.Equal(new[] { "Input Box" }, asked);
            Assert.Null(Get<string>("mPaxNo"));
        }

        /// <summary>A fare number that is not filed stops the step: it is not kept.</summary>
        [Fact]
        public void FareNumberThatIsNotFiledStopsTheStep()
        {
            Screen("*FF3", "*FF3", "SPECIFIED FILED FARE DOES NOT EXIST");
            Open();
            Get<TextBox>("txtFareNo").Text = "3";
            List<string> boxes = Dialogs.Run(() => Call("btnTktNext_Click", form, EventArgs.Empty));
            Assert.Equal(new[] { "MIRETOR: SPECIFIED FILED FARE DOES NOT EXIST" }, boxes);
            Assert.Null(Get<FareFiled>("mFareFiled").FareFiledNo);
        }

        /// <summary>A change fee block that runs to the end of the rule display is read.</summary>
        [Fact]
        public void ChangeFeeBlockAtTheEndOfTheRuleIsRead()
        {
            Screen("FN*1/31", "FARE RULES DISPLAY", " 31.VOLUNTARY CHANGES", "   RULE APPLIES TO ECONOMY CLASS FARES", "   FOR TRAVEL WITHIN INDIA",
                "   TICKETS ISSUED ON/AFTER 01JAN24", "   VOLUNTARY CHANGES TO THE TICKETED ITINERARY", "   ARE PERMITTED AS BELOW", " IN THE EVENT OF CHANGES TO TICKETED FLIGHTS",
                " ANYTIME", "   CHARGE INR 2200 FOR REISSUE.", "   HIGHEST FEE OF ALL CHANGED FARE COMPONENTS.");
            Quote();
            Assert.Equal("2200", Get<FareFiled>("mFareFiled").changeFeeAmount);
        }

        /// <summary>Picking the ticket logs the PTC choice and the age under their captions.</summary>
        [Fact]
        public void PickingTheTicketLogsThePtcAndAge()
        {
            Run(() =>
            {
                form = new global::ReIssue.frmReissue();
                form.Show();
            });
            Get<CheckBox>("chkUsePTCOnly").Checked = true;
            Get<TextBox>("txtAge").Text = "22";
            // The agent confirms the coupon status shown from the ticket image.
            var asked = Dialogs.Run(() => Get<ComboBox>("cmbTicket").SelectedIndex = 1);
            Assert.Single(asked);
            Assert.StartsWith("Ticket Image: Note:- Please Check the Ticket Coupon status", asked[0]);
            string log = SecureLog("1st Screen Old Value");
            Assert.Contains("Use PTC Only                                 True", log);
            Assert.Contains("PCC Age                                      22", log);
        }

        #endregion

        static object[] Row(DataGridView grid, int row)
        {
            return Enumerable.Range(1, 3).Select(c => (object)Convert.ToString(grid.Rows[row].Cells[c].Value)).ToArray();
        }
    }
}
