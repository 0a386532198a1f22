// Stand-in for SQL Server Compact (System.Data.SqlServerCe) on SQLite (Mono.Data.Sqlite),
// with only the members that the program calls. The password and encryption of the
// connection string are not applied: the database file is a plain SQLite file.
using System;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeException : DbException
    {
        public SqlCeException(string message, Exception inner) : base(message, inner) { }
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
            throw new NotImplementedException();
        }
    }

    public class SqlCeConnection : IDisposable
    {
        internal SqliteConnection Conn;

        public SqlCeConnection(string connectionString)
        {
            Conn = new SqliteConnection("Data Source=" + GetPath(connectionString));
        }

        internal static string GetPath(string connectionString)
        {
            return connectionString;
        }

        public void Open() { Conn.Open(); }
        public void Close() { Conn.Close(); }
        public SqlCeTransaction BeginTransaction() { return new SqlCeTransaction(Conn.BeginTransaction()); }
        public void Dispose() { Conn.Dispose(); }
    }

    public class SqlCeTransaction
    {
        internal SqliteTransaction Trans;

        internal SqlCeTransaction(SqliteTransaction trans) { Trans = trans; }
        public void Commit() { Trans.Commit(); }
        public void Rollback() { Trans.Rollback(); }
    }

    public class SqlCeCommand : IDisposable
    {
        internal string Sql;
        internal SqlCeConnection Connection;

        public SqlCeCommand(string sql, SqlCeConnection connection)
        {
            Sql = sql;
            Connection = connection;
        }

        public SqlCeTransaction Transaction { get; set; }
        public int ExecuteNonQuery() { throw new NotImplementedException(); }
        public void Dispose() { }
    }

    public class SqlCeDataAdapter
    {
        SqlCeCommand m_cmd;

        public SqlCeDataAdapter(SqlCeCommand command) { m_cmd = command; }
        public int Fill(DataSet dataSet, string srcTable) { throw new NotImplementedException(); }
    }
}
