/*
 * Tests the refund form frmRefund and the RefundRule cancellation-fee engine against host screens
 * stored as text files. The files sit in a temporary folder that the TerminalScreens environment
 * variable points to, and the entries sent to the host are read back from the folder's
 * _entries.log. Each screen file is named after the entry it answers, with characters such as *
 * and / written as _ (the *TE/ entry is answered by _TE_). The constructor fixes culture, country
 * and currency, starts ServiceStandIn and refreshes the local tables when needed; Dispose puts
 * back the variable and the culture and deletes the folder. Form tests reach private handlers and
 * fields by reflection and answer modal dialogs through Answer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MIRETOR.Entity;
using MIRETOR.ReissueRefundRule;
using Refund;
using StandIn;
using Xunit;

namespace MIRETOR.Tests
{
    /// <summary>
    /// The refund form (Refund.frmRefund) and its cancellation-fee engine (RefundRule), driven
    /// through their own code against the terminal stand-in (screen files) and the service stand-in.
    /// </summary>
    public class RefundTests : IDisposable
    {
        const string Tkt = "0981234567890";
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// Ten days before today, upper-cased in the host's ddMMMyy form, so the ticket is recent
        /// whatever day the tests run.
        /// </summary>
        static readonly string Issue = DateTime.Today.AddDays(-10).ToString("ddMMMyy").ToUpper();
        /// <summary>
        /// The standard category 16 text: 3000 before departure and 4000 after, the fees the theory
        /// expects for those two cases.
        /// </summary>
        static readonly string[] Std = { "    BEFORE DEPARTURE", "      CHARGE INR 3000 FOR REFUND.", "    AFTER DEPARTURE", "      CHARGE INR 4000 FOR REFUND." };
        /// <summary>
        /// xUnit creates a new class instance for each test, so every test gets its own folder and
        /// no screen file is shared between tests.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "refund_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Saved here so Dispose can put back the caller's variable and culture.
        /// </summary>
        readonly string before = Environment.GetEnvironmentVariable("TerminalScreens");
        readonly CultureInfo culture = Thread.CurrentThread.CurrentCulture;

        public RefundTests()
        {
            // en-GB fixes month names and number formats for the dates and amounts the form parses
            // and prints, whatever the machine's culture is.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
            // With AutoInstall off, creating the form does not replace the thread's
            // synchronisation context.
            WindowsFormsSynchronizationContext.AutoInstall = false; // as Program.Main does
            clsCommon.GlbStrApp = "MIRETOR";
            clsCommon.glbCountryCode = "IN";
            clsCommon.glbCurrency = "INR";
            // The fee engine reads cabin classes and GST rates from the local tables the service fills.
            ServiceStandIn.Start();
            // The last-update time is set five minutes back, and checkDBUpdate fills the tables
            // only when IsDBUpdated returns false.
            clsCommon.glbdbUpdateOn = DateTime.Now.AddMinutes(-5);
            if (!new ServiceRequest().IsDBUpdated())
                new ServiceRequest().checkDBUpdate();
            Directory.CreateDirectory(folder);
            // Once TerminalScreens names the folder, host entries are answered from its files.
            Environment.SetEnvironmentVariable("TerminalScreens", folder);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("TerminalScreens", before);
            Thread.CurrentThread.CurrentCulture = culture;
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Lines are padded to 64 columns because the parsers read fixed columns. Writing a key
        /// that already exists overwrites its file, which lets a test replace one default screen
        /// after Open.
        /// </summary>
        void Screens(Dictionary<string, string[]> screens)
        {
            foreach (var s in screens)
                File.WriteAllLines(Path.Combine(folder, s.Key + ".txt"), s.Value.Select(l => l.PadRight(64)));
        }

        string[] Entries()
        {
            // Before any entry has been sent the log file does not exist, and an empty array is
            // returned.
            string log = Path.Combine(folder, "_entries.log");
            return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
        }

        /// <summary>Decodes of the airports, fare displays (route -> fare of line 1), fare type of line 1, category 16 text.</summary>
        static Dictionary<string, string[]> RuleScreens(Dictionary<string, string> fd, string fareType, string[] cat16)
        {
            // The category 16 text always starts with a header and a CANCELLATIONS line, and the
            // fare type sits on the third line of FDC_1, after a dashed rule.
            var s = new Dictionary<string, string[]>
            {
                { "FN_1_16", new[] { " FN*1/16  PENALTIES", "  CANCELLATIONS" }.Concat(cat16).ToArray() },
                { "FDC_1", new[] { "FARE 1", "--------  ----------------------  ------", "TYPE      " + fareType } },
            };
            // The city code, the same as the airport code here, goes at column 58, followed by two
            // spaces and the country code and name; for example DXB gives city DXB and country AE
            // UNITED ARAB EMIRATES.
            foreach (var a in new[] { "BOM IN INDIA", "DEL IN INDIA", "DXB AE UNITED ARAB EMIRATES" })
                s[".CD" + a.Substring(0, 3)] = new[] { "CITY DECODE", (a.Substring(0, 3) + " AIRPORT").PadRight(58) + a.Substring(0, 3) + "  " + a.Substring(4) };
            // Each fare display has a single fare line with the amount right-aligned in nine
            // columns and fare basis YOW; each case decides whether that amount equals the fare in
            // the ladder.
            foreach (var f in fd)
                s[f.Key] = new[] { "FARES LAST UPDATED 01MAR", " CX    FARE   FARE     C  AP  MIN/MAX  SEASONS", " 01 AI  " + f.Value.PadLeft(9) + " YOW" };
            return s;
        }

        /// <summary>
        /// Builds one coupon with a flight date far in the future; Coupon OPEN or USED tells the
        /// engine which sectors remain.
        /// </summary>
        static PNRSegment Seg(string from, string to, string coupon, string carrier = "AI")
        {
            return new PNRSegment { Flight = carrier, FlightNumber = "0864", SegmentClass = "Y", FlightDate = "10-Mar-2099", DepartureTime = "0930",
                DepartureAirport = from, ArrivalAirport = to, FareBasis = "YOW", FareBasisFull = "YOW", Coupon = coupon };
        }

        // ---- the cancellation fee (RefundRule) ----

        [Theory]
        [InlineData("before departure", 3000, 150, 0)]
        [InlineData("after departure", 4000, 200, 0)]
        [InlineData("non-refundable", 4500, 225, 0)]
        [InlineData("per sector", 3000, 150, 0)]          // the currency read, not the country code
        [InlineData("GST 0 before Jul 2017", 3000, 0, 0)]
        [InlineData("international", 3000, 150, 590)]
        [InlineData("UK admin fee", 3000, 0, 500)]        // the account code once in the last FD retry
        [InlineData("MU business", 3000, 360, 560)]
        [InlineData("outside 7 days", 2000, 100, 0)]      // OUTSIDE n DAYS read at its own offset
        [InlineData("15M mileage", 3000, 150, 0)]         // the 15M mileage prefix
        [InlineData("London airport", 3000, 150, 590)]    // the ladder starts at the airport LHR of city LON
        public void CancellationFeeFromTheFareDisplayAndRules(string name, double fee, double gst, double raf)
        {
            // The defaults describe a one-sector BOM-DEL economy ticket whose ladder fare of 4500
            // matches the FDBOMDEL display; each case changes only the parts its name refers to.
            string carrier = "AI", ladder = "BOM AI DEL 4500.00 INR4500.00END", issue = "01-Mar-2024", account = "", fareType = "ECONOMY RESTRICTED";
            var coupons = new[] { Seg("BOM", "DEL", "OPEN") };
            var fd = new Dictionary<string, string> { { "FDBOMDEL", "4500.00" } };
            string[] cat16 = Std;
            switch (name)
            {
                case "after departure":
                    // With the first coupon USED, the after-departure fee of 4000 applies, and
                    // only the remaining DEL-BOM sector is given a fare display.
                    coupons = new[] { Seg("BOM", "DEL", "USED"), Seg("DEL", "BOM", "OPEN") };
                    ladder = "BOM AI DEL 2250.00 AI BOM 2250.00 INR4500.00END";
                    fd = new Dictionary<string, string> { { "FDDELBOM", "2250.00" } };
                    break;
                case "non-refundable":
                    // Forfeiture wording makes the fee the whole base fare of 4500, with GST 225
                    // (5 percent) and the Remark NONREF.
                    cat16 = new[] { "    NON-REFUNDABLE - TOTAL BASIC FARE WILL BE FORFEITED.", "    CHARGE INR 500 FOR NO-SHOW." };
                    break;
                case "per sector":
                    // Two open sectors at 1500 each: the per-sector charge gives 3000, and GST is
                    // 5 percent of that, 150.
                    coupons = new[] { Seg("BOM", "DEL", "OPEN"), Seg("DEL", "BOM", "OPEN") };
                    ladder = "BOM AI DEL 1500.00 AI BOM 1500.00 INR3000.00END";
                    fd = new Dictionary<string, string> { { "FDBOMDEL", "1500.00" }, { "FDDELBOM", "1500.00" } };
                    cat16 = new[] { "    BEFORE DEPARTURE", "      CHARGE INR 1500 PER SECTOR FOR REFUND.", "    AFTER DEPARTURE", "      CHARGE INR 2000 PER SECTOR." };
                    break;
                case "GST 0 before Jul 2017":
                    // With the older issue date of this case, GST must be 0 while the fee stays
                    // 3000.
                    issue = "01-Mar-2017";
                    break;
                case "international":
                case "MU business":
                    // BOM-DXB with the AI carrier expects an RAF of 590; the MU carrier with a
                    // business fare type expects GST 360, 12 percent of 3000, and an RAF of 560.
                    carrier = name == "international" ? "AI" : "MU";
                    coupons = new[] { Seg("BOM", "DXB", "OPEN", carrier) };
                    ladder = "BOM " + carrier + " DXB 240.00 NUC240.00END";
                    fd = new Dictionary<string, string> { { "FDBOMDXB", "240.00" } };
                    fareType = name == "international" ? fareType : "BUSINESS RESTRICTED";
                    break;
                case "UK admin fee":
                    carrier = "UK";
                    account = "ABC123";
                    coupons = new[] { Seg("BOM", "DEL", "OPEN", "UK") };
                    ladder = "BOM UK DEL 4500.00 INR4500.00END";
                    // No line of the first display has the ticketed fare: the last retry asks DELBOM.
                    fd = new Dictionary<string, string> { { "FDBOMDEL", "9999.00" }, { "FDDELBOM", "4500.00" } };
                    // The ADMIN FEE line and account code ABC123 lead to an RAF of 500, with GST 0
                    // for the UK carrier.
                    cat16 = Std.Concat(new[] { "    ADMIN FEE INR 500 APPLICABLE" }).ToArray();
                    break;
                case "outside 7 days":
                    // With the flight far ahead, the OUTSIDE 7 DAYS amount of 2000 applies instead
                    // of the 3000 within seven days, and GST is 100.
                    cat16 = new[] { "    BEFORE DEPARTURE", "      CHARGE INR 3000 WITHIN 7 DAYS INR 2000 OUTSIDE 7 DAYS", "      FOR REFUND.", "    AFTER DEPARTURE" };
                    break;
                case "15M mileage":
                    // The ladder must still give destination DEL and the fare 4500 despite the
                    // marker before the city.
                    ladder = "BOM AI 15MDEL 4500.00 INR4500.00END";
                    break;
                case "London airport":
                    coupons = new[] { Seg("LHR", "DEL", "OPEN") };
                    ladder = "LHR AI DEL 240.00 NUC240.00END";
                    fd = new Dictionary<string, string> { { "FDLHRDEL", "240.00" } };
                    break;
            }
            Screens(RuleScreens(fd, fareType, cat16));
            if (name == "London airport")
                Screens(new Dictionary<string, string[]> { { ".CDLHR", new[] { "CITY DECODE", "LHR HEATHROW".PadRight(58) + "LON  GB UNITED KINGDOM" } } });
            var rule = new RefundRule
            {
                TicketDetails = new PNRTicket { TicketNumber = Tkt, TicketIssueDate = issue, PlattingCarrier = carrier, PaxType = "ADT", BaseFare = "4500",
                    BaseFareCurrency = "INR", FareLadder = ladder, TaxList = new List<Tax> { new Tax { TaxCode = "YQ", TaxAmt = "300" } }, PNRAllSegmentList = coupons.ToList() }
            };

            // The fee is worked out from the screens for this ticket, account code and country IN.
            RefundCharges charges = rule.GetCancellationFee(Tkt, account, "IN");

            Assert.Equal("", charges.ErrorDescription);
            Assert.Equal(fee, charges.CancellationFeeAmount);
            Assert.Equal(gst, charges.ServiceFee);
            Assert.Equal(raf, charges.RAF);
            // Remark stays null in every case except forfeiture.
            Assert.Equal(name == "non-refundable" ? "NONREF" : null, charges.Remark);
            if (name == "UK admin fee")
                Assert.Contains("FDDELBOM10Mar99.T29Feb24/UK/B@YOW*ADT/B:P-PRI-ABC123", Entries());
        }

        [Fact]
        public void OldCategory16ReaderTakesTheFeeToTheEndWhenNoAfterDepartureFollows()
        {
            // no AFTER DEPARTURE line after BEFORE DEPARTURE
            var fbreak = new fareBreak();
            string text = string.Join("@", " FN*1/16  PENALTIES", "  CANCELLATIONS".PadRight(64), "    AFTER DEPARTURE", "      NOT PERMITTED.",
                "    BEFORE DEPARTURE", "      FEE INR 3000 APPLIES.") + "@";
            // The method is not public, so it is invoked by reflection; the text joins its lines
            // with @ and also ends with @, and 3000 is expected because the BEFORE DEPARTURE
            // section runs to the end of the text.
            typeof(RefundRule).GetMethod("GetCAT16CancellationFeeOld", Any).Invoke(new RefundRule(), new object[] { text, fbreak, "BEFORE DEPARTURE", 0.0, "4500", "ADT", 30 });

            Assert.Equal(3000, fbreak.ChangeFeeAmount);
        }

        // ---- the refund form ----

        static string TicketLine { get { return "TKT: " + "098 1234 567890".PadRight(25) + "SHARMA/RAHUL MR"; } }

        /// <summary>The booking, the ticket (taxes YQ 300, IN 500, K3 400) and the refund screens of the host.</summary>
        Dictionary<string, string[]> FormScreens(string carrier)
        {
            // The flight is 30 days ahead, so the ticket is refunded before departure.
            string flight = DateTime.Today.AddDays(30).ToString("ddMMM").ToUpper();
            var s = RuleScreens(new Dictionary<string, string> { { "FDBOMDEL", "4500.00" } }, "ECONOMY RESTRICTED", new[] { "    BEFORE DEPARTURE", "      CHARGE INR 3000 FOR CANCEL/REFUND." });
            s["QCA"] = new[] { "QCA - 7ZZ9 QUEUE COUNT ALL QUEUES" };
            s["OP_W_"] = new[] { "OP/W*", "DEL/ZZ  AB12CD  AG/7ZZ9  ACTIVE" };
            s["_N"] = new[] { " 1.1SHARMA/RAHUL MR" };
            s["_HTE"] = new[] { TicketLine };
            // The ticket display gives the pseudo city and carrier, a coupon line with its segment
            // number at column 61, the fare with three taxes totalling 1200, and the fare ladder.
            s["_TE_" + Tkt] = new[] { TicketLine, "ISSUED: " + Issue.PadRight(21) + "CASH", "PSEUDO: 7ZZ9".PadRight(31) + carrier,
                (" 1 OPEN " + carrier + "  864  Y  " + flight + " BOMDEL  0930    YOW").PadRight(61) + "1",
                "FARE INR     4500 TAX 300YQ TAX 500IN TAX 400K3", "TOTAL INR      5700", "NONENDORSABLE",
                "BOM " + carrier + " DEL 4500.00 INR4500.00END", "RLOC 1G ABC123 " + carrier + " XYZ987", "END" };
            // Each field of the first refund screen follows a middle-dot marker and is filled with
            // dots; the test later checks what the form writes into those fields.
            s["TRNE" + Tkt] = new[] { "*TRN1 " + Tkt + "                DATE OF REFUND: 13DEC26", "COMM RATE/AMOUNT ·0.00.           DOM/INT ·.",
                "CASH AMT EX TAX PAID   ·4500..... CASH AMT USED      ·.........", "CREDIT AMT EX TAX PAID ·......... CREDIT AMT USED    ·.........",
                "TOTAL TAX AMOUNT PAID   ·1200....", "CANCELLATION CHARGE ·........", "UNUSED TAXES TO BE REFUNDED Y/N ·Y" };
            s["_TRN1"] = new[] { "*TRNTAX " + Tkt, " 1: ·300.....·YQ   2: ·500.....·IN   3: ·400.....·K3", " 4: ·........·..", "BT01 ·BOM ·250....   BT02 ·... ·......." };
            // The refund due of 2550 equals the total 5700 less a charge of 3150, the fee of 3000
            // plus GST of 150.
            s["_TRNTAX"] = new[] { "*TRN2 " + Tkt, "TOTAL CASH REFUND DUE" + "2550".PadLeft(11), "TOTAL CREDIT REFUND DUE" + "0".PadLeft(9),
                "TOUR CODE ..............  NET Y/N ·N", "A/L AUTHORITY ·..............", "REFUND AMOUNT ·.........",
                "PFC1·BOM ·450.. PFC2·... ·..... PFC3·... ·.....", "THIRD SCREEN Y/N ·" };
            s["_TRN2"] = new[] { "*TRN2 " + Tkt, "AUTOMATED REFUND NOTICE ISSUED" };
            s["_ABC123"] = new[] { "ABC123/7ZZ9 AB12CD", " 1.1SHARMA/RAHUL MR" };
            // The note entry, the received entry and the end entry all answer with the record
            // locator line.
            foreach (string entry in new[] { "NP.H", "R.P+ER", "ER" })
                s[entry] = new[] { "* ABC123" };
            return s;
        }

        /// <summary>
        /// Get, Set and Call reach private instance members through the Any flags; Click passes a
        /// null sender and empty event args, as a button handler accepts.
        /// </summary>
        static T Get<T>(object o, string name) { return (T)o.GetType().GetField(name, Any).GetValue(o); }
        static void Set(object o, string name, object value) { o.GetType().GetField(name, Any).SetValue(o, value); }
        static object Call(object o, string name, params object[] args) { return o.GetType().GetMethod(name, Any).Invoke(o, args); }
        static void Click(frmRefund f, string handler) { Call(f, handler, null, EventArgs.Empty); }

        /// <summary>
        /// Screens passed in are written after the defaults and replace any with the same name; the
        /// load handler is called directly because the form is never shown.
        /// </summary>
        frmRefund Open(string carrier = "AI", Dictionary<string, string[]> screens = null)
        {
            Screens(FormScreens(carrier));
            if (screens != null)
                Screens(screens);
            var f = new frmRefund(Tkt, "7ZZ9", "ADT", "ACME");
            Click(f, "frmRefund_Load");
            return f;
        }

        /// <summary>
        /// Runs code whose path always ends in a message box or dialog (a confirmation, the host's
        /// reply): a timer answers each box and closes other dialogs; returns their texts.
        /// </summary>
        static List<string> Answer(DialogResult answer, Action act)
        {
            var seen = new List<string>();
            // A WinForms timer ticks through the thread's message loop, which keeps running while
            // a modal dialog is open, so the timer can close the dialog the code under test is
            // waiting on.
            var timer = new System.Windows.Forms.Timer { Interval = 150 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Modal).ToList())
                {
                    // A form with a msgbox_text field is taken to be the message box: its text is
                    // recorded and it gets the chosen answer. Any other modal form is recorded as
                    // the texts of its text boxes joined by | and is cancelled.
                    FieldInfo text = f.GetType().GetField("msgbox_text", Any);
                    seen.Add(text != null ? (string)text.GetValue(f) : string.Join("|", f.Controls.OfType<TextBox>().Select(t => t.Text)));
                    f.DialogResult = text != null ? answer : DialogResult.Cancel;
                }
            };
            timer.Start();
            // The timer is stopped and disposed even if the action throws, so it cannot answer
            // dialogs of a later test.
            try { act(); }
            finally { timer.Stop(); timer.Dispose(); }
            return seen;
        }

        [Fact]
        public void ScreenRefundStepByStepReachesTheRefundLog()
        {
            var f = Open();
            // The load step fills the issue date from the ticket display.
            Assert.Equal(Issue, Get<TextBox>(f, "txtTktDate").Text.ToUpper());
            Click(f, "btnContinue_Click");
            // Continue fills the fee of 3000 from the category 16 rule and the cash paid, 4500,
            // from the first refund screen.
            Assert.Equal("3000", Get<TextBox>(f, "txtCancellationFee").Text);
            Assert.Equal("4500", Get<TextBox>(f, "txtPaidCash").Text);

            // The agent picks DOM, fills the used cash and lowers the fee.
            Get<RadioButton>(f, "rdoDom").Checked = true;
            Get<TextBox>(f, "txtUsedCash").Text = "0";
            // CalBal recomputes the balance after the used cash is set and before the fee is
            // lowered.
            Call(f, "CalBal");
            Get<TextBox>(f, "txtCancellationFee").Text = "2500";
            Click(f, "btnConti2_Click");
            var tax = Get<DataGridView>(f, "grdTktTax");
            // Each tax row's code and amount join up as YQ300, IN500 and K3400, in the order the
            // ticket lists them.
            Assert.Equal(new[] { "YQ300", "IN500", "K3400" }, Enumerable.Range(0, 3).Select(i => "" + tax[0, i].Value + tax[1, i].Value));
            Assert.Equal("1200", Get<TextBox>(f, "txtTaxtotal").Text);

            // Next is pressed again after the host sent the tax screen back (the taxes are logged once);
            // the fee changed above is logged beside the computed one.
            string taxScreen = Get<string>(f, "mstrComandScreen");
            // The second press gets back the screen saved before the first; the log checked below
            // must still list each tax only once.
            Click(f, "btnNext1_Click");
            Set(f, "mstrComandScreen", taxScreen);
            Click(f, "btnNext1_Click");
            Assert.Equal("BOM", Get<DataGridView>(f, "grdPFC")[0, 0].Value);

            // ServiceStandIn.Received is static, so counting earlier LogRefund calls lets the
            // check pick only the call this submit makes.
            int logged = ServiceStandIn.Received.Count(c => c.Operation == "LogRefund");
            string errLog = clsCommon.GetErrorLogPath();
            // The error log's length before submit lets the check read only the text this submit
            // appends.
            long errLength = File.Exists(errLog) ? new FileInfo(errLog).Length : 0;
            var boxes = Answer(DialogResult.Yes, () => Click(f, "btnNextSubmit_Click"));

            Assert.Equal("AUTOMATED REFUND NOTICE ISSUED", boxes.Last().Trim());
            string[] entries = Entries();
            // The refund entry carries the ticket number and the issue date.
            Assert.Contains(entries, e => e.ToUpper() == "TRNE" + Tkt + "/" + Issue);
            string conti2 = entries.Single(e => e.StartsWith("*TRN1"));
            Assert.Contains("COMM RATE/AMOUNT ·00.00           DOM/INT ·D", conti2);
            Assert.Contains("CASH AMT USED      ·0........", conti2);
            // 2650 is the lowered fee of 2500 plus the 150 GST that the first step worked out on
            // 3000.
            Assert.Contains("CANCELLATION CHARGE ·2650....", conti2);
            Assert.EndsWith("UNUSED TAXES TO BE REFUNDED Y/N ·Y", conti2);
            Assert.Contains(" 1: ·300.....·YQ", entries.First(e => e.StartsWith("*TRNTAX")));
            Assert.Contains("PFC1·BOM ·450..", entries.Single(e => e.StartsWith("*TRN2")));
            Assert.Contains("NP.H**BASE FARE- TKT " + Tkt + "/BASE Fare CA-4500/Taxes-1200/SIGN ON AB12CD", entries);
            Assert.Contains("NP.H**Total Cancellation 2650 and Refund Amount 2550", entries);
            // Skip(logged).Single requires exactly one new LogRefund call.
            string log = ServiceStandIn.Received.Where(c => c.Operation == "LogRefund").Skip(logged).Single().Body;
            Assert.Contains(">YQ-300#IN-500#K3-400#<", log);
            Assert.Contains("OriginalCancellationFee>3000<", log);
            Assert.Contains("ChangeCancellationFee>2500<", log);
            // the text of the ticket number box is logged
            Assert.Contains("Err/Msg: TKT#" + Tkt + "-:", File.ReadAllText(errLog).Substring((int)errLength));
            // The form is ready for the next refund.
            Assert.True(Get<GroupBox>(f, "grpStart").Enabled);
            // After a refund the start group is enabled again and the fee box is empty.
            Assert.Equal("", Get<TextBox>(f, "txtCancellationFee").Text);
        }

        frmRefund Continued(Dictionary<string, string[]> screens = null)
        {
            // Runs the first three steps with default input so a test can start at submit; screens
            // passed in replace the defaults before Continue reads them.
            var f = Open();
            if (screens != null)
                Screens(screens);
            Click(f, "btnContinue_Click");
            Get<RadioButton>(f, "rdoDom").Checked = true;
            Get<TextBox>(f, "txtUsedCash").Text = "0";
            Click(f, "btnConti2_Click");
            Click(f, "btnNext1_Click");
            return f;
        }

        /// <summary>A ticket the host gives no details of stops the refund before any refund entry.</summary>
        [Fact]
        public void TicketWithoutDetailsSendsNoRefundEntry()
        {
            // The ticket display answers with not-found text, so the test types the office and
            // date itself before pressing Continue.
            var f = Open(screens: new Dictionary<string, string[]> { { "_TE_" + Tkt, new[] { "TICKET NUMBER NOT FOUND" } } });
            Get<TextBox>(f, "txtTktPCC").Text = "7ZZ9";
            Get<TextBox>(f, "txtTktDate").Text = Issue;
            var boxes = Answer(DialogResult.OK, () => Click(f, "btnContinue_Click"));

            Assert.Equal(new[] { " UNABLE TO RETRIEVE TICKET FROM GD" }, boxes);
            // No TRNE entry may be sent once the ticket cannot be retrieved.
            Assert.DoesNotContain(Entries(), e => e.StartsWith("TRNE"));
            Assert.True(Get<GroupBox>(f, "grpStart").Enabled);
        }

        [Fact]
        public void ACreditRefundWithPaiseGoesIntoTheRefundAmount()
        {
            // FormScreens builds a new dictionary on each call, so changing this array affects
            // only this test's credit line.
            string[] second = FormScreens("AI")["_TRNTAX"];
            second[2] = "TOTAL CREDIT REFUND DUE" + "120.50".PadLeft(9);
            var f = Continued(new Dictionary<string, string[]> { { "_TRNTAX", second } });
            var boxes = Answer(DialogResult.Yes, () => Click(f, "btnNextSubmit_Click"));

            Assert.Equal("AUTOMATED REFUND NOTICE ISSUED", boxes.Last().Trim());
            // The credit of 120.50, paise included, is written into the refund amount field and
            // padded with dots.
            Assert.Contains("REFUND AMOUNT ·120.50...", Entries().Single(e => e.StartsWith("*TRN2")));
        }

        [Fact]
        public void TheOwningPccIsSentOnceAndAFurtherRefusalIsShown()
        {
            List<string> boxes = null;
            // The form runs on its own STA thread so that a loop resending the entry makes Join
            // time out instead of hanging the run; IsBackground lets the process exit if the
            // thread never ends.
            var run = new Thread(() =>
            {
                var f = Open();
                Screens(new Dictionary<string, string[]> { { "TRNE" + Tkt, new[] { "INVALID OWNING PSEUDO CITY" } } });
                boxes = Answer(DialogResult.OK, () => Click(f, "btnContinue_Click"));
            });
            run.SetApartmentState(ApartmentState.STA);
            run.IsBackground = true;
            run.Start();

            Assert.True(run.Join(60000), "the refund entry was sent again and again");
            Assert.Contains("INVALID OWNING PSEUDO CITY", boxes.Last());
            // Exactly two TRNE entries are expected: the plain one and one retried with /OW and
            // office 7ZZ9; the second refusal is shown, not retried.
            Assert.Equal(new[] { "TRNE" + Tkt + "/" + Issue, "TRNE" + Tkt + "/" + Issue + "/OW7ZZ9" }, Entries().Where(e => e.StartsWith("TRNE")).Select(e => e.ToUpper()));
        }

        [Fact]
        public void RemarksAndAllTwelveMirLinesAreSent()
        {
            // the last DI remark line goes out too
            var f = Continued();
            // 61 dots fill a whole field; shorter fillers leave room for the label before the
            // marker on the same line.
            string dots = new string('.', 61);
            Screens(new Dictionary<string, string[]>
            {
                { "_TRN2", new[] { "*TRN3 " + Tkt, "REMARKS ·" + dots.Substring(8), "·" + dots, "·" + dots, "FOURTH MIR FREETEXT SCREEN Y/N ·" } },
                { "_TRN3", new[] { "*TRN4 " + Tkt }.Concat(Enumerable.Repeat("DI- ·" + dots.Substring(4), 12)).ToArray() },
                { "_TRN4", new[] { "*TRN4 " + Tkt, "AUTOMATED REFUND NOTICE ISSUED" } },
            });
            Get<CheckBox>(f, "chkMIRtextDI").Checked = true;
            // Submitting with DI checked and no remark must first ask for remarks.
            Assert.Contains("Please fill remarks", Answer(DialogResult.Yes, () => Click(f, "btnNextSubmit_Click")));
            Get<TextBox>(f, "txtRemark1").Text = "CUSTOMER REQUEST";
            for (int i = 1; i <= 12; i++)
                Get<TextBox>(f, "txtMIR" + i).Text = "MIR LINE " + i;
            Answer(DialogResult.OK, () => Click(f, "btnRemarkRefund_Click"));

            string[] entries = Entries();
            Assert.Contains("REMARKS ·CUSTOMER REQUEST....", entries.Single(e => e.StartsWith("*TRN3")));
            string di = entries.Single(e => e.StartsWith("*TRN4"));
            Assert.All(Enumerable.Range(1, 11), i => Assert.Contains("DI- ·MIR LINE " + i + ".", di));
            Assert.EndsWith("DI- ·MIR LINE 12", di.TrimEnd());
        }

        [Theory]
        [InlineData("AI", "5", "150", "3150")]
        [InlineData("UK", "0", "0", "3000")]
        [InlineData("MU", "18", "540", "3540")]
        public void FirstStepFillsTheFeeWithTheCarriersGst(string carrier, string percent, string gst, string total)
        {
            var f = Open(carrier);
            Click(f, "btnContinue_Click");

            // The GST percent depends on the carrier: AI at 5 percent gives 150, UK 0, MU at 18
            // percent gives 540; each is added to 3000 for the total.
            Assert.Equal("3000", Get<TextBox>(f, "txtCancellationFee").Text);
            Assert.Equal(percent, Get<ComboBox>(f, "cmbGSTPercent").Text);
            Assert.Equal(gst, Get<TextBox>(f, "txtCancellationServiceCharge").Text);
            Assert.Equal(total, Get<TextBox>(f, "txtCacelChrgs").Text);
        }

        [Fact]
        public void FullRefundByOneEntryAddsTheNote()
        {
            var f = Open();
            Screens(new Dictionary<string, string[]> { { "TRNE" + Tkt + "_D", new[] { "TRNE " + Tkt, "REFUND AMOUNT 2550.00", "REFUND NOTICE ISSUED" } } });
            var boxes = Answer(DialogResult.Yes, () => Click(f, "btnFullRefund_Click"));

            Assert.Contains(boxes, b => b.Contains("REFUND AMOUNT 2550.00"));
            string[] entries = Entries();
            // The full refund goes out as a single entry carrying /D, the issue date and /RF, and
            // the amount in the host's reply is written into the note.
            Assert.Contains("TRNE" + Tkt + "/D" + Get<TextBox>(f, "txtTktDate").Text + "/RF", entries);
            Assert.Contains("NP.Full Refund with linear entry, refund amount 2550.00, Waiver Code", entries);
        }

        [Fact]
        public void CancelRefundSendsTrnc()
        {
            var f = Open();
            Screens(new Dictionary<string, string[]> { { "TRNC" + Tkt, new[] { "TRNC" + Tkt, "REFUND CANCELLED" } } });
            var boxes = Answer(DialogResult.Yes, () => Click(f, "btnCANRefund_Click"));

            // Cancelling the refund sends TRNC with the ticket number, and the host's reply is
            // shown last.
            Assert.Contains("TRNC" + Tkt, Entries());
            Assert.Contains("REFUND CANCELLED", boxes.Last());
        }

        [Fact]
        public void TicketImageNeedsATicketNumberAndShowsTheImage()
        {
            var f = Open();
            Get<TextBox>(f, "txtTktNo").Text = "";
            Assert.Equal(new[] { "Please Enter Correct Ticket No" }, Answer(DialogResult.OK, () => Click(f, "btnTicketImage_Click")));
            // With the number box empty, the button only shows a message; the single *TE/ entry is
            // the one sent by the load step.
            Assert.Single(Entries(), "*TE/" + Tkt);

            Get<TextBox>(f, "txtTktNo").Text = Tkt;
            var boxes = Answer(DialogResult.OK, () => Click(f, "btnTicketImage_Click"));
            Assert.Contains("PSEUDO: 7ZZ9", boxes.Single());
            // A second *TE/ entry is sent only once the number is filled in.
            Assert.Equal(2, Entries().Count(e => e == "*TE/" + Tkt));
        }

        [Fact]
        public void FareRuleShowsTheRuleOfTheTicketsFareLine()
        {
            var f = Open();
            Screens(new Dictionary<string, string[]> { { "FN_1", new[] { "FN*1", " 16. PENALTIES", "  CHARGE INR 3000 FOR CANCEL/REFUND." } } });
            var seen = Answer(DialogResult.OK, () => Click(f, "btnFareRule_Click"));

            Assert.Contains("CHARGE INR 3000 FOR CANCEL/REFUND.", seen.Single());
            string[] entries = Entries();
            // The fare display asks for the flight date 30 days ahead, the ticket date after .T
            // and the carrier, and the rule text is read by the FN*1 entry, sent last.
            Assert.Contains("FDBOMDEL" + DateTime.Today.AddDays(30).ToString("ddMMMyy") + ".T" + Get<TextBox>(f, "txtTktDate").Text + "/AI", entries);
            Assert.Equal("FN*1", entries.Last());
        }

        [Fact]
        public void ResetClearsTheRefundAndReadsTheBookingAgain()
        {
            var f = Open();
            Click(f, "btnContinue_Click");
            Assert.False(Get<GroupBox>(f, "grpStart").Enabled);
            Click(f, "btnReset_Click");

            Assert.True(Get<GroupBox>(f, "grpStart").Enabled);
            Assert.False(Get<GroupBox>(f, "grpConti").Enabled);
            Assert.Equal("", Get<TextBox>(f, "txtCancellationFee").Text);
            Assert.Equal(Tkt, Get<TextBox>(f, "txtTktNo").Text);
            // Reset reads the booking again, so *HTE appears twice, once from the load step and
            // once from Reset.
            Assert.Equal(2, Entries().Count(e => e == "*HTE"));
        }
    }
}
