/*
 * Wraps a SQL Server Compact database whose file path and connection string come from Config.
 * Constructing a DbAccess builds the storage and temp folders, the database, four tables and their
 * default rows, but only when the database file is missing, so any instance is ready for queries
 * at once. Writes go through ExecuteSQL for one statement or ExecuteTransSQL for a batch in one
 * transaction. Reads go through GetDataSet, which GetConfigValue builds on to fetch a single
 * value. Each call opens its own connection, and SqlCe errors come back as -1 or null rather than
 * being thrown.
 */
using System;
using System.Collections;
using System.IO;
using System.Data;
using System.Data.SqlServerCe;

using Common;

namespace FileApi {
    class DbAccess {
        Config m_Config;
        String m_sDbName;
        String m_sConString;

        //コンストラクタ
        public DbAccess() {
            m_Config = new Config();
            m_sDbName = m_Config.DbName;
            m_sConString = m_Config.ConnectionString;
            // Must run after the fields above are set, since InitializeDB reads the database path
            // and connection string from them.
            InitializeDB();
        }

        // DB&Table作成 
        private void InitializeDB() {
            // An existing database file is taken as already set up: no folders, tables or rows are
            // checked or created for it.
            if ( File.Exists(m_sDbName) ) {
                return;
            }

            // バックアップファイル保存場所作成
            if ( !Directory.Exists( m_Config.StrageFolder ) ) {
                Directory.CreateDirectory( m_Config.StrageFolder );
            }

            // 一時フォルダ作成
            if ( !Directory.Exists( m_Config.TempFolder ) ) {
                Directory.CreateDirectory( m_Config.TempFolder );
            }

            // CreateDatabase makes the empty database file named by the connection string, which
            // the table statements below then fill.
            SqlCeEngine engine = new SqlCeEngine( m_sConString );
            engine.CreateDatabase();

            ArrayList commandArray = new ArrayList();
            commandArray.Add( m_Config.CREATE_BUCKUPINFO_TABLE );
            commandArray.Add( m_Config.CREATE_BUCKUPINFO_NEW_TABLE );
            commandArray.Add( m_Config.CREATE_CONFIG_TABLE );
            commandArray.Add( m_Config.CREATE_DEFAULT_TABLE );
            // The four CREATE statements run in one transaction, so iRet is 4 on success, or -1 if
            // any failed and all were rolled back.
            int iRet = ExecuteTransSQL( (String[])commandArray.ToArray( typeof( String ) ) );

            // Default rows are inserted only when table creation succeeded; the result of this
            // second batch is not checked.
            if ( 0 <= iRet ) {
                commandArray.Clear();
                // The config's default-value list replaces the emptied array and must hold only
                // strings for the cast below to succeed.
                commandArray = m_Config.defaultValueList;
                iRet = ExecuteTransSQL( (String[])commandArray.ToArray( typeof( String ) ) );
            }
        }

        //共通：Configの値取得
        public String GetConfigValue( String sSql, String fieldName ) {
            String ret = String.Empty;

            try {
                DataSet ds = this.GetDataSet( sSql, fieldName );

                // fieldName doubles as the DataSet table name. A null DataSet from a failed query
                // throws here and is caught, giving the empty string.
                DataTable dt = ds.Tables[fieldName];
                // Only the first row is read; a query with no rows leaves the empty string.
                foreach ( DataRow dRow in dt.Rows ) {
                    ret = dRow[fieldName].ToString();
                    break;
                }
                ds.Clear();
                dt.Clear();
            }
            catch ( Exception e ) {
                ret = String.Empty;
            }
            return ret;
        }

        // SQL実行（update, insert, delete)
        public int ExecuteSQL( string strSQL ) {
            // Returns the affected-row count from ExecuteNonQuery, or -1 on a SqlCeException;
            // other exception types reach the caller.
            int iRet = 0;
            try {
                using ( SqlCeConnection connCE = new SqlCeConnection( m_sConString ) ) {
                    connCE.Open();
                    SqlCeCommand SqlCeCmd = new SqlCeCommand( strSQL, connCE );
                    iRet = SqlCeCmd.ExecuteNonQuery();
                    SqlCeCmd.Dispose();
                    connCE.Close();
                }
            }
            catch (SqlCeException sException) {
                /* 排他の失敗の場合、ここでキャッチされた。 */
                iRet = -1;
            }
            return iRet;
        }

        /// <summary>
        /// Runs the statements in order on one connection inside one transaction and returns how
        /// many ran, e.g. 3 for a three-statement batch. It returns -1 after rolling back if any
        /// statement raised a SqlCeException. An empty array commits nothing and returns 0.
        /// </summary>
        public int ExecuteTransSQL( string[] strSQL ) {
            int iRet = 0;
            try {
                using ( SqlCeConnection connCE = new SqlCeConnection( m_sConString ) ) {
                    connCE.Open();
                    SqlCeTransaction transCE = connCE.BeginTransaction();

                    try {
                        for ( int i = 0; i < strSQL.Length; i++ ) {
                            using ( SqlCeCommand SqlCeCmd = new SqlCeCommand( strSQL[i], connCE ) ) {
                                SqlCeCmd.Transaction = transCE;
                                SqlCeCmd.ExecuteNonQuery();
                            }
                            // Counted only after the statement succeeds; on failure the count is
                            // overwritten by -1.
                            iRet++;
                        }
                        transCE.Commit();
                    }
                    catch (SqlCeException sException) {
                        /* 排他の失敗の場合、ここでキャッチされた。 */
                        iRet = -1;
                        transCE.Rollback();
                    }
                    connCE.Close();
                }
            }
            catch (SqlCeException sException) {
                /* 排他の失敗の場合、ここでキャッチされた。 */
                iRet = -1;
            }
            return iRet;
        }

        public DataSet GetDataSet( String strSQL, String tbName ) {
            try {
                using ( SqlCeConnection connCE = new SqlCeConnection( m_sConString ) ) {
                    connCE.Open();
                    SqlCeDataAdapter sqlcedataAdapter = new SqlCeDataAdapter( new SqlCeCommand( strSQL, connCE ) );
                    // Closing here does not stop the Fill below, because a data adapter opens a
                    // closed connection itself and closes it again afterwards.
                    connCE.Close();
                    DataSet dSet = new DataSet();
                    // The result table is named tbName, which callers use to find it in
                    // dSet.Tables.
                    sqlcedataAdapter.Fill( dSet, tbName );
                    sqlcedataAdapter.SelectCommand.Dispose();
                    sqlcedataAdapter.Dispose();
                    return dSet;
                }
            }
            catch (SqlCeException sException) {
                /* 排他の失敗の場合、ここでキャッチされた。 */
                return null;
            }
        }

    }
}
