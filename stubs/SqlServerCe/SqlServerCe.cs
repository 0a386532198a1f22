// Stand-in for SQL Server Compact (System.Data.SqlServerCe) on SQLite (Mono.Data.Sqlite),
// with only the members that the program calls. The Password and Encrypt parts of the
// connection string are not applied: the database is a plain SQLite file.
// Each statement is put into SQLite's words first: getDate() becomes the current local time,
// date literals written as yyyy/M/d H:mm[:ss] become yyyy-MM-dd HH:mm:ss (so text compares
// and orders like the dates do; columns declared datetime come back as DateTime), top(N)
// becomes LIMIT N, and nvarchar columns other than the key compare without case, as in
// SQL Server Compact. Every database error is thrown as SqlCeException.
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeException : DbException
    {
        public SqlCeException(string message, Exception inner) : base(message, inner) { }

        internal static T Run<T>(Func<T> f)
        {
            try {
                return f();
            }
            catch (Exception e) {
                throw new SqlCeException(e.Message, e);
            }
        }
    }

    public class SqlCeEngine
    {
        string m_path;

        public SqlCeEngine(string connectionString)
        {
            m_path = SqlCeConnection.GetPath(connectionString);
        }

        public void CreateDatabase()
        {
            if (File.Exists(m_path)) {
                throw new SqlCeException("The database file already exists: " + m_path, null);
            }
            SqlCeException.Run(() => { SqliteConnection.CreateFile(m_path); return 0; });
        }
    }

    public class SqlCeConnection : IDisposable
    {
        internal SqliteConnection Conn;

        public SqlCeConnection(string connectionString)
        {
            SqliteConnectionStringBuilder sb = new SqliteConnectionStringBuilder();
            sb.DataSource = GetPath(connectionString);
            sb.FailIfMissing = true;
            Conn = new SqliteConnection(sb.ToString());
        }

        // Data Source = '<path>' (quotes doubled), with backslashes turned into '/'.
        internal static string GetPath(string connectionString)
        {
            Match m = Regex.Match(connectionString, @"Data Source\s*=\s*'((?:[^']|'')*)'", RegexOptions.IgnoreCase);
            return m.Groups[1].Value.Replace("''", "'").Replace('\\', '/');
        }

        public void Open() { SqlCeException.Run(() => { Conn.Open(); return 0; }); }
        public void Close() { Conn.Close(); }
        public SqlCeTransaction BeginTransaction() { return new SqlCeTransaction(SqlCeException.Run(() => Conn.BeginTransaction())); }
        public void Dispose() { Conn.Dispose(); }
    }

    public class SqlCeTransaction
    {
        internal SqliteTransaction Trans;

        internal SqlCeTransaction(SqliteTransaction trans) { Trans = trans; }
        public void Commit() { SqlCeException.Run(() => { Trans.Commit(); return 0; }); }
        public void Rollback() { SqlCeException.Run(() => { Trans.Rollback(); return 0; }); }
    }

    public class SqlCeCommand : IDisposable
    {
        internal SqliteCommand Cmd;
        SqlCeTransaction m_trans;

        public SqlCeCommand(string sql, SqlCeConnection connection)
        {
            Cmd = new SqliteCommand(ToSqlite(sql), connection.Conn);
        }

        public SqlCeTransaction Transaction
        {
            get { return m_trans; }
            set { m_trans = value; Cmd.Transaction = value == null ? null : value.Trans; }
        }

        public int ExecuteNonQuery() { return SqlCeException.Run(() => Cmd.ExecuteNonQuery()); }
        public void Dispose() { Cmd.Dispose(); }

        static string ToSqlite(string sql)
        {
            sql = Regex.Replace(sql, @"getDate\(\)", "'" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"'(\d{4})/(\d{1,2})/(\d{1,2}) (\d{1,2}):(\d{1,2})(?::(\d{1,2}))?'", m => string.Format("'{0}-{1:00}-{2:00} {3:00}:{4:00}:{5:00}'",
                m.Groups[1].Value, int.Parse(m.Groups[2].Value), int.Parse(m.Groups[3].Value), int.Parse(m.Groups[4].Value),
                int.Parse(m.Groups[5].Value), m.Groups[6].Success ? int.Parse(m.Groups[6].Value) : 0));
            Match top = Regex.Match(sql, @"^\s*select\s+top\s*\(\s*(\d+)\s*\)", RegexOptions.IgnoreCase);
            if (top.Success) {
                sql = "select " + sql.Substring(top.Length) + " limit " + top.Groups[1].Value;
            }
            return Regex.Replace(sql, @"(\[nvarchar\]\(\d+\))(?! PRIMARY KEY)", "$1 COLLATE NOCASE", RegexOptions.IgnoreCase);
        }
    }

    public class SqlCeDataAdapter : IDisposable
    {
        SqliteDataAdapter m_adapter;

        public SqlCeDataAdapter(SqlCeCommand command) { SelectCommand = command; m_adapter = new SqliteDataAdapter(command.Cmd); }

        public SqlCeCommand SelectCommand { get; private set; }
        public void Dispose() { m_adapter.Dispose(); }

        // Like the real one, opens and closes the connection itself when it is closed.
        public int Fill(DataSet dataSet, string srcTable) { return SqlCeException.Run(() => m_adapter.Fill(dataSet, srcTable)); }
    }
}
