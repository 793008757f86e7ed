/*
 * Models one PNRPax row and builds SQL Server command text for it as strings. It executes nothing
 * itself. Setters record which columns were assigned in z_bool, and Insert and Update use those
 * flags to choose columns. Update, Delete and both searches build their WHERE conditions from the
 * flags and values of the PNRPax_Criteria held in Where. RowTimeStampInt holds the row version
 * that a search returns as cast(RowTimeStamp as int). Update, Delete and AutoDelete only match a
 * row whose timestamp still equals it, and raise an error otherwise. String values are quoted with
 * single quotes doubled, while MyWhere text is inserted as written.
 */
using System;

namespace MIRETOR
{
	#region Data Contract
	
	[Serializable]
	public class PNRPax
	{

		#region Private Members
		private	string	m_Age;
		private	int	m_Status;
		private	string	m_DateOfBirth;
		private	string	m_PaxNo;
		private	string	m_PaxType;
		private	int	m_PNRID;
		private	int	m_PNRPaxID;
		private	string	m_PaxNumber;
		private	string	m_PaxName;
		private	string	m_PaxNameWithTitle;
		private	int m_RowTimeStampInt;
		private	string m_RecordStatus;
		private	string m_KeyField;
		private	object m_Childs;
		#endregion
    
		#region Where Clause Property
	
		/// <summary>
		/// Filter used by Update, Delete and the searches; both constructors create an empty one,
		/// so Where is non-null unless a caller replaces it.
		/// </summary>
		private PNRPax_Criteria z_WhereClause;
		public PNRPax() 
		{
			z_WhereClause = new PNRPax_Criteria();
		}
		/// <summary>
		/// Same as the default constructor but also sets RecordStatus to "S"; the argument's value
		/// is not read.
		/// </summary>
		public PNRPax(bool blnSetRecorsdStatus) 
		{
			m_RecordStatus	=	"S";
			z_WhereClause = new PNRPax_Criteria();
		}
	
		/// <summary>
		/// Records which columns were assigned through their setters; nothing in this class clears
		/// the flags, so a later Insert or Update on the same object still includes every column
		/// set earlier.
		/// </summary>
		public PNRPax.IsDirty_PNRPax z_bool;
		[Serializable]
		public struct IsDirty_PNRPax 
		{
			public bool m_Age;
			public bool m_Status;
			public bool m_DateOfBirth;
			public bool m_PaxType;
			public bool m_PNRID;
			public bool m_PNRPaxID;
			public bool m_PaxNumber;
			public bool m_PaxName;
		}
		#endregion
    
		#region Properties
		
		public string Age
		{
			get { return m_Age; }
			set { z_bool.m_Age=true; m_Age = value; }
		}

		/// <summary>
		/// Has no dirty flag, so it never appears in the generated INSERT or UPDATE; the same holds
		/// for PaxNo, RecordStatus, KeyField, Childs and RowTimeStampInt.
		/// </summary>
		public string PaxNameWithTitle
		{
			get { return m_PaxNameWithTitle; }
			set { m_PaxNameWithTitle = value; }
		}
		
		public int Status
		{
			get { return m_Status; }
			set { z_bool.m_Status=true; m_Status = value; }
		}

		public string PaxNo
		{
			get { return m_PaxNo; }
			set { m_PaxNo = value; }
		}
		
		public string DateOfBirth
		{
			get { return m_DateOfBirth; }
			set { z_bool.m_DateOfBirth=true; m_DateOfBirth = value; }
		}
		
		public string PaxType
		{
			get { return m_PaxType; }
			set { z_bool.m_PaxType=true; m_PaxType = value; }
		}
		
		public int PNRID
		{
			get { return m_PNRID; }
			set { z_bool.m_PNRID=true; m_PNRID = value; }
		}

		public int PNRPaxID
		{
			get { return m_PNRPaxID; }
			set { z_bool.m_PNRPaxID=true; m_PNRPaxID = value; }
		}

		public string PaxNumber
		{
			get { return m_PaxNumber; }
			set { z_bool.m_PaxNumber=true; m_PaxNumber = value; }
		}

		public string PaxName
		{
			get { return m_PaxName; }
			set { z_bool.m_PaxName=true; m_PaxName = value; }
		}

		public string RecordStatus
		{
			get { return m_RecordStatus;  }
			set { m_RecordStatus = value; }
		}

		/// <summary>
		/// Hyphen-separated list of property names of this class, for example "PNRID-PNRPaxID",
		/// read only by SearchRelationalSQL to key its child queries.
		/// </summary>
		public string KeyField
		{
			get { return m_KeyField; }
			set { m_KeyField = value; }
		}
		
		public object Childs
		{
			get { return m_Childs;  }
			set { m_Childs = value; }
		}

		/// <summary>
		/// Integer form of the row's RowTimeStamp as returned by the searches; Update, Delete and
		/// AutoDelete compare against it, so it must come from a read of the same row.
		/// </summary>
		public int RowTimeStampInt
		{
			get { return m_RowTimeStampInt;  }
			set { m_RowTimeStampInt = value; }
		}

		public PNRPax_Criteria Where
		{
			get { return z_WhereClause; }
			set { z_WhereClause = value; }
		}
		#endregion	

		#region CRUD STATEMENTS
		/// <summary>
		/// Doubles each single quote so a value can sit inside a quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil; null is returned unchanged and then concatenates as an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? value : value.Replace("'", "''");
		}

		#region INSERT Command
		/// <summary>
		/// Builds the column list and the value list in two passes that test identical conditions
		/// in the same order; changing one pass without the other misaligns columns and values. A
		/// string column is included only if flagged and non-empty, an int column only needs its
		/// flag, and PNRPaxID is never listed. Example: Age "30" and Status 1 give INSERT INTO
		/// PNRPax ( Age , Status) VALUES ('30' , '1'); with nothing flagged both lists are empty.
		/// </summary>
		public string Insert() 
		{
			string sep="";
			string sql="INSERT INTO PNRPax ( ";
			if(z_bool.m_Age && m_Age != "" && m_Age != null ) 
			{
				sql+=sep + "Age";
				sep=" , ";
			}
			if(z_bool.m_Status ) 
			{
				sql+=sep + "Status";
				sep=" , ";
			}
			if(z_bool.m_DateOfBirth && m_DateOfBirth != "" && m_DateOfBirth != null ) 
			{
				sql+=sep + "DateOfBirth";
				sep=" , ";
			}
			if(z_bool.m_PaxType && m_PaxType != "" && m_PaxType != null ) 
			{
				sql+=sep + "PaxType";
				sep=" , ";
			}
			if(z_bool.m_PNRID ) 
			{
				sql+=sep + "PNRID";
				sep=" , ";
			}
			if(z_bool.m_PaxNumber && m_PaxNumber != "" && m_PaxNumber != null ) 
			{
				sql+=sep + "PaxNumber";
				sep=" , ";
			}
			if(z_bool.m_PaxName && m_PaxName != "" && m_PaxName != null ) 
			{
				sql+=sep + "PaxName";
				sep=" , ";
			}
			sql+=") VALUES (";
			sep="";
			if(z_bool.m_Age && m_Age != "" && m_Age != null ) 
			{
				sql+=sep + "'" + SqlText(m_Age) + "'";
				sep=" , ";
			}
			if(z_bool.m_Status ) 
			{
				// Int values are wrapped in quotes as well, leaving the conversion to the server.
				sql+=sep + "'" + m_Status + "'";
				sep=" , ";
			}
			if(z_bool.m_DateOfBirth && m_DateOfBirth != "" && m_DateOfBirth != null ) 
			{
				sql+=sep + "'" + SqlText(m_DateOfBirth) + "'";
				sep=" , ";
			}
			if(z_bool.m_PaxType && m_PaxType != "" && m_PaxType != null ) 
			{
				sql+=sep + "'" + SqlText(m_PaxType) + "'";
				sep=" , ";
			}
			if(z_bool.m_PNRID ) 
			{
				sql+=sep + "'" + m_PNRID + "'";
				sep=" , ";
			}
			if(z_bool.m_PaxNumber && m_PaxNumber != "" && m_PaxNumber != null ) 
			{
				sql+=sep + "'" + SqlText(m_PaxNumber) + "'";
				sep=" , ";
			}
			if(z_bool.m_PaxName && m_PaxName != "" && m_PaxName != null ) 
			{
				sql+=sep + "'" + SqlText(m_PaxName) + "'";
				sep=" , ";
			}
			sql += ")";
			return sql;
		}
		#endregion
    
		#region UPDATE COMMAND
		/// <summary>
		/// Writes every column except PNRPaxID on each call: flagged non-empty strings get their
		/// value, other string columns are set to '' and unflagged int columns to NULL, so a partly
		/// populated object overwrites the rest of the row. The WHERE part is rebuilt from the
		/// Where criteria's flags and values, not from its WhereClause string.
		/// </summary>
		public string Update() 
		{
			string sep="";
			string sql="UPDATE PNRPax WITH (ROWLOCK) SET ";
			if(z_bool.m_Age && m_Age != "" && m_Age != null ) 
			{
				sql+=sep + "Age='" + SqlText(m_Age) + "'";
				sep=" , ";
			}
			else 
			{
				sql+=sep + "Age = '' ";
				sep=" , ";
			}
			if(z_bool.m_Status ) 
			{
				sql+=sep + "Status='" + m_Status + "'";
				sep=" , ";
			}
			else 
			{
				sql+=sep + "Status = NULL ";
				sep=" , ";
			}
			if(z_bool.m_DateOfBirth && m_DateOfBirth != "" && m_DateOfBirth != null ) 
			{
				sql+=sep + "DateOfBirth='" + SqlText(m_DateOfBirth) + "'";
				sep=" , ";
			}
			else 
			{
				sql+=sep + "DateOfBirth = '' ";
				sep=" , ";
			}
			if(z_bool.m_PaxType && m_PaxType != "" && m_PaxType != null ) 
			{
				sql+=sep + "PaxType='" + SqlText(m_PaxType) + "'";
				sep=" , ";
			}
			else 
			{
				sql+=sep + "PaxType = '' ";
				sep=" , ";
			}
			if(z_bool.m_PNRID ) 
			{
				sql+=sep + "PNRID='" + m_PNRID + "'";
				sep=" , ";
			}
			else 
			{
				sql+=sep + "PNRID = NULL ";
				sep=" , ";
			}
			if(z_bool.m_PaxNumber && m_PaxNumber != "" && m_PaxNumber != null ) 
			{
				sql+=sep + "PaxNumber='" + SqlText(m_PaxNumber) + "'";
				sep=" , ";
			}
			else 
			{
				sql+=sep + "PaxNumber = '' ";
				sep=" , ";
			}
			if(z_bool.m_PaxName && m_PaxName != "" && m_PaxName != null ) 
			{
				sql+=sep + "PaxName='" + SqlText(m_PaxName) + "'";
				sep=" , ";
			}
			else 
			{
				sql+=sep + "PaxName = '' ";
				sep=" , ";
			}
			// Resetting sep to " WHERE " makes the first flagged criterion open the clause, or the
			// timestamp test if no criterion is flagged.
			sep=" WHERE ";
			if(z_WhereClause.z_bool.m_Age) 
			{
				sql+=sep + "Age='" + SqlText(z_WhereClause.Age) + "'";
				sep=" AND ";
			}
			if(z_WhereClause.z_bool.m_Status) 
			{
				sql+=sep + "Status='" + z_WhereClause.Status + "'";
				sep=" AND ";
			}
			if(z_WhereClause.z_bool.m_DateOfBirth) 
			{
				sql+=sep + "DateOfBirth='" + SqlText(z_WhereClause.DateOfBirth) + "'";
				sep=" AND ";
			}
			if(z_WhereClause.z_bool.m_PaxType) 
			{
				sql+=sep + "PaxType='" + SqlText(z_WhereClause.PaxType) + "'";
				sep=" AND ";
			}
			if(z_WhereClause.z_bool.m_PNRID) 
			{
				sql+=sep + "PNRID='" + z_WhereClause.PNRID + "'";
				sep=" AND ";
			}
			if(z_WhereClause.z_bool.m_PNRPaxID) 
			{
				sql+=sep + "PNRPaxID='" + z_WhereClause.PNRPaxID + "'";
				sep=" AND ";
			}
			if(z_WhereClause.z_bool.m_PaxNumber) 
			{
				sql+=sep + "PaxNumber='" + SqlText(z_WhereClause.PaxNumber) + "'";
				sep=" AND ";
			}
			if(z_WhereClause.z_bool.m_PaxName) 
			{
				sql+=sep + "PaxName='" + SqlText(z_WhereClause.PaxName) + "'";
				sep=" AND ";
			}
			// The timestamp test is always added, so the update matches only if the row version is
			// unchanged since RowTimeStampInt was read.
			sql +=  sep + " RowTimeStamp = cast(" + m_RowTimeStampInt + "  as TimeStamp)";
			sep=" AND ";
			if(z_WhereClause.z_bool.MyWhere) 
			{
				sql+=sep + z_WhereClause.MyWhere;
				sep=" AND ";
			}
			// When no row matched, raises error 50011 at severity 16 and returns, so the caller
			// gets a failure instead of a silent no-op.
			sql +=  " IF(@@ROWCOUNT = 0) BEGIN RAISERROR(50011,16,1) RETURN END ";
			return sql;
		}
		#endregion
    
		#region AUTO DELETE BUNDLE PARENT AND CHILD IN QUERY
		/// <summary>
		/// Targets only this object's PNRPaxID and RowTimeStampInt and ignores Where; for example
		/// PNRPaxID 9 yields "... WHERE RowTimeStamp = cast(n as TimeStamp) AND PNRPaxID = 9",
		/// followed by the same no-row error check as Update.
		/// </summary>
		public string AutoDelete() 
		{
			string sep=" WHERE ";
			string sql="DELETE FROM PNRPax WITH (ROWLOCK) ";
			sql +=  sep + " RowTimeStamp = cast(" + m_RowTimeStampInt + "  as TimeStamp) AND ";
			sql +=  " PNRPaxID = " + System.Convert.ToString(m_PNRPaxID);
			sql +=  " IF(@@ROWCOUNT = 0) BEGIN RAISERROR(50011,16,1) RETURN END";
			return sql;
		}
		#endregion
    
		#region DELETE COMMAND (NO CHILDREN)
		/// <summary>
		/// Uses the same WHERE building as Update, including the timestamp test, so every targeted
		/// row must carry RowTimeStampInt's version; with no criteria flagged it deletes by
		/// timestamp alone.
		/// </summary>
		public string Delete() 
		{
			string sql="";
			string sep=" WHERE ";
			sql="DELETE FROM PNRPax WITH (ROWLOCK) ";
			if(z_WhereClause.z_bool.m_Age) 
			{
				sql+=sep + "Age='" + SqlText(z_WhereClause.Age) + "'";
				sep=" AND ";
			}
			if(z_WhereClause.z_bool.m_Status) 
			{
				sql+=sep + "Status='" + z_WhereClause.Status + "'";
				sep=" AND ";
			}
			if(z_WhereClause.z_bool.m_DateOfBirth) 
			{
				sql+=sep + "DateOfBirth='" + SqlText(z_WhereClause.DateOfBirth) + "'";
				sep=" AND ";
			}
			if(z_WhereClause.z_bool.m_PaxType) 
			{
				sql+=sep + "PaxType='" + SqlText(z_WhereClause.PaxType) + "'";
				sep=" AND ";
			}
			if(z_WhereClause.z_bool.m_PNRID) 
			{
				sql+=sep + "PNRID='" + z_WhereClause.PNRID + "'";
				sep=" AND ";
			}
			if(z_WhereClause.z_bool.m_PNRPaxID) 
			{
				sql+=sep + "PNRPaxID='" + z_WhereClause.PNRPaxID + "'";
				sep=" AND ";
			}
			if(z_WhereClause.z_bool.m_PaxNumber) 
			{
				sql+=sep + "PaxNumber='" + SqlText(z_WhereClause.PaxNumber) + "'";
				sep=" AND ";
			}
			if(z_WhereClause.z_bool.m_PaxName) 
			{
				sql+=sep + "PaxName='" + SqlText(z_WhereClause.PaxName) + "'";
				sep=" AND ";
			}
			sql +=  sep + " RowTimeStamp = cast(" + m_RowTimeStampInt + "  as TimeStamp)";
			sep=" AND ";
			if(z_WhereClause.z_bool.MyWhere) 
			{
				sql+=sep + z_WhereClause.MyWhere;
				sep=" AND ";
			}
            sql += " IF(@@ROWCOUNT = 0) BEGIN RAISERROR(50011,16,1) RETURN END";
			return sql;
		}
		#endregion
		#region SEARCH COMMAND (NO CHILDREN)

		/// <summary>
		/// Reads with NOLOCK and no timestamp test; the extra RowTimeStampInt column supplies the
		/// value later Update and Delete calls need. With no criteria flagged and no MyWhere, every
		/// row is returned.
		/// </summary>
		public string SearchSQL() 
		{
			string sql="";
			string sep=" WHERE ";
			sql="SELECT *, cast(RowTimeStamp as int) RowTimeStampInt " +
				"FROM PNRPax WITH (NOLOCK) ";
			if(z_WhereClause.z_bool.m_Age) 
			{
				sql+=sep + "Age='" + SqlText(z_WhereClause.Age) + "'";
				sep=" AND ";
			}
			if(z_WhereClause.z_bool.m_Status) 
			{
				sql+=sep + "Status='" + z_WhereClause.Status + "'";
				sep=" AND ";
			}
			if(z_WhereClause.z_bool.m_DateOfBirth) 
			{
				sql+=sep + "DateOfBirth='" + SqlText(z_WhereClause.DateOfBirth) + "'";
				sep=" AND ";
			}
			if(z_WhereClause.z_bool.m_PaxType) 
			{
				sql+=sep + "PaxType='" + SqlText(z_WhereClause.PaxType) + "'";
				sep=" AND ";
			}
			if(z_WhereClause.z_bool.m_PNRID) 
			{
				sql+=sep + "PNRID='" + z_WhereClause.PNRID + "'";
				sep=" AND ";
			}
			if(z_WhereClause.z_bool.m_PNRPaxID) 
			{
				sql+=sep + "PNRPaxID='" + z_WhereClause.PNRPaxID + "'";
				sep=" AND ";
			}
			if(z_WhereClause.z_bool.m_PaxNumber) 
			{
				sql+=sep + "PaxNumber='" + SqlText(z_WhereClause.PaxNumber) + "'";
				sep=" AND ";
			}
			if(z_WhereClause.z_bool.m_PaxName) 
			{
				sql+=sep + "PaxName='" + SqlText(z_WhereClause.PaxName) + "'";
				sep=" AND ";
			}
			if(z_WhereClause.z_bool.MyWhere) 
			{
				sql+=sep + z_WhereClause.MyWhere;
				sep=" AND ";
			}
			return sql;
		}
		#endregion
		#region SEARCH COMMAND WITH RELATIONAL CHILDREN

		/// <summary>
		/// Produces a multi-statement batch: a SELECT on ParentTable filtered like SearchSQL, then
		/// one SELECT per child table matching each KeyField property of this object. Example:
		/// KeyField "PNRID-PNRPaxID", child table T, PNRID 5 and PNRPaxID 9 append "; Select ...
		/// from T where T.PNRID = '5' and  T.PNRPaxID = '9'; ".
		/// </summary>
		public string SearchRelationalSQL(string ParentTable, string[] childtables) 
		{
			string sql="";
			string sep=" WHERE ";
			sql="SELECT *, cast(RowTimeStamp as int) RowTimeStampInt " +
				"FROM " + ParentTable + " WITH (NOLOCK) ";
			if(z_WhereClause.z_bool.m_Age) 
			{
				sql+=sep + "Age='" + SqlText(z_WhereClause.Age) + "'";
				sep=" AND ";
			}
			if(z_WhereClause.z_bool.m_Status) 
			{
				sql+=sep + "Status='" + z_WhereClause.Status + "'";
				sep=" AND ";
			}
			if(z_WhereClause.z_bool.m_DateOfBirth) 
			{
				sql+=sep + "DateOfBirth='" + SqlText(z_WhereClause.DateOfBirth) + "'";
				sep=" AND ";
			}
			if(z_WhereClause.z_bool.m_PaxType) 
			{
				sql+=sep + "PaxType='" + SqlText(z_WhereClause.PaxType) + "'";
				sep=" AND ";
			}
			if(z_WhereClause.z_bool.m_PNRID) 
			{
				sql+=sep + "PNRID='" + z_WhereClause.PNRID + "'";
				sep=" AND ";
			}
			if(z_WhereClause.z_bool.m_PNRPaxID) 
			{
				sql+=sep + "PNRPaxID='" + z_WhereClause.PNRPaxID + "'";
				sep=" AND ";
			}
			if(z_WhereClause.z_bool.m_PaxNumber) 
			{
				sql+=sep + "PaxNumber='" + SqlText(z_WhereClause.PaxNumber) + "'";
				sep=" AND ";
			}
			if(z_WhereClause.z_bool.m_PaxName) 
			{
				sql+=sep + "PaxName='" + SqlText(z_WhereClause.PaxName) + "'";
				sep=" AND ";
			}
			if(z_WhereClause.z_bool.MyWhere) 
			{
				sql+=sep + z_WhereClause.MyWhere;
				sep=" AND ";
			}
			// The leading ";" ends the parent SELECT; with an empty childtables array only this
			// separator is appended.
			string strChildSQL = ";";
			for(int i=0;i<childtables.Length;i++){
				// KeyField must be set whenever any child table is given, because Split on null
				// throws.
				string[] m_KeyFields = m_KeyField.Split('-');
				Type PNRPaxType = this.GetType();
				strChildSQL += " Select *, cast(RowTimeStamp as int) RowTimeStampInt from " + childtables[i] + " where ";
				for(int j=0;j<m_KeyFields.Length;j++){
				
					// The lookup is case-sensitive and GetProperty returns null for an unknown
					// name, and a null property value fails at ToString, so each key must name a
					// public property holding a non-null value.
					System.Reflection.PropertyInfo myField = PNRPaxType.GetProperty(m_KeyFields[j]);
					string valueofpropertyinthiscase = myField.GetValue(this, null).ToString();
					strChildSQL += childtables[i] + "." + m_KeyFields[j] + " = '" + SqlText(valueofpropertyinthiscase) + "'";
					// Joins key conditions with " and ", leaving none after the last.
					if (j != m_KeyFields.Length-1){
						strChildSQL += " and  ";
					}
				}
				strChildSQL += "; ";
			}
			sql+=strChildSQL;
			return sql;
		}
		#endregion
		#endregion
	}

	#endregion
}
