/*
 * Accumulates filter conditions on PNR columns as a SQL fragment. Every setter stores its value,
 * raises its z_bool flag and appends "Column='value'" to the clause returned by WhereClause,
 * joined with " AND " after the first. Each assignment adds a condition, so setting a property
 * twice yields two conditions on the same column. Nothing in this class resets the clause or the
 * flags, so an instance describes one filter built in a single pass.
 */
using System;

namespace MIRETOR
{
	#region Data Contract
	
	[Serializable]
	public class PNR_Criteria
	{

		#region Private Members
		private	string	m_TourCode;
		private	string	m_AgencyAddress;
		private	string	m_BillingAddress;
		private	int	m_Status;
		private	string	m_BookingPCC;
		private	string	m_Class;
		private	string	m_AgencyPhone2;
		private	string	m_ContactNumber;
		private	string	m_PNR;
		private	string	m_BookingIATA;
		private	int	m_PNRID;
		private	string	m_EmailID;
		private	string	m_AgencyPhone1;
		private	string	m_DateTime;
		private	string	m_AgencyName;
		private	string	m_FareConstructInd;
		private	string	m_PlatingCarrier;
		private	string	m_DeliveryAddress;
		private	string	m_AgencyIATA;
		private string z_MyWhere;
		/// <summary>
		/// Separator placed before the next condition: " " for the first, then " AND " for all
		/// later ones.
		/// </summary>
		private string z_sep = " ";
		/// <summary>
		/// Stays null until a setter runs.
		/// </summary>
		private string _zWhereClause;
		#endregion
    
		
		#region Properties

		public PNR_Criteria() {	}
	
			/// <summary>
			/// One flag per filterable property plus MyWhere, set on assignment, so callers can
			/// tell a property assigned its default (e.g. Status 0) from one never set.
			/// </summary>
			public PNR_Criteria.IsDirty_PNR_Criteria z_bool;
			[Serializable]
			public struct IsDirty_PNR_Criteria 
			{
				public bool m_TourCode;
				public bool m_AgencyAddress;
				public bool m_BillingAddress;
				public bool m_Status;
				public bool m_BookingPCC;
				public bool m_Class;
				public bool m_AgencyPhone2;
				public bool m_ContactNumber;
				public bool m_PNR;
				public bool m_BookingIATA;
				public bool m_PNRID;
				public bool m_EmailID;
				public bool m_AgencyPhone1;
				public bool m_DateTime;
				public bool m_AgencyName;
				public bool m_FareConstructInd;
				public bool m_PlatingCarrier;
				public bool m_DeliveryAddress;
				public bool m_AgencyIATA;
				public bool MyWhere;
			}
		#endregion
	
		#region Miscellaneous Functions
		
		public string TourCode
		{
			get { return m_TourCode; }
			set 
			{ 
				z_bool.m_TourCode = true;
				m_TourCode = value; 
				// Always true after the line above, so every assignment appends, with string
				// values passed through SqlText.
				if(z_bool.m_TourCode) 
				{
					_zWhereClause += z_sep + "TourCode='" + SqlText(TourCode) + "'";
					z_sep = " AND ";
				}
			}
		}

		public string AgencyAddress
		{
			get { return m_AgencyAddress; }
			set 
			{ 
				z_bool.m_AgencyAddress = true;
				m_AgencyAddress = value; 
				if(z_bool.m_AgencyAddress) 
				{
					_zWhereClause += z_sep + "AgencyAddress='" + SqlText(AgencyAddress) + "'";
					z_sep = " AND ";
				}
			}
		}

		public string BillingAddress
		{
			get { return m_BillingAddress; }
			set 
			{ 
				z_bool.m_BillingAddress = true;
				m_BillingAddress = value; 
				if(z_bool.m_BillingAddress) 
				{
					_zWhereClause += z_sep + "BillingAddress='" + SqlText(BillingAddress) + "'";
					z_sep = " AND ";
				}
			}
		}

		public int Status
		{
			get { return m_Status; }
			set 
			{ 
				z_bool.m_Status = true;
				m_Status = value; 
				if(z_bool.m_Status) 
				{
					// Int values are quoted as well, e.g. Status 2 appends "Status='2'".
					_zWhereClause += z_sep + "Status='" + Status + "'";
					z_sep = " AND ";
				}
			}
		}

		public string BookingPCC
		{
			get { return m_BookingPCC; }
			set 
			{ 
				z_bool.m_BookingPCC = true;
				m_BookingPCC = value; 
				if(z_bool.m_BookingPCC) 
				{
					_zWhereClause += z_sep + "BookingPCC='" + SqlText(BookingPCC) + "'";
					z_sep = " AND ";
				}
			}
		}

		public string Class
		{
			get { return m_Class; }
			set 
			{ 
				z_bool.m_Class = true;
				m_Class = value; 
				if(z_bool.m_Class) 
				{
					_zWhereClause += z_sep + "Class='" + SqlText(Class) + "'";
					z_sep = " AND ";
				}
			}
		}

		public string AgencyPhone2
		{
			get { return m_AgencyPhone2; }
			set 
			{ 
				z_bool.m_AgencyPhone2 = true;
				m_AgencyPhone2 = value; 
				if(z_bool.m_AgencyPhone2) 
				{
					_zWhereClause += z_sep + "AgencyPhone2='" + SqlText(AgencyPhone2) + "'";
					z_sep = " AND ";
				}
			}
		}

		public string ContactNumber
		{
			get { return m_ContactNumber; }
			set 
			{ 
				z_bool.m_ContactNumber = true;
				m_ContactNumber = value; 
				if(z_bool.m_ContactNumber) 
				{
					_zWhereClause += z_sep + "ContactNumber='" + SqlText(ContactNumber) + "'";
					z_sep = " AND ";
				}
			}
		}

		public string PNR
		{
			get { return m_PNR; }
			set 
			{ 
				z_bool.m_PNR = true;
				m_PNR = value; 
				if(z_bool.m_PNR) 
				{
					_zWhereClause += z_sep + "PNR='" + SqlText(PNR) + "'";
					z_sep = " AND ";
				}
			}
		}

		public string BookingIATA
		{
			get { return m_BookingIATA; }
			set 
			{ 
				z_bool.m_BookingIATA = true;
				m_BookingIATA = value; 
				if(z_bool.m_BookingIATA) 
				{
					_zWhereClause += z_sep + "BookingIATA='" + SqlText(BookingIATA) + "'";
					z_sep = " AND ";
				}
			}
		}

		public int PNRID
		{
			get { return m_PNRID; }
			set 
			{ 
				z_bool.m_PNRID = true;
				m_PNRID = value; 
				if(z_bool.m_PNRID) 
				{
					_zWhereClause += z_sep + "PNRID='" + PNRID + "'";
					z_sep = " AND ";
				}
			}
		}

		public string EmailID
		{
			get { return m_EmailID; }
			set 
			{ 
				z_bool.m_EmailID = true;
				m_EmailID = value; 
				if(z_bool.m_EmailID) 
				{
					_zWhereClause += z_sep + "EmailID='" + SqlText(EmailID) + "'";
					z_sep = " AND ";
				}
			}
		}

		public string AgencyPhone1
		{
			get { return m_AgencyPhone1; }
			set 
			{ 
				z_bool.m_AgencyPhone1 = true;
				m_AgencyPhone1 = value; 
				if(z_bool.m_AgencyPhone1) 
				{
					_zWhereClause += z_sep + "AgencyPhone1='" + SqlText(AgencyPhone1) + "'";
					z_sep = " AND ";
				}
			}
		}

		/// <summary>
		/// Held as text, so the filter compares the DateTime column with the string exactly as
		/// given, not with a parsed date.
		/// </summary>
		public string DateTime
		{
			get { return m_DateTime; }
			set 
			{ 
				z_bool.m_DateTime = true;
				m_DateTime = value; 
				if(z_bool.m_DateTime) 
				{
					_zWhereClause += z_sep + "DateTime='" + SqlText(DateTime) + "'";
					z_sep = " AND ";
				}
			}
		}

		public string AgencyName
		{
			get { return m_AgencyName; }
			set 
			{ 
				z_bool.m_AgencyName = true;
				m_AgencyName = value; 
				if(z_bool.m_AgencyName) 
				{
					_zWhereClause += z_sep + "AgencyName='" + SqlText(AgencyName) + "'";
					z_sep = " AND ";
				}
			}
		}

		public string FareConstructInd
		{
			get { return m_FareConstructInd; }
			set 
			{ 
				z_bool.m_FareConstructInd = true;
				m_FareConstructInd = value; 
				if(z_bool.m_FareConstructInd) 
				{
					_zWhereClause += z_sep + "FareConstructInd='" + SqlText(FareConstructInd) + "'";
					z_sep = " AND ";
				}
			}
		}

		public string PlatingCarrier
		{
			get { return m_PlatingCarrier; }
			set 
			{ 
				z_bool.m_PlatingCarrier = true;
				m_PlatingCarrier = value; 
				if(z_bool.m_PlatingCarrier) 
				{
					_zWhereClause += z_sep + "PlatingCarrier='" + SqlText(PlatingCarrier) + "'";
					z_sep = " AND ";
				}
			}
		}

		public string DeliveryAddress
		{
			get { return m_DeliveryAddress; }
			set 
			{ 
				z_bool.m_DeliveryAddress = true;
				m_DeliveryAddress = value; 
				if(z_bool.m_DeliveryAddress) 
				{
					_zWhereClause += z_sep + "DeliveryAddress='" + SqlText(DeliveryAddress) + "'";
					z_sep = " AND ";
				}
			}
		}

		public string AgencyIATA
		{
			get { return m_AgencyIATA; }
			set 
			{ 
				z_bool.m_AgencyIATA = true;
				m_AgencyIATA = value; 
				if(z_bool.m_AgencyIATA) 
				{
					_zWhereClause += z_sep + "AgencyIATA='" + SqlText(AgencyIATA) + "'";
					z_sep = " AND ";
				}
			}
		}
		/// <summary>
		/// Raw SQL appended as given, without quote doubling, and joined with AND like the other
		/// conditions.
		/// </summary>
		public string MyWhere
		{
			get { return z_MyWhere; }
			set 
			{ 
				z_bool.MyWhere = true;
				z_MyWhere = value; 
				if(z_bool.MyWhere) 
				{
					_zWhereClause += z_sep + z_MyWhere;
					z_sep = " AND ";
				}
			}
		}
		#endregion	
		#region WhereClause
		/// <summary>
		/// Returns the fragment without a WHERE keyword. Example: PNR "AB'C" then Status 1 give "
		/// PNR='AB''C' AND Status='1'"; with nothing set it returns null.
		/// </summary>
		public string WhereClause()
		{
			return _zWhereClause;
		}

		/// <summary>
		/// Doubles single quotes; null passes through and becomes empty text in the concatenation,
		/// giving Column=''.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? value : value.Replace("'", "''");
		}

		#endregion


	}

	#endregion
}
