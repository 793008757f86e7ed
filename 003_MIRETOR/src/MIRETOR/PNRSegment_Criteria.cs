/*
 * Builds a SQL WHERE condition for PNR segment lookups, one term at a time, from property
 * assignments. Each filter setter stores the value, sets its flag in z_bool and appends a
 * Column='value' term to _zWhereClause, joined by the separator held in z_sep. WhereClause() then
 * returns the accumulated text. Because the text is built as a side effect of setting, the terms
 * appear in the order the properties were assigned. Assigning the same property again appends a
 * second term instead of replacing the first. String values pass through EscapeSql; int values are
 * quoted but not escaped, and MyWhere is appended verbatim.
 */
using System;
using MIRETOR;

namespace MIRETOR
{ 
    /// <summary>
    /// Serializable, so a partly built criteria object keeps its accumulated clause, its current
    /// separator and its flags when it is serialized and restored.
    /// </summary>
    [Serializable()]
    public class PNRSegment_Criteria
    {
        /// <summary>
        /// These hold the last value assigned to each filter, and the getters return them. Changing
        /// a value later does not rewrite the term already appended to the clause.
        /// </summary>
        private string m_FlightDuration;
        private string m_ArrivalTime;
        private string m_DepartureTime;
        private int m_Status;
        private string m_ArrivalAirport;
        private string m_DepartureAirport;
        private string m_Flight;
        private string m_Carrier;
        private int m_PNRID;
        private int m_SegmentNumber;
        private string m_DepartureTerminal;
        private int m_PNRSegmentID;
        private string m_Meals;
        private string m_FlightDate;
        private string m_CodeSharingInfo;
        private string m_SegmentClass;
        private string m_AirlinePNR;
        private string m_FlightNumber;
        private string m_NotValidAfter;
        private string m_SegmentStatus;
        private string m_NotValidBefore;
        private string m_ArrivalTerminal;
    /// <summary>
    /// Raw condition text supplied through MyWhere.
    /// </summary>
    private string z_MyWhere; 
        /// <summary>
        /// Accumulated condition text. It starts as null, so WhereClause() returns null when no
        /// filter property has been set.
        /// </summary>
        private string _zWhereClause;
        /// <summary>
        /// Tracks which filters have been assigned at least once. Each setter sets its own flag to
        /// true, and nothing in this class ever sets a flag back to false.
        /// </summary>
        public PNRSegment_Criteria.IsDirty_PNRSegment_Criteria z_bool;
        /// <summary>
        /// Holds one bool per filterable property, named after the backing fields, plus MyWhere.
        /// SectorStatus has no flag because it never contributes to the clause.
        /// </summary>
        [Serializable()]
        public struct IsDirty_PNRSegment_Criteria
        {
            public bool m_FlightDuration;
            public bool m_ArrivalTime;
            public bool m_DepartureTime;
            public bool m_Status;
            public bool m_ArrivalAirport;
            public bool m_DepartureAirport;
            public bool m_Flight;
            public bool m_Carrier;
            public bool m_PNRID;
            public bool m_SegmentNumber;
            public bool m_DepartureTerminal;
            public bool m_PNRSegmentID;
            public bool m_Meals;
            public bool m_FlightDate;
            public bool m_CodeSharingInfo;
            public bool m_SegmentClass;
            public bool m_AirlinePNR;
            public bool m_FlightNumber;
            public bool m_NotValidAfter;
            public bool m_SegmentStatus;
            public bool m_NotValidBefore;
            public bool m_ArrivalTerminal;
            public bool MyWhere;
        }


        /// <summary>
        /// This separator goes before the next term: a single space before the first term, then "
        /// AND " from then on. Example: setting Carrier = "AI" and then PNRID = 5 yields "
        /// Carrier='AI' AND PNRID='5'", including the leading space.
        /// </summary>
        private string z_sep = " ";

        /// <summary>
        /// Doubles each single quote so the value stays inside its quoted literal; for example,
        /// O'NEIL becomes O''NEIL. Null stays null, and C# concatenation turns null into an empty
        /// string, so assigning null produces Column='' rather than an IS NULL test.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        
        #region Properties
        public string FlightDuration
        {
            get { return m_FlightDuration; }
            // The flag is set just before the check below, so the check passes on every
            // assignment. Each set therefore appends a term, even when the new value equals the
            // previous one.
            set { z_bool.m_FlightDuration = true;
                m_FlightDuration = value;
                if (z_bool.m_FlightDuration)
                {
                    // Reads through the property getter, which returns the value just stored in
                    // m_FlightDuration.
                    _zWhereClause = _zWhereClause + z_sep + "FlightDuration='" + EscapeSql(FlightDuration) + "'";
                    z_sep = " AND ";
                }
             }
        }

        public string ArrivalTime
        {
            get { return m_ArrivalTime; }
            set { z_bool.m_ArrivalTime = true;
                m_ArrivalTime = value;
                if (z_bool.m_ArrivalTime)
                {
                    _zWhereClause = _zWhereClause + z_sep + "ArrivalTime='" + EscapeSql(ArrivalTime) + "'";
                    z_sep = " AND ";
                }
             }
        }

        public string DepartureTime
        {
            get { return m_DepartureTime; }
            set { z_bool.m_DepartureTime = true;
                m_DepartureTime = value;
                if (z_bool.m_DepartureTime)
                {
                    _zWhereClause = _zWhereClause + z_sep + "DepartureTime='" + EscapeSql(DepartureTime) + "'";
                    z_sep = " AND ";
                }
             }
        }

        public int Status
        {
            get { return m_Status; }
            set { z_bool.m_Status = true;
                m_Status = value;
                if (z_bool.m_Status)
                {
                    // Int filters are wrapped in quotes like strings, so Status = 3 appends
                    // Status='3'. No escaping is applied because an int's text contains no quote.
                    _zWhereClause = _zWhereClause + z_sep + "Status='" + Status + "'";
                    z_sep = " AND ";
                }
             }
        }

        public string ArrivalAirport
        {
            get { return m_ArrivalAirport; }
            set { z_bool.m_ArrivalAirport = true;
                m_ArrivalAirport = value;
                if (z_bool.m_ArrivalAirport)
                {
                    _zWhereClause = _zWhereClause + z_sep + "ArrivalAirport='" + EscapeSql(ArrivalAirport) + "'";
                    z_sep = " AND ";
                }
             }
        }

        public string DepartureAirport
        {
            get { return m_DepartureAirport; }
            set { z_bool.m_DepartureAirport = true;
                m_DepartureAirport = value;
                if (z_bool.m_DepartureAirport)
                {
                    _zWhereClause = _zWhereClause + z_sep + "DepartureAirport='" + EscapeSql(DepartureAirport) + "'";
                    z_sep = " AND ";
                }
             }
        }

        public string Flight
        {
            get { return m_Flight; }
            set { z_bool.m_Flight = true;
                m_Flight = value;
                if (z_bool.m_Flight)
                {
                    _zWhereClause = _zWhereClause + z_sep + "Flight='" + EscapeSql(Flight) + "'";
                    z_sep = " AND ";
                }
             }
        }

        public string Carrier
        {
            get { return m_Carrier; }
            set { z_bool.m_Carrier = true;
                m_Carrier = value;
                if (z_bool.m_Carrier)
                {
                    _zWhereClause = _zWhereClause + z_sep + "Carrier='" + EscapeSql(Carrier) + "'";
                    z_sep = " AND ";
                }
             }
        }

        public int PNRID
        {
            get { return m_PNRID; }
            set { z_bool.m_PNRID = true;
                m_PNRID = value;
                if (z_bool.m_PNRID)
                {
                    // Uses the same quoted-int form as Status: PNRID = 42 appends PNRID='42'.
                    _zWhereClause = _zWhereClause + z_sep + "PNRID='" + PNRID + "'";
                    z_sep = " AND ";
                }
             }
        }

        public int SegmentNumber
        {
            get { return m_SegmentNumber; }
            set { z_bool.m_SegmentNumber = true;
                m_SegmentNumber = value;
                if (z_bool.m_SegmentNumber)
                {
                    _zWhereClause = _zWhereClause + z_sep + "SegmentNumber='" + SegmentNumber + "'";
                    z_sep = " AND ";
                }
             }
        }

        public string DepartureTerminal
        {
            get { return m_DepartureTerminal; }
            set { z_bool.m_DepartureTerminal = true;
                m_DepartureTerminal = value;
                if (z_bool.m_DepartureTerminal)
                {
                    _zWhereClause = _zWhereClause + z_sep + "DepartureTerminal='" + EscapeSql(DepartureTerminal) + "'";
                    z_sep = " AND ";
                }
             }
        }

        public int PNRSegmentID
        {
            get { return m_PNRSegmentID; }
            set { z_bool.m_PNRSegmentID = true;
                m_PNRSegmentID = value;
                if (z_bool.m_PNRSegmentID)
                {
                    _zWhereClause = _zWhereClause + z_sep + "PNRSegmentID='" + PNRSegmentID + "'";
                    z_sep = " AND ";
                }
             }
        }

        /// <summary>
        /// Meals, CodeSharingInfo and AirlinePNR have no matching property on PNRSegment; here they
        /// only add terms to the where text.
        /// </summary>
        public string Meals
        {
            get { return m_Meals; }
            set { z_bool.m_Meals = true;
                m_Meals = value;
                if (z_bool.m_Meals)
                {
                    _zWhereClause = _zWhereClause + z_sep + "Meals='" + EscapeSql(Meals) + "'";
                    z_sep = " AND ";
                }
             }
        }

        public string FlightDate
        {
            get { return m_FlightDate; }
            set { z_bool.m_FlightDate = true;
                m_FlightDate = value;
                if (z_bool.m_FlightDate)
                {
                    _zWhereClause = _zWhereClause + z_sep + "FlightDate='" + EscapeSql(FlightDate) + "'";
                    z_sep = " AND ";
                }
             }
        }
         
        public string CodeSharingInfo
        {
            get { return m_CodeSharingInfo; }
            set { z_bool.m_CodeSharingInfo = true;
                m_CodeSharingInfo = value;
                if (z_bool.m_CodeSharingInfo)
                {
                    _zWhereClause = _zWhereClause + z_sep + "CodeSharingInfo='" + EscapeSql(CodeSharingInfo) + "'";
                    z_sep = " AND ";
                }
             }
        }
        /// <summary>
        /// SectorStatus is a plain auto-property with no setter logic, so assigning it never
        /// changes the where text or any flag.
        /// </summary>
        public string SectorStatus { get; set; }
        public string SegmentClass
        {
            get { return m_SegmentClass; }
            set { z_bool.m_SegmentClass = true;
                m_SegmentClass = value;
                if (z_bool.m_SegmentClass)
                {
                    _zWhereClause = _zWhereClause + z_sep + "SegmentClass='" + EscapeSql(SegmentClass) + "'";
                    z_sep = " AND ";
                }
             }
        }

        public string AirlinePNR
        {
            get { return m_AirlinePNR; }
            set { z_bool.m_AirlinePNR = true;
                m_AirlinePNR = value;
                if (z_bool.m_AirlinePNR)
                {
                    _zWhereClause = _zWhereClause + z_sep + "AirlinePNR='" + EscapeSql(AirlinePNR) + "'";
                    z_sep = " AND ";
                }
             }
        }

        public string FlightNumber
        {
            get { return m_FlightNumber; }
            set { z_bool.m_FlightNumber = true;
                m_FlightNumber = value;
                if (z_bool.m_FlightNumber)
                {
                    _zWhereClause = _zWhereClause + z_sep + "FlightNumber='" + EscapeSql(FlightNumber) + "'";
                    z_sep = " AND ";
                }
             }
        }

        public string NotValidAfter
        {
            get { return m_NotValidAfter; }
            set { z_bool.m_NotValidAfter = true;
                m_NotValidAfter = value;
                if (z_bool.m_NotValidAfter)
                {
                    _zWhereClause = _zWhereClause + z_sep + "NotValidAfter='" + EscapeSql(NotValidAfter) + "'";
                    z_sep = " AND ";
                }
             }
        }

        /// <summary>
        /// Only the SegmentStatus column name is written here. PNRSegment also has SegStatus and an
        /// int Status, and filtering on the int form goes through the Status property above.
        /// </summary>
        public string SegmentStatus
        {
            get { return m_SegmentStatus; }
            set { z_bool.m_SegmentStatus = true;
                m_SegmentStatus = value;
                if (z_bool.m_SegmentStatus)
                {
                    _zWhereClause = _zWhereClause + z_sep + "SegmentStatus='" + EscapeSql(SegmentStatus) + "'";
                    z_sep = " AND ";
                }
             }
        }

        public string NotValidBefore
        {
            get { return m_NotValidBefore; }
            set { z_bool.m_NotValidBefore = true;
                m_NotValidBefore = value;
                if (z_bool.m_NotValidBefore)
                {
                    _zWhereClause = _zWhereClause + z_sep + "NotValidBefore='" + EscapeSql(NotValidBefore) + "'";
                    z_sep = " AND ";
                }
             }
        }

        public string ArrivalTerminal
        {
            get { return m_ArrivalTerminal; }
            set { z_bool.m_ArrivalTerminal = true;
                m_ArrivalTerminal = value;
                if (z_bool.m_ArrivalTerminal)
                {
                    _zWhereClause = _zWhereClause + z_sep + "ArrivalTerminal='" + EscapeSql(ArrivalTerminal) + "'";
                    z_sep = " AND ";
                }
             }
        }

        /// <summary>
        /// Adds caller-written condition text as is, with no quoting, no escaping and no column
        /// name. It uses the same separator, so it can be mixed with the column terms in any order.
        /// </summary>
        public string MyWhere
        {
            get { return z_MyWhere; }
            set { z_bool.MyWhere = true;
                z_MyWhere = value;
                if (z_bool.MyWhere)
                {
                    // Example: after SegmentClass = "Y", setting MyWhere = "PNRID > 10" gives "
                    // SegmentClass='Y' AND PNRID > 10".
                    _zWhereClause = _zWhereClause + z_sep + z_MyWhere;
                    z_sep = " AND ";
                }
             }
        }

        #endregion
        
        #region Function
        /// <summary>
        /// Returns the accumulated text without adding the WHERE keyword or trimming the leading
        /// space, and calling it changes nothing. Nothing clears _zWhereClause or z_sep, so
        /// starting an empty clause needs a new instance.
        /// </summary>
        public string WhereClause()
        {
            return _zWhereClause;
        }
        #endregion
    }
}
