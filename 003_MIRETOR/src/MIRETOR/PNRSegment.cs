/*
 * Holds one segment of a PNR as a plain serializable data object. Every member is a string or int
 * property with no validation, conversion or cross-field logic, so whatever a caller assigns is
 * read back unchanged. Times, dates and durations are kept as strings, so any parsing or
 * formatting happens in callers. Some properties keep explicit m_ backing fields and others are
 * auto-properties. Only IsUsedSector and FareBasisFull get a starting value; the other strings
 * start as null and the ints as 0.
 */
using System;
using MIRETOR;

namespace MIRETOR
{ 
    /// <summary>
    /// Runtime serialization stores fields, not properties, including the compiler-generated fields
    /// behind the auto-properties. Renaming, removing or retyping any of them changes the shape
    /// that stored data must match to deserialize.
    /// </summary>
    [Serializable()]
    public class PNRSegment
    {
        /// <summary>
        /// Sets IsUsedSector explicitly; every other member keeps its type default until a caller
        /// assigns it.
        /// </summary>
        public PNRSegment()
        {
            IsUsedSector = false;
        }

        #region Variables

        /// <summary>
        /// Backing fields for the explicit properties below. Each of those properties reads and
        /// writes its field directly, so a field and its property always hold the same value.
        /// </summary>
        private string m_FlightDuration;
        private string m_StopOver;
        private string m_Baggage;
        private string m_JourneyTime;
        private string m_ArrivalTime;
        private string m_SegmentLine;
        private string m_DepartureTime;
        /// <summary>
        /// Status is an int and is kept apart from the string-typed SegStatus and SegmentStatus.
        /// Nothing here links the three, so setting one leaves the others unchanged.
        /// </summary>
        private int m_Status;
        private string m_ArrivalAirport;
        private string m_DepartureAirport;
        private string m_Flight;
        private string m_Carrier;
        private int m_PNRID;
        private int m_SegmentNumber;
        private string m_DepartureTerminal;
        private int m_PNRSegmentID;
        private string m_FlightDate;
        private string m_SegmentClass;
        private string m_FlightNumber;
        private string m_NotValidAfter;
        private string m_SegStatus;
        private string m_NotValidBefore;
        private string m_ArrivalTerminal;
        private string m_RecordStatus;

        private string m_KeyField;
        private string m_SegmentStatus;

        #endregion

        #region Properties
        public string FlightDuration
        {
            get { return m_FlightDuration; }
            set { m_FlightDuration = value; }
        }
        public string StopOver
        {
            get { return m_StopOver; }
            set { m_StopOver = value; }
        }
        /// <summary>
        /// Auto-properties such as this one have no named field. Their value lives in a
        /// compiler-generated field that is still serialized along with the m_ fields.
        /// </summary>
        public bool IsUsedSector {get;set;}
        public string flighingTime{get;set;}
        public string Equipment { get; set; }
        public string Coupon { get; set; }
        public string Baggage
        {
            get { return m_Baggage; }
            set { m_Baggage = value; }
        }

        public string DepartureCity { get; set; }

        public string DepartureCountry { get; set; }

        public string ArrivalCity { get; set; }

        public string ArrivalContinent { get; set; }

        public string DepartureContinent { get; set; }

        public string ArrivalCountry { get; set; }

        public string JourneyTime
        {
            get { return m_JourneyTime; }
            set { m_JourneyTime = value; }
        }

        public string ArrivalTime
        {
            get { return m_ArrivalTime; }
            set { m_ArrivalTime = value; }
        }
        public string ArrivalDate { get; set; }
        public string SegmentLine
        {
            get { return m_SegmentLine; }
            set { m_SegmentLine = value; }
        }
        public string FareBasis { get; set; }
        /// <summary>
        /// Starts as string.Empty rather than null. On a fresh instance FareBasisFull reads as an
        /// empty string while FareBasis reads as null, so callers testing for null get different
        /// answers for the two.
        /// </summary>
        private string m_fareBasisFull = string.Empty;
        public string FareBasisFull
        {
            get { return m_fareBasisFull; }
            set { m_fareBasisFull = value; }
        }
        public string DepartureTime
        {
            get { return m_DepartureTime; }
            set { m_DepartureTime = value; }
        }
        public int Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }
        public string Checked { get; set; }
        public string ArrivalAirport
        {
            get { return m_ArrivalAirport; }
            set { m_ArrivalAirport = value; }
        }

        public string DepartureAirport
        {
            get { return m_DepartureAirport; }
            set { m_DepartureAirport = value; }
        }

        public string Flight
        {
            get { return m_Flight; }
            set { m_Flight = value; }
        }

        public string SegStatus
        {
            get { return m_SegStatus; }
            set { m_SegStatus = value; }
        }
        
        public string Carrier
        {
            get { return m_Carrier; }
            set { m_Carrier = value; }
        }

        public int PNRID
        {
            get { return m_PNRID; }
            set { m_PNRID = value; }
        }

        public int SegmentNumber
        {
            get { return m_SegmentNumber; }
            set { m_SegmentNumber = value; }
        }

        public string DepartureTerminal
        {
            get { return m_DepartureTerminal; }
            set { m_DepartureTerminal = value; }
        }

        public int PNRSegmentID
        {
            get { return m_PNRSegmentID; }
            set { m_PNRSegmentID = value; }
        }

        public string FlightDate
        {
            get { return m_FlightDate; }
            set { m_FlightDate = value; }
        }

        public string SegmentClass
        {
            get { return m_SegmentClass; }
            set { m_SegmentClass = value; }
        }

        public string FlightNumber
        {
            get { return m_FlightNumber; }
            set { m_FlightNumber = value; }
        }

        public string NotValidAfter
        {
            get { return m_NotValidAfter; }
            set { m_NotValidAfter = value; }
        }

        public string SegmentStatus
        {
            get { return m_SegmentStatus; }
            set { m_SegmentStatus = value; }
        }

        public string NotValidBefore
        {
            get { return m_NotValidBefore; }
            set { m_NotValidBefore = value; }
        }

        public string ArrivalTerminal
        {
            get { return m_ArrivalTerminal; }
            set { m_ArrivalTerminal = value; }
        }

        public string RecordStatus
        {
            get { return m_RecordStatus; }
            set { m_RecordStatus = value; }
        }

        /// <summary>
        /// KeyField is stored exactly as given; nothing in this class builds it from the other
        /// properties or checks that it is unique.
        /// </summary>
        public string KeyField
        {
            get { return m_KeyField; }
            set { m_KeyField = value; }
        }
        
        #endregion
    }
}
