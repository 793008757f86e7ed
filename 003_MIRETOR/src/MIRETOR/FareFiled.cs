/*
 * Holds fare data as plain in-memory values with no logic of its own. Fare1 keeps twenty-one
 * numbered tax entries, each a Tax value paired with the TaxAmt value of the same number.
 * FareDetail pairs a fare with a fare basis. FareFiled gathers the fare, currency, endorsement,
 * tour code, segment, tax and change-fee data for one filed fare. Nothing here parses, converts,
 * computes or checks, so every value comes back exactly as it was set and properties can be read
 * or written in any order; almost all values are strings, so any arithmetic is up to the caller.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
namespace MIRETOR
{
    /// <summary>
    /// Being a struct, Fare1 is copied on assignment and when passed by value, so setting a
    /// property on a copy leaves the original untouched; a default Fare1 has every one of its 42
    /// fields null.
    /// </summary>
    public struct Fare1
    {
        /// <summary>
        /// Tax slots 1 through 21. Slot N here belongs with m_TaxNAmt below only by its matching
        /// number, and nothing in the struct ties the two together or keeps them filled in step.
        /// </summary>
        private string m_Tax1;
        private string m_Tax2;
        private string m_Tax3;
        private string m_Tax4;
        private string m_Tax5;
        private string m_Tax6;
        private string m_Tax7;
        private string m_Tax8;
        private string m_Tax9;
        private string m_Tax10;
        private string m_Tax11;
        private string m_Tax12;
        private string m_Tax13;
        private string m_Tax14;
        private string m_Tax15;
        private string m_Tax16;
        private string m_Tax17;
        private string m_Tax18;
        private string m_Tax19;
        private string m_Tax20;
        private string m_Tax21;
        /// <summary>
        /// Amounts are kept as strings, not numbers, so no format or sign is enforced; for example
        /// "12.50" and "" are both stored exactly as given.
        /// </summary>
        private string m_Tax1Amt;
        private string m_Tax2Amt;
        private string m_Tax3Amt;
        private string m_Tax4Amt;
        private string m_Tax5Amt;
        private string m_Tax6Amt;
        private string m_Tax7Amt;
        private string m_Tax8Amt;
        private string m_Tax9Amt;
        private string m_Tax10Amt;
        private string m_Tax11Amt;
        private string m_Tax12Amt;
        private string m_Tax13Amt;
        private string m_Tax14Amt;
        private string m_Tax15Amt;
        private string m_Tax16Amt;
        private string m_Tax17Amt;
        private string m_Tax18Amt;
        private string m_Tax19Amt;
        private string m_Tax20Amt;
        private string m_Tax21Amt;


        /// <summary>
        /// Each property reads and writes its backing field directly, with no trimming, null
        /// replacement or range check.
        /// </summary>
        public string Tax1
        {
            get { return m_Tax1; }
            set { m_Tax1 = value; }
        }
        public string Tax2
        {
            get { return m_Tax2; }
            set { m_Tax2 = value; }
        }
        public string Tax3
        {
            get { return m_Tax3; }
            set { m_Tax3 = value; }
        }
        public string Tax4
        {
            get { return m_Tax4; }
            set { m_Tax4 = value; }
        }
        public string Tax5
        {
            get { return m_Tax5; }
            set { m_Tax5 = value; }
        }
        public string Tax6
        {
            get { return m_Tax6; }
            set { m_Tax6 = value; }
        }
        public string Tax7
        {
            get { return m_Tax7; }
            set { m_Tax7 = value; }
        }
        public string Tax8
        {
            get { return m_Tax8; }
            set { m_Tax8 = value; }
        }
        public string Tax9
        {
            get { return m_Tax9; }
            set { m_Tax9 = value; }
        }
        public string Tax10
        {
            get { return m_Tax10; }
            set { m_Tax10 = value; }
        }
        public string Tax11
        {
            get { return m_Tax11; }
            set { m_Tax11 = value; }
        }
        public string Tax12
        {
            get { return m_Tax12; }
            set { m_Tax12 = value; }
        }
        public string Tax13
        {
            get { return m_Tax13; }
            set { m_Tax13 = value; }
        }
        public string Tax14
        {
            get { return m_Tax14; }
            set { m_Tax14 = value; }
        }
        public string Tax15
        {
            get { return m_Tax15; }
            set { m_Tax15 = value; }
        }
        public string Tax16
        {
            get { return m_Tax16; }
            set { m_Tax16 = value; }
        }
        public string Tax17
        {
            get { return m_Tax17; }
            set { m_Tax17 = value; }
        }
        public string Tax18
        {
            get { return m_Tax18; }
            set { m_Tax18 = value; }
        }
        public string Tax19
        {
            get { return m_Tax19; }
            set { m_Tax19 = value; }
        }
        public string Tax20
        {
            get { return m_Tax20; }
            set { m_Tax20 = value; }
        }
        public string Tax21
        {
            get { return m_Tax21; }
            set { m_Tax21 = value; }
        }
        /// <summary>
        /// The amount properties follow the same pattern, so Tax7Amt can hold a value while Tax7
        /// stays null, or the reverse.
        /// </summary>
        public string Tax1Amt
        {
            get { return m_Tax1Amt; }
            set { m_Tax1Amt = value; }
        }

        public string Tax2Amt
        {
            get { return m_Tax2Amt; }
            set { m_Tax2Amt = value; }
        }
        public string Tax3Amt
        {
            get { return m_Tax3Amt; }
            set { m_Tax3Amt = value; }
        }
        public string Tax4Amt
        {
            get { return m_Tax4Amt; }
            set { m_Tax4Amt = value; }
        }
        public string Tax5Amt
        {
            get { return m_Tax5Amt; }
            set { m_Tax5Amt = value; }
        }
        public string Tax6Amt
        {
            get { return m_Tax6Amt; }
            set { m_Tax6Amt = value; }
        }
        public string Tax7Amt
        {
            get { return m_Tax7Amt; }
            set { m_Tax7Amt = value; }
        }
        public string Tax8Amt
        {
            get { return m_Tax8Amt; }
            set { m_Tax8Amt = value; }
        }
        public string Tax9Amt
        {
            get { return m_Tax9Amt; }
            set { m_Tax9Amt = value; }
        }
        public string Tax10Amt
        {
            get { return m_Tax10Amt; }
            set { m_Tax10Amt = value; }
        }
        public string Tax11Amt
        {
            get { return m_Tax11Amt; }
            set { m_Tax11Amt = value; }
        }
        public string Tax12Amt
        {
            get { return m_Tax12Amt; }
            set { m_Tax12Amt = value; }
        }
        public string Tax13Amt
        {
            get { return m_Tax13Amt; }
            set { m_Tax13Amt = value; }
        }
        public string Tax14Amt
        {
            get { return m_Tax14Amt; }
            set { m_Tax14Amt = value; }
        }
        public string Tax15Amt
        {
            get { return m_Tax15Amt; }
            set { m_Tax15Amt = value; }
        }
        public string Tax16Amt
        {
            get { return m_Tax16Amt; }
            set { m_Tax16Amt = value; }
        }
        public string Tax17Amt
        {
            get { return m_Tax17Amt; }
            set { m_Tax17Amt = value; }
        }
        public string Tax18Amt
        {
            get { return m_Tax18Amt; }
            set { m_Tax18Amt = value; }
        }
        public string Tax19Amt
        {
            get { return m_Tax19Amt; }
            set { m_Tax19Amt = value; }
        }
        public string Tax20Amt
        {
            get { return m_Tax20Amt; }
            set { m_Tax20Amt = value; }
        }
        public string Tax21Amt
        {
            get { return m_Tax21Amt; }
            set { m_Tax21Amt = value; }
        }

    }
    /// <summary>
    /// Also a value type, copied on assignment; both auto-properties are null in a default
    /// instance.
    /// </summary>
    public struct FareDetail
    {
        public string Fare { get; set; }
        public string FareBasis { get; set; }
    }

    /// <summary>
    /// A class, so every holder of a reference sees the same instance and any change made through
    /// it. Unlike the two structs, it avoids nulls in a few places: FareChange starts as an empty
    /// string, and the two domestic change-fee getters turn null into an empty string.
    /// </summary>
    public class FareFiled
    {

        public string FareChange { get { return m_FareChange; } set { m_FareChange = value; } }
        /// <summary>
        /// Initialised to string.Empty, so a fresh instance reports "" rather than null; assigning
        /// null through FareChange still stores null, because the setter does no check.
        /// </summary>
        private string m_FareChange = string.Empty;
        /// <summary>
        /// Starts false until set through IsExistTourCode; TourCode is a separate property and is
        /// never consulted to set this flag.
        /// </summary>
        private bool m_IsExistTourCode;

        public bool IsExistTourCode
        {
            get { return m_IsExistTourCode; }
            set { m_IsExistTourCode = value; }
        }
        /// <summary>
        /// Auto-implemented bools such as this one, NetTktData and IsPrivateFare start false on a
        /// new instance.
        /// </summary>
        public bool IsNewFareUpdated { get; set; }
        public string PlattingCarrier { get; set; }
        public string FareType { get; set; }
        public string TourCode { get; set; }
        public string DepartureArrival { get; set; }
        public string GstOnChangeFee { get; set; }
        public string GstOnNoShow { get; set; }

        public string FareFiledNo { get; set; }

        public string BaseFareCurrency { get; set; }

        public string CarCode { get; set; }

        public string ValueCode { get; set; }
        public string Endorsement1 { get; set; }
        public string Endorsement2 { get; set; }
        public string ITFare { get; set; }
        public string BTFare { get; set; }
        public string ITBTCurrency { get; set; }
        public string EQVFareCurrency { get; set; }
        public bool NetTktData { get; set; }

        public bool IsPrivateFare { get; set; }

        public string lastSector { get; set; }

        /// <summary>
        /// BaseFare and TotalFare are independent strings; TotalFare is not derived from BaseFare
        /// plus the taxes, so keeping them consistent is left to whoever sets them.
        /// </summary>
        public string BaseFare { get; set; }
        public string TotalFare { get; set; }

        public string Endorsement3 { get; set; }
        /// <summary>
        /// These lists have no initialiser, so they are null on a new instance and must be assigned
        /// before any item is added.
        /// </summary>
        public List<string> FareSegments { get; set; }
        public List<PNRSegment> lstSegment { get; set; }
        public List<Tax> lstTax { get; set; }

        public string RateOfExchange { get; set; }
        public string FDisplay { get; set; }
        public string DiffBaseFare { get; set; }
        public string FareConstruction { get; set; }
        public string Commission { get; set; }
        public string FBSegment { get; set; }
        /// <summary>
        /// The only double here; it starts at 0, whereas the string changeFeeAmount and
        /// changeFeeCurrency start null.
        /// </summary>
        public double noShowAmount { get; set; }
        public string changeFeeCurrency { get; set; }
        public string changeFeeAmount { get; set; }
        /// <summary>
        /// Backing fields for the domestic change fee, which may hold null even though the public
        /// getters never return it.
        /// </summary>
        private string mdomChangeFeeCurrency;
        private string mdomChangeFeeAmount;
        public string domChangeFeeCurrency
        {
            // Null becomes "": after domChangeFeeCurrency = null, reading it gives "", while any
            // other value is returned unchanged.
            get { return mdomChangeFeeCurrency == null ? "" : mdomChangeFeeCurrency; }
            set { mdomChangeFeeCurrency = value; }
        }
        public string domChangeFeeAmount
        {
            // Same rule as the currency getter, so a caller can concatenate or compare the amount
            // without a null check, but cannot tell an unset amount from one explicitly set to "".
            get { return mdomChangeFeeAmount == null ? "" : mdomChangeFeeAmount; }
            set { mdomChangeFeeAmount = value; }
        }
        public string information { get; set; }

        //FQ Method
        public string FQMethod { get; set; }
        /// <summary>
        /// Like the other string auto-properties, null until assigned.
        /// </summary>
        public string FQCommand { get; set; }
    }
}
