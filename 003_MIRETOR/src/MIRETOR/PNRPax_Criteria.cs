/*
 * Collects filter values for PNRPax queries. Each setter stores its value, raises the matching
 * z_bool flag and appends a condition to a running clause that WhereClause returns. PNRPax reads
 * the flags and values directly rather than that string. Conditions appear in assignment order,
 * and assigning a property twice appends two conditions.
 */
using System;

namespace MIRETOR
{
	#region Data Contract
	
	[Serializable]
	public class PNRPax_Criteria
	{

		#region Private Members
		private	string	m_Age;
		private	int	m_Status;
		private	string	m_DateOfBirth;
		private	string	m_PaxType;
		private	int	m_PNRID;
		private	int	m_PNRPaxID;
		private	string	m_PaxNumber;
		private	string	m_PaxName;
		private string z_MyWhere;
		/// <summary>
		/// The first condition gets a leading space, and each later one " AND ".
		/// </summary>
		private string z_sep = " ";
		private string _zWhereClause;
		#endregion
    
		
		#region Properties

		public PNRPax_Criteria() {	}
	
			/// <summary>
			/// Set by the setters; PNRPax tests each flag to decide whether to filter on that
			/// column.
			/// </summary>
			public PNRPax_Criteria.IsDirty_PNRPax_Criteria z_bool;
			[Serializable]
			public struct IsDirty_PNRPax_Criteria 
			{
				public bool m_Age;
				public bool m_Status;
				public bool m_DateOfBirth;
				public bool m_PaxType;
				public bool m_PNRID;
				public bool m_PNRPaxID;
				public bool m_PaxNumber;
				public bool m_PaxName;
				public bool MyWhere;
			}
		#endregion
	
		#region Miscellaneous Functions
		
		public string Age
		{
			get { return m_Age; }
			set 
			{ 
				z_bool.m_Age = true;
				m_Age = value; 
				// The flag was set just above, so this branch runs on every assignment.
				if(z_bool.m_Age) 
				{
					_zWhereClause += z_sep + "Age='" + SqlText(Age) + "'";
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
					_zWhereClause += z_sep + "Status='" + Status + "'";
					z_sep = " AND ";
				}
			}
		}

		public string DateOfBirth
		{
			get { return m_DateOfBirth; }
			set 
			{ 
				z_bool.m_DateOfBirth = true;
				m_DateOfBirth = value; 
				if(z_bool.m_DateOfBirth) 
				{
					_zWhereClause += z_sep + "DateOfBirth='" + SqlText(DateOfBirth) + "'";
					z_sep = " AND ";
				}
			}
		}

		public string PaxType
		{
			get { return m_PaxType; }
			set 
			{ 
				z_bool.m_PaxType = true;
				m_PaxType = value; 
				if(z_bool.m_PaxType) 
				{
					_zWhereClause += z_sep + "PaxType='" + SqlText(PaxType) + "'";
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

		public int PNRPaxID
		{
			get { return m_PNRPaxID; }
			set 
			{ 
				z_bool.m_PNRPaxID = true;
				m_PNRPaxID = value; 
				if(z_bool.m_PNRPaxID) 
				{
					_zWhereClause += z_sep + "PNRPaxID='" + PNRPaxID + "'";
					z_sep = " AND ";
				}
			}
		}

		public string PaxNumber
		{
			get { return m_PaxNumber; }
			set 
			{ 
				z_bool.m_PaxNumber = true;
				m_PaxNumber = value; 
				if(z_bool.m_PaxNumber) 
				{
					_zWhereClause += z_sep + "PaxNumber='" + SqlText(PaxNumber) + "'";
					z_sep = " AND ";
				}
			}
		}

		public string PaxName
		{
			get { return m_PaxName; }
			set 
			{ 
				z_bool.m_PaxName = true;
				m_PaxName = value; 
				if(z_bool.m_PaxName) 
				{
					_zWhereClause += z_sep + "PaxName='" + SqlText(PaxName) + "'";
					z_sep = " AND ";
				}
			}
		}
		public string MyWhere
		{
			get { return z_MyWhere; }
			set 
			{ 
				z_bool.MyWhere = true;
				z_MyWhere = value; 
				if(z_bool.MyWhere) 
				{
					// Appended verbatim, without quote doubling.
					_zWhereClause += z_sep + z_MyWhere;
					z_sep = " AND ";
				}
			}
		}
		#endregion	
		#region WhereClause
		/// <summary>
		/// Returns null until a property is assigned, and the text has no WHERE keyword. Example:
		/// PNRID 5 then PaxName "O'Neil" give " PNRID='5' AND PaxName='O''Neil'".
		/// </summary>
		public string WhereClause()
		{
			return _zWhereClause;
		}

		private static string SqlText(string value)
		{
			return value == null ? value : value.Replace("'", "''");
		}

		#endregion


	}

	#endregion
}
