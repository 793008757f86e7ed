using System;

namespace MIRETOR
{
	/// <summary>
	/// PNRTicketSegment - This Class Represents a single row in the  DataBase Table .
	/// </summary> 
	[Serializable()]
	public class PNRTicketSegment
	{
		#region "Global Parameter Definations"

		//Private variable for the m_PNRTicketID.
		private int m_PNRTicketID ; 
		//Private variable for the m_PNRSegmentID.
		private int m_PNRSegmentID ; 
		//Private variable for the m_Status.
		private int m_Status ; 

        //Private variable for the m_NotValidBefore.
        private string m_NotValidBefore;
        //Private variable for the m_NotValidAfter.
        private string m_NotValidAfter;
        //Private variable for the m_TicketNumer.
        private string m_TicketNumer;        

		//Private variable for the m_Baggage.
		private string m_Baggage ; 
		//Private variable for the m_PNRID.
		private int m_PNRID ; 

		//private variable to hold the m_RowTimeStampInt
		private int m_RowTimeStampInt = 0;
		//Private variable for the m_PNRTicketSegmentID.
		private int m_PNRTicketSegmentID ; 
		//Private variable for the m_Seat.
		private string m_Seat ; 
		//Private variable for the m_FrequentFlier.
		private string m_FrequentFlier ; 
		//Private variable for the m_FareBasis.
		private string m_FareBasis ; 

		//Private variable for the m_RecordStatus.
		private string m_RecordStatus ; 

		//Private variable for the m_KeyField.
		private string m_KeyField ; 
		//Private variable for the m_Childs.
		private object m_Childs ; 

        //Private variable for the m_AirlinePNR.
        private string m_AirlinePNR;
        //Private variable for the m_TourCode.
        private string m_TourCode = "";
        //Private variable for the m_PlattingCarrier.
        private string m_PlattingCarrier;
		//This is the Criteria used when the Update Method is called.
		private PNRTicketSegment_Criteria z_WhereClause ; 

		#endregion

		#region "Class Methods"

        //Default Construtor
        //cretaes an instance of object without initializalising the state.
        public PNRTicketSegment()
        {
            //Instance the criteria to be used in any selects/updates
            z_WhereClause = new PNRTicketSegment_Criteria();
        }

        //Constructor allowing to set the Record status
        public PNRTicketSegment(bool blnSetRecorsdStatus)
        {
            //Optionally initialise member virables here.
            m_RecordStatus = "S";

            //Instance the criteria to be used in any selects/updates
            z_WhereClause = new PNRTicketSegment_Criteria();
        }

		//Doubles single quotes so a text value stays inside its SQL literal
		private static string SqlText(string value)
		{
			// For example O'Neil becomes O''Neil. A null value stays null, and string
			// concatenation then turns it into empty text between the quotes.
			return value == null ? null : value.Replace("'", "''");
		}

        #endregion

		#region "Get and Set properties"

		/// <summary>
		/// Represents the Set Property for the PNRTicketID.
		/// </summary>
		public int PNRTicketID{
			get { return m_PNRTicketID; }
			set{
				// Setting the value marks it dirty. Insert then lists the column, and Update
				// writes the value instead of NULL.
				z_bool.m_PNRTicketID = true;
				m_PNRTicketID = value;
			}
		}

		/// <summary>
		/// Represents the Set Property for the PNRSegmentID.
		/// </summary>
		public int PNRSegmentID{
			get { return m_PNRSegmentID; }
			set{
				z_bool.m_PNRSegmentID = true;
				m_PNRSegmentID = value;
			}
		}

		/// <summary>
		/// Represents the Set Property for the Status.
		/// </summary>
		public int Status{
			get { return m_Status; }
			set{
				z_bool.m_Status = true;
				m_Status = value;
			}
		}

        /// <summary>
        /// No dirty flag is set here, so Insert and Update build no column from this value.
        /// </summary>
        public string NotValidBefore
        {
            get { return m_NotValidBefore; }
            set { m_NotValidBefore = value; }
        }

        public string NotValidAfter
        {
            get { return m_NotValidAfter; }
            set { m_NotValidAfter = value; }
        }

        public string TicketNumer
        {
            get { return m_TicketNumer; }
            set { m_TicketNumer = value; }
        }


		/// <summary>
		/// Represents the Set Property for the Baggage.
		/// </summary>
		public string Baggage{
			get { return m_Baggage; }
			set{
				z_bool.m_Baggage = true;
				m_Baggage = value;
			}
		}

		/// <summary>
		/// Represents the Set Property for the AirlinePNR.
		/// </summary>
		public string AirlinePNR{
			get { return m_AirlinePNR; }
			set{
				z_bool.m_AirlinePNR = true;
				m_AirlinePNR = value;
			}
		}

		/// <summary>
		/// Represents the Set Property for the TourCode.
		/// </summary>
        public string TourCode
        {
            get { return m_TourCode; }
            set
            {
                z_bool.m_TourCode = true;
                m_TourCode = value;
            }
        }


		/// <summary>
		/// Represents the Set Property for the PlattingCarrier.
		/// </summary>
		public string PlattingCarrier{
			get { return m_PlattingCarrier; }
			set{
				z_bool.m_PlattingCarrier = true;
				m_PlattingCarrier = value;
			}
		}

		/// <summary>
		/// Represents the Set Property for the PNRID.
		/// </summary>
		public int PNRID{
			get { return m_PNRID; }
			set{
				z_bool.m_PNRID = true;
				m_PNRID = value;
			}
		}

		/// <summary>
		/// Represents the Set Property for the PNRTicketSegmentID.
		/// </summary>
		public int PNRTicketSegmentID{
			get { return m_PNRTicketSegmentID; }
			set{
				z_bool.m_PNRTicketSegmentID = true;
				m_PNRTicketSegmentID = value;
			}
		}

		/// <summary>
		/// Represents the Set Property for the Seat.
		/// </summary>
		public string Seat{
			get { return m_Seat; }
			set{
				z_bool.m_Seat = true;
				m_Seat = value;
			}
		}

		/// <summary>
		/// Represents the Set Property for the FrequentFlier.
		/// </summary>
		public string FrequentFlier{
			get { return m_FrequentFlier; }
			set{
				z_bool.m_FrequentFlier = true;
				m_FrequentFlier = value;
			}
		}

		/// <summary>
		/// Represents the Set Property for the FareBasis.
		/// </summary>
		public string FareBasis{
			get { return m_FareBasis; }
			set{
				z_bool.m_FareBasis = true;
				m_FareBasis = value;
			}
		}


		#region "Custom Variables"
		/// <summary>
		/// Represents the Set Property for the RecordStatus.
		/// </summary>
		public string RecordStatus{
			get { return m_RecordStatus; }
			set {
				m_RecordStatus = value;
			}
		}


		/// <summary>
		/// Represents the Set Property for the KeyField.
		/// </summary>
		public string KeyField{
			get { return m_KeyField; }
			set{
				m_KeyField = value;
			}
		}
		/// <summary>
		/// Represents the Set Property for the Childs.
		/// </summary>
		public object Childs{
			get { return m_Childs; }
			set {
				m_Childs = value;
			}
		}


		#endregion
		/// <summary>
		/// Represents the timestamp in integer form
		/// </summary>
		public int RowTimeStampInt{
			get { return m_RowTimeStampInt; }
			set{
				m_RowTimeStampInt = value;
			}
		}

		#endregion

		#region "SQL Definations"

		//This is the criteria the where clause is built from
		public PNRTicketSegment_Criteria Where
		{
			// Update, Delete and both searches read their WHERE terms from this object, so
			// replacing it replaces those terms.
			get { return z_WhereClause; }
			set { z_WhereClause = value; }
		}

		/// <summary>
		/// This Structure Is used to indicate what fields in This Table Needs To Be set
		/// This should be used when Update is called.
		/// </summary>
		/// 
		[Serializable()]
		public struct IsDirty_PNRTicketSegment{
			/// <summary>
			/// A flag is true once the matching setter has run. A default struct has every flag
			/// false, and nothing in these classes sets one back to false.
			/// </summary>
			public bool m_PNRTicketID;
			public bool m_PNRSegmentID;
			public bool m_Status;
			public bool m_Baggage;
			public bool m_PNRID;
			public bool m_PNRTicketSegmentID;
			public bool m_Seat;
			public bool m_FrequentFlier;
			public bool m_FareBasis;
            public bool m_AirlinePNR;
            public bool m_TourCode;
            public bool m_PlattingCarrier;  
		}
		/// <summary>
		/// Represents the dirty properties for the class
		/// </summary>
		public IsDirty_PNRTicketSegment z_bool;

		/// <summary>
		/// Represents the Insert Method.
		/// </summary>
		public string Insert(){
			// The columns and then the values are built in two passes, in the same field order and
			// under the same tests, so that each value lines up with its column. Example: with
			// only PNRID = 5 and Seat = "12A" set, the result is INSERT INTO PNRTicketSegment (
			// PNRID , Seat) VALUES ('5' , '12A'). With nothing set, the lists are empty: ( )
			// VALUES ().
			string z_sep = "";
			string sqlstmt = "INSERT INTO PNRTicketSegment ( ";
			//now put the fields in this template

			if( z_bool.m_PNRTicketID ){
				sqlstmt += z_sep + "PNRTicketID";
				z_sep = " , ";
			}

			if( z_bool.m_PNRSegmentID ){
				sqlstmt += z_sep + "PNRSegmentID";
				z_sep = " , ";
			}

			if( z_bool.m_Status ){
				sqlstmt += z_sep + "Status";
				z_sep = " , ";
			}

			if( z_bool.m_Baggage ){
				// Text that is empty or null is left out even when it is dirty, so the row gets
				// whatever the table gives an omitted column.
				if(this.m_Baggage != "" && this.m_Baggage != null){
					sqlstmt += z_sep + "Baggage";
					z_sep = " , ";
				}
			}

			if( z_bool.m_PNRID ){
				sqlstmt += z_sep + "PNRID";
				z_sep = " , ";
			}

			if( z_bool.m_Seat ){
				if(this.m_Seat != "" && this.m_Seat != null){
					sqlstmt += z_sep + "Seat";
					z_sep = " , ";
				}
			}

			if( z_bool.m_FrequentFlier ){
				if(this.m_FrequentFlier != "" && this.m_FrequentFlier != null){
					sqlstmt += z_sep + "FrequentFlier";
					z_sep = " , ";
				}
			}

			if( z_bool.m_FareBasis ){
				if(this.m_FareBasis != "" && this.m_FareBasis != null){
					sqlstmt += z_sep + "FareBasis";
					z_sep = " , ";
				}
			}

			sqlstmt += ") VALUES (";
			z_sep = "";

			if( z_bool.m_PNRTicketID ){
				// Numbers are written as quoted literals, for example '42'.
				sqlstmt = sqlstmt + z_sep + "'" + this.m_PNRTicketID + "'";
				z_sep = " , ";
			}

			if( z_bool.m_PNRSegmentID ){
				sqlstmt = sqlstmt + z_sep + "'" + this.m_PNRSegmentID + "'";
				z_sep = " , ";
			}

			if( z_bool.m_Status ){
				sqlstmt = sqlstmt + z_sep + "'" + this.m_Status + "'";
				z_sep = " , ";
			}

			if( z_bool.m_Baggage ){
				// This must test the same condition as the column pass above, or the values shift
				// against the columns.
				if(this.m_Baggage != "" && this.m_Baggage != null){
					sqlstmt = sqlstmt + z_sep  + "'" + SqlText(this.m_Baggage) + "'";
					z_sep = " , ";
				}
			}

			if( z_bool.m_PNRID ){
				sqlstmt = sqlstmt + z_sep + "'" + this.m_PNRID + "'";
				z_sep = " , ";
			}

			if( z_bool.m_Seat ){
				if(this.m_Seat != "" && this.m_Seat != null){
					sqlstmt = sqlstmt + z_sep  + "'" + SqlText(this.m_Seat) + "'";
					z_sep = " , ";
				}
			}

			if( z_bool.m_FrequentFlier ){
				if(this.m_FrequentFlier != "" && this.m_FrequentFlier != null){
					sqlstmt = sqlstmt + z_sep  + "'" + SqlText(this.m_FrequentFlier) + "'";
					z_sep = " , ";
				}
			}

			if( z_bool.m_FareBasis ){
				if(this.m_FareBasis != "" && this.m_FareBasis != null){
					sqlstmt = sqlstmt + z_sep  + "'" + SqlText(this.m_FareBasis) + "'";
					z_sep = " , ";
				}
			}

			sqlstmt += ")";

			return sqlstmt;
		}
		/// <summary>
		/// Represents the Update Method.
		/// </summary>
		public string Update(){
			string z_sep = "";
			// Every column is written on each call. Unset integer fields become NULL, and text
			// fields that are unset or empty become ''. A caller must set every field it wants to
			// keep. PNRTicketSegmentID is never in the SET list and is only matched in the WHERE
			// clause.
			string sqlstmt = "UPDATE PNRTicketSegment WITH (ROWLOCK) SET ";
			//now put the fields in this template

			if( z_bool.m_PNRTicketID ){
				sqlstmt += z_sep  + "PNRTicketID='" + this.m_PNRTicketID + "'";
				z_sep = " , ";
			}else{
				sqlstmt += z_sep + "PNRTicketID = NULL ";
				z_sep = " , ";
			}

			if( z_bool.m_PNRSegmentID ){
				sqlstmt += z_sep  + "PNRSegmentID='" + this.m_PNRSegmentID + "'";
				z_sep = " , ";
			}else{
				sqlstmt += z_sep + "PNRSegmentID = NULL ";
				z_sep = " , ";
			}

			if( z_bool.m_Status ){
				sqlstmt += z_sep  + "Status='" + this.m_Status + "'";
				z_sep = " , ";
			}else{
				sqlstmt += z_sep + "Status = NULL ";
				z_sep = " , ";
			}

			// Unlike Insert, empty text is written here as '' rather than left out.
			if( z_bool.m_Baggage && this.m_Baggage != ""  && this.m_Baggage != null){
				sqlstmt += z_sep  + "Baggage='" + SqlText(this.m_Baggage) + "'";
				z_sep = " , ";
			}else{
				sqlstmt += z_sep + "Baggage = '' ";
				z_sep = " , ";
			}

			if( z_bool.m_PNRID ){
				sqlstmt += z_sep  + "PNRID='" + this.m_PNRID + "'";
				z_sep = " , ";
			}else{
				sqlstmt += z_sep + "PNRID = NULL ";
				z_sep = " , ";
			}

			if( z_bool.m_Seat && this.m_Seat != ""  && this.m_Seat != null){
				sqlstmt += z_sep  + "Seat='" + SqlText(this.m_Seat) + "'";
				z_sep = " , ";
			}else{
				sqlstmt += z_sep + "Seat = '' ";
				z_sep = " , ";
			}

			if( z_bool.m_FrequentFlier && this.m_FrequentFlier != ""  && this.m_FrequentFlier != null){
				sqlstmt += z_sep  + "FrequentFlier='" + SqlText(this.m_FrequentFlier) + "'";
				z_sep = " , ";
			}else{
				sqlstmt += z_sep + "FrequentFlier = '' ";
				z_sep = " , ";
			}

			if( z_bool.m_FareBasis && this.m_FareBasis != ""  && this.m_FareBasis != null){
				sqlstmt += z_sep  + "FareBasis='" + SqlText(this.m_FareBasis) + "'";
				z_sep = " , ";
			}else{
				sqlstmt += z_sep + "FareBasis = '' ";
				z_sep = " , ";
			}

			// The first criteria term gets WHERE and the rest get AND. With no criteria set, the
			// timestamp test becomes the whole WHERE clause. For example, RowTimeStampInt 0 gives
			// WHERE RowTimeStamp = cast(0 as TimeStamp).
			z_sep = " WHERE ";
			//add a where clause here using z_WhereClause

			if( this.z_WhereClause.z_bool.m_PNRTicketID ){
				sqlstmt += z_sep + "PNRTicketID='" + this.z_WhereClause.PNRTicketID + "'";
				z_sep = " AND ";
			}
			if( this.z_WhereClause.z_bool.m_PNRSegmentID ){
				sqlstmt += z_sep + "PNRSegmentID='" + this.z_WhereClause.PNRSegmentID + "'";
				z_sep = " AND ";
			}
			if( this.z_WhereClause.z_bool.m_Status ){
				sqlstmt += z_sep + "Status='" + this.z_WhereClause.Status + "'";
				z_sep = " AND ";
			}
			if( this.z_WhereClause.z_bool.m_Baggage ){
				sqlstmt += z_sep + "Baggage='" + SqlText(this.z_WhereClause.Baggage) + "'";
				z_sep = " AND ";
			}
			if( this.z_WhereClause.z_bool.m_PNRID ){
				sqlstmt += z_sep + "PNRID='" + this.z_WhereClause.PNRID + "'";
				z_sep = " AND ";
			}
			if( this.z_WhereClause.z_bool.m_PNRTicketSegmentID ){
				sqlstmt += z_sep + "PNRTicketSegmentID='" + this.z_WhereClause.PNRTicketSegmentID + "'";
				z_sep = " AND ";
			}
			if( this.z_WhereClause.z_bool.m_Seat ){
				sqlstmt += z_sep + "Seat='" + SqlText(this.z_WhereClause.Seat) + "'";
				z_sep = " AND ";
			}
			if( this.z_WhereClause.z_bool.m_FrequentFlier ){
				sqlstmt += z_sep + "FrequentFlier='" + SqlText(this.z_WhereClause.FrequentFlier) + "'";
				z_sep = " AND ";
			}
			if( this.z_WhereClause.z_bool.m_FareBasis ){
				sqlstmt += z_sep + "FareBasis='" + SqlText(this.z_WhereClause.FareBasis) + "'";
				z_sep = " AND ";
			}
			// this is used for control concurrency
			sqlstmt += z_sep + " RowTimeStamp = cast(" + this.m_RowTimeStampInt + "  as TimeStamp)";
			z_sep = " AND ";
			// MyWhere is appended as raw SQL, with no quoting.
			if( this.z_WhereClause.z_bool.MyWhere ){
				sqlstmt += z_sep + this.z_WhereClause.MyWhere;
				z_sep = " AND ";
			}
			// A row count of 0 means no row matched the key and timestamp. This includes a row
			// whose RowTimeStamp changed after it was read. The batch then raises user error 50011
			// at severity 16, which reaches the caller as an error.
			sqlstmt += " IF(@@ROWCOUNT = 0) BEGIN RAISERROR(50011,16,1) RETURN END ";

			return sqlstmt;
		}

		/// <summary>
		/// Represents the AutoDelete Method.
		/// </summary>
		public string AutoDelete(){
			// The criteria object is ignored here. Only PNRTicketSegmentID, written unquoted, and
			// the row timestamp choose the row.
			string z_sep = " WHERE ";
			string sqlstmt = "DELETE FROM PNRTicketSegment WITH (ROWLOCK) ";


			// this is used for control concurrency
			sqlstmt += z_sep + " RowTimeStamp = cast(" + this.m_RowTimeStampInt + "  as TimeStamp) AND ";
			sqlstmt += " PNRTicketSegmentID = " + Convert.ToString(this.m_PNRTicketSegmentID) ;
			sqlstmt += " IF(@@ROWCOUNT = 0) BEGIN RAISERROR(50011,16,1) RETURN END";


			return sqlstmt;
		}


		/// <summary>
		/// Represents the Delete Method.
		/// </summary>
		public string Delete(){
			// The terms are built the same way as in Update. With no criteria set, only the
			// timestamp test limits the delete.
			string z_sep = " WHERE ";
			string sqlstmt = "DELETE FROM PNRTicketSegment WITH (ROWLOCK) ";
			//add a where clause here using z_WhereClause

			if( this.z_WhereClause.z_bool.m_PNRTicketID ){
				sqlstmt += z_sep  + "PNRTicketID='" + this.z_WhereClause.PNRTicketID + "'";
				z_sep = " AND ";
			}
			if( this.z_WhereClause.z_bool.m_PNRSegmentID ){
				sqlstmt += z_sep  + "PNRSegmentID='" + this.z_WhereClause.PNRSegmentID + "'";
				z_sep = " AND ";
			}
			if( this.z_WhereClause.z_bool.m_Status ){
				sqlstmt += z_sep  + "Status='" + this.z_WhereClause.Status + "'";
				z_sep = " AND ";
			}
			if( this.z_WhereClause.z_bool.m_Baggage ){
				sqlstmt += z_sep  + "Baggage='" + SqlText(this.z_WhereClause.Baggage) + "'";
				z_sep = " AND ";
			}
			if( this.z_WhereClause.z_bool.m_PNRID ){
				sqlstmt += z_sep  + "PNRID='" + this.z_WhereClause.PNRID + "'";
				z_sep = " AND ";
			}
			if( this.z_WhereClause.z_bool.m_PNRTicketSegmentID ){
				sqlstmt += z_sep  + "PNRTicketSegmentID='" + this.z_WhereClause.PNRTicketSegmentID + "'";
				z_sep = " AND ";
			}
			if( this.z_WhereClause.z_bool.m_Seat ){
				sqlstmt += z_sep  + "Seat='" + SqlText(this.z_WhereClause.Seat) + "'";
				z_sep = " AND ";
			}
			if( this.z_WhereClause.z_bool.m_FrequentFlier ){
				sqlstmt += z_sep  + "FrequentFlier='" + SqlText(this.z_WhereClause.FrequentFlier) + "'";
				z_sep = " AND ";
			}
			if( this.z_WhereClause.z_bool.m_FareBasis ){
				sqlstmt += z_sep  + "FareBasis='" + SqlText(this.z_WhereClause.FareBasis) + "'";
				z_sep = " AND ";
			}

			// this is used for control concurrency
			sqlstmt += z_sep + " RowTimeStamp = cast(" + this.m_RowTimeStampInt + "  as TimeStamp)";
			z_sep = " AND ";
			if( this.z_WhereClause.z_bool.MyWhere ){
				sqlstmt += z_sep + this.z_WhereClause.MyWhere;
				z_sep = " AND ";
			}

			 sqlstmt += z_sep = " IF(@@ROWCOUNT = 0) BEGIN RAISERROR(50011,16,1) RETURN END" ;

			return sqlstmt;
		}

		/// <summary>
		/// Represents the Search Select Method using the where class.
		/// </summary>
		public string SearchSQL(){
			// Read under NOLOCK, which can return uncommitted rows. RowTimeStamp comes back as an
			// int named RowTimeStampInt, the value Update and Delete send back for the concurrency
			// test. With no criteria set, every row is returned.
			string z_sep = " WHERE ";
			//Start building the Select Command
			string sqlstmt = "SELECT *, cast(RowTimeStamp as int) RowTimeStampInt FROM PNRTicketSegment WITH (NOLOCK) ";
			//add a where clause here using z_WhereClause

			if( this.z_WhereClause.z_bool.m_PNRTicketID ){
				sqlstmt += z_sep  + "PNRTicketID='" + this.z_WhereClause.PNRTicketID + "'";
				z_sep = " AND ";
			}
			if( this.z_WhereClause.z_bool.m_PNRSegmentID ){
				sqlstmt += z_sep  + "PNRSegmentID='" + this.z_WhereClause.PNRSegmentID + "'";
				z_sep = " AND ";
			}
			if( this.z_WhereClause.z_bool.m_Status ){
				sqlstmt += z_sep  + "Status='" + this.z_WhereClause.Status + "'";
				z_sep = " AND ";
			}
			if( this.z_WhereClause.z_bool.m_Baggage ){
				sqlstmt += z_sep  + "Baggage='" + SqlText(this.z_WhereClause.Baggage) + "'";
				z_sep = " AND ";
			}
			if( this.z_WhereClause.z_bool.m_PNRID ){
				sqlstmt += z_sep  + "PNRID='" + this.z_WhereClause.PNRID + "'";
				z_sep = " AND ";
			}
			if( this.z_WhereClause.z_bool.m_PNRTicketSegmentID ){
				sqlstmt += z_sep  + "PNRTicketSegmentID='" + this.z_WhereClause.PNRTicketSegmentID + "'";
				z_sep = " AND ";
			}
			if( this.z_WhereClause.z_bool.m_Seat ){
				sqlstmt += z_sep  + "Seat='" + SqlText(this.z_WhereClause.Seat) + "'";
				z_sep = " AND ";
			}
			if( this.z_WhereClause.z_bool.m_FrequentFlier ){
				sqlstmt += z_sep  + "FrequentFlier='" + SqlText(this.z_WhereClause.FrequentFlier) + "'";
				z_sep = " AND ";
			}
			if( this.z_WhereClause.z_bool.m_FareBasis ){
				sqlstmt += z_sep  + "FareBasis='" + SqlText(this.z_WhereClause.FareBasis) + "'";
				z_sep = " AND ";
			}
			if( this.z_WhereClause.z_bool.MyWhere ){
				sqlstmt += z_sep + this.z_WhereClause.MyWhere;
				z_sep = " AND ";
			}

			return sqlstmt;
		}
		/// <summary>
		/// Represents the Search Method using the where parameters contained in the Struct.
		/// </summary>
		/// <param name="ParentTable">The Parent table of the Relationship is.</param>
		/// <param name="childtables">The Child Tables of the Relationship is.</param>
		public string SearchRelationalSQL(string ParentTable,string[] childtables){

			// ParentTable replaces the table name, but the WHERE terms still use this class's
			// column names. The child queries follow after semicolons, so the batch returns the
			// parent rows first and then one result set per child table, in array order.
			string z_sep = " WHERE ";
			//Start building the Select Command
			string z_sql = "SELECT *, cast(RowTimeStamp as int) RowTimeStampInt FROM " + ParentTable + " WITH (NOLOCK) ";


			if( this.z_WhereClause.z_bool.m_PNRTicketID ){
				z_sql += z_sep  + "PNRTicketID='" + this.z_WhereClause.PNRTicketID + "'";
				z_sep = " AND ";
			}
			if( this.z_WhereClause.z_bool.m_PNRSegmentID ){
				z_sql += z_sep  + "PNRSegmentID='" + this.z_WhereClause.PNRSegmentID + "'";
				z_sep = " AND ";
			}
			if( this.z_WhereClause.z_bool.m_Status ){
				z_sql += z_sep  + "Status='" + this.z_WhereClause.Status + "'";
				z_sep = " AND ";
			}
			if( this.z_WhereClause.z_bool.m_Baggage ){
				z_sql += z_sep  + "Baggage='" + SqlText(this.z_WhereClause.Baggage) + "'";
				z_sep = " AND ";
			}
			if( this.z_WhereClause.z_bool.m_PNRID ){
				z_sql += z_sep  + "PNRID='" + this.z_WhereClause.PNRID + "'";
				z_sep = " AND ";
			}
			if( this.z_WhereClause.z_bool.m_PNRTicketSegmentID ){
				z_sql += z_sep  + "PNRTicketSegmentID='" + this.z_WhereClause.PNRTicketSegmentID + "'";
				z_sep = " AND ";
			}
			if( this.z_WhereClause.z_bool.m_Seat ){
				z_sql += z_sep  + "Seat='" + SqlText(this.z_WhereClause.Seat) + "'";
				z_sep = " AND ";
			}
			if( this.z_WhereClause.z_bool.m_FrequentFlier ){
				z_sql += z_sep  + "FrequentFlier='" + SqlText(this.z_WhereClause.FrequentFlier) + "'";
				z_sep = " AND ";
			}
			if( this.z_WhereClause.z_bool.m_FareBasis ){
				z_sql += z_sep  + "FareBasis='" + SqlText(this.z_WhereClause.FareBasis) + "'";
				z_sep = " AND ";
			}
			if( this.z_WhereClause.z_bool.MyWhere ){
				z_sql += z_sep + this.z_WhereClause.MyWhere;
				z_sep = " AND ";
			}

			//now let us carry out the search for the child tables
			string sCommand = ";";
			// childtables must not be null. An empty array leaves only a trailing ";" after the
			// parent query.
			for(int i = 0;i < childtables.Length ; i++){
				// KeyField must be set: property names joined by '-'. Each name must be a public
				// property of this class with a non-null value, or the GetValue or ToString call
				// throws. Example: KeyField "PNRID-PNRTicketID", PNRID 5, PNRTicketID 9 and a
				// child table named Child give Select *, cast(RowTimeStamp as int) RowTimeStampInt
				// from Child where Child.PNRID = '5' and  Child.PNRTicketID = '9';
				string[] arrFields = this.m_KeyField.Split('-');
				System.Type t  = this.GetType();
				sCommand = sCommand + " Select *, cast(RowTimeStamp as int) RowTimeStampInt from " + childtables[i] + " where ";
				for(int x = 0;x < arrFields.Length;x++){
					System.Reflection.PropertyInfo pi  = t.GetProperty(arrFields[x]);
					string strFieldValue = SqlText(pi.GetValue(this,null).ToString());
					sCommand = sCommand + childtables[i] + "." +  arrFields[x] + " = '" + strFieldValue + "'";
					if (x != (arrFields.Length -1)) {
						sCommand = sCommand + " and  ";
					}
				}
				sCommand = sCommand + "; ";
			}
			z_sql += sCommand;

			return z_sql;
		}
		#endregion
	}
}
