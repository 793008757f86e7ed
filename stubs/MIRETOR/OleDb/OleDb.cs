// STAND-IN for the Access database engine (Microsoft.Jet.OLEDB.4.0 through System.Data.OleDb).
// Mono's System.Data.OleDb throws on construction, so these source types shadow it inside MIRETOR
// (warning CS0436) and hand the work on to SQLite through Mono.Data.Sqlite. Only the types and
// members that MIRETOR calls are here. The Jet forms of the given SQL are translated:
//   "Delete * from T"          -> "DELETE FROM T"
//   "SELECT TOP n ..."         -> "SELECT ... LIMIT n"
//   #13-Dec-2026 14:05:33#     -> '2026-12-13 14:05:33' (dates are stored in this sortable form)
//   @Name / ? placeholders     -> bound by position, as OleDb does (the names are ignored)
// "Data Source" of the connection string is opened as a SQLite file; a new file gets the schema
// from Data/schema.sql beside the exe.
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : IDisposable
    {
        private readonly string _connectionString;
        private SqliteConnection _sqlite;
        private readonly List<OleDbDataReader> _readers = new List<OleDbDataReader>();
        internal OleDbTransaction CurrentTransaction;

        public OleDbConnection(string connectionString)
        {
            _connectionString = connectionString;
        }

        public ConnectionState State
        {
            get { return _sqlite == null ? ConnectionState.Closed : ConnectionState.Open; }
        }

        public void Open()
        {
            if (_sqlite != null)
                throw new InvalidOperationException("The connection is already open.");
            string file = DataSourcePath(_connectionString);
            // Jet fails to open a database file that does not exist, but here a missing or empty
            // file is created and given the schema. If creating the schema throws, the file is
            // deleted again, so the next Open tries afresh.
            bool isNew = !File.Exists(file) || new FileInfo(file).Length == 0;
            if (isNew)
            {
                string dir = Path.GetDirectoryName(file);
                if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            }
            var conn = new SqliteConnection("Data Source=" + file + ";Version=3;");
            conn.Open();
            try
            {
                if (isNew) CreateSchema(conn);
            }
            catch
            {
                conn.Dispose();
                try { File.Delete(file); } catch (IOException) { }
                throw;
            }
            _sqlite = conn;
        }

        public void Close()
        {
            if (_sqlite == null) return;
            // As with Jet, closing the connection ends the readers and rolls back an open
            // transaction.
            foreach (OleDbDataReader r in _readers.ToArray()) r.Close();
            _readers.Clear();
            if (CurrentTransaction != null) CurrentTransaction.Abandon();
            CurrentTransaction = null;
            _sqlite.Dispose();
            _sqlite = null;
        }

        public void Dispose()
        {
            Close();
        }

        public OleDbTransaction BeginTransaction()
        {
            if (_sqlite == null)
                throw new InvalidOperationException("BeginTransaction requires an open connection.");
            if (CurrentTransaction != null)
                throw new InvalidOperationException("The connection already has a transaction.");
            CurrentTransaction = new OleDbTransaction(this, _sqlite.BeginTransaction());
            return CurrentTransaction;
        }

        internal SqliteConnection Sqlite
        {
            get
            {
                if (_sqlite == null)
                    throw new InvalidOperationException("The connection's current state is closed.");
                return _sqlite;
            }
        }

        internal void Track(OleDbDataReader reader) { _readers.Add(reader); }
        internal void Untrack(OleDbDataReader reader) { _readers.Remove(reader); }

        /// <summary>The file named by "Data Source", with Windows separators made local.</summary>
        internal static string DataSourcePath(string connectionString)
        {
            var builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString ?? "";
            object source;
            if (!builder.TryGetValue("Data Source", out source) || string.IsNullOrWhiteSpace(Convert.ToString(source)))
                throw new ArgumentException("The connection string names no Data Source.");
            string path = Convert.ToString(source).Trim().Replace('\\', Path.DirectorySeparatorChar);
            if (!Path.IsPathRooted(path))
                path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            return Path.GetFullPath(path);
        }

        private static void CreateSchema(SqliteConnection conn)
        {
            string schemaFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "schema.sql");
            if (!File.Exists(schemaFile))
                throw new FileNotFoundException("The database schema was not found beside the program.", schemaFile);
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = File.ReadAllText(schemaFile);
                cmd.ExecuteNonQuery();
            }
        }
    }

    public sealed class OleDbTransaction : IDisposable
    {
        private readonly OleDbConnection _connection;
        private SqliteTransaction _sqlite;

        internal OleDbTransaction(OleDbConnection connection, SqliteTransaction sqlite)
        {
            _connection = connection;
            _sqlite = sqlite;
        }

        internal SqliteTransaction Sqlite
        {
            get
            {
                if (_sqlite == null)
                    throw new InvalidOperationException("This transaction has completed; it is no longer usable.");
                return _sqlite;
            }
        }

        internal OleDbConnection Connection { get { return _connection; } }

        public void Commit()
        {
            Sqlite.Commit();
            Finish();
        }

        public void Rollback()
        {
            Sqlite.Rollback();
            Finish();
        }

        public void Dispose()
        {
            if (_sqlite != null) Rollback();
        }

        internal void Abandon()
        {
            if (_sqlite == null) return;
            try { _sqlite.Rollback(); } catch (SqliteException) { }
            _sqlite = null;
        }

        private void Finish()
        {
            _sqlite.Dispose();
            _sqlite = null;
            if (_connection.CurrentTransaction == this) _connection.CurrentTransaction = null;
        }
    }

    public sealed class OleDbParameter
    {
        public OleDbParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        public string ParameterName { get; set; }
        public object Value { get; set; }
    }

    public sealed class OleDbParameterCollection
    {
        private readonly List<OleDbParameter> _items = new List<OleDbParameter>();

        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            var p = new OleDbParameter(parameterName, value);
            _items.Add(p);
            return p;
        }

        public void Clear() { _items.Clear(); }

        public int Count { get { return _items.Count; } }

        internal IList<OleDbParameter> Items { get { return _items; } }
    }

    public sealed class OleDbCommand : IDisposable
    {
        private readonly OleDbParameterCollection _parameters = new OleDbParameterCollection();

        public OleDbCommand() { }

        public string CommandText { get; set; }
        public OleDbConnection Connection { get; set; }
        public OleDbTransaction Transaction { get; set; }
        public OleDbParameterCollection Parameters { get { return _parameters; } }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = Build())
                return cmd.ExecuteNonQuery();
        }

        public OleDbDataReader ExecuteReader()
        {
            SqliteCommand cmd = Build();
            try
            {
                var reader = new OleDbDataReader(Connection, cmd, cmd.ExecuteReader());
                Connection.Track(reader);
                return reader;
            }
            catch
            {
                cmd.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Dispose has an empty body in this stub, unlike the real OleDbCommand. Each SqliteCommand
        /// is disposed instead by the method that built it, or by the reader's Close.
        /// </summary>
        public void Dispose() { }

        internal SqliteCommand Build()
        {
            if (Connection == null)
                throw new InvalidOperationException("ExecuteReader: Connection property has not been initialized.");
            SqliteConnection sqlite = Connection.Sqlite;
            // Jet refuses a command without the pending transaction of its connection.
            if (Connection.CurrentTransaction != null && Transaction != Connection.CurrentTransaction)
                throw new InvalidOperationException("Execute requires the command to have a transaction when the connection assigned to the command is in a pending local transaction.");
            if (Connection.CurrentTransaction == null && Transaction != null)
                throw new InvalidOperationException("The transaction is either not associated with the current connection or has been completed.");

            int placeholders;
            string sql = JetSql.Translate(CommandText, out placeholders);
            if (placeholders > _parameters.Count)
                throw new InvalidOperationException("No value given for one or more required parameters.");

            SqliteCommand cmd = sqlite.CreateCommand();
            cmd.CommandText = sql;
            if (Transaction != null) cmd.Transaction = Transaction.Sqlite;
            // OleDb binds by position: the n-th placeholder takes the n-th parameter.
            for (int i = 0; i < placeholders; i++)
            {
                OleDbParameter p = _parameters.Items[i];
                if (p.Value == null)
                {
                    cmd.Dispose();
                    throw new InvalidOperationException("Parameter " + p.ParameterName + " has no default value.");
                }
                var sp = new SqliteParameter("@p" + i.ToString(CultureInfo.InvariantCulture));
                sp.Value = p.Value is DateTime ? (object)JetSql.FormatDate((DateTime)p.Value) : p.Value;
                cmd.Parameters.Add(sp);
            }
            return cmd;
        }
    }

    public sealed class OleDbDataReader : IDisposable
    {
        private readonly OleDbConnection _connection;
        private SqliteCommand _command;
        private SqliteDataReader _reader;

        internal OleDbDataReader(OleDbConnection connection, SqliteCommand command, SqliteDataReader reader)
        {
            _connection = connection;
            _command = command;
            _reader = reader;
        }

        private SqliteDataReader Reader
        {
            get
            {
                if (_reader == null) throw new InvalidOperationException("Invalid attempt to read when the reader is closed.");
                return _reader;
            }
        }

        public bool HasRows { get { return Reader.HasRows; } }

        public bool Read() { return Reader.Read(); }

        public object this[string name] { get { return Reader[name]; } }

        public void Close()
        {
            if (_reader == null) return;
            _reader.Dispose();
            _command.Dispose();
            _reader = null;
            _command = null;
            _connection.Untrack(this);
        }

        public void Dispose() { Close(); }
    }

    public sealed class OleDbDataAdapter : IDisposable
    {
        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public OleDbCommand SelectCommand { get; set; }

        /// <summary>Like DbDataAdapter.Fill: opens the connection when closed and closes it again.</summary>
        public int Fill(DataTable dataTable)
        {
            OleDbConnection conn = SelectCommand.Connection;
            if (conn == null)
                throw new InvalidOperationException("Fill: SelectCommand.Connection property has not been initialized.");
            bool opened = false;
            if (conn.State == ConnectionState.Closed)
            {
                conn.Open();
                opened = true;
            }
            try
            {
                using (SqliteCommand cmd = SelectCommand.Build())
                using (var adapter = new SqliteDataAdapter(cmd))
                    return adapter.Fill(dataTable);
            }
            finally
            {
                if (opened) conn.Close();
            }
        }

        /// <summary>
        /// This Dispose also has an empty body, unlike the real adapter. Fill disposes its own
        /// SqliteDataAdapter and command.
        /// </summary>
        public void Dispose() { }
    }

    /// <summary>Translation of the Jet SQL forms that MIRETOR uses into SQLite.</summary>
    internal static class JetSql
    {
        private static readonly Regex DeleteStar = new Regex(@"^\s*DELETE\s+\*\s+FROM\b", RegexOptions.IgnoreCase);
        private static readonly Regex SelectTop = new Regex(@"^\s*SELECT\s+(DISTINCT\s+)?TOP\s+(\d+)\s+", RegexOptions.IgnoreCase);
        private static readonly string[] Months = { "JAN", "FEB", "MAR", "APR", "MAY", "JUN", "JUL", "AUG", "SEP", "OCT", "NOV", "DEC" };

        internal static string Translate(string jet, out int placeholders)
        {
            if (string.IsNullOrWhiteSpace(jet))
                throw new InvalidOperationException("Command text was not set for the command object.");
            placeholders = 0;
            var sb = new StringBuilder(jet.Length + 16);
            int i = 0;
            while (i < jet.Length)
            {
                char c = jet[i];
                if (c == '\'' || c == '"')
                {
                    // A quoted literal is copied as it is; a doubled quote stays inside it.
                    int j = i + 1;
                    while (j < jet.Length)
                    {
                        if (jet[j] == c)
                        {
                            if (j + 1 < jet.Length && jet[j + 1] == c) { j += 2; continue; }
                            break;
                        }
                        j++;
                    }
                    if (j >= jet.Length) throw new InvalidOperationException("Syntax error: unterminated string in query expression.");
                    if (c == '"')
                        sb.Append('\'').Append(jet.Substring(i + 1, j - i - 1).Replace("\"\"", "\"").Replace("'", "''")).Append('\'');
                    else
                        sb.Append(jet, i, j - i + 1);
                    i = j + 1;
                }
                else if (c == '#')
                {
                    int j = jet.IndexOf('#', i + 1);
                    if (j < 0) throw new InvalidOperationException("Syntax error in date in query expression.");
                    sb.Append('\'').Append(FormatDate(ParseDate(jet.Substring(i + 1, j - i - 1)))).Append('\'');
                    i = j + 1;
                }
                else if (c == '?' || (c == '@' && i + 1 < jet.Length && (char.IsLetter(jet[i + 1]) || jet[i + 1] == '_')))
                {
                    int j = i + 1;
                    if (c == '@')
                        while (j < jet.Length && (char.IsLetterOrDigit(jet[j]) || jet[j] == '_')) j++;
                    sb.Append("@p").Append(placeholders.ToString(CultureInfo.InvariantCulture));
                    placeholders++;
                    i = j;
                }
                else
                {
                    sb.Append(c);
                    i++;
                }
            }
            string sql = sb.ToString().Trim().TrimEnd(';');
            sql = DeleteStar.Replace(sql, "DELETE FROM");
            Match top = SelectTop.Match(sql);
            if (top.Success)
                sql = "SELECT " + top.Groups[1].Value + sql.Substring(top.Length) + " LIMIT " + top.Groups[2].Value;
            return sql;
        }

        internal static string FormatDate(DateTime value)
        {
            return value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A Jet date literal: "13-Dec-2026", "13-Dec-2026 14:05:33", "13-Dec-2026 02:05 PM",
        /// also "14:05 PM" (a 24-hour hour with a redundant designator), "12/13/2026" (Jet's US
        /// order) and "2026-12-13".
        /// </summary>
        internal static DateTime ParseDate(string text)
        {
            string s = text.Trim();
            Match m = Regex.Match(s, @"^(?:(?<d>\d{1,2})[-\s/](?<mon>[^\W\d_]{3,})\.?[-\s/](?<y>\d{2,4})|(?<m>\d{1,2})/(?<d>\d{1,2})/(?<y>\d{2,4})|(?<y>\d{4})-(?<m>\d{1,2})-(?<d>\d{1,2}))"
                + @"(?:\s+(?<h>\d{1,2}):(?<mi>\d{2})(?::(?<s>\d{2}))?\s*(?<tt>[AaPp][Mm])?)?$");
            if (!m.Success)
                throw new InvalidOperationException("Syntax error in date in query expression '#" + text + "#'.");
            int year = int.Parse(m.Groups["y"].Value, CultureInfo.InvariantCulture);
            if (year < 100) year += year < 30 ? 2000 : 1900;
            int month = m.Groups["m"].Success ? int.Parse(m.Groups["m"].Value, CultureInfo.InvariantCulture) : MonthOf(m.Groups["mon"].Value, text);
            int day = int.Parse(m.Groups["d"].Value, CultureInfo.InvariantCulture);
            int hour = 0, minute = 0, second = 0;
            if (m.Groups["h"].Success)
            {
                hour = int.Parse(m.Groups["h"].Value, CultureInfo.InvariantCulture);
                minute = int.Parse(m.Groups["mi"].Value, CultureInfo.InvariantCulture);
                if (m.Groups["s"].Success) second = int.Parse(m.Groups["s"].Value, CultureInfo.InvariantCulture);
                if (m.Groups["tt"].Success && hour <= 12)
                {
                    bool pm = char.ToUpperInvariant(m.Groups["tt"].Value[0]) == 'P';
                    if (pm && hour < 12) hour += 12;
                    if (!pm && hour == 12) hour = 0;
                }
            }
            try
            {
                return new DateTime(year, month, day, hour, minute, second);
            }
            catch (ArgumentOutOfRangeException)
            {
                throw new InvalidOperationException("Syntax error in date in query expression '#" + text + "#'.");
            }
        }

        private static int MonthOf(string name, string text)
        {
            string up = name.ToUpperInvariant();
            for (int i = 0; i < Months.Length; i++)
                if (up.StartsWith(Months[i], StringComparison.Ordinal)) return i + 1;
            string[] local = CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedMonthNames;
            for (int i = 0; i < 12; i++)
                if (string.Equals(local[i].TrimEnd('.'), name, StringComparison.CurrentCultureIgnoreCase)) return i + 1;
            throw new InvalidOperationException("Syntax error in date in query expression '#" + text + "#'.");
        }
    }
}
