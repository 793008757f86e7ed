using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Net.NetworkInformation;
using System.ServiceModel;
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Text;
using System.Security.Cryptography;
using System.Drawing.Printing;

[assembly: InternalsVisibleTo("MIRETOR.Tests")]

namespace MIRETOR
{
    #region Common Class
    /// <summary>
    /// Combo box entry: the list shows Text and keeps Value as the selected payload.
    /// </summary>
    class ComboboxItem
    {
        public string Text { get; set; }
        public object Value { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
    #endregion

    /// <summary>
    /// Fare and tax breakdown for one ticket; BaseFare is kept as text while the tax amounts are
    /// doubles.
    /// </summary>
    public class GDSReissue
    {
        public string GDSPnr { get; set; }
        public string TicketNumber { get; set; }
        public string Trip { get; set; }
        public string CorpOrRetail { get; set; }
        public string BaseFare { get; set; }
        public double YQ { get; set; }
        public double YR { get; set; }
        public double WO { get; set; }
        public double IN { get; set; }
        public double K3 { get; set; }
        public double OT { get; set; }
        public double CP { get; set; }
        public double GSTCP { get; set; }
        public string PaxType { get; set; }
        public List<AirSegment> AirSegments { get; set; }

        public GDSReissue()
        {
            // Starts with an empty list so callers can add segments without a null check.
            AirSegments = new List<AirSegment>();
        }
    }

    public class AirSegment
    {
        public string DepCityOrAirportCode { get; set; }
        public string ArrCityOrAirportCode { get; set; }
        public string DepDate { get; set; }
        public string DepTime { get; set; }
        public string ArrDate { get; set; }
        public string ArrTime { get; set; }
        public string FLTNumber { get; set; }
        public string FareBasis { get; set; }
        public string RBD { get; set; }
        public string Airline { get; set; }
    }

    /// <summary>
    /// Value type: assigning it or storing it in a list copies every field, so changing a copy
    /// leaves the source unchanged.
    /// </summary>
    public struct ChangeFee
    {
        public string AirlineCode { get; set; }
        public string ChangeFeeType { get; set; }
        public string TaxCode { get; set; }
        public string RFIC { get; set; }
        public string RFISC { get; set; }
        public string Description { get; set; }
        public string ChangeFeeAmt { get; set; }
        public string ChangeCurrency { get; set; }
        public string STax { get; set; }
        public string STaxCollectedAs { get; set; }
        public string STaxCode { get; set; }
        public string SBCTaxCode { get; set; }
        public string SBCTax { get; set; }
        public string DomInt { get; set; }
        
    }


    /// <summary>
    /// Value type, so each assignment copies the card fields rather than sharing them.
    /// </summary>
    public struct CreditCard
    {
        public string CCID { get; set; }
        public string BankName { get; set; }
        public string CCType { get; set; }
        public string CCNumber { get; set; }
        public string CCExp { get; set; }
        public string CCVNumber { get; set; }
    } 

    public class FareBasis
    {
        public string FB { get; set; }
        public string Fare { get; set; }
        public string SegmentNo { get; set; }
    }

    /// <summary>
    /// Rule details for one fare break, holding no-show, change fee and coupon data;
    /// originDestination starts null and must be set before use.
    /// </summary>
    class fareBreak
    {
        public string fareBreakorigin { get; set; }
        public string Remark { get; set; }
        public bool ReferPublicRule { get; set; }
        public string NoShowRule { get; set; }
        public int NoShowHours { get; set; }
        public string NoShowHigherRule { get; set; }
        public string NoShowRemark { get; set; }
        public string NoShowRemark2 { get; set; }
        public double NoShowAmount { get; set; }
        public string fareBreakDestination { get; set; }
        public string DomInt { get; set; }
        public string fareBreakoriginCountry { get; set; }
        public string fareBreakDestinationCountry { get; set; }
        public string fareBreakoriginContinent { get; set; }
        public string fareBreakDestinationContinent { get; set; }
        public string airline { get; set; }
        public string ChangedStatus { get; set; }
        public string FDLineNo { get; set; }
        public string ClassDescription { get; set; }
        public List<OrigDestination> originDestination { get; set; }
        public string amount { get; set; }
        public string GDCommand { get; set; }
        public int PUid { get; set; }
        public string MileageRouting { get; set; }
        public string DepartureType { get; set; }
        public string flightDate { get; set; }
        public string ChangeFeeMethod { get; set; }
        public double ChangeFeeAmount { get; set; }
        public string ChangeFeeCurrency { get; set; }
        public string FQMethod { get; set; }
        public bool RuleFound { get; set; }

        public string CouponStatus { get; set; }
        public double Raf { get; set; }

    }

    /// <summary>
    /// Both fdCommand and FDCommand exist; C# tells them apart by case, so they are separate
    /// values.
    /// </summary>
    public class FareDspl
    {
        public string Departure { get; set; }
        public string Arrival { get; set; }
        public string Airline { get; set; }
        public string FB { get; set; }  
        public int ID { get; set; }
        public string fdCommand { get; set; }
        public string Status { get; set; }

        public string CmdType { get; set; }
        public string BookingDt { get; set; }
        public string TicketingDt { get; set; }
        public string PaxType { get; set; }
        public string FDCommand { get; set; }
        public string SummaryResult { get; set; }
        public string CAT16Result { get; set; }

    }

    class CAT16FareRule
    {
        public string DepartureType { get; set; }
        public string ChangeFeeMethod { get; set; }
        public string ChangeFeeAmount { get; set; }
        public string ChangeFeeCurrency { get; set; }
        public string FQMethod { get; set; }
    }

    struct FareDsplFB
    {
        public string lineNumber { get; set; }
        public string Fare { get; set; }
        public string MileageRoutingType { get; set; }
    }

    class FQCommand
    {
        public string GDCommand { get; set; }
        public double TotalFare { get; set; }
        public string FareBasis { get; set; }
        public bool ValidationMet { get; set; }
        public string Status { get; set; }
    }

    class OrigDestination
    {
        public string originAirport { get; set; }
        public string DestinationAirport { get; set; }
        public string originCity { get; set; }
        public string DestinationCity { get; set; }
        public string SectorStatus { get; set; }
        public string PaxType { get; set; }
        public string FareBasis { get; set; }
    }

    struct TicketList
    {
        public string Tickenumber{ get; set;}
        public string PaxName { get; set; }
    }
     /// <summary>
     /// ControlEnabled starts false, so a part is disabled until set otherwise.
     /// </summary>
     class UDIDPart
    {
        internal UDIDPart()
        {
            ControlEnabled = false;
        }
        /// <summary>
        /// To set UDID part name - eg : UDID ARC AIR (Here in UDID ARC this is the Part Name)
        /// </summary>
        internal string UDIDPartName { get; set; }
        /// <summary>
        /// Total number of characters in each part
        /// </summary>
        internal int totalCharacters { get; set; }
        /// <summary>
        /// Type of each part 'A' - Alphabet or 'N' - Number or 'AN' - Alpha & Number
        /// </summary>
        internal string CharacterType { get; set; }
        /// <summary>
        /// Identify enable or disable UDID control
        /// </summary>
        internal bool ControlEnabled { get; set; }
        /// <summary>
        /// To set control name
        /// </summary>
        internal string ControlName { get; set; }
    }
     /// <summary>
     /// Starts with an empty part list.
     /// </summary>
     class UDID
    {
        internal UDID()
        {
            udidPart = new List<UDIDPart>();
        }
        /// <summary>
        /// To set UDID Identifer
        /// </summary>
        internal string UDIdIdentifer { get; set; }
        /// <summary>
        /// To set the line number
        /// </summary>
        internal int UDIdLineNO { get; set; }
        /// <summary>
        /// To set UDID Text
        /// </summary>
        internal string UDITText { get; set; }
        /// <summary>
        /// To set whether UDID mandatory field or not
        /// </summary>
        internal bool isMandatory { get; set; }
        /// <summary>
        /// List object holding values
        /// </summary>
        internal List<UDIDPart> udidPart { get; set; }
    }
    /// <summary>
    /// Appends timestamped lines to _LogFile; the file is opened and closed on every write, so no
    /// handle stays open between calls.
    /// </summary>
    class Logger
    {
        private static StreamWriter _Output = null;
        private static Logger _Logger = null;
        /// <summary>
        /// The Type object is the lock, so any other code locking typeof(Logger) waits on the same
        /// lock.
        /// </summary>
        private static object _classLock = typeof(Logger);
        public static String _LogFile = "d:\\kk.txt";
        public static int _LogLevel = 1;
 
        private Logger()
        {
 
        }
        /// <summary>
        /// Method to access Loger instant
        /// </summary>
        /// <returns></returns>
        public static Logger getInstance()
        {
            // The lock stops two threads from each creating an instance on first use.
            lock (_classLock)
            {
                if (_Logger == null)
                _Logger = new Logger();
            }
            return _Logger;
 
        }
        /// <summary>
        /// Method to log error values
        /// </summary>
        /// <param name="s"></param>
        /// <param name="severity"></param>
        public static void logError(String s,int severity)
        {
            try
            {
                // Only messages with severity at or below _LogLevel are written; with the level at
                // 1, severity 2 and above are dropped.
                if (severity <= _LogLevel)
                {
                    if (_Output == null)
                    {
                            _Output = new System.IO.StreamWriter(_LogFile, true,System.Text.Encoding.Default);
                    }
                    // DateTime.Now is formatted with the current culture, which Main sets to
                    // en-GB.
                    _Output.WriteLine(System.DateTime.Now + " | " + severity + " | " +  s);
                    if (_Output != null)
                    {
                        _Output.Close();
                        _Output = null;
                    }
                }
            }
            catch (Exception e)
            {
                // Logging failures are swallowed and only printed to the console, so a failed
                // write never reaches the caller.
                Console.WriteLine(e.Message);
            }
        }
        /// <summary>
        /// Method to close the logger
        /// </summary>
        public static void closeLog()
        {
            try
            {
                if (_Output != null)
                {
                    _Output.Close();
                    _Output = null;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }
    class refundRules
    {
        internal  string variable;

        /// <summary>
        /// To set the variable
        /// </summary>
        internal void aa()
        {
            // aa1 returns null until aa has been called.
            variable = "1";
        }

        /// <summary>
        /// To get the variable
        /// </summary>
        /// <returns></returns>
        internal string aa1()
        {
            return variable;
        }
    }

    /// <summary>
    /// Globals, helpers and grid indexes shared by every screen, and the licence check run at
    /// start-up.
    /// </summary>
    public static class clsCommon
    {
        #region Globals
        /// <summary>
        /// The application name: the caption of every message box and the name of the
        /// single-instance mutex.
        /// </summary>
        public static string GlbStrApp = "MIRETOR";
        public static string glbAppVer = string.Empty;
        // Country code and local currency come from the application settings (App.config).
        public static string glbCountryCode = System.Configuration.ConfigurationManager.AppSettings["CountryCode"];
        public static string glbCurrency = System.Configuration.ConfigurationManager.AppSettings["Currency"];
        public static bool glbIsARPTAllowed;
        public static bool glbIsReissueAllowed;
        public static string glbPCC = string.Empty;
        public static string glbSignOn = string.Empty;
        // Empty, not null: the forms test it with == "" and != "".
        public static string glbUAPIUserId = string.Empty;
        public static DateTime glbdbUpdateOn;
        #endregion

        #region Grid indexes
        /// <summary>
        /// Columns of grdTaxFare.
        /// </summary>
        public enum TaxFare
        {
            Lable = 0,
            Old = 1,
            New = 2,
            Difference = 3,
            totalCols = 4
        }

        /// <summary>
        /// Rows of grdTaxFare, in the order frmReissue adds them.
        /// </summary>
        public enum TaxFarerow
        {
            Fare = 0,
            TotalTaxes = 1,
            Total = 2,
            ChangeFee = 3,
            NoShow = 4,
            TotalCFNS = 5,
            ServiceTax = 6,
            GSTOnNoShow = 7,
            N7Tax = 8,
            TotalSSK = 9,
            GrandTotal = 10
        }

        /// <summary>
        /// Columns of grdAddRemoveTaxes.
        /// </summary>
        public enum EnmgrdFQTktTax
        {
            TaxCode = 0,
            FQTax = 1,
            TicketedTax = 2,
            AdditionalCollection = 3,
            TaxPosition = 4,
            ZPXF = 5,
            OrgAdditionalCollection = 6,
            OrgFQTax = 7
        }

        /// <summary>
        /// Columns of grdManualFare; column 0 is the blank leading column.
        /// </summary>
        public enum EnmgrdManualFare
        {
            SegNo = 1,
            stopover = 2,
            Segment = 3,
            Farebasis = 4,
            NVB = 5,
            NVA = 6,
            BG = 7,
            totalCols = 8
        }

        /// <summary>
        /// Columns of grdManualTax; column 0 is the hidden serial number.
        /// </summary>
        public enum EnmgrdManualTax
        {
            taxName = 1,
            Taxvalue = 2,
            TaxGroup = 3
        }

        /// <summary>
        /// Columns of grdRevalidate and grdSegment.
        /// </summary>
        public enum EnmgrdRev
        {
            Select = 0,
            SegmentNumber = 1,
            Carrier = 2,
            FlightNumber = 3,
            FlightDate = 4,
            Class = 5,
            DepartureTime = 6,
            ArrivalTime = 7,
            DepartureAirport = 8,
            ArrivalAirport = 9,
            Coupon = 10,
            NotValidAfter = 11,
            NotValidBefore = 12,
            totalCols = 13
        }

        /// <summary>
        /// Columns of grdTktDetails.
        /// </summary>
        public enum ReissuegrdTkt
        {
            PNR = 0,
            Pcc = 1,
            BookingDate = 2,
            TicketIssueDate = 3,
            Paxnumber = 4,
            PlattingCarrier = 5,
            totalCols = 6
        }

        /// <summary>
        /// Columns of grdFQ, grdItinerary and grdFBFare.
        /// </summary>
        public enum EnmFareGrd
        {
            Select = 0,
            SegmentNo = 1,
            Sectors = 2
        }
        #endregion

        #region Application start
        /// <summary>
        /// The licence check. Returns "ValidationFailed" when the service gives no answer, a fault
        /// or a refusal, when the terminal is not signed in, or when a newer version must be
        /// installed first; otherwise sets the globals, refreshes the local tables and returns the
        /// office id.
        /// </summary>
        public static string IntializeApplication(string client)
        {
            try
            {
                MIRETOR.ProductLicensingService.ApplicationDetail details = MIRETOR.Entity.ServiceRequest.GetApplicationDetail();
                // GetApplicationDetail has already shown the fault; an empty answer is told here.
                if (details == null)
                {
                    MessageBox.Show("The application could not be validated for this office.", GlbStrApp, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return "ValidationFailed";
                }
                if (glbPCC.Contains("SIGN IN"))
                {
                    MessageBox.Show("Sign In", GlbStrApp, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return "ValidationFailed";
                }
                // A remark on the record means the office is not authorised; it is the reason shown.
                if (!string.IsNullOrWhiteSpace(details.AuthorizationRemark))
                {
                    MessageBox.Show(details.AuthorizationRemark, GlbStrApp, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return "ValidationFailed";
                }

                glbdbUpdateOn = details.DBUpdateOn;
                glbIsARPTAllowed = details.allowARPT;
                glbIsReissueAllowed = details.allowReissue;
                glbUAPIUserId = details.UAPIUserid == null ? string.Empty : details.UAPIUserid;
                glbAppVer = typeof(clsCommon).Assembly.GetName().Version.ToString();
                string city = string.Empty, signOn = string.Empty, currentPCC = string.Empty;
                new clsFP().GetSignOnAndCity(ref city, ref signOn, ref currentPCC);
                glbSignOn = signOn;

                // Another version is current: the updater replaces this one and restarts it.
                if (details.AppCurrrentVersion != glbAppVer)
                {
                    string latestURL = details.LatestURL == null ? string.Empty : details.LatestURL;
                    int index = latestURL.LastIndexOf('/');
                    string param = "|URL|" + latestURL.Substring(0, index + 1)
                                 + "|downloadFile|" + latestURL.Substring(index + 1)
                                 + "|destinationFolder|" + AppDomain.CurrentDomain.BaseDirectory
                                 + "|processToEnd|" + System.Diagnostics.Process.GetCurrentProcess().ProcessName
                                 + "|postProcess|" + Application.ExecutablePath;
                    System.Diagnostics.Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AppUpdate.exe"), "\"" + param + "\"");
                    return "ValidationFailed";
                }

                new MIRETOR.Entity.ServiceRequest().checkDBUpdate();
                return glbPCC;
            }
            catch (Exception ex)
            {
                ErrLog(ex);
                MessageBox.Show(ex.Message, GlbStrApp, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return "ValidationFailed";
            }
        }

        /// <summary>
        /// The received-from text that starts the end-transaction entry.
        /// </summary>
        public static string ApplicationName(string appName)
        {
            return "R." + appName;
        }
        #endregion

        #region Terminal
        /// <summary>
        /// Turns a captured fill-in screen (lines joined by CRLF, tab stops shown as '·') back into
        /// an entry: each line padded to the terminal width and the tab stops restored.
        /// </summary>
        public static string ConvertGalileoTerminalFillInFormat(string screen)
        {
            StringBuilder sb = new StringBuilder();
            string[] lines = screen.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            for (int i = 0; i < lines.Length; i++)
            {
                sb.Append(lines[i].PadRight(63));
            }
            return sb.ToString().Replace("·", "<TABSTOP/>");
        }

        /// <summary>
        /// City code (Key) and country name (Value) of an airport from the host's .CD decode.
        /// </summary>
        public static KeyValuePair<string, string> GetAirportToCityCode(string airport)
        {
            string city = airport;
            string country = string.Empty;
            string result = clsFP.SendCommandAndGetResult(".CD" + airport);
            string[] lines = result.Split('@');
            if (lines.Length > 1)
            {
                // The city code follows the airport name on the decode line; the last word of the
                // line is the country, the UAE name being matched whole.
                string rest = result.Substring(result.IndexOf("@") + 1);
                if (rest.Length > 60)
                    city = rest.Substring(58, 3).Trim();
                string[] words = lines[1].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (lines[1].Contains("UNITED ARAB EMIRATES"))
                    country = "UNITED ARAB EMIRATES";
                else if (words.Length > 0)
                    country = words[words.Length - 1];
            }
            return new KeyValuePair<string, string>(city, country);
        }
        #endregion

        #region Master data
        private static Dictionary<string, string> mContinents;

        /// <summary>
        /// The continent of a country name, from Data\Continents.txt shipped with the program;
        /// "" when the country is not listed. The names are listed as GetAirportToCityCode gives
        /// them: the last word of the host's decode line ("KINGDOM", "LANKA").
        /// </summary>
        public static string GetContinents(string countryName)
        {
            try
            {
                if (mContinents == null)
                {
                    Dictionary<string, string> continents = new Dictionary<string, string>();
                    foreach (string line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Continents.txt")))
                    {
                        string[] parts = line.Split('|');
                        if (parts.Length == 2)
                            continents[parts[0].Trim().ToUpper()] = parts[1].Trim();
                    }
                    mContinents = continents;
                }
                string continent;
                if (countryName != null && mContinents.TryGetValue(countryName.Trim().ToUpper(), out continent))
                    return continent;
                return "";
            }
            catch (Exception ex)
            {
                ErrLog(ex);
                return "";
            }
        }

        /// <summary>
        /// The ISO currency codes, from Data\Currencies.txt shipped with the program, each with a
        /// leading space: callers split fee text on them and then read the code back one character
        /// after the text before it (CAT16.ChangeFee), so "CHARGE INR 3000" and "CHARGE INR3000"
        /// both give INR.
        /// </summary>
        public static string[] GetCurrencyList()
        {
            try
            {
                List<string> currencies = new List<string>();
                foreach (string line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Currencies.txt")))
                {
                    if (line.Trim() != "")
                        currencies.Add(" " + line.Trim());
                }
                return currencies.ToArray();
            }
            catch (Exception ex)
            {
                ErrLog(ex);
                return new string[0];
            }
        }

        /// <summary>
        /// The agency's stored cards for a PCC. CCNumber is returned encrypted, as stored.
        /// </summary>
        public static List<CreditCard> GetCardDetails(string pcc)
        {
            List<CreditCard> lstCards = new List<CreditCard>();
            try
            {
                using (System.Data.OleDb.OleDbConnection cnn = new System.Data.OleDb.OleDbConnection(GetConnectinString()))
                {
                    cnn.Open();
                    using (System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand())
                    {
                        cmd.Connection = cnn;
                        cmd.CommandText = "SELECT CCID,BankName,CCType,CCNumber,CCExp,CCVNumber from CardMaster where PCC=@PCC";
                        cmd.Parameters.AddWithValue("@PCC", pcc);
                        System.Data.OleDb.OleDbDataReader rdr = cmd.ExecuteReader();
                        while (rdr.Read())
                        {
                            CreditCard card = new CreditCard();
                            card.CCID = Convert.ToString(rdr["CCID"]);
                            card.BankName = Convert.ToString(rdr["BankName"]);
                            card.CCType = Convert.ToString(rdr["CCType"]);
                            card.CCNumber = Convert.ToString(rdr["CCNumber"]);
                            card.CCExp = Convert.ToString(rdr["CCExp"]);
                            card.CCVNumber = Convert.ToString(rdr["CCVNumber"]);
                            lstCards.Add(card);
                        }
                    }
                }
                return lstCards;
            }
            catch (Exception ex)
            {
                ErrLog(ex.Message.ToString());
                throw;
            }
        }

        /// <summary>
        /// The OLE DB connection string of the local database beside the exe.
        /// </summary>
        public static string GetConnectinString()
        {
            return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MIRETOR.mdb");
        }

        /// <summary>
        /// The fee and GST store: the local tables that checkDBUpdate keeps in step with the
        /// service.
        /// </summary>
        internal static MIRETOR.DB.IDB GetDBObject()
        {
            return new MIRETOR.DB.LocalDB();
        }

        /// <summary>
        /// Closes a service client in the finally of its call. A client whose channel faulted can't
        /// be closed and is aborted instead, so the finally throws nothing over the error already
        /// handled.
        /// </summary>
        internal static void CloseClient(ICommunicationObject client)
        {
            try
            {
                client.Close();
            }
            catch (Exception)
            {
                client.Abort();
            }
        }
        #endregion

        #region Screen helpers
        /// <summary>
        /// Header branding: the designer logos stay; the message label shows when there is no
        /// agency logo.
        /// </summary>
        public static void ImageLogo(Label lblImageMessage, PictureBox agencyLogo, PictureBox vendorLogo)
        {
            lblImageMessage.Visible = agencyLogo.Image == null;
        }

        /// <summary>
        /// KeyPress filter: true (reject) for anything but a digit or a control key.
        /// </summary>
        public static bool chkNumeric(KeyPressEventArgs e)
        {
            return !(char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar));
        }

        /// <summary>
        /// KeyPress filter: true (reject) for anything but a letter or a control key.
        /// </summary>
        public static bool chkAlpha(KeyPressEventArgs e)
        {
            return !(char.IsLetter(e.KeyChar) || char.IsControl(e.KeyChar));
        }

        /// <summary>
        /// KeyPress filter: true (reject) for anything but a letter, a digit or a control key.
        /// </summary>
        public static bool chkAlphaNumeric(KeyPressEventArgs e)
        {
            return !(char.IsLetterOrDigit(e.KeyChar) || char.IsControl(e.KeyChar));
        }

        /// <summary>
        /// As chkAlphaNumeric, and an accepted letter is turned to upper case.
        /// </summary>
        public static bool chkAlphaNumericUpper(KeyPressEventArgs e)
        {
            e.KeyChar = char.ToUpper(e.KeyChar);
            return chkAlphaNumeric(e);
        }
        #endregion

        #region Text helpers
        /// <summary>
        /// The first element that contains find, or "".
        /// </summary>
        public static string FindStringInArray(string[] items, string find)
        {
            foreach (string item in items)
            {
                if (item.Contains(find))
                    return item;
            }
            return "";
        }

        /// <summary>
        /// Keeps only the digits and the decimal point: "NUC123.45END" gives "123.45".
        /// </summary>
        public static string OnlyNUCNumaric(string s)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in s)
            {
                if (char.IsDigit(c) || c == '.')
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// A zero for each decimal of the amount ("123.45" gives "00"); "" when it has none.
        /// </summary>
        public static string GetDecimal(string amount)
        {
            int index = amount.IndexOf('.');
            if (index < 0)
                return "";
            return new string('0', amount.Length - index - 1);
        }

        /// <summary>
        /// True when the whole string is a number; decimals allowed.
        /// </summary>
        public static bool IsNumaric(string strVal)
        {
            return strVal != null && System.Text.RegularExpressions.Regex.IsMatch(strVal, @"^-?\d+(\.\d+)?$");
        }

        /// <summary>
        /// As IsNumaric, and a trailing decimal point is allowed ("1500." from a fare ladder).
        /// </summary>
        public static bool isNumeric(string strVal)
        {
            return strVal != null && System.Text.RegularExpressions.Regex.IsMatch(strVal, @"^-?\d+(\.\d*)?$");
        }

        /// <summary>
        /// True when every character is a letter.
        /// </summary>
        public static bool IsAlpha(string strVal)
        {
            return !string.IsNullOrEmpty(strVal) && strVal.All(char.IsLetter);
        }

        /// <summary>
        /// True when every character is a letter or a digit.
        /// </summary>
        public static bool IsAlphaNumeric(string strVal)
        {
            return !string.IsNullOrEmpty(strVal) && strVal.All(char.IsLetterOrDigit);
        }

        /// <summary>
        /// Moves the year forward to a leap year when the date is 29 February, so the date can be
        /// converted. True when the date is 29 February.
        /// </summary>
        public static bool IsLeapYear(int day, string month, ref int year)
        {
            if (day == 29 && month.Trim().ToUpper() == "FEB")
            {
                while (!DateTime.IsLeapYear(year))
                {
                    year++;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Collapses every run of spaces to one space.
        /// </summary>
        public static string RemoveSpace(string strVal)
        {
            return System.Text.RegularExpressions.Regex.Replace(strVal, " {2,}", " ");
        }

        /// <summary>
        /// The last n characters, like VB's Right.
        /// </summary>
        public static string Right(string strVal, int n)
        {
            if (strVal == null)
                return "";
            if (strVal.Length <= n)
                return strVal;
            return strVal.Substring(strVal.Length - n);
        }

        /// <summary>
        /// Rounds an amount to a whole number, halves away from zero.
        /// </summary>
        public static long roundOff(double amount)
        {
            return Convert.ToInt64(Math.Round(amount, MidpointRounding.AwayFromZero));
        }
        #endregion

        #region Logs
        /// <summary>
        /// The error log beside the exe.
        /// </summary>
        public static string GetErrorLogPath()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ErrLog.txt");
        }

        /// <summary>
        /// The host-command log beside the exe.
        /// </summary>
        public static string GetFPLogPath()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FPCommandLog.txt");
        }

        /// <summary>
        /// The audit log of user decisions beside the exe.
        /// </summary>
        private static string GetSecureLogPath()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SecureLog.txt");
        }

        /// <summary>
        /// Appends a line to the error log; a failed write is swallowed.
        /// </summary>
        public static void ErrLog(string pstrErrMsg)
        {
            WriteLog(GetErrorLogPath(), " Err/Msg: " + pstrErrMsg);
        }

        public static void ErrLog(Exception ex)
        {
            ErrLog(ex.Message.ToString() + "  StackTrace " + ex.StackTrace + " InnerException " + ex.InnerException);
        }

        /// <summary>
        /// Appends a user decision to the audit log; a failed write is swallowed.
        /// </summary>
        public static void Securelog(string pstrMsg)
        {
            WriteLog(GetSecureLogPath(), " Msg: " + pstrMsg);
        }

        private static void WriteLog(string strLogPath, string strLine)
        {
            // Logging is switched off for this application name, as in FPCommandLog.
            if (GlbStrApp == "Post Issuance Facilitator")
            {
                return;
            }
            try
            {
                using (StreamWriter log = new StreamWriter(strLogPath, true))
                {
                    log.WriteLine(" DT:" + DateTime.Now.ToString("dd-MMM-yyy hh:mm:ss tt") + strLine);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
        #endregion
    }
}
