using System;

namespace MIRETOR
{
	/// <summary>
	/// PNRTicketSegment_Criteria - This Class is used to represent the where clause for the  DataBase Table PNRTicketSegment.
	/// </summary> 
	[Serializable()]
	public class PNRTicketSegment_Criteria
	{
		#region "Global Parameter Definations"

		//Private variable for the m_PNRTicketID.
		private int m_PNRTicketID ; 
		//Private variable for the m_PNRSegmentID.
		private int m_PNRSegmentID ; 
		//Private variable for the m_Status.
		private int m_Status ; 

		//Private variable for the m_Baggage.
		private string m_Baggage ; 
		//Private variable for the m_PNRID.
		private int m_PNRID ; 

		//Private variable for the m_PNRTicketSegmentID.
		private int m_PNRTicketSegmentID ; 
		//Private variable for the m_Seat.
		private string m_Seat ; 
		//Private variable for the m_FrequentFlier.
		private string m_FrequentFlier ; 
		//Private variable for the m_FareBasis.
		private string m_FareBasis ; 

		//Used for a where parameter that is not represented by this class
		private string z_MyWhere ; 


		//This is use to hold the value of the where clause being built 
		private string _zWhereClause; 
		//This is used to hold the separatror
		private string z_sep = " ";

		#endregion

		#region "Criteria Class Constructor"

		//Criteria Class Constructor
		public PNRTicketSegment_Criteria(){}

		//Doubles single quotes so a text value stays inside its SQL literal
		private static string SqlText(string value)
		{
			// Example: O'Neil becomes O''Neil, and null stays null.
			return value == null ? null : value.Replace("'", "''");
		}

		#endregion

		#region "Get and Set properties"


		/// <summary>
		/// Represents the set property for the PNRTicketID.
		/// </summary>
		public int PNRTicketID{
			get { return m_PNRTicketID; }
			set{
				z_bool.m_PNRTicketID = true;
				m_PNRTicketID = value;
				if(z_bool.m_PNRTicketID){
					// Each set appends another term. Setting the same property twice keeps both,
					// so PNRID = 1 and then PNRID = 2 gives " PNRID='1' AND PNRID='2'", which
					// matches no row. The first term starts with the single space z_sep holds at
					// first.
					_zWhereClause += z_sep + "PNRTicketID='" + this.PNRTicketID + "'";
					z_sep = " AND ";
				}
			}
		}

		/// <summary>
		/// Represents the set property for the PNRSegmentID.
		/// </summary>
		public int PNRSegmentID{
			get { return m_PNRSegmentID; }
			set{
				z_bool.m_PNRSegmentID = true;
				m_PNRSegmentID = value;
				if(z_bool.m_PNRSegmentID){
					_zWhereClause += z_sep + "PNRSegmentID='" + this.PNRSegmentID + "'";
					z_sep = " AND ";
				}
			}
		}

		/// <summary>
		/// Represents the set property for the Status.
		/// </summary>
		public int Status{
			get { return m_Status; }
			set{
				z_bool.m_Status = true;
				m_Status = value;
				if(z_bool.m_Status){
					_zWhereClause += z_sep + "Status='" + this.Status + "'";
					z_sep = " AND ";
				}
			}
		}

		/// <summary>
		/// Represents the set property for the Baggage.
		/// </summary>
		public string Baggage{
			get { return m_Baggage; }
			set{
				z_bool.m_Baggage = true;
				m_Baggage = value;
				if(z_bool.m_Baggage){
					_zWhereClause += z_sep + "Baggage='" + SqlText(this.Baggage) + "'";
					z_sep = " AND ";
				}
			}
		}

		/// <summary>
		/// Represents the set property for the PNRID.
		/// </summary>
		public int PNRID{
			get { return m_PNRID; }
			set{
				z_bool.m_PNRID = true;
				m_PNRID = value;
				if(z_bool.m_PNRID){
					_zWhereClause += z_sep + "PNRID='" + this.PNRID + "'";
					z_sep = " AND ";
				}
			}
		}

		/// <summary>
		/// Represents the set property for the PNRTicketSegmentID.
		/// </summary>
		public int PNRTicketSegmentID{
			get { return m_PNRTicketSegmentID; }
			set{
				z_bool.m_PNRTicketSegmentID = true;
				m_PNRTicketSegmentID = value;
				if(z_bool.m_PNRTicketSegmentID){
					_zWhereClause += z_sep + "PNRTicketSegmentID='" + this.PNRTicketSegmentID + "'";
					z_sep = " AND ";
				}
			}
		}

		/// <summary>
		/// Represents the set property for the Seat.
		/// </summary>
		public string Seat{
			get { return m_Seat; }
			set{
				z_bool.m_Seat = true;
				m_Seat = value;
				if(z_bool.m_Seat){
					_zWhereClause += z_sep + "Seat='" + SqlText(this.Seat) + "'";
					z_sep = " AND ";
				}
			}
		}

		/// <summary>
		/// Represents the set property for the FrequentFlier.
		/// </summary>
		public string FrequentFlier{
			get { return m_FrequentFlier; }
			set{
				z_bool.m_FrequentFlier = true;
				m_FrequentFlier = value;
				if(z_bool.m_FrequentFlier){
					_zWhereClause += z_sep + "FrequentFlier='" + SqlText(this.FrequentFlier) + "'";
					z_sep = " AND ";
				}
			}
		}

		/// <summary>
		/// Represents the set property for the FareBasis.
		/// </summary>
		public string FareBasis{
			get { return m_FareBasis; }
			set{
				z_bool.m_FareBasis = true;
				m_FareBasis = value;
				if(z_bool.m_FareBasis){
					_zWhereClause += z_sep + "FareBasis='" + SqlText(this.FareBasis) + "'";
					z_sep = " AND ";
				}
			}
		}


		/// <summary>
		/// Represents a string that can contain a specific where clause.
		/// </summary>
		public string MyWhere{
			get { return z_MyWhere; }
			set{
				z_bool.MyWhere = true;
				z_MyWhere = value;
				if(z_bool.MyWhere){
					// The value is appended as raw SQL. The caller must write valid syntax and
					// quote its own values.
					_zWhereClause += z_sep + z_MyWhere ;
					z_sep = " AND ";
				}
			}
		}



		/// <summary>
		/// Returns the where clause built from the set properties.
		/// </summary>
		public string WhereClause()
		{
			// Returns null if no property has been set. PNRTicketSegment does not read this
			// string. It rebuilds its terms from z_bool and the current values, so there only the
			// last value of each property counts.
			return this._zWhereClause;
		}

		#endregion

		#region "SQL Definations"

		/// <summary>
		/// This Structure Is used to indicate what fields in This Table Needs To Be set
		/// This should be used when Update is called.
		/// </summary>
		[Serializable()]
		public struct IsDirty_PNRTicketSegment_Criteria
		{
			/// <summary>
			/// Each setter sets its flag to true, and nothing in this class clears one.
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
			public bool MyWhere;
		}
		/// <summary>
		/// Represents the dirty properties for the class
		/// </summary>
		public IsDirty_PNRTicketSegment_Criteria z_bool;		


		#endregion
	}
}
