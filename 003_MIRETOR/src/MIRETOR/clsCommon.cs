using System;
using System.Collections.Generic;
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
}
