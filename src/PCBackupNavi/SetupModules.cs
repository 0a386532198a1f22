/*
 * Reads and writes the backup program's settings rows in the Config and DefaultSettings tables for
 * the setup screen. The getters build a select against one of the two tables, chosen by a bDefault
 * flag, and read one column through m_DbAccess. The CreateSql methods only build SQL strings into
 * ArrayLists, which the caller merges and passes to UpdateSettings to run in one ExecuteTransSQL
 * call. SetDefaultSettings recreates Config and clears BackupInfo, then uses the SugarSync client
 * to look up the online container and update its folder information. The constructor creates the
 * three fields once, and every method shares them.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Live;

namespace PCBackupNavi
{
    /// <summary>
    /// Text arguments pass through m_Config.SetEscapeSql before they are quoted into SQL. Numbers
    /// come from int.Parse, loop indexes or fixed 1/0 flags.
    /// </summary>
    class SetupModules
    {
        /// <summary>
        /// Supplies the table-creation SQL, the category names (Pictures, Movies, Music, Documents,
        /// Month), the online root name and SetEscapeSql.
        /// </summary>
        Common.Config m_Config;
        /// <summary>
        /// Runs every query and statement in this class. Callers treat a negative result from
        /// ExecuteTransSQL or ExecuteSQL as failure.
        /// </summary>
        FileApi.DbAccess m_DbAccess;
        /// <summary>
        /// Only SetDefaultSettings uses this, to reach the online storage.
        /// </summary>
        SugarSyncApi.SugarSyncClient m_Client;

        public SetupModules()
        {
            // All three helpers are created here, so every method can use them at once.
            m_Config = new Common.Config();
            m_DbAccess = new FileApi.DbAccess();
            m_Client = new SugarSyncApi.SugarSyncClient();
        }

        #region 設定情報の取得

        /// <summary>
        /// クエリから指定のカテゴリにおけるSQLを作成し返します。
        /// </summary>
        /// <param name="sType">指定のカテゴリ名</param>
        /// <returns>SQL</returns>
        public string CreateSqlPathChanged(string sType)
        {
            // The statement is only returned, not run, so the caller must execute it, for example
            // through UpdateSettings.
            string sql = "update Config set set_num1 = 1 ";
            sql += " where settingname = 'Root' and  category = '" + m_Config.SetEscapeSql(sType) + "'";

            return sql;

        }

        /// <summary>
        /// スケジュールタイプを取得しする
        /// </summary>
        /// <param name="bDefault"></param>
        /// <returns></returns>
        public string GetScheduleType(bool bDefault)
        {
            string sType = string.Empty;
            // The five schedule getters read the same row (settingname 'Set', category 'Schedule')
            // and differ only in the column: set_str1 is the type, set_str2 the weekday flags,
            // set_num1 the day, set_num2 the hour and set_num3 the minute.
            string sql = "select * from ";

            // When bDefault is true the DefaultSettings table is read; otherwise the current
            // Config row is read.
            if (bDefault)
            {
                sql += "DefaultSettings";
            }
            else
            {
                sql += "Config";
            }

            sql += " where settingname = 'Set' and  category = 'Schedule'";
            // CreateSqlSetSchedule compares this type value with m_Config.Month when saving.
            sType = m_DbAccess.GetConfigValue(sql, "set_str1");

            return sType;
        }

        /// <summary>
        /// 曜日を取得しする
        /// </summary>
        /// <param name="bDefault"></param>
        /// <returns></returns>
        public string GetScheduleWeek(bool bDefault)
        {
            string sType = string.Empty;
            string sql = "select * from ";

            if (bDefault)
            {
                sql += "DefaultSettings";
            }
            else
            {
                sql += "Config";
            }

            sql += " where settingname = 'Set' and  category = 'Schedule'";
            // Holds the pipe-separated 1/0 flags written by CreateSqlSetSchedule, for example
            // "0|1|0|0|0|0|0".
            sType = m_DbAccess.GetConfigValue(sql, "set_str2");

            return sType;
        }

        /// <summary>
        /// 日にちを取得しする
        /// </summary>
        /// <param name="bDefault"></param>
        /// <returns></returns>
        public string GetScheduleDay(bool bDefault)
        {
            string sType = string.Empty;
            string sql = "select * from ";

            if (bDefault)
            {
                sql += "DefaultSettings";
            }
            else
            {
                sql += "Config";
            }

            sql += " where settingname = 'Set' and  category = 'Schedule'";
            // CreateSqlSetSchedule writes set_num1 only for the monthly type, so for other types
            // this returns whatever day was last stored.
            sType = m_DbAccess.GetConfigValue(sql, "set_num1");

            return sType;
        }

        /// <summary>
        /// 時を取得しする
        /// </summary>
        /// <param name="bDefault"></param>
        /// <returns></returns>
        public string GetScheduleHour(bool bDefault)
        {
            string sType = string.Empty;
            string sql = "select * from ";

            if (bDefault)
            {
                sql += "DefaultSettings";
            }
            else
            {
                sql += "Config";
            }

            sql += " where settingname = 'Set' and  category = 'Schedule'";
            sType = m_DbAccess.GetConfigValue(sql, "set_num2");

            return sType;

        }

        /// <summary>
        /// 分を取得しする
        /// </summary>
        /// <param name="bDefault"></param>
        /// <returns></returns>
        public string GetScheduleMin(bool bDefault)
        {
            string sType = string.Empty;
            string sql = "select * from ";

            if (bDefault)
            {
                sql += "DefaultSettings";
            }
            else
            {
                sql += "Config";
            }

            sql += " where settingname = 'Set' and  category = 'Schedule'";
            sType = m_DbAccess.GetConfigValue(sql, "set_num3");

            return sType;
        }

        /// <summary>
        /// スケジュールで設定されている曜日の取得　CheckBox
        /// </summary>
        /// <param name="cb"></param>
        /// <returns></returns>
        public string GetSettingDaysOfWeek(CheckBox[] cb)
        {
            // Index 0 is Sunday, so cb must be ordered Sunday through Saturday for the names to
            // match.
            string[] sWeek = { "日曜日", "月曜日", "火曜日", "水曜日", "木曜日", "金曜日", "土曜日" };
            string sTmp = string.Empty;
            
            // Stops at the shorter of the two arrays, so any check boxes past the seventh are
            // ignored.
            for (int i = 0; i < cb.Length && i < sWeek.Length; i++)
            {
                if (cb[i].Checked)
                {
                    // The separator goes only between names. For example, boxes 1 and 5 checked
                    // give "月曜日 / 金曜日".
                    if (0 < sTmp.Length)
                    {
                        sTmp += " / ";
                    }
                    sTmp += sWeek[i];
                }
            }

            // With nothing checked, the result is the "no backup" label instead of an empty
            // string.
            if (sTmp.Length <= 0)
            {
                sTmp = "バックアップしない";
            }

            return sTmp;
        }

        /// <summary>
        /// チェックしてあるファイルタイプを取得して返す
        /// </summary>
        /// <param name="cb">チェックリストオブジェクトクラス</param>
        /// <param name="sType">種別</param>
        /// <returns>対象種別</returns>
        public string GetSettingFileTypes(CheckBox[] cb, string sType)
        {
            // Runs one query per checked box, matching the Filter row whose set_num2 equals the
            // box index, so box order must follow the stored set_num2 order.
            string sTmp = string.Empty;
            string sql = string.Empty;
            for (int i = 0; i < cb.Length; i++)
            {
                // The query is built for every box but is run only when the box is checked.
                sql = "select * from Config where settingname = 'Filter' and category = '";
                sql += m_Config.SetEscapeSql(sType) +  "' and set_num2 = " + i.ToString();
                if (cb[i].Checked)
                {
                    if (0 < sTmp.Length) { sTmp += " / "; }
                    string sExtension = m_DbAccess.GetConfigValue(sql, "set_str1");
                    // For this stored entry, the check box's own text is shown instead of the
                    // stored set_str1.
                    if (sExtension.CompareTo("Windows Live メール") == 0)
                    {
                        sExtension = cb[i].Text;
                    }
                    sTmp += sExtension;
                    // This compares the whole text built so far. The suffix is therefore added
                    // only when the photo entry is the first checked item.
                    if (sTmp.CompareTo("写真") == 0)
                    {
                        sTmp += "(デジカメで撮影した写真データ)";
                    }
                }
            }
            // Uses the same "no backup" fallback as GetSettingDaysOfWeek.
            if (sTmp.Length <= 0)
            {
                sTmp = "バックアップしない";
            }
            
            return sTmp;
        }

        /// <summary>
        /// Joins the category's Root folder rows, in set_num2 order, into one slash-separated
        /// string, and returns an empty string when there are no rows. For example, rows "C:\Pics"
        /// (0) and "D:\Photos" (1) give "C:\Pics/D:\Photos". CreateSqlSetSearchFolderEx splits such
        /// a string back into rows in the same order.
        /// </summary>
        public string GetSettingSearchRootEx(string sType, bool bDefault)
        {
            string sSearchFolder = string.Empty;
            string sql = "select * from ";

            if (bDefault)
            {
                sql += "DefaultSettings";
            }
            else
            {
                sql += "Config";
            }

            sql += " where settingname = 'Root' and  category = '" + m_Config.SetEscapeSql(sType) + "' order by set_num2";

            // The table name given here must match the one read from ds.Tables on the next line.
            DataSet ds = m_DbAccess.GetDataSet(sql, "SLIST");
            DataTable tbl = ds.Tables["SLIST"];

            foreach (DataRow r in tbl.Rows)
            {
                if (0 < sSearchFolder.Length)
                {
                    sSearchFolder += "/";
                }
                sSearchFolder += r["set_str1"].ToString();
            }

            return sSearchFolder;
        }

        /// <summary>
        /// チェックしてあるファイルタイプを取得して返す
        /// </summary>
        /// <param name="sType">種別</param>
        public ArrayList GetFileTypesCheckList(string sType, bool bDefault)
        {
            // Returns the set_num1 flags as strings in set_num2 order, so index i lines up with
            // check box i as used by CreateSqlSetFileTypes and GetSettingFileTypes.
            ArrayList aRet = new ArrayList();
            string sql = "select * from ";

            if (bDefault)
            {
                sql += "DefaultSettings";
            }
            else
            {
                sql += "Config";
            }

            sql += " where settingname = 'Filter' and  category = '";
            sql += m_Config.SetEscapeSql(sType) + "' order by set_num2";



            DataSet ds = m_DbAccess.GetDataSet(sql, "LIST");
            DataTable tbl = ds.Tables["LIST"];

            foreach (DataRow r in tbl.Rows)
            {
                aRet.Add(r["set_num1"].ToString());
            }

            return aRet;
        }


        #endregion 設定情報の取得

        #region 設定情報の更新

        /// <summary>
        /// 設定ソフトを起動した時に、初期化を行う場合にDBの初期化を行います
        /// </summary>
        /// <param name="sAccessToken">アクセストークン</param>
        /// <returns>戻り値</returns>
        public bool SetDefaultSettings(string sAccessToken)
        {
            int nRet = 0;
            ArrayList aSql = new ArrayList();

            // Both statements go to ExecuteTransSQL in one call, with the Config table statement
            // first. If the call returns a negative result, the online step is skipped and false
            // is returned.
            aSql.Add(m_Config.CREATE_CONFIG_TABLE);
            aSql.Add("delete from BackupInfo");

            // Config の再作成とクリア
            nRet = m_DbAccess.ExecuteTransSQL((string[])aSql.ToArray(typeof(string)));

            if (0 <= nRet)
            {
                // Any exception from the online calls becomes false. By then the local reset has
                // already been applied.
                try
                {
                    //SugerSyncの情報確認とバックアップディレクトリの生成
                    SugarSyncApi.UserInfo uInfo = m_Client.GetUserInfo(sAccessToken);

                    // Looks up the container URL for m_Config.OnlineRootName under
                    // uInfo.WebArchive, using the user info from the previous call.
                    string sContainerFolderPath =
                        m_Client.GetContainerUrl(sAccessToken, m_Config.OnlineRootName, uInfo.WebArchive, false);

                    SugarSyncApi.ContainerInfo cInfo = m_Client.GetContainerInfo(sAccessToken, sContainerFolderPath);

                    // Needs the container info and uInfo.Deleted from the earlier calls, so the
                    // three lookups must run in this order.
                    m_Client.UpdateFolderInfo(sAccessToken, cInfo, sContainerFolderPath, uInfo.Deleted);
                }
                catch (Exception)
                {
                    return false;
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// 対象ファイルを更新するSQLを作成して、SQL配列に追加する
        /// </summary>
        /// <param name="cb"></param>
        /// <param name="sType"></param>
        /// <returns></returns>
        public ArrayList CreateSqlSetFileTypes(CheckBox[] cb, string sType)
        {
            // Builds one update per check box, setting set_num1 to 1 or 0 on the Filter row whose
            // set_num2 equals the box index. For example, three boxes with only the second checked
            // give 0, 1, 0 for indexes 0, 1, 2.
            ArrayList aRet = new ArrayList();
            string sSql = string.Empty;
           
            for (int i = 0; i < cb.Length; i++)
            {
                sSql = "update Config set set_num1 = ";

                if (cb[i].Checked)
                {
                    sSql += "1";
                }
                else
                {
                    sSql += "0";
                }

                sSql += ", [create] = getDate() where set_num2 = " + i.ToString() + " and settingname = 'Filter' and category = '" + m_Config.SetEscapeSql(sType) + "'";

                aRet.Add(sSql);

            }

            return aRet;
        }

        /// <summary>
        /// スケジュールを作成するSQLを作成して、SQL配列に追加する
        /// </summary>
        /// <param name="sType"></param>
        /// <param name="sDay"></param>
        /// <param name="sHour"></param>
        /// <param name="sMin"></param>
        /// <param name="cb"></param>
        /// <returns></returns>
        public ArrayList CreateSqlSetSchedule(string sType, string sDay, string sHour, 
                     string sMin, CheckBox[] cb)
        {
            // Encodes the boxes as pipe-separated flags. For example, boxes 1 and 3 of seven
            // checked give "0|1|0|1|0|0|0", the format GetScheduleWeek reads back.
            ArrayList aRet = new ArrayList();
            string sWeek = string.Empty;
            string sql = string.Empty;

            for (int i = 0; i < cb.Length; i++)
            {
                if (0 < sWeek.Length) { sWeek += "|"; }

                if (cb[i].Checked)
                {
                    sWeek += "1";
                }
                else
                {
                    sWeek += "0";
                }
            }

            sql = "update Config set set_str1 ='" + m_Config.SetEscapeSql(sType) + "', ";
            
            // The day column is written only when the type equals m_Config.Month; otherwise the
            // stored day is left as it is.
            if (sType.CompareTo(m_Config.Month) == 0)
            {
                // int.Parse throws on empty or non-numeric text, or on values outside int range,
                // and nothing here catches it. Parsing also drops leading zeros, so "05" is
                // written as 5.
                sql += "set_num1 = " + int.Parse(sDay).ToString() + ", ";
            }

            sql += "set_num2 =" + int.Parse(sHour).ToString() + ", set_num3 = " + int.Parse(sMin).ToString();
            sql += ", set_str2 = '" + sWeek + "'";
            // set_date1 is reset to the same fixed value on every save.
            sql += ", set_date1 = '2010/1/1 0:00'";
            sql += ", [create] = getDate() where settingname = 'Set' and category = 'Schedule'";

            // Only one statement is built, but it is returned as a list so the caller can merge it
            // with other lists before UpdateSettings.
            aRet.Add(sql);

            return aRet;
        }

        /// <summary>
        /// 検索対象フォルダーを作成するSQLを作成して、SQL配列に追加する
        /// </summary>
        /// <param name="sPic"></param>
        /// <param name="sMov"></param>
        /// <param name="sMsc"></param>
        /// <param name="sDoc"></param>
        /// <returns></returns>

        public ArrayList CreateSqlSetSearchFolder(string sPic, string sMov,
                     string sMsc, string sDoc)
        {
            // Builds four updates in a fixed order: Pictures, Movies, Music, Documents. Each one
            // sets set_str1 on every Root row of its category, since there is no set_num2 filter.
            return new ArrayList {
                "update Config set set_str1 ='" + m_Config.SetEscapeSql(sPic) + "', [create] = getDate() where settingname = 'Root' and category = '" + m_Config.Pictures + "'",
                "update Config set set_str1 ='" + m_Config.SetEscapeSql(sMov) + "', [create] = getDate() where settingname = 'Root' and category = '" + m_Config.Movies + "'",
                "update Config set set_str1 ='" + m_Config.SetEscapeSql(sMsc) + "', [create] = getDate() where settingname = 'Root' and category = '" + m_Config.Music + "'",
                "update Config set set_str1 ='" + m_Config.SetEscapeSql(sDoc) + "', [create] = getDate() where settingname = 'Root' and category = '" + m_Config.Documents + "'"
            };
        }

        /// <summary>
        /// 検索対象フォルダーを作成するSQLを作成して、SQL配列に追加する
        /// </summary>
        /// <param name="sPic"></param>
        /// <param name="sMov"></param>
        /// <param name="sMsc"></param>
        /// <param name="sDoc"></param>
        /// <returns></returns>

        public ArrayList CreateSqlSetSearchFolderEx(string sPic, string sMov,
                     string sMsc, string sDoc)
        {
            // Replaces rather than updates: the deletes for all four categories come first, then
            // one insert per folder. The list must therefore run in this order within the same
            // batch.
            ArrayList aRet = new ArrayList();
            // 削除
            aRet.Add("delete from Config where settingname = 'Root' and category = '" + m_Config.Pictures + "'");
            aRet.Add("delete from Config where settingname = 'Root' and category = '" + m_Config.Movies + "'");
            aRet.Add("delete from Config where settingname = 'Root' and category = '" + m_Config.Music + "'");
            aRet.Add("delete from Config where settingname = 'Root' and category = '" + m_Config.Documents + "'");

            string[] sFolders;
            int nLoop = 0;

            // Splitting "A/B" inserts A with set_num2 0 and B with set_num2 1, the order
            // GetSettingSearchRootEx reads back. An empty string splits into one empty element, so
            // it still inserts one row with an empty set_str1.
            sFolders = sPic.Split('/');
            for (nLoop = 0; nLoop < sFolders.Count(); nLoop++)
            {
                aRet.Add("insert into Config(settingname, category, set_str1, set_num2, [create])" + 
                    "values('Root', '" + m_Config.Pictures + "', '" + m_Config.SetEscapeSql(sFolders[nLoop]) + 
                    "', " + nLoop.ToString() + ", getDate()) ");
            }
            sFolders = sMov.Split('/');
            for (nLoop = 0; nLoop < sFolders.Count(); nLoop++)
            {
                aRet.Add("insert into Config(settingname, category, set_str1, set_num2, [create])" +
                    "values('Root', '" + m_Config.Movies + "', '" + m_Config.SetEscapeSql(sFolders[nLoop]) +
                    "', " + nLoop.ToString() + ", getDate()) ");
            }
            sFolders = sMsc.Split('/');
            for (nLoop = 0; nLoop < sFolders.Count(); nLoop++)
            {
                aRet.Add("insert into Config(settingname, category, set_str1, set_num2, [create])" +
                    "values('Root', '" + m_Config.Music + "', '" + m_Config.SetEscapeSql(sFolders[nLoop]) +
                    "', " + nLoop.ToString() + ", getDate()) ");
            }
            sFolders = sDoc.Split('/');
            for (nLoop = 0; nLoop < sFolders.Count(); nLoop++)
            {
                aRet.Add("insert into Config(settingname, category, set_str1, set_num2, [create])" +
                    "values('Root', '" + m_Config.Documents + "', '" + m_Config.SetEscapeSql(sFolders[nLoop]) +
                    "', " + nLoop.ToString() + ", getDate()) ");
            }

            return aRet;
        }

        /// <summary>
        /// 設定内容をDBに更新する
        /// </summary>
        /// <param name="list">SQL配列</param>
        /// <returns>処理結果（true:成功、false:失敗)</returns>
        public bool UpdateSettings(ArrayList list)
        {
            // Runs the whole list in one ExecuteTransSQL call. Any result of zero or more counts
            // as success, including zero affected rows.
            int nRet = m_DbAccess.ExecuteTransSQL((string[])list.ToArray(typeof(string)));
            if (0 <= nRet)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 「スタートアップ時にブラウザー画面を開くか」のステイタスを取得
        /// </summary>
        /// <returns>False：開かない、True：開く</returns>
        public bool GetBrowzerOnlyStatus()
        {
            // Reads set_num2 of the Startup/Auto row in Config, the column SetBrowzerOnlyStatus
            // writes.
            string sql = "select * from Config where settingname = 'Startup' and category = 'Auto'";

            string sNum = m_DbAccess.GetConfigValue(sql, "set_num2");
            // An empty value, for example when no row matches, is treated as 0 and so returns
            // false.
            if (sNum.Length <= 0)
            {
                sNum = "0";
            }

            // int.Parse throws if the stored value is not an integer. Any nonzero value, such as
            // 2, returns true.
            if (int.Parse(sNum) == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 「スタートアップ時にブラウザー画面を開くか」のステイタスを登録する
        /// </summary>
        /// <param name="bStat">False：開かない、True：開く</param>
        /// <returns>登録結果（true：成功、false：失敗）</returns>
        public bool SetBrowzerOnlyStatus(bool bStat)
        {
            // Writes 1 for true and 0 for false into the column GetBrowzerOnlyStatus reads.
            string sql = "update Config set set_num2 = ";

            if (bStat)
            {
                sql += "1 ";
            }
            else
            {
                sql += "0 ";
            }

            sql += "where settingname = 'Startup' and category = 'Auto'";


            // Only a negative result from ExecuteSQL counts as failure.
            if (m_DbAccess.ExecuteSQL(sql) < 0)
            {
                return false;
            }

            return true;
        }

        #endregion　設定情報の更新
    }
}
