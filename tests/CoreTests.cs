/*
 * Tests the shared helpers: the licence check, reading cards from the local database, host
 * decodes, parsing category 16 fees, numeric and date helpers, the command-log mask and saving
 * change-fee data. Tests that need database rows write them with Execute and delete them in a
 * finally block, so a later run starts from the same table contents. Tests that need host replies
 * pass Terminal.WithScreens a map from each entry to its screen lines. WithScreens runs the code
 * under test and returns the entries that were sent. The static fields of clsCommon are shared by
 * all tests, so a test that changes one can affect the next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MIRETOR.DB;
using MIRETOR.Entity;
using MIRETOR.ProductLicensingService;
using Xunit;

namespace MIRETOR.Tests
{
    public class CoreTests
    {
        /// <summary>
        /// Runs one parameterised statement on the local database through MIRETOR's OleDb types
        /// (by reflection: the test project sees System.Data's OleDb types under the same names).
        /// </summary>
        static void Execute(string sql, params object[] values)
        {
            // The OleDb types come from the assembly that holds clsCommon, and the connection uses
            // the connection string the application reads, so rows land where the code under test
            // looks.
            var asm = typeof(clsCommon).Assembly;
            using (var con = (IDisposable)Activator.CreateInstance(asm.GetType("System.Data.OleDb.OleDbConnection"), clsCommon.GetConnectinString()))
            {
                // The using block disposes the connection through IDisposable even when Open or
                // ExecuteNonQuery throws inside Invoke.
                con.GetType().GetMethod("Open").Invoke(con, null);
                object cmd = Activator.CreateInstance(asm.GetType("System.Data.OleDb.OleDbCommand"));
                cmd.GetType().GetProperty("Connection").SetValue(cmd, con);
                cmd.GetType().GetProperty("CommandText").SetValue(cmd, sql);
                object parameters = cmd.GetType().GetProperty("Parameters").GetValue(cmd);
                // OleDb binds parameters by position, not by name, so the generated names @p0, @p1
                // and so on need not match the placeholders in the SQL; only the order of values
                // matters, e.g. the first value "T1C1" binds to @PCC and the last to @CCVNumber.
                for (int i = 0; i < values.Length; i++)
                    parameters.GetType().GetMethod("AddWithValue").Invoke(parameters, new object[] { "@p" + i, values[i] });
                cmd.GetType().GetMethod("ExecuteNonQuery").Invoke(cmd, null);
            }
        }

        // ---- the licence check ----

        [Fact]
        public void LicenceCheck_RefusedByTheService_ReturnsValidationFailedAfterTellingTheUser()
        {
            StandIn.ServiceStandIn.Start();
            string result = null;
            // The result is captured inside the lambda because Dialogs.Run returns the list of
            // dialog texts, not the value of the wrapped call.
            List<string> boxes = Dialogs.Run(() => result = clsCommon.IntializeApplication("ACME"));

            Assert.Equal("ValidationFailed", result);
            Assert.NotEmpty(boxes);
            // A refusal must also leave reissue disallowed, not just return the failure text.
            Assert.False(clsCommon.glbIsReissueAllowed);
        }

        // ---- the card store ----

        [Fact]
        public void GetCardDetails_ReadsOnlyThatOfficesCardsWithTheNumberAsStored()
        {
            // Each of two offices gets one card, so Assert.Single below shows that the read
            // filters by PCC and leaves out the T1C2 row.
            Execute("INSERT INTO CardMaster (PCC,CCID,BankName,CCType,CCNumber,CCExp,CCVNumber) VALUES(@PCC,@CCID,@BankName,@CCType,@CCNumber,@CCExp,@CCVNumber)",
                "T1C1", "1", "HDFC BANK", "VI", "ENCRYPTED+NUMBER==", "1229", "1111");
            Execute("INSERT INTO CardMaster (PCC,CCID,BankName,CCType,CCNumber,CCExp,CCVNumber) VALUES(@PCC,@CCID,@BankName,@CCType,@CCNumber,@CCExp,@CCVNumber)",
                "T1C2", "2", "ICICI BANK", "CA", "OTHER==", "0130", "2222");
            try
            {
                List<CreditCard> cards = clsCommon.GetCardDetails("T1C1");

                CreditCard card = Assert.Single(cards);
                Assert.Equal("HDFC BANK", card.BankName);
                Assert.Equal("VI", card.CCType);
                // The number must come back exactly as stored, so GetCardDetails is expected not
                // to transform CCNumber.
                Assert.Equal("ENCRYPTED+NUMBER==", card.CCNumber);
                Assert.Equal("1229", card.CCExp);
            }
            finally
            {
                // Both rows are removed even when an assertion fails, otherwise a rerun would find
                // two T1C1 cards and fail Assert.Single.
                Execute("Delete * from CardMaster where PCC=@PCC or PCC=@PCC2", "T1C1", "T1C2");
            }
        }

        // ---- the terminal decode and the shipped master data ----

        [Fact]
        public void GetAirportToCityCode_AsksTheHostForTheCityAndCountry()
        {
            KeyValuePair<string, string> lhr = default(KeyValuePair<string, string>);
            string[] entries = Terminal.WithScreens(new Dictionary<string, string[]>
            {
                // The city code sits at column 58 of the decode line, the country ends it.
                { ".CDLHR", new[] { "CITY/AIRPORT DECODE", "LHR LONDON HEATHROW".PadRight(58) + "LON  GB UNITED KINGDOM" } }
            }, () => lhr = clsCommon.GetAirportToCityCode("LHR"));

            // The returned entries show that the airport was decoded by asking the host with the
            // .CD entry.
            Assert.Contains(".CDLHR", entries);
            Assert.Equal("LON", lhr.Key);
            // The value is KINGDOM, the last word of the line, not the whole country name, and
            // GetContinents must still map that one word to EUROPE.
            Assert.Equal("KINGDOM", lhr.Value);
            Assert.Equal("EUROPE", clsCommon.GetContinents(lhr.Value));
        }

        [Fact]
        public void NoShowFee_LastResortNoteSearchReadsTheFeeWithTheShippedCurrencies()
        {
            // Neither section heading is present, so only the note search can find the fee.
            fareBreak fbreak = new fareBreak { ChangeFeeCurrency = "INR" };
            // Only the FN_1_16 screen is given and the change-fee currency is already INR, so no
            // currency conversion entry is needed to read the 3000.
            Terminal.WithScreens(new Dictionary<string, string[]>
            {
                { "FN_1_16", new[] {
                    "16. PENALTIES",
                    "  CHANGES",
                    "    ANY TIME",
                    "      CHARGE INR 3000 FOR NO-SHOW.",
                    "  NOTE -  NO SHOW IS WHEN A PAX FAILS TO CANCEL",
                    "  BEFORE DEPARTURE." } }
            }, () => CAT16.GetCAT16NoShowFee(1, 10000, fbreak));

            Assert.Equal(3000, fbreak.NoShowAmount);
            Assert.Equal("NSHOW", fbreak.NoShowRule);
        }

        [Fact]
        public void NoShowFeeInAnotherCurrencyConvertsTheChangeFeeWithIt()
        {
            // glbCurrency is the currency that amounts are converted into; it stays set after this
            // test.
            clsCommon.glbCurrency = "INR";
            fareBreak fbreak = new fareBreak { ChangeFeeCurrency = "USD", ChangeFeeAmount = 100 };
            // Each FZS screen converts USD to INR at rate 83: the 50 USD no-show fee becomes 4150
            // and the 100 USD change fee becomes 8300.
            Terminal.WithScreens(new Dictionary<string, string[]>
            {
                { "FN_1_16", new[] { "16. PENALTIES", "  CHANGES", "    ANY TIME", "      CHARGE USD 50 FOR NO-SHOW.",
                    "  NOTE -  NO SHOW IS WHEN A PAX FAILS TO CANCEL", "  BEFORE DEPARTURE." } },
                { "FZSUSD50INR", new[] { "USD 50.00", "EQU INR4150.00", "RATE 83.00" } },
                { "FZSUSD100INR", new[] { "USD 100.00", "EQU INR8300.00", "RATE 83.00" } }
            }, () => CAT16.GetCAT16NoShowFee(1, 10000, fbreak));

            Assert.Equal(4150, fbreak.NoShowAmount);
            Assert.Equal(8300, fbreak.ChangeFeeAmount);
            // The change fee is converted along with the no-show fee, and its currency is
            // rewritten, so the fare break ends up with both amounts in INR.
            Assert.Equal("INR", fbreak.ChangeFeeCurrency);
        }

        [Fact]
        public void ChangeFeeAfterDepartureIsReadWithoutAReissueChargeLine()
        {
            fareBreak fbreak = new fareBreak();
            // The CHANGES block holds only an AFTER DEPARTURE charge worded PER CHANGE; the 3500
            // of the CANCELLATIONS block that follows must not be taken.
            Terminal.WithScreens(new Dictionary<string, string[]>
            {
                { "FN_1_16", new[] { "16. PENALTIES", "  CHANGES", "    AFTER DEPARTURE", "      CHARGE INR 2500 PER CHANGE.",
                    "  CANCELLATIONS       ", "    ANY TIME", "      CHARGE INR 3500 FOR CANCEL/REFUND." } }
            }, () => CAT16.GetCAT16ChangeFee(1, fbreak, "AFTER DEPARTURE", false, "ADT"));

            Assert.Equal("INR", fbreak.ChangeFeeCurrency);
            Assert.Equal(2500, fbreak.ChangeFeeAmount);
        }

        // ---- the rules the helpers keep ----

        [Fact]
        public void RoundOff_RoundsHalvesUpToAWholeNumber()
        {
            // Halves round up: 152.5 gives 153, where Math.Round's default banker's rounding would
            // give 152, and 152.49 gives 152.
            long gst = clsCommon.roundOff(152.5);
            Assert.Equal(153L, gst);
            Assert.Equal(152L, clsCommon.roundOff(152.49));
        }

        [Fact]
        public void IsNumaricTakesDecimalsAndIsNumericAlsoATrailingDot()
        {
            // IsNumaric accepts a decimal point only when digits follow it, while isNumeric also
            // accepts a trailing dot; both reject letters, whether inside the number or as a
            // currency prefix.
            Assert.True(clsCommon.IsNumaric("1500.75"));
            Assert.False(clsCommon.IsNumaric("1500."));
            Assert.False(clsCommon.IsNumaric("15A0"));
            Assert.True(clsCommon.isNumeric("1500."));
            Assert.False(clsCommon.isNumeric("NUC1500"));
        }

        [Fact]
        public void ChkNumeric_RejectsALetterButLetsDigitsAndBackspaceThrough()
        {
            // A true result means the key is refused: a letter returns true, while a digit and
            // backspace return false.
            Assert.True(clsCommon.chkNumeric(new KeyPressEventArgs('A')));
            Assert.False(clsCommon.chkNumeric(new KeyPressEventArgs('7')));
            Assert.False(clsCommon.chkNumeric(new KeyPressEventArgs('\b')));
        }

        [Fact]
        public void HostDate29Feb_IsPlacedInALeapYear()
        {
            // The host date has no year, so GetDate must choose one; for 29FEB the chosen year
            // must be a leap year, read from index 7 of the dd-MMM-yyyy result.
            string date = clsFP.GetDate("29FEB");
            Assert.StartsWith("29-Feb-", date);
            Assert.True(DateTime.IsLeapYear(int.Parse(date.Substring(7))));
        }

        [Fact]
        public void FillInScreen_IsSentBackAsFixedWidthLinesWithTabStops()
        {
            string entry = clsCommon.ConvertGalileoTerminalFillInFormat("REFUND Y/N ·Y\r\nENDORSEMENT ·NONREF");
            // The middle-dot marker becomes <TABSTOP/>, so one character grows into ten; a
            // 63-column line therefore becomes 72 characters, and the CRLF between lines is
            // dropped.
            Assert.Equal("REFUND Y/N <TABSTOP/>Y".PadRight(63 + 9) + "ENDORSEMENT <TABSTOP/>NONREF".PadRight(63 + 9), entry);
        }

        // ---- the parsing and posting rules ----

        [Fact]
        public void FareBasisSegments_StopAtTheFareLine()
        {
            // The date is read from columns 16-20 and the segment number from the line's end.
            string screen = string.Join("@", new[] {
                "TKT 0981234567890",
                "   FLT  DATE  CTY  FARE BASIS",
                "1  AI 101       15MAR DEL BOM Y".PadRight(62) + " 1",
                "FARE  INR 10000",
                "2  AI 102       20MAR BOM DEL Y".PadRight(62) + " 2",
                "END" });

            // The lines are joined with @, the separator the parser splits on; the AI 102 line
            // after the FARE line must be ignored, so only segment 1 is returned.
            Dictionary<string, string> segments = clsFP.GetFBSegment(screen);

            Assert.Equal(new[] { "1" }, segments.Keys.ToArray());
        }

        [Fact]
        public void CommandLog_MasksACardOfTheCAPrefix()
        {
            string appName = clsCommon.GlbStrApp;
            // GlbStrApp is static and is set to MIRETOR for the logging path, then restored in
            // finally so other tests see their own value.
            clsCommon.GlbStrApp = "MIRETOR";
            try
            {
                clsFP.FPCommandLog("*EX **TICKET FOR**: TEST  ORIG FOP:·CA5555555555554444 EXP 1229");
                // The last line of the FP log is the entry just written by FPCommandLog.
                string last = File.ReadAllLines(clsCommon.GetFPLogPath()).Last();

                Assert.Contains("Credit Card", last);
                // A card of the CA prefix must be logged as the words Credit Card, with the digits
                // absent.
                Assert.DoesNotContain("5555555555554444", last);
            }
            finally
            {
                clsCommon.GlbStrApp = appName;
            }
        }

        [Fact]
        public void ChangeFeeWithoutTaxCode_IsStillSaved()
        {
            // A null TaxCode is sent with empty class and GST arrays, so only one fee row is
            // saved; it must be stored and read back as empty text.
            GetCngfeeClsDescRefGST detail = new GetCngfeeClsDescRefGST
            {
                ChangeFEE = new[] { new ChangeFEE { AirlineCode = "T1", CountryCode = "IN", DomInt = "D", ChangeFeeType = "EMD", TaxCode = null } },
                ClassDescription = new ClassDescription[0],
                RefundGST = new RefundGST[0]
            };
            try
            {
                // 'T' is also the UpdatedBy value that the cleanup removes from DBUpdateLog.
                ServiceRequest.SaveChangeFeeData(detail, 'T');

                // The saved row is read back through LocalDB by country IN and airline T1.
                ChangeFee fee = Assert.Single(new LocalDB().GetChangeFeeDetails("IN", "T1"));
                Assert.Equal("", fee.TaxCode);
            }
            finally
            {
                Execute("Delete * from ChangeFeeMaster where AirlineCode=@A", "T1");
                Execute("Delete * from DBUpdateLog where UpdatedBy=@B", "T");
            }
        }
    }
}
