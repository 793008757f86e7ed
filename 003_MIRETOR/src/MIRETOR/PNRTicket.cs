/*
 * Holds one ticket's fare, tax, passenger and issue data, and pairs it with a criteria object that
 * turns property assignments into SQL WHERE text. PNRTicket extends PNRSegment and keeps most
 * values as plain strings, plus tax and segment lists. Each constructor gives the ticket a fresh
 * PNRTicket_Criteria, reached through Where. Each setter on that criteria appends a column='value'
 * condition to a private clause, joined by a separator that switches from a space to AND after the
 * first condition. The conditions therefore appear in the order the properties were assigned. All
 * four types here, including both flag structs, carry the Serializable attribute.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
namespace MIRETOR
{
    /// <summary>
    /// Binary serialization walks every instance field, including the criteria held in
    /// z_WhereClause. That object must be serializable as well, and PNRTicket_Criteria carries the
    /// same attribute.
    /// </summary>
    [Serializable()]
    public  class PNRTicket : PNRSegment
    {
        /// <summary>
        /// Each ticket builds its own criteria instance. Conditions added through Where on one
        /// ticket do not show up on another unless a caller assigns the same criteria object to
        /// both.
        /// </summary>
        public PNRTicket()
        {
            this.z_WhereClause = new PNRTicket_Criteria();
        }
        /// <summary>
        /// Starts as an empty string rather than null, so the internal property that reads it
        /// returns "" on a fresh ticket.
        /// </summary>
        private string m_PNR = "";
        /// <summary>
        /// Default GDS type text. Any reader of GDSTYPE on a new instance sees this value until the
        /// setter replaces it.
        /// </summary>
        private string _GDSTYPE = "GALILEO";
        public string GDSTYPE
        {
            get { return this._GDSTYPE; }
            set { this._GDSTYPE = value; }
        }


        public string FQPaxType { get; set; }

        /// <summary>
        /// Also gives the ticket its own fresh criteria object, the same state the parameterless
        /// constructor sets up.
        /// </summary>
        public PNRTicket(bool blnSetRecorsdStatus)
        {
            this.z_WhereClause = new PNRTicket_Criteria();
        }


        /// <summary>
        /// MemberwiseClone copies every field value, including those inherited from PNRSegment.
        /// Strings are immutable, so reassigning one on the copy leaves the original alone. The tax
        /// lists, the segment lists and the criteria behind Where are shared references, though.
        /// Adding a Tax to copy.TaxList, or setting copy.Where.PNRID, also changes what the
        /// original sees.
        /// </summary>
        public PNRTicket ShallowCopy()
        {
            return (PNRTicket)this.MemberwiseClone();
        }

        /// <summary>
        /// Fares, taxes, dates and counts are held as text, so no parsing, rounding or validation
        /// happens in this class; callers do any conversion themselves.
        /// </summary>
        private string m_ServiceFee;
        private string m_SeatNo;
        private string m_PaxName;
        private string m_GrossFare;
        /// <summary>
        /// Stays 0 until assigned, so 0 means no ID has been set on this object.
        /// </summary>
        private int m_PNRTicketID;
        private string m_TaxBreakup;
        private string m_TktStatus;
        /// <summary>
        /// BaseFare starts as an empty string, while fields such as TaxBreakup and TotalTax start
        /// null. Code that tests for a missing value must handle both forms.
        /// </summary>
        private string m_BaseFare = string.Empty;
        private string m_FOP;
        private string m_FareLadder;
        private string m_FareLadderFull;
        private string m_TicketNumber;
        private string m_PaxType;
        private string m_Suffix;
        private int m_PNRPaxID;
        private string m_Endorsement;
        private string m_TicketPCC;
        private string m_TicketIssueDate;
        private string m_OldTaxBreakUp;
        private string m_Prefix;
        private string m_AdvanceAmount;
        private string m_OriginalTktNo;
        private string m_SegNo;
        private string m_PaxNo;
        private string m_TotalTax;
        /// <summary>
        /// These fields are public, and several of them (OBFee, MileageMembership,
        /// firstSegmentDate, OrgFirstSegDate, OrgTicketDate) also back properties. A direct field
        /// write and a property write change the same value.
        /// </summary>
        public string m_Baggage;
        public string m_OBFee;
        public string m_firstSegmentDate;
        public string m_OrgFirstSegDate;
        public string m_OrgTicketDate;
        private string m_AirlinePNR;
        public string m_MileageMembership;
        private string m_TourCode;
        private string m_PlattingCarrier;
        /// <summary>
        /// Starts empty rather than null, like RateOfExchange below.
        /// </summary>
        private string mAccountCode = string.Empty;
        private string m_RateOfExchange = string.Empty;

        /// <summary>
        /// Twenty-one fixed tax slots, paired by number with the TaxNAmt fields that follow.
        /// Nothing in this class keeps them in step with TaxList or TotalTax, so filling one does
        /// not update the others.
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
        /// Held as text, separately from OldBaseFare, which is a Double; setting one does not
        /// change the other.
        /// </summary>
        private string m_PreviousTicketBaseFare;
        /// <summary>
        /// The criteria exposed through Where. Both constructors assign it, so it is non-null
        /// unless a caller sets Where to null.
        /// </summary>
        private PNRTicket_Criteria z_WhereClause;

        /// <summary>
        /// Both tax lists start empty rather than null, so callers can add to them at once. Their
        /// setters can still replace them with any list, or with null.
        /// </summary>
        private  List<Tax> lstTax = new List<Tax>();
        private List<Tax> m_lstTaxWPD = new List<Tax>();
        #region "Related Data Properties"
        public string TicketFareType { get; set; }
        /// <summary>
        /// Stored as given, separately from the ticket number and the base segment data.
        /// </summary>
        public string AirlinePNR
        {
            get { return this.m_AirlinePNR; }
            set { this.m_AirlinePNR = value; }
        }


        /// <summary>
        /// Internal, so only code in the same assembly can read or set it; it starts as an empty
        /// string.
        /// </summary>
        internal string AccountCode
        {
            get { return this.mAccountCode; }
            set { this.mAccountCode = value; }
        }
        /// <summary>
        /// Internal accessor over m_PNR; a new ticket returns "" here, not null.
        /// </summary>
        internal string GalileoPNR
        {
            get { return this.m_PNR; }
            set { this.m_PNR = value; }
        }
        /// <summary>
        /// Internal auto property with no backing logic; it stays null until set.
        /// </summary>
        internal string SearchPrvTicket { get; set; }

        public string TourCode
        {
            get { return this.m_TourCode; }
            set { this.m_TourCode = value; }
        }
        /// <summary>
        /// Dates on this class are plain strings; no format is imposed or checked here.
        /// </summary>
        public string firstSegmentDate
        {
            get { return this.m_firstSegmentDate; }
            set { this.m_firstSegmentDate = value; }
        }

        public string OrgFirstSegDate
        {
            get { return this.m_OrgFirstSegDate; }
            set { this.m_OrgFirstSegDate = value; }
        }

        public string PreviousTicketBaseFare
        {
            get { return this.m_PreviousTicketBaseFare; }
            set { this.m_PreviousTicketBaseFare = value; }
        }


        /// <summary>
        /// The only fare kept as a number. It starts at 0 and is independent of
        /// PreviousTicketBaseFare and BaseFare.
        /// </summary>
        public Double OldBaseFare
        {
            get;
            set;
        }


        public string OrgTicketDate
        {
            get { return this.m_OrgTicketDate; }
            set { this.m_OrgTicketDate = value; }
        }

        /// <summary>
        /// Starts empty rather than null, so Segment can be concatenated or compared without a null
        /// check.
        /// </summary>
        private string m_Segment = "";
        public string Segment
        {
            get { return m_Segment; }
            set { this.m_Segment = value; }
        }


        /// <summary>
        /// Back BaseFareOrg and BaseFareCurrencyOrg. Both start empty and are not linked to
        /// BaseFare or BaseFareCurrency.
        /// </summary>
        private string m_BaseFareO = string.Empty;
        private string m_BaseFareCurrencyOrg = string.Empty;

        public string FBList { get; set; }

        #region "Live Ticket"
        /// <summary>
        /// Each TaxN property simply reads and writes its own field. Tax1 to Tax21 hold no logic
        /// and do not touch TaxList.
        /// </summary>
        public string Tax1
        {
            get { return this.m_Tax1; }
            set { this.m_Tax1 = value; }
        }
        public string Tax2
        {
            get { return this.m_Tax2; }
            set { this.m_Tax2 = value; }
        }

        public string Tax3
        {
            get { return this.m_Tax3; }
            set { this.m_Tax3 = value; }
        }
        public string Tax4
        {
            get { return this.m_Tax4; }
            set { this.m_Tax4 = value; }
        }
        public string Tax5
        {
            get { return this.m_Tax5; }
            set { this.m_Tax5 = value; }
        }
        public string Tax6
        {
            get { return this.m_Tax6; }
            set { this.m_Tax6 = value; }
        }
        public string Tax7
        {
            get { return this.m_Tax7; }
            set { this.m_Tax7 = value; }
        }
        public string Tax8
        {
            get { return this.m_Tax8; }
            set { this.m_Tax8 = value; }
        }
        public string Tax9
        {
            get { return this.m_Tax9; }
            set { this.m_Tax9 = value; }
        }
        public string Tax10
        {
            get { return this.m_Tax10; }
            set { this.m_Tax10 = value; }
        }
        public string Tax11
        {
            get { return this.m_Tax11; }
            set { this.m_Tax11 = value; }
        }
        public string Tax12
        {
            get { return this.m_Tax12; }
            set { this.m_Tax12 = value; }
        }
        public string Tax13
        {
            get { return this.m_Tax13; }
            set { this.m_Tax13 = value; }
        }
        public string Tax14
        {
            get { return this.m_Tax14; }
            set { this.m_Tax14 = value; }
        }
        public string Tax15
        {
            get { return this.m_Tax15; }
            set { this.m_Tax15 = value; }
        }
        public string Tax16
        {
            get { return this.m_Tax16; }
            set { this.m_Tax16 = value; }
        }
        public string Tax17
        {
            get { return this.m_Tax17; }
            set { this.m_Tax17 = value; }
        }

        public string Tax18
        {
            get { return this.m_Tax18; }
            set { this.m_Tax18 = value; }
        }

        public string Tax19
        {
            get { return this.m_Tax19; }
            set { this.m_Tax19 = value; }
        }

        public string Tax20
        {
            get { return this.m_Tax20; }
            set { this.m_Tax20 = value; }
        }

        public string Tax21
        {
            get { return this.m_Tax21; }
            set { this.m_Tax21 = value; }
        }
        /// <summary>
        /// The amount for each slot is text as well. Summing Tax1Amt to Tax21Amt is up to the
        /// caller; TotalTax is not recomputed here.
        /// </summary>
        public string Tax1Amt
        {
            get { return this.m_Tax1Amt; }
            set { this.m_Tax1Amt = value; }
        }
        public string Tax2Amt
        {
            get { return this.m_Tax2Amt; }
            set { this.m_Tax2Amt = value; }
        }

        public string Tax3Amt
        {
            get { return this.m_Tax3Amt; }
            set { this.m_Tax3Amt = value; }
        }
        public string Tax4Amt
        {
            get { return this.m_Tax4Amt; }
            set { this.m_Tax4Amt = value; }
        }
        public string Tax5Amt
        {
            get { return this.m_Tax5Amt; }
            set { this.m_Tax5Amt = value; }
        }
        public string Tax6Amt
        {
            get { return this.m_Tax6Amt; }
            set { this.m_Tax6Amt = value; }
        }
        public string Tax7Amt
        {
            get { return this.m_Tax7Amt; }
            set { this.m_Tax7Amt = value; }
        }
        public string Tax8Amt
        {
            get { return this.m_Tax8Amt; }
            set { this.m_Tax8Amt = value; }
        }
        public string Tax9Amt
        {
            get { return this.m_Tax9Amt; }
            set { this.m_Tax9Amt = value; }
        }
        public string Tax10Amt
        {
            get { return this.m_Tax10Amt; }
            set { this.m_Tax10Amt = value; }
        }
        public string Tax11Amt
        {
            get { return this.m_Tax11Amt; }
            set { this.m_Tax11Amt = value; }
        }
        public string Tax12Amt
        {
            get { return this.m_Tax12Amt; }
            set { this.m_Tax12Amt = value; }
        }
        public string Tax13Amt
        {
            get { return this.m_Tax13Amt; }
            set { this.m_Tax13Amt = value; }
        }
        public string Tax14Amt
        {
            get { return this.m_Tax14Amt; }
            set { this.m_Tax14Amt = value; }
        }
        public string Tax15Amt
        {
            get { return this.m_Tax15Amt; }
            set { this.m_Tax15Amt = value; }
        }
        public string Tax16Amt
        {
            get { return this.m_Tax16Amt; }
            set { this.m_Tax16Amt = value; }
        }
        public string Tax17Amt
        {
            get { return this.m_Tax17Amt; }
            set { this.m_Tax17Amt = value; }
        }

        public string Tax18Amt
        {
            get { return this.m_Tax18Amt; }
            set { this.m_Tax18Amt = value; }
        }

        public string Tax19Amt
        {
            get { return this.m_Tax19Amt; }
            set { this.m_Tax19Amt = value; }
        }

        public string Tax20Amt
        {
            get { return this.m_Tax20Amt; }
            set { this.m_Tax20Amt = value; }
        }

        public string Tax21Amt
        {
            get { return this.m_Tax21Amt; }
            set { this.m_Tax21Amt = value; }
        }
        public string PlattingCarrier
        {
            get { return this.m_PlattingCarrier; }
            set { this.m_PlattingCarrier = value; }
        }
        /// <summary>
        /// Auto properties such as TktLine, Origin and the First* values start null and have no
        /// side effects.
        /// </summary>
        public string TktLine { get; set; }
        public string ServiceFee
        {
            get { return this.m_ServiceFee; }
            set { this.m_ServiceFee = value; }
        }
        public string Origin { get; set; }
        public string FirstDepartureDate { get; set; }
        public string FirstArrivalAirport { get; set; }
        public string FirstDepartureAirport { get; set; }
        public string FirstAirline { get; set; }
        public string SeatNo
        {
            get { return this.m_SeatNo; }
            set { this.m_SeatNo = value; }
        }
        /// <summary>
        /// Stored as given. GrossFare is not derived from BaseFare and the taxes in this class, so
        /// all three can disagree if set separately.
        /// </summary>
        public string GrossFare
        {
            get { return this.m_GrossFare; }
            set { this.m_GrossFare = value; }
        }
        public string OBFee
        {
            get { return this.m_OBFee; }
            set { this.m_OBFee = value; }
        }

        public string MileageMembership
        {
            get { return this.m_MileageMembership; }
            set { this.m_MileageMembership = value; }
        }
        public string PaxNo
        {
            get { return this.m_PaxNo; }
            set { this.m_PaxNo = value; }
        }

        public string SegNo
        {
            get { return this.m_SegNo; }
            set { this.m_SegNo = value; }
        }
        public string PaxType
        {
            get { return this.m_PaxType; }
            set { this.m_PaxType = value; }
        }

        /// <summary>
        /// Plain value on the ticket. Filtering by ticket ID goes through Where.PNRTicketID
        /// instead, which appends a condition.
        /// </summary>
        public int PNRTicketID
        {
            get { return this.m_PNRTicketID; }
            set { this.m_PNRTicketID = value; }
        }

        public string TaxBreakup
        {
            get { return this.m_TaxBreakup; }
            set { this.m_TaxBreakup = value; }
        }
        public string FareType { get; set; }
        /// <summary>
        /// Plain assignment. Unlike the criteria's integer Status, setting TktStatus adds nothing
        /// to any where clause.
        /// </summary>
        public string TktStatus
        {
            get { return this.m_TktStatus; }
            set { 
                 this.m_TktStatus = value;
            }
        }
        public string BaseFareCurrencyOrg
        {
            get { return this.m_BaseFareCurrencyOrg; }
            set { this.m_BaseFareCurrencyOrg = value; }
        }
        /// <summary>
        /// Reads and writes m_BaseFareO, which starts empty.
        /// </summary>
        public string BaseFareOrg
        {
            get {return this.m_BaseFareO;}
            set { this.m_BaseFareO = value; }
        }
        public string BaseFare
        {
            get { return this.m_BaseFare; }
            set { this.m_BaseFare = value; }
        }
        public string BaseFareCurrency { get; set; }
        public string FareBuildType { get; set; }
        public string AdvanceAmount
        {
            get { return this.m_AdvanceAmount; }
            set { this.m_AdvanceAmount = value; }
        }
        public string FOP
        {
            get { return this.m_FOP; }
            set { this.m_FOP = value; }
        }
        public string FareLadder
        {
            get { return this.m_FareLadder; }
            set { this.m_FareLadder = value; }
        }
        public string FareLadderFull
        {
            get { return this.m_FareLadderFull; }
            set { this.m_FareLadderFull = value; }
        }
        /// <summary>
        /// Exchange rate kept as text and starting empty; nothing here applies it to BaseFare or
        /// BaseFareOrg.
        /// </summary>
        public string RateOfExchange
        {
            get { return this.m_RateOfExchange; }
            set { this.m_RateOfExchange = value; }
        }
        /// <summary>
        /// Setting TicketNumber here does not filter anything. To match on it, set
        /// Where.TicketNumber.
        /// </summary>
        public string TicketNumber
        {
            get { return this.m_TicketNumber; }
            set { this.m_TicketNumber = value; }
        }

        public string TicketImage { get; set; }
        public string OriginalTicket { get; set; }
        /// <summary>
        /// False until set. Nothing here ties it to OriginalTicket or OriginalTktNo.
        /// </summary>
        public bool IsExchange { get; set; }

        #endregion
        public string PaxName
        {
            get { return this.m_PaxName; }
            set { this.m_PaxName = value; }
        }
        public string Suffix
        {
            get { return this.m_Suffix; }
            set { this.m_Suffix = value; }
        }
        /// <summary>
        /// Integer ID, 0 until assigned. The matching criteria property is Where.PNRPaxID.
        /// </summary>
        public int PNRPaxID
        {
            get { return this.m_PNRPaxID; }
            set { this.m_PNRPaxID = value; }
        }
        public string Endorsement
        {
            get { return this.m_Endorsement; }
            set { this.m_Endorsement = value; }
        }
        public string TicketPCC
        {
            get { return this.m_TicketPCC; }
            set { this.m_TicketPCC = value; }
        }
        public string CardNumber { get; set; }
        public string TicketIssueDate
        {
            get { return this.m_TicketIssueDate; }
            set { this.m_TicketIssueDate = value; }
        }

        public string OriginalTktNo
        {
            get { return this.m_OriginalTktNo; }
            set { this.m_OriginalTktNo = value; }
        }

        public string OldTaxBreakUp
        {
            get { return this.m_OldTaxBreakUp; }
            set { this.m_OldTaxBreakUp = value; }

        }

        public string Prefix
        {
            get { return this.m_Prefix; }
            set { this.m_Prefix = value; }
        }

        /// <summary>
        /// The four segment lists have no initializer, so they are null until assigned, unlike
        /// TaxList and TaxListWithoutPD.
        /// </summary>
        public List<PNRSegment> ChangeSegments { get; set; }
        public List<PNRSegment> PNRSegmentList { get; set; }
        public List<PNRSegment> PNRAllSegmentList { get; set; }
        public List<PNRSegment> lstPNRSegment { get; set; }
        /// <summary>
        /// Getting TaxList returns the live list, so changes through the returned reference change
        /// this ticket directly.
        /// </summary>
        public List<Tax> TaxList
        {
            get { return this.lstTax; }
            set { this.lstTax = value; }
        }
        public List<Tax> TaxListWithoutPD
        {
            get { return this.m_lstTaxWPD; }
            set { this.m_lstTaxWPD = value; }
        }

        /// <summary>
        /// Stored as given; it is not summed from TaxList or from the TaxNAmt slots.
        /// </summary>
        public string TotalTax
        {
            get { return this.m_TotalTax; }
            set { this.m_TotalTax = value; }
        }


        /// <summary>
        /// Set where criteria for PNRTicket table. Use this set where criteria or getting PNRTicket EntityList
        /// </summary>
        public PNRTicket_Criteria Where
        {
            // Returns the live criteria object, so ticket.Where.PNRID = 5 appends a condition to
            // this ticket's own criteria.
            get { return this.z_WhereClause; }
            set { this.z_WhereClause = value; }
        }
        #endregion
        #region "IsDirty Properties"
        /// <summary>
        /// A set of booleans, one per column name. Being a struct, assigning it to another variable
        /// copies every flag.
        /// </summary>
        [Serializable()]
        public struct IsDirty_PNRTicket
        {
            public bool m_ServiceFee;
            public bool m_GrossFare;
            public bool m_PNRTicketID;
            public bool m_TaxBreakup;
            public bool m_Status;
            public bool m_BaseFare;
            public bool m_FOP;
            public bool m_FareLadder;
            public bool m_TicketNumber;
            public bool m_PNRID;
            public bool m_Suffix;
            public bool m_PNRPaxID;
            public bool m_Endorsement;
            public bool m_TicketPCC;
            public bool m_AdvanceAmount;
            public bool m_TicketIssueDate;
            public bool m_OldTaxBreakUp;
            public bool m_Prefix;
            public bool m_TotalTax;
            public bool m_AirlinePNR;
            public bool m_TourCode;
            public bool m_PlattingCarrier;
            public bool m_OriginalTktNo;
        }
        #endregion
        #region "Meta Data Properties"
        /// <summary>
        /// Plain flag, false until set; nothing in this class sets it.
        /// </summary>
        public bool IsRLOCExist { get; set; }
        #endregion
    }
    #region "SEARCH Criteria Class"
    /// <summary>
    /// Builds a WHERE fragment from assignments. Each setter stores the value, raises its flag in
    /// z_bool and appends a condition, so the fragment lists every assignment in the order made.
    /// </summary>
    [Serializable()]
    public class PNRTicket_Criteria
    {
        /// <summary>
        /// Leaves the clause null and the separator as a single space, so the first condition added
        /// starts the fragment with that space.
        /// </summary>
        public PNRTicket_Criteria()
        {
        }
        #region "Private Variable"
        private string m_ServiceFee;
        private string m_GrossFare;
        private int m_PNRTicketID;
        private string m_TaxBreakup;
        /// <summary>
        /// Status is an integer here, while the ticket keeps its status as the string TktStatus.
        /// </summary>
        private int m_Status;
        private string m_BaseFare;
        private string m_FOP;
        private string m_FareLadder;
        private string m_TicketNumber;
        private int m_PNRID;
        private string m_Suffix;
        private int m_PNRPaxID;
        private string m_Endorsement;
        private string m_TicketPCC;
        private string m_TicketIssueDate;
        private string m_OldTaxBreakUp;
        private string m_Prefix;
        private string m_TotalTax;
        #endregion


        string z_MyWhere;

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal; X'Y becomes
        /// X''Y, giving TicketNumber='X''Y'. A null value stays null. C# treats null as empty when
        /// concatenating, so a null Suffix produces Suffix=''.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #region "Properties"
        public string ServiceFee
        {
            get { return this.m_ServiceFee; }
            // The setter raises the flag just before testing it, so the append always runs.
            // Repeats are not merged: setting ServiceFee to 10 twice adds ServiceFee='10' twice.
            set
            {
                this.z_bool.m_ServiceFee = true;
                this.m_ServiceFee = value;
                if (this.z_bool.m_ServiceFee)
                {
                    // First condition: _zWhereClause is null, so null + " " + "ServiceFee='10'"
                    // gives " ServiceFee='10'", and z_sep becomes " AND ". A following GrossFare
                    // of 20 yields " ServiceFee='10' AND GrossFare='20'".
                    this._zWhereClause = this._zWhereClause + this.z_sep + "ServiceFee='" + SqlText(this.ServiceFee) + "'"; this.z_sep = " AND ";
                }
            }
        }
        public string GrossFare
        {
            get { return this.m_GrossFare; }
            set
            {
                this.z_bool.m_GrossFare = true;
                this.m_GrossFare = value;
                if (this.z_bool.m_GrossFare)
                {
                    this._zWhereClause = this._zWhereClause + this.z_sep + "GrossFare='" + SqlText(this.GrossFare) + "'"; this.z_sep = " AND ";
                }
            }
        }
        public int PNRTicketID
        {
            get { return this.m_PNRTicketID; }
            set
            {
                this.z_bool.m_PNRTicketID = true;
                this.m_PNRTicketID = value;
                if (this.z_bool.m_PNRTicketID)
                {
                    // Integer values are written inside quotes without SqlText, since digits
                    // contain no quote; PNRTicketID = 7 appends PNRTicketID='7'. An int never
                    // assigned adds nothing, but assigning 0 appends PNRTicketID='0'.
                    this._zWhereClause = this._zWhereClause + this.z_sep + "PNRTicketID='" + this.PNRTicketID + "'"; this.z_sep = " AND ";
                }
            }
        }
        public string TaxBreakup
        {
            get { return this.m_TaxBreakup; }
            set
            {
                this.z_bool.m_TaxBreakup = true;
                this.m_TaxBreakup = value;
                if (this.z_bool.m_TaxBreakup)
                {
                    this._zWhereClause = this._zWhereClause + this.z_sep + "TaxBreakup='" + SqlText(this.TaxBreakup) + "'"; this.z_sep = " AND ";
                }
            }
        }
        public int Status
        {
            get { return this.m_Status; }
            set
            {
                this.z_bool.m_Status = true;
                this.m_Status = value;
                if (this.z_bool.m_Status)
                {
                    // Status = 3 appends Status='3'. The default 0 only shows up in the clause if
                    // it is assigned explicitly.
                    this._zWhereClause = this._zWhereClause + this.z_sep + "Status='" + this.Status + "'"; this.z_sep = " AND ";
                }
            }
        }
        public string BaseFare
        {
            get { return this.m_BaseFare; }
            set
            {
                this.z_bool.m_BaseFare = true;
                this.m_BaseFare = value;
                if (this.z_bool.m_BaseFare)
                {
                    // The string is quoted and escaped as given, so the condition compares against
                    // exactly the text the caller passed, without any numeric formatting.
                    this._zWhereClause = this._zWhereClause + this.z_sep + "BaseFare='" + SqlText(this.BaseFare) + "'"; this.z_sep = " AND ";
                }
            }
        }

        public string FOP
        {
            get { return this.m_FOP; }
            set
            {
                this.z_bool.m_FOP = true;
                this.m_FOP = value;
                if (this.z_bool.m_FOP)
                {
                    this._zWhereClause = this._zWhereClause + this.z_sep + "FOP='" + SqlText(this.FOP) + "'"; this.z_sep = " AND ";
                }
            }
        }
        public string FareLadder
        {
            get { return this.m_FareLadder; }
            set
            {
                this.z_bool.m_FareLadder = true;
                this.m_FareLadder = value;
                if (this.z_bool.m_FareLadder)
                {
                    this._zWhereClause = this._zWhereClause + this.z_sep + "FareLadder='" + SqlText(this.FareLadder) + "'"; this.z_sep = " AND ";
                }
            }
        }
        public string TicketNumber
        {
            get { return this.m_TicketNumber; }
            set
            {
                this.z_bool.m_TicketNumber = true;
                this.m_TicketNumber = value;
                if (this.z_bool.m_TicketNumber)
                {
                    // TicketNumber is escaped the same way as the other strings; an empty string
                    // appends TicketNumber=''.
                    this._zWhereClause = this._zWhereClause + this.z_sep + "TicketNumber='" + SqlText(this.TicketNumber) + "'"; this.z_sep = " AND ";
                }
            }
        }
        public int PNRID
        {
            get { return this.m_PNRID; }
            set
            {
                this.z_bool.m_PNRID = true;
                this.m_PNRID = value;
                if (this.z_bool.m_PNRID)
                {
                    // PNRID = 12 appends PNRID='12', joined after any earlier conditions with "
                    // AND ".
                    this._zWhereClause = this._zWhereClause + this.z_sep + "PNRID='" + this.PNRID + "'"; this.z_sep = " AND ";
                }
            }
        }
        public string Suffix
        {
            get { return this.m_Suffix; }
            set
            {
                this.z_bool.m_Suffix = true;
                this.m_Suffix = value;
                if (this.z_bool.m_Suffix)
                {
                    this._zWhereClause = this._zWhereClause + this.z_sep + "Suffix='" + SqlText(this.Suffix) + "'"; this.z_sep = " AND ";
                }
            }
        }
        public int PNRPaxID
        {
            get { return this.m_PNRPaxID; }
            set
            {
                this.z_bool.m_PNRPaxID = true;
                this.m_PNRPaxID = value;
                if (this.z_bool.m_PNRPaxID)
                {
                    // Same pattern as PNRTicketID; the value is quoted but not escaped.
                    this._zWhereClause = this._zWhereClause + this.z_sep + "PNRPaxID='" + this.PNRPaxID + "'"; this.z_sep = " AND ";
                }
            }
        }
        public string Endorsement
        {
            get { return this.m_Endorsement; }
            set
            {
                this.z_bool.m_Endorsement = true;
                this.m_Endorsement = value;
                if (this.z_bool.m_Endorsement)
                {
                    this._zWhereClause = this._zWhereClause + this.z_sep + "Endorsement='" + SqlText(this.Endorsement) + "'"; this.z_sep = " AND ";
                }
            }
        }
        public string TicketPCC
        {
            get { return this.m_TicketPCC; }
            set
            {
                this.z_bool.m_TicketPCC = true;
                this.m_TicketPCC = value;
                if (this.z_bool.m_TicketPCC)
                {
                    this._zWhereClause = this._zWhereClause + this.z_sep + "TicketPCC='" + SqlText(this.TicketPCC) + "'"; this.z_sep = " AND ";
                }
            }
        }
        public string TicketIssueDate
        {
            get { return this.m_TicketIssueDate; }
            set
            {
                this.z_bool.m_TicketIssueDate = true;
                this.m_TicketIssueDate = value;
                if (this.z_bool.m_TicketIssueDate)
                {
                    // The date text goes into the literal unchanged after quote doubling; no date
                    // parsing or formatting is applied here.
                    this._zWhereClause = this._zWhereClause + this.z_sep + "TicketIssueDate='" + SqlText(this.TicketIssueDate) + "'"; this.z_sep = " AND ";
                }
            }
        }
        public string OldTaxBreakUp
        {
            get { return this.m_OldTaxBreakUp; }
            set
            {
                this.z_bool.m_OldTaxBreakUp = true;
                this.m_OldTaxBreakUp = value;
                if (this.z_bool.m_OldTaxBreakUp)
                {
                    this._zWhereClause = this._zWhereClause + this.z_sep + "OldTaxBreakUp='" + SqlText(this.OldTaxBreakUp) + "'"; this.z_sep = " AND ";
                }
            }
        }
        public string Prefix
        {
            get { return this.m_Prefix; }
            set
            {
                this.z_bool.m_Prefix = true;
                this.m_Prefix = value;
                if (this.z_bool.m_Prefix)
                {
                    this._zWhereClause = this._zWhereClause + this.z_sep + "Prefix='" + SqlText(this.Prefix) + "'"; this.z_sep = " AND ";
                }
            }
        }
        public string TotalTax
        {
            get { return this.m_TotalTax; }
            set
            {
                this.z_bool.m_TotalTax = true;
                this.m_TotalTax = value;
                if (this.z_bool.m_TotalTax)
                {
                    // Last typed criterion. Like the others, it appends on every assignment rather
                    // than replacing an earlier TotalTax condition.
                    this._zWhereClause = this._zWhereClause + this.z_sep + "TotalTax='" + SqlText(this.TotalTax) + "'"; this.z_sep = " AND ";
                }
            }
        }
        #region "MyWhere"
        /// <summary>
        /// Adds free-form SQL: the text is appended as given, with no quoting or quote doubling, so
        /// it must already be a complete condition. It is joined with AND like the rest. Since AND
        /// binds tighter than OR in SQL, an OR condition needs parentheses; otherwise PNRID='12'
        /// AND A OR B matches B alone.
        /// </summary>
        public string MyWhere
        {
            get { return this.z_MyWhere; }
            set
            {
                this.z_bool.MyWhere = true;
                this.z_MyWhere = value;
                if (this.z_bool.MyWhere)
                {
                    this._zWhereClause = this._zWhereClause + this.z_sep + this.z_MyWhere; this.z_sep = " AND ";
                }
            }
        }
        #endregion

        #endregion
        /// <summary>
        /// Starts null and only ever grows. Nothing here resets it, so starting over needs a new
        /// criteria object, as each ticket constructor creates.
        /// </summary>
        private string _zWhereClause;
        /// <summary>
        /// Must stay a field. The setters assign into its members (z_bool.m_X = true), which the
        /// compiler rejects when the struct comes from a property, because that would be a copy.
        /// </summary>
        public IsDirty_PNRTicket_Criteria z_bool = new IsDirty_PNRTicket_Criteria();
        /// <summary>
        /// Separator placed before the next condition: a single space for the first one, then " AND
        /// " for all later ones.
        /// </summary>
        string z_sep = " ";
        #region "IsDirty Properties"
        /// <summary>
        /// One flag per criteria property plus MyWhere. A flag turns true on the first assignment
        /// of its property, and nothing here clears it.
        /// </summary>
        [Serializable()]
        public struct IsDirty_PNRTicket_Criteria
        {
            public bool m_ServiceFee;
            public bool m_GrossFare;
            public bool m_PNRTicketID;
            public bool m_TaxBreakup;
            public bool m_Status;
            public bool m_BaseFare;
            public bool m_FOP;
            public bool m_FareLadder;
            public bool m_TicketNumber;
            public bool m_PNRID;
            public bool m_Suffix;
            public bool m_PNRPaxID;
            public bool m_Endorsement;
            public bool m_TicketPCC;
            public bool m_TicketIssueDate;
            public bool m_OldTaxBreakUp;
            public bool m_Prefix;
            public bool m_TotalTax;
            public bool MyWhere;
        }
        #endregion
    }
    #endregion
}
