/*
 * Scans the configured local folders into the BackupInfoNew staging table and reconciles that
 * table with BackupInfo by setting each row's switch: 1 for new, 2 for changed, 3 for gone, 0 for
 * unchanged and 9 for handled. It then either copies the staged files under a local root or sends
 * the marked rows to online storage through SugarSyncClient. Schedule, startup, version, filter,
 * root-path and encrypted account values live in Config rows keyed by settingname and category.
 * Another caller can set BackupStop, which is mirrored into SearchInfo and checked between files,
 * to halt scanning, copying or uploading. The copy and upload paths read the rows that
 * UpdateBackupFileList writes.
 */
namespace PCBackupNavi
{
    using System;
    using System.Data;
    using System.Collections;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Security.Cryptography;
    using System.Runtime.InteropServices;
    using System.Text;
    using Common;
    using FileApi;
    using Microsoft.VisualBasic.FileIO;
    using SugarSyncApi;

    /// <summary>
    /// Each instance builds its own Config, DbAccess, SearchInfo and client, so the constructor
    /// already reads the database and touches the log file.
    /// </summary>
    class Modules
    {
        //共通定数
        private Config          m_Config;
        /// <summary>
        /// All SQL runs through this object. Callers here treat a negative return from ExecuteSQL
        /// or ExecuteTransSQL as failure.
        /// </summary>
        private DbAccess        m_DbAccess;
        /// <summary>
        /// Supplies the file lists, sizes and timestamps. Its own BackupStop flag is kept in step
        /// with this class by BackupCancel and BackupCancelReset.
        /// </summary>
        private SearchInfo      m_SInfo;
        /// <summary>
        /// Performs the online storage calls. Its failures arrive as SugarSyncException, which
        /// several wrappers below catch and turn into null, empty or true results.
        /// </summary>
        private SugarSyncClient m_Client;
        /// <summary>
        /// Shift_JIS is used both when SetLogFile creates the log and when it appends to it, so the
        /// whole log keeps one encoding.
        /// </summary>
        private Encoding        m_Encode = Encoding.GetEncoding("shift_jis");

        //ローカルネットワークへのバックアップをキャンセルする
        public bool BackupStop { get; set; }

        //ディスクスペースが足りない場合はtrue
        public bool bNotDiskSpace { get; set; }

        //ローカルネットワークへのバックアップ実行前に初期設定をバックアップテーブルに作成する
        public bool bCreateNewSql { get; set; }

        //ストレージ格納ルート名
        private string m_sOnlineRootName;

        //Hikkoshiライブラリ使用定数
        [DllImport("Hikkoshi.dll", CharSet = CharSet.Unicode)]
        private static extern int CreateHikkoshiCab(bool bIeop, bool bFvt, bool bRss, bool bOlk, bool bWlm);
        /// <summary>
        /// Native stop request for a cab build in progress, reached through HikkoshiCancel.
        /// </summary>
        [DllImport("Hikkoshi.dll")]
        private static extern void Cancel();

        #region スリープキャンセル

        /// <summary>
        /// The values are bit flags, so SetSleepCancel can OR them together into one argument.
        /// </summary>
        [Flags]
        public enum ExecutionState : uint
        {
            Null = 0,
            SystemRequired = 0x00000001,
            DisplayRequired = 0x00000002,
            /// <summary>
            /// With Continuous set, the requested state stays in force until the next call. Passing
            /// Continuous alone clears an earlier SystemRequired request.
            /// </summary>
            Continuous = 0x80000000
        }
        /// <summary>
        /// Win32 call that keeps the machine from sleeping while work runs. Its return value, the
        /// previous state, is ignored by both callers.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern ExecutionState SetThreadExecutionState(ExecutionState esFlags);

        #endregion

        //コンストラクタ
        public Modules()
        {
            //初期化
            this.m_Config = new Config();
            this.m_DbAccess = new DbAccess();
            this.m_SInfo = new SearchInfo();
            this.m_Client = new SugarSyncClient();

            // Root folder name cached once. It is used to build both local copy paths and online
            // container paths.
            this.m_sOnlineRootName = m_Config.OnlineRootName;

            // On first use the log file is created with a single line that records no backup yet;
            // bNew true makes SetLogFile write the file instead of appending to it.
            if (!File.Exists(this.m_Config.LogFileName))
            {
                //Logファイルが存在しない場合は作成する
                this.SetLogFile("バックアップを実行した記録はありません。", true);
            }

            // The news title and URL start empty, so GetTInformation's success test fails until a
            // feed fills both of them.
            this.m_sGetTInfoTitle = "";
            this.m_sGetTInfoUrl = "";
            // Storage choice is loaded from the database at construction time; SetStorageName
            // keeps it current afterwards.
            this.m_sType = this.GetStorageName();
            // Starts true; CreateSql sets it to false when a file path is too long, and nothing in
            // this class sets it back.
            this.bCreateNewSql = true;
            // Counter of files copied by CopyToLocalStrage, which BFileCount uses to report how
            // many remain.
            this.iLocalCount = 0;
        }

        #region バックアップ準備処理

        //Backup関連の初期化
        public void BackupCancel()
        {
            //バックアップを中止する
            this.BackupStop = true;
            // The SearchInfo copy is set as well, so a file enumeration already running inside
            // SearchInfo can stop too.
            this.m_SInfo.BackupStop = true;
        }

        /// <summary>
        /// Has to be called before the next run. Otherwise every loop that checks BackupStop breaks
        /// on its first pass.
        /// </summary>
        public void BackupCancelReset()
        {
            this.BackupStop = false;
            this.m_SInfo.BackupStop = false;
        }

        //オンライン上のバックアップファイル一覧を更新する
        public bool RefreshBackupInfo(string sAppId, string sAccessToken, ContainerInfo cInfo)
        {

            ArrayList sql = new ArrayList();

            // The Startup/Auto Config row also stores, in set_str1, the last application version
            // that reset the backup list.
            string strSql = "select * from Config where settingname = 'Startup' and category = 'Auto'";

            string sStatus = this.m_DbAccess.GetConfigValue(strSql, "set_str1");
            // No stored version is treated as 1.0.0, so any newer sAppId counts as an upgrade.
            if (0 >= sStatus.Length)
            {
                sStatus = "1.0.0";
            }

            //バージョン比較
            System.Version vOld = new System.Version(sStatus);
            // sAppId must be a dotted version string; System.Version throws on anything it cannot
            // parse, and so does a malformed stored value.
            System.Version vNew = new System.Version(sAppId);
            // Only a stored version older than sAppId triggers work. An equal or newer stored
            // version returns true without any change.
            if (vOld < vNew)
            {
                //旧バージョンからのアップグレード判定
                if (1 == vOld.Major && 1 >= vOld.Minor)
                {
                    // If a rename fails, neither BackupInfo nor the stored version is touched, so
                    // the next call repeats the whole upgrade check.
                    if (!UpgradeDone(sAccessToken, cInfo))
                    {
                        return false; ///以降の処理は実行しない
                    }
                }

                // Clearing BackupInfo means every file is treated as new and uploaded again on the
                // next reconcile.
                sql.Add("delete from BackupInfo");
                sql.Add("update Config set set_str1 = '" + sAppId + "' where settingname = 'Startup' and category = 'Auto' ");

                // The delete and the version update commit together, for example stored 1.2.0 with
                // sAppId 1.3.0 leaves an empty BackupInfo and 1.3.0 stored.
                this.m_DbAccess.ExecuteTransSQL((string[])sql.ToArray(typeof(string)));
            }

            return true;

        }

        //BackupInfo更新処理のみを行う
        public void RefreshBackupInfo(string sAppId)
        {

            // Same version test and reset as the overload above, but it never renames online
            // folders and reports no result.
            ArrayList sql = new ArrayList();

            string strSql = "select * from Config where settingname = 'Startup' and category = 'Auto'";

            string sStatus = this.m_DbAccess.GetConfigValue(strSql, "set_str1");
            if (0 >= sStatus.Length)
            {
                sStatus = "1.0.0";
            }

            //バージョン比較
            System.Version vOld = new System.Version(sStatus);
            System.Version vNew = new System.Version(sAppId);
            if (vOld < vNew)
            {

                sql.Add("delete from BackupInfo");
                sql.Add("update Config set set_str1 = '" + sAppId + "' where settingname = 'Startup' and category = 'Auto' ");

                this.m_DbAccess.ExecuteTransSQL((string[])sql.ToArray(typeof(string)));
            }

        }

        //処理中はスリープを抑止する
        public void SetSleepCancel()
        {
            // Keeps the system awake until ResetSleepCancel clears the request; the display may
            // still turn off.
            SetThreadExecutionState(ExecutionState.Continuous |
                                     ExecutionState.SystemRequired);
        }
        public void ResetSleepCancel()
        {
            // Continuous alone drops the SystemRequired request, so normal sleep timers apply
            // again.
            SetThreadExecutionState(ExecutionState.Continuous);
        }

        #endregion

        #region バックアップ実行処理

        //オンラインストレージの空き容量チェック
        public bool isUploadOK(string sAccessToken)
        {

            ulong lTotal = 0;
            ulong lUsage = 0;
            ulong lCollect = 0;

            //バックアップ対象見込みファイルの合計
            string sql = "select coalesce(sum(size), 0) as size from BackupInfo where (switch = 1) or (switch = 2)";
            // Total size of rows waiting for upload or update (switch 1 or 2). coalesce makes an
            // empty set give 0 instead of NULL.
            DataSet ds = this.m_DbAccess.GetDataSet(sql, "SPACE");
            DataTable dt = ds.Tables["SPACE"];
            foreach (DataRow r in dt.Rows)
            {
                // The aggregate returns one row; the value is parsed as an unsigned number of
                // bytes.
                lCollect = ulong.Parse(r["size"].ToString());
            }
            ds.Clear();
            dt.Clear();

            try
            {
                // GetUserInfo turns a SugarSyncException into null, which is handled just below.
                UserInfo uiInfo = this.GetUserInfo(sAccessToken);
                //チェック未実施の場合と判断できるデータが取得できなかった場合はエラー扱いにしない
                if (null == uiInfo)
                {
                    // When quota data cannot be read, the check passes, so an outage does not
                    // block the backup.
                    return true;
                }
                lTotal = uiInfo.Quota.Limit;
                lUsage = uiInfo.Quota.Usage;

                // Free space is the quota limit minus usage. For example, a limit of 5 GB with 3
                // GB used leaves 2 GB, so 2.5 GB pending returns false.
                ulong lFareSpace = lTotal - lUsage;
                if (lFareSpace < lCollect)
                {
                    return false;
                }
            }
            catch (SugarSyncException)
            {
            }
            // A SugarSyncException during the quota read also ends here with true.
            return true;

        }

        //オンラインストレージへのファイル格納空き容量チェック
        public bool isUploadFileOK(string sAccessToken, ulong uSize)
        {

            // Same quota test as isUploadFileOK's sibling above, but against one caller-supplied
            // byte count instead of the pending-table total.
            ulong lTotal = 0;
            ulong lUsage = 0;

            try
            {
                UserInfo uiInfo = this.GetUserInfo(sAccessToken);
                //チェック未実施の場合と判断できるデータが取得できなかった場合はエラー扱いにしない
                if (null == uiInfo)
                {
                    return true;
                }
                lTotal = uiInfo.Quota.Limit;
                lUsage = uiInfo.Quota.Usage;

                ulong lFareSpace = lTotal - lUsage;
                if (lFareSpace < uSize)
                {
                    return false;
                }
            }
            catch (SugarSyncException)
            {
            }
            return true;
        }

        //オンラインストレージ格納する際の所令計算
        private ulong GetUploadCabTotalSize()
        {

            // Reads pending rows with no ORDER BY, so the total depends on the order in which the
            // database returns them.
            string sql = "select * from BackupInfo where switch = 1 or switch = 2";

            DataSet ds = this.m_DbAccess.GetDataSet(sql, "COUNT");
            DataTable dt = ds.Tables["COUNT"];
            
            ulong lTotalSize = 0;
            ulong lTempSize = 0;

            // The first Settings row sets the base size. Sizes of later rows of any category
            // collect in lTempSize and are added each time another Settings row appears. Rows
            // before the first Settings row and after the last one are not counted. Example:
            // Settings 100, Pictures 20, Settings 30 gives 150.
            foreach (DataRow r in dt.Rows)
            {
                //Cab格納ファイルのSize算出 - Cabのサイズは算出できないため。
                if (0 < lTotalSize)
                {
                    lTempSize += ulong.Parse(r["size"].ToString());
                }

                //格納ファイルのSizeを取得
                if (r["category"].ToString().CompareTo(this.m_Config.Settings) == 0)
                {
                    if (0 >= lTotalSize)
                    {
                        lTotalSize = ulong.Parse(r["size"].ToString());
                    }
                    else
                    {
                        lTotalSize = lTotalSize + lTempSize;
                    }
                    lTempSize = 0;
                }
            }

            ds.Clear();
            dt.Clear();
            return lTotalSize;
        }

        //ライブラリ側でキャンセル処理を実行します。
        public void HikkoshiCancel()
        {
            // Forwards to the Hikkoshi library's Cancel export; nothing in this class waits for
            // the build to stop.
            Cancel();
        }

        //引越しライブラリ本体の呼び出し処理
        public int Hikkoshi()
        {
            int ret = 0;

            bool bSpeWlm = false;
            bool bSpeIeop = false;
            bool bSpeFvt = false;
            bool bSpeRss = false;
            bool bSpeOlk = false;

            bool bAdd = false;

            //Wlmの送信可否：Config表に値を保持しています。
            string sql = "select * from Config where settingname='Filter' ";
            // Filter rows of the Settings category, in set_num2 order; the position of each row in
            // that order decides which option it sets.
            sql = sql + "and category = '" + this.m_Config.Settings + "' order by set_num2";

            //Wlmの送信可否：条件有り
            DataSet ds = this.m_DbAccess.GetDataSet(sql, "SETTINGS");
            DataTable dt = ds.Tables["SETTINGS"];
            int iListCount = 0;
            // Row 0 sets the Wlm flag, row 1 Ieop, row 2 Fvt, row 3 Rss and row 4 Olk. Extra rows
            // are ignored, and missing rows leave their flags false.
            foreach (DataRow r in dt.Rows)
            {
                switch (iListCount)
                {
                    case 0://Wlm
                        // A set_num1 of any non-zero integer enables the option; an empty or
                        // non-numeric value makes int.Parse throw.
                        bSpeWlm = (0 != int.Parse(r["set_num1"].ToString())) ? true : false;
                        if (bSpeWlm)
                        {
                            // bAdd records that at least one option is on, which decides whether
                            // the native library is called at all.
                            bAdd = true;
                        }
                        break;
                    case 1://Hotmail
                        bSpeIeop = (0 != int.Parse(r["set_num1"].ToString())) ? true : false;
                        if (bSpeIeop)
                        {
                            bAdd = true;
                        }
                        break;
                    case 2://Favorites
                        bSpeFvt = (0 != int.Parse(r["set_num1"].ToString())) ? true : false;
                        if (bSpeFvt)
                        {
                            bAdd = true;
                        }
                        break;
                    case 3://feeds
                        bSpeRss = (0 != int.Parse(r["set_num1"].ToString())) ? true : false;
                        if (bSpeRss)
                        {
                            bAdd = true;
                        }
                        break;
                    case 4://Olk
                        bSpeOlk = (0 != int.Parse(r["set_num1"].ToString())) ? true : false;
                        if (bSpeOlk)
                        {
                            bAdd = true;
                        }
                        break;
                    default:
                        break;
                }
                iListCount++;
            }
            ds.Clear();
            dt.Clear();

            //送信対象がない場合はライブラリを実行しない
            if (bAdd)
            {
                //引越しライブラリを呼び出しを行います。
                ret = CreateHikkoshiCab(bSpeWlm, bSpeIeop, bSpeFvt, bSpeRss, bSpeOlk);

                //ファイル作成完了の記録を残す。
                this.SetLogFile("PC設定を収集完了しました。", false);
                this.SetLogFile("バックアップ処理を開始しました。", false);


                // The library's return code is passed back unchanged; both log lines are appended
                // to the existing log.
                return ret;
            }

            //ファイル作成完了の記録を残す。
            this.SetLogFile("バックアップ処理を開始しました。", true);

            // With no option enabled the library is skipped. The log is rewritten with only the
            // start line, because bNew is true, and 0 is returned.
            return 0;

        }

        #endregion

        #region 予約・スタートアップ設定取得処理

        //スケジュールキャンセルのステータス取得
        public bool GetSheduleCancelStatus()
        {

            // Schedule/Cancel row; set_num1 holds 1 when scheduled runs are switched off.
            string strSql = "select * from Config where settingname = 'Schedule' and category = 'Cancel'";

            string strSetVal = this.m_DbAccess.GetConfigValue(strSql, "set_num1");

            // An empty or non-numeric set_num1 makes int.Parse throw. Zero means false and any
            // other integer means true.
            if (0 == int.Parse(strSetVal))
            {
                return false;
            }

            return true;
        }

        //スケジュールキャンセルのステータスを変更する
        public bool SetScheduleCancelStatus(bool bStat)
        {

            // Writes literal 1 or 0 so GetSheduleCancelStatus can parse it back.
            string strSql = "update Config set set_num1 = ";
            if (bStat)
            {
                strSql += "1 ";
            }
            else
            {
                strSql += "0 ";
            }
            strSql += "where settingname = 'Schedule' and category = 'Cancel'";

            // Only a negative result from DbAccess counts as failure; an update that matched no
            // row still returns true.
            if (0 > this.m_DbAccess.ExecuteSQL(strSql))
            {
                return false;
            }

            return true;
        }

        //スタートアップのステータスを取得する
        public bool GetAutoStartStatus()
        {

            // Startup/Auto set_num1 holds the auto-start switch. The same row also stores the
            // version, the browser-only mode and the storage choice.
            string strSql = "select * from Config where settingname = 'Startup' and category = 'Auto'";

            string strSetVal = this.m_DbAccess.GetConfigValue(strSql, "set_num1");

            // Zero means auto-start is off; an empty value makes int.Parse throw.
            if (0 == int.Parse(strSetVal))
            {
                return false;
            }

            return true;

        }

        //スタートアップのステータスを変更する
        public bool SetAutoStartStatus(bool bStat)
        {

            // Same 1/0 encoding as SetScheduleCancelStatus, applied to the Startup/Auto row.
            string strSql = "update Config set set_num1 = ";
            if (bStat)
            {
                strSql += "1 ";
            }
            else
            {
                strSql += "0 ";
            }
            strSql += "where settingname = 'Startup' and category = 'Auto'";

            // A negative return from DbAccess is the only failure; the new value is not read back.
            if (0 > this.m_DbAccess.ExecuteSQL(strSql))
            {
                return false;
            }

            return true;
        }

        #endregion

        #region ログファイル出力/

        //ログファイルに記録を出力する
        public void SetLogFile(string sMsg, bool bNew)
        {
            // Prefix uses the local clock with each part padded to at least two digits, so month 3
            // prints as 03, followed by a tab before the message.
            string sWrite = string.Format("{0:00}/{1:00}/{2:00} {3:00}:{4:00}:{5:00}\t",
                DateTime.Now.Year,
                DateTime.Now.Month,
                DateTime.Now.Day,
                DateTime.Now.Hour,
                DateTime.Now.Minute,
                DateTime.Now.Second);

            //新規
            if (bNew)
            {
                // bNew replaces the whole file, so only this line remains; it is used on first
                // creation and at the start of a settings-free backup.
                File.WriteAllText(this.m_Config.LogFileName, sWrite + sMsg + "\r\n", m_Encode);
                return;
            }

            //追記
            File.AppendAllText(this.m_Config.LogFileName, sWrite + sMsg + "\r\n", m_Encode);

        }

        #endregion

        #region アップグレード処理

        //V1.2.0以前のリリースからアップグレード実施済であるかを判定する。
        public bool UpgradeDone(string sAccessToken, ContainerInfo cInfo)
        {
            //ピクチャフォルダの移動処理実施確認
            if (0 < this.m_Client.GetContainerUrl(sAccessToken, this.m_Config.OnlineRootName + "\\" + this.m_Config.Pictures, cInfo.Contents, false).Length)
            {
                // Each of the four media folders under the root is looked up without creating it.
                // A folder that is absent is skipped, and the first failed rename returns false,
                // leaving the later folders untouched.
                if (!this.MoveContainerUpgraded(sAccessToken, cInfo, this.m_Config.Pictures))
                {
                    return false;
                }
            }

            //動画フォルダの移動処理実施確認
            if (0 < this.m_Client.GetContainerUrl(sAccessToken, this.m_Config.OnlineRootName + "\\" + this.m_Config.Movies, cInfo.Contents, false).Length)
            {
                if (!this.MoveContainerUpgraded(sAccessToken, cInfo, this.m_Config.Movies))
                {
                    return false;
                }
            }

            //音楽フォルダの移動処理実施確認
            if (0 < this.m_Client.GetContainerUrl(sAccessToken, this.m_Config.OnlineRootName + "\\" + this.m_Config.Music, cInfo.Contents, false).Length)
            {
                if (!this.MoveContainerUpgraded(sAccessToken, cInfo, this.m_Config.Music))
                {
                    return false;
                }
            }

            //文書フォルダフォルダの移動処理実施確認
            if (0 < this.m_Client.GetContainerUrl(sAccessToken, this.m_Config.OnlineRootName + "\\" + this.m_Config.Documents, cInfo.Contents, false).Length)
            {
                if (!this.MoveContainerUpgraded(sAccessToken, cInfo, this.m_Config.Documents))
                {
                    return false;
                }
            }

            // Reached when every present folder was renamed or no folder was present.
            return true;
        }

        /// <summary>
        /// Same stored-version test as RefreshBackupInfo without acting on it. For example, stored
        /// 1.1.0 with sAppId 1.3.0 gives true, and a missing stored value also gives true when
        /// sAppId is above 1.0.0.
        /// </summary>
        public bool isUpgradedBeforeV12(string sAppId)
        {
            ArrayList sql = new ArrayList();

            string strSql = "select * from Config where settingname = 'Startup' and category = 'Auto'";

            string sStatus = this.m_DbAccess.GetConfigValue(strSql, "set_str1");
            if (0 >= sStatus.Length)
            {
                sStatus = "1.0.0";
            }

            //バージョン比較
            System.Version vOld = new System.Version(sStatus);
            System.Version vNew = new System.Version(sAppId);
            if (vOld < vNew)
            {
                //旧バージョンからのアップグレード判定
                if (1 == vOld.Major && 1 >= vOld.Minor)
                {
                    // True only when the stored version is older than sAppId and is a 1.0 or 1.1
                    // release.
                    return true;
                }
            }
            return false;
        }

        //V1.0.0のリリースからアップグレード実施済であるかを判定する。
        public bool isUpgradedBeforeV10()
        {
            // True only when no version has ever been stored in Startup/Auto set_str1.
            bool bUpdated = false;

            ArrayList sql = new ArrayList();

            string strSql = "select * from Config where settingname = 'Startup' and category = 'Auto'";

            string sStatus = this.m_DbAccess.GetConfigValue(strSql, "set_str1");

            //バージョンが保存されていない
            if (0 >= sStatus.Length)
            {
                bUpdated = true;
            }
            return bUpdated;
        }

        #endregion

        #region バックアップ設定

        //設定パスの変更が発生したかの判定
        public bool isPathChanged(string sType)
        {
            // Root rows of the category; set_num1 equal to 1 marks that the folder setting
            // changed.
            string strSql = "select * from Config where settingname = 'Root' and category = '";
            strSql += sType + "'";

            //DBに保存された値を取得
            if (this.m_DbAccess.GetConfigValue(strSql, "set_num1").ToString().CompareTo("1") == 0)
            {
                //フラグを戻す
                strSql = "update Config set set_num1 = NULL ";
                strSql += " where settingname = 'Root' and  category = '" + sType + "'";

                // The flag is cleared on read, so the change is reported only once. If the
                // clearing update fails, false is returned and the flag stays set for the next
                // call.
                if (0 > this.m_DbAccess.ExecuteSQL(strSql))
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        //バックアップ開始のタイミングを取得
        public bool isBackupStart()
        {
            
            // The Set/Schedule row holds the last run (set_date1), the mode (set_str1), the
            // weekday mask (set_str2) and the day, hour and minute (set_num1 to set_num3).
            bool bStart = false;

            string strSql = "select * from Config where settingname = 'Set' and category = 'Schedule'";

            // The stored value must match the exact pattern yyyy/MM/dd H:mm:ss. The null provider
            // means the current culture is used, and any other text throws FormatException.
            DateTime dtLastDay = DateTime.ParseExact(this.m_DbAccess.GetConfigValue(strSql, "set_date1").ToString()
                        , "yyyy/MM/dd H:mm:ss", null);
            // Returns false when a run already started on today's calendar date, which limits
            // scheduled starts to one per day.
            if (dtLastDay.Year == DateTime.Now.Year)
            {
                if (dtLastDay.Month == DateTime.Now.Month)
                {
                    if (dtLastDay.Day == DateTime.Now.Day)
                    {
                        //すでに本日実施済み
                        return bStart;
                    }
                }
            }

            // The mode is compared with Config.Month below; every other mode is handled as a
            // weekday schedule.
            string sMode = this.m_DbAccess.GetConfigValue(strSql, "set_str1");
            string sButton = this.m_DbAccess.GetConfigValue(strSql, "set_str2");

            //通知を開始する時刻
            int iDate = int.Parse(this.m_DbAccess.GetConfigValue(strSql, "set_num1").ToString());
            int iHour = int.Parse(this.m_DbAccess.GetConfigValue(strSql, "set_num2").ToString());
            int iMinute = int.Parse(this.m_DbAccess.GetConfigValue(strSql, "set_num3").ToString());

            //日設定で31日が指定された場合、31日がない月は最終日を取得する。
            DateTime dtNextMonth = DateTime.Now.AddMonths(1);
            // The last day of the current month is the first of next month minus one day, which
            // also works in December when the year rolls over.
            DateTime dtMonthEnd = new DateTime(dtNextMonth.Year, DateTime.Now.AddMonths(1).Month, 1).AddDays(-1);
            // Clamps the day to the month's length, for example 31 becomes 30 in a 30-day month
            // and 29 in a leap-year February.
            if (dtMonthEnd.Day < iDate)
            {
                iDate = dtMonthEnd.Day;
            }

            if (sMode.CompareTo(this.m_Config.Month) == 0)
            {
                // Monthly mode runs once the configured day and time this month have passed and
                // the last run was in an earlier month or year. For example, day 15 at 9:30,
                // checked on the 16th with last month's run, gives true.
                DateTime dtScheduleTime = new DateTime(DateTime.Now.Year,DateTime.Now.Month,iDate,iHour,iMinute,0);

                if (dtScheduleTime <= System.DateTime.Now)
                {
                    if (dtLastDay.Year < System.DateTime.Now.Year || dtLastDay.Month < System.DateTime.Now.Month)
                    {
                        bStart = true;
                    }
                }

            }
            else
            {
                // Weekly mode compares today's date with the configured hour and minute.
                DateTime dtScheduleTime = new DateTime(DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day,iHour,iMinute,0);

                if (dtScheduleTime <= System.DateTime.Now)
                {
                    // set_str2 holds '|'-separated flags indexed by DayOfWeek, Sunday 0 through
                    // Saturday 6. For example, 0|1|0|1|0|1|0 selects Monday, Wednesday and Friday.
                    string[] sButtons = sButton.Split('|');
                    if (7 >= sButtons.Length)
                    {
                        // ToString("d") gives the numeric weekday, and only an entry of exactly 1
                        // enables today.
                        if (sButtons[int.Parse(DateTime.Now.DayOfWeek.ToString("d"))].CompareTo("1") == 0)
                        {
                            bStart = true;
                        }
                    }
                }

            }

            //開始する場合は実行日時を記録する
            if (bStart)
            {
                // Uses the database server's clock for set_date1. That is the value the same-day
                // test at the start of this method reads on the next call.
                strSql = "update Config set set_date1 = getDate(), [create] = getDate()";
                strSql += " where settingname = 'Set' and category = 'Schedule'";
                this.m_DbAccess.ExecuteSQL(strSql);
            }

            return bStart;
        }

        //バックアップ処理が実行中かを判定
        public bool isBackupContinue()
        {
            // Any row still marked upload, update or delete means an earlier run left work
            // unfinished.
            string sql;

            bool bRet = false;
            sql = "select * from BackupInfo where switch = 1 or switch = 2 or switch = 3";
            DataSet ds = this.m_DbAccess.GetDataSet(sql, "LIST");
            DataTable dt = ds.Tables["LIST"];
            if (0 < dt.Rows.Count)
            {
                bRet = true;
            }
            ds.Clear();
            dt.Clear();
            return bRet;
        }

        //バックアップ処理が実行中の場合にキャンセルする。
        public bool SetBackupCancelStatus()
        {
            // Drops pending rows and every Settings row. The next reconcile re-inserts any file
            // still present as new with switch 1.
            string sql;
            bool bRet = true;

            //実行中を取得する
            sql = "delete from BackupInfo where switch = 1 or switch = 2 or switch = 3";
            sql = sql + " or category ='" + this.m_Config.Settings + "'";
            if (0 > this.m_DbAccess.ExecuteSQL(sql))
            {
                bRet = false;
            }
            return bRet;
        }
        
        #endregion

        #region ローカルストレージへ作成処理

        //ローカルネットワークへファイルを保存
        public bool CopyToLocalStrage(string sRoot)
        {
            // Copies from the staging table BackupInfoNew, not BackupInfo, so UpdateBackupFileList
            // must have filled it first.
            string sql;
            bool bRet = true;


            sql = "select * from BackupInfoNew";
            DataSet ds = this.m_DbAccess.GetDataSet(sql, "LIST");
            DataTable dt = ds.Tables["LIST"];
            // Reset before the loop so BFileCount's local remaining count starts from the full
            // total.
            this.iLocalCount = 0;

            foreach (DataRow r in dt.Rows)
            {
                // A stop request ends the loop early but still returns true, since no copy failed.
                if (this.BackupStop)
                {
                    break;
                }

                //ファイル生存確認
                if (File.Exists(m_Config.RemoveEscapeSql(r["fullname"].ToString())))
                {
                    //格納先フォルダ
                    string sDir = sRoot + "\\" + this.m_sOnlineRootName + "\\" + r["category"].ToString() + m_Config.RemoveEscapeSql(r["savepath"].ToString());
                    // Destination is root, storage root name, category, then savepath. For
                    // example, savepath \C_drive\Data under category Pictures lands in
                    // <sRoot>\<root>\Pictures\C_drive\Data.
                    try
                    {
                        string sSource = r["fullname"].ToString();
                        string sDest = sDir + "\\" + r["displayname"].ToString();

                        //Checkをかける
                        if (File.Exists(m_Config.RemoveEscapeSql(sDest)))
                        {
                            // A destination with the same size and timestamp string as the staged
                            // row is left alone and not copied again.
                            if (ulong.Parse(this.m_SInfo.GetFileSize(sDest).ToString()) == ulong.Parse(r["size"].ToString()))
                            {
                                if (0 == this.m_SInfo.GetFileTimeStamp(sDest).ToString().CompareTo(r["tstamp"].ToString()))
                                {
                                    continue;
                                }
                            }
                        }

                        // Visual Basic FileSystem copy that shows a dialog only when an error
                        // occurs.
                        FileSystem.CopyFile(
                                            sSource,
                                            sDest,
                                            UIOption.OnlyErrorDialogs);
                    }
                    catch (Exception)
                    {
                        // The first copy error stops the whole run, since it is taken as a full or
                        // unreachable target, and false is returned.
                        SetLogFile("指定された保存先へのバックアップが中止されました。保存先に十分な空きがあるかなど問題がないことを確認してください。", false);
                        bRet = false;
                        break;
                    }
                    // Counts only files that reached the copy call without throwing.
                    this.iLocalCount++;
                }
            }

            return bRet;
        }
        
        #endregion

        #region クラウド上の作成処理

        /****************************************************
         *  BackupInfoにUpdate等のマークが設定されている対象を
         *  VMークに応じてオンラインへUpdate・Insert・Deleteを実行します。
         ****************************************************/
        public bool UpdateOnlineStorage(string sAccessToken, ContainerInfo cInfo)
        {

            // Processes every row marked 1, 2 or 3. After each successful operation the outcome is
            // written back through SaveUploadInfo.
            string sql;
            Stream stream = null;

            // Stays true only if no upload threw; deletions and skipped rows do not clear it.
            bool bUpOK = true; //Upload処理がすべて成功した場合True
            // Set when a Settings cab is skipped for lack of space, so those rows can be closed
            // off after the loop.
            bool bPluqSendCab = false; //PC設定ファイルを空き容量不足でスキップしたフラグ

            //BackupInfo更新対象の処理を行う
            sql = "select * from BackupInfo where switch = 1 or switch = 2 or switch = 3 order by size";
            // Ordered by size ascending, so smaller files go first and more of them finish before
            // any quota or network limit is reached.
            DataSet ds = this.m_DbAccess.GetDataSet(sql, "LIST");
            DataTable dt = ds.Tables["LIST"];
            foreach (DataRow r in dt.Rows)
            {
                // Checked before each file. Losing the network ends the loop but leaves bUpOK as
                // it was.
                if (!NetworkInterface.GetIsNetworkAvailable())
                {
                    this.SetLogFile("ネットワークに接続できませんでした。", false);
                    break;
                }

                if (this.BackupStop)
                {
                    break;
                }

                //格納先フォルダ
                string sUpContainer = string.Empty;
                // Both URLs stay empty unless an operation fully succeeds; empty values make the
                // bookkeeping after the switch do nothing.
                string sUpRefer = string.Empty;

                //mark=1:Upload, 2:Update, 3:Cancel,Logical Delete
                int iMark = int.Parse(r["switch"].ToString());
                switch (iMark)
                {
                    case (1):
                    case (2): //Upload
                        try
                        {
                            string sErrMsg = string.Empty;
                            //ファイルの存在確認
                            if (!File.Exists(m_Config.RemoveEscapeSql(r["fullname"].ToString())))
                            {
                                // A vanished local file loses its BackupInfo row and is not
                                // uploaded.
                                this.m_DbAccess.ExecuteSQL("delete from BackupInfo where fullname = '"
                                    + this.m_Config.SetEscapeSql(r["fullname"].ToString()) + "'");
                                continue;
                            }//ファイル存在確認

                            //所令チェック(PC設定は格納ファイルを固めた状態でチェック)

                            if (0 == r["category"].ToString().CompareTo(this.m_Config.Settings))
                            {
                                // Settings files are checked against the combined total from
                                // GetUploadCabTotalSize instead of their own row size.
                                if (isUploadFileOK(sAccessToken, this.GetUploadCabTotalSize()))
                                {
                                    ///do nothing.
                                }
                                else
                                {
                                    sErrMsg = "クラウド上の空き容量が不足しています。";
                                    sErrMsg = sErrMsg + "[" + this.m_Config.RemoveEscapeSql(r["fullname"].ToString()) + "]のバックアップ処理をスキップしました。";
                                    SetLogFile(sErrMsg, false);
                                    // Marks the Settings set so all of its rows get switch 9 at
                                    // the end instead of being retried on the next run.
                                    bPluqSendCab = true;
                                    // Public flag that lets the caller report low cloud space
                                    // after the run.
                                    bNotDiskSpace = true;
                                    continue;
                                }
                            }
                            else
                            {
                                // Any other file is checked against its own size; if it does not
                                // fit it is skipped and kept pending with its switch unchanged.
                                if (!isUploadFileOK(sAccessToken, ulong.Parse(r["size"].ToString())))
                                {
                                    sErrMsg = "クラウド上の空き容量が不足しています。";
                                    sErrMsg = sErrMsg + "[" + this.m_Config.RemoveEscapeSql(r["fullname"].ToString()) + "]のバックアップ処理をスキップしました。";
                                    SetLogFile(sErrMsg, false);
                                    bNotDiskSpace = true;
                                    continue;
                                }
                            }

                            // Folder lookup by path under the root and category. Unlike the other
                            // lookups in this class, it passes true as the last argument.
                            sUpContainer = this.m_Client.GetContainerUrl(sAccessToken, this.m_sOnlineRootName + "\\"
                                + r["category"].ToString() + this.m_Config.RemoveEscapeSql(r["savepath"].ToString()), cInfo.Contents, true);

                            // An existing online file with the same display name is reused. Only
                            // when none exists is a new file entry created.
                            sUpRefer = this.GetFileReferUrl(sAccessToken, sUpContainer, this.m_Config.RemoveEscapeSql(r["displayname"].ToString()));
                            if (0 >= sUpRefer.Length)
                            {
                                sUpRefer = this.m_Client.CreateFile(sAccessToken, sUpContainer, this.m_Config.RemoveEscapeSql(r["displayname"].ToString()), r["mediatype"].ToString());
                            }

                            //オンラインストレージの場合は、upload。
                            stream = File.OpenRead(this.m_Config.RemoveEscapeSql(r["fullname"].ToString()));
                            ulong lFileGB;
                            // Timeout grows with size, counted in whole GiB plus two hours. For
                            // example, 500 MB gives 0+1+1 = 2 hours, 3.5 GB gives 3+1+1 = 5 hours,
                            // and 0 bytes or an unparseable size gives 1 hour.
                            if (ulong.TryParse(r["size"].ToString(), out lFileGB))//ファイルサイズGB単位变换
                            {
                                ulong b1 = 1073741824;
                                if (0 < lFileGB)
                                {
                                    lFileGB = (uint)(lFileGB / b1) + 1;
                                }
                            }
                            else
                            {
                                lFileGB = 0;
                            }
                            lFileGB = lFileGB + 1;
                            // Hours converted to milliseconds, 3,600,000 per hour.
                            int iFileGB = (int)(lFileGB * 60 * 60 * 1000);//1GBあたり1時間のタイムアウト(ミリ秒)

                            this.m_Client.UploadFile(sAccessToken, sUpRefer, stream, iFileGB);
                            stream.Close();
                        }
                        catch (Exception)
                        {
                            // Any upload failure closes the stream, blanks both URLs so nothing is
                            // recorded, and keeps the row pending for the next run.
                            if (null != stream)
                            {
                                stream.Close();
                            }
                            sUpContainer = string.Empty;
                            sUpRefer = string.Empty;
                            bUpOK = false;

                            SetLogFile("[" + this.m_Config.RemoveEscapeSql(r["fullname"].ToString()) + "]はアップロードできませんでした。", false);

                            //トークンの期限が切れていたら、最新のアクセストークンを取得しなおす。
                            try
                            {
                                // Fetches a new access token from the stored credentials. The new
                                // sAccessToken and cInfo are used by later rows, on the chance
                                // that the failure was an expired token.
                                sAccessToken = this.GetAccessToken(this.GetUserId(), this.GetUserPassword());
                                if (0 >= sAccessToken.Length)
                                {
                                    ///なにもしない
                                    break;
                                }

                                UserInfo uiInfo = this.GetUserInfo(sAccessToken);
                                if (null == uiInfo)
                                {
                                    ///なにもしない
                                    break;
                                }
                                cInfo = this.GetContainerInfo(sAccessToken, uiInfo.WebArchive);
                                if (null == cInfo)
                                {
                                    ///なにもしない
                                    break;
                                }
                            }
                            catch (SugarSyncException)
                            {
                            }
                        }
                        break;
                    // Switch 3 rows are files no longer present locally; their online copies are
                    // removed or moved aside.
                    case (3):

                        //オンラインストレージのカレントを削除する。
                        try
                        {
                            // Stored URLs are set first so that, if a lookup below fails, the row
                            // can still be cleared by SaveUploadInfo.
                            sUpContainer = r["container"].ToString(); //取得失敗時のパターンを想定
                            sUpRefer = r["refer"].ToString();

                            // The user's Deleted folder is the destination that ordinary files are
                            // moved into.
                            UserInfo uiInfo = this.m_Client.GetUserInfo(sAccessToken);

                            //ファイルが格納されているフォルダを取得
                            sUpContainer = this.m_Client.GetContainerUrl(sAccessToken, this.m_sOnlineRootName + "\\"
                                + r["category"].ToString() + this.m_Config.RemoveEscapeSql(r["savepath"].ToString()), cInfo.Contents, false);
                            // Folder not found online: the stored URLs are kept, so the row is
                            // deleted below without an online call.
                            if (0 >= sUpContainer.Length)
                            {
                                sUpContainer = r["container"].ToString();
                                break;
                            }

                            sUpRefer = this.GetFileReferUrl(sAccessToken, sUpContainer, this.m_Config.RemoveEscapeSql(r["displayname"].ToString()));
                            if (0 >= sUpRefer.Length)
                            {
                                // File not found in the folder: the stored refer is kept, and the
                                // row is deleted locally.
                                sUpRefer = r["refer"].ToString();
                                break;
                            }

                            //Cabファイルは削除を実行
                            if (0 == r["category"].ToString().CompareTo(this.m_Config.Settings))
                            {
                                // Settings cabs are deleted outright by their stored refer; other
                                // files are moved into Deleted.
                                this.m_Client.DeleteFile(sAccessToken, r["refer"].ToString());
                            }
                            else //通常のファイル
                            {
                                this.m_Client.UpdateFileInfo(sAccessToken, this.m_Config.RemoveEscapeSql(r["displayname"].ToString()), sUpRefer, uiInfo.Deleted);
                            }

                            

                        }
                        catch (Exception)
                        {
                            // Any error in the delete path drops the row and skips the
                            // bookkeeping, so a failed removal is not retried.
                            this.m_DbAccess.ExecuteSQL("delete from BackupInfo where fullname = '"
                                + this.m_Config.SetEscapeSql(r["fullname"].ToString()) + "'");
                            continue;

                        }
                        break;

                    default: break;
                } //switch (iMark)

                //インターネット越しにファイルをUpLoadの場合は、
                //バックアップファイルの格納先を記録する。
                if (0 >= sUpContainer.Length || 0 >= sUpRefer.Length)
                {
                    //アップロード・削除に失敗した場合は記録を更新しない
                }
                else if (this.SaveUploadInfo(this.m_Config.SetEscapeSql(r["fullname"].ToString()), sUpContainer, sUpRefer, iMark))
                {
                    /************************************************************************
                     * ローカルのＰＣ設定のファイルを削除する：
                     * バックアップに成功したPC設定のCabファイルのみ削除する。
                     ************************************************************************/
                    try
                    {
                        // After a successful record, only Settings rows go on to delete their
                        // local cab file; the continue here moves to the next row.
                        if (this.m_Config.Settings.CompareTo(r["category"].ToString()) != 0)
                        {
                            continue;
                        }
                        FileInfo fi = new FileInfo(this.m_Config.RemoveEscapeSql(r["fullname"].ToString()));
                        if (fi.Exists)
                        {
                            // The read-only attribute is cleared first because FileInfo.Delete
                            // refuses read-only files; errors are ignored.
                            if ((fi.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                            {
                                fi.Attributes = FileAttributes.Normal;
                            }
                            fi.Delete();
                        }
                    }
                    catch (Exception)
                    {
                    }
                    /************************************************************************/
                }

            } //BackupInfo更新対象の処理を行う

            ds.Clear();
            dt.Clear();

            // No completion message is logged after a stop request; the second message says failed
            // files will be retried next time.
            if (!this.BackupStop)
            {
                if (bUpOK)
                {
                    this.SetLogFile("バックアップファイルのアップロードを完了しました。", false);
                }
                else
                {
                    this.SetLogFile("バックアップファイルのアップロードを完了しました。今回アップロードできなかったファイルは、次回再アップロードを試行します。", false);
                }
            }

            //容量不足でスキップしたPC設定は処理済みにする
            if (bPluqSendCab)
            {
                // Skipped Settings rows get switch 9 so they drop out of the pending counts and
                // are not uploaded on retry.
                this.m_DbAccess.ExecuteSQL("update BackupInfo set switch = 9 where category = '" + this.m_Config.Settings + "'");
            }

            return bUpOK;
        }

        public void UploadCancel()
        {
            // Forwards the stop request to the client's upload in progress.
            this.m_Client.UploadCancel();
        }


        //オンラインストレージ上のファイル存在確認
        private bool OnlineFileExist(string sAccessToken, string sContainerUrl, string sDisplayName)
        {

            // Linear search of the folder's file items for an exact display name match, using
            // culture-aware string comparison.
            Content c = this.m_Client.GetContents(sAccessToken, sContainerUrl);
            for (int i = 0; i < c.FileItems.Count(); i++)
            {
                if (0 == c.FileItems.ElementAt(i).DisplayName.CompareTo(sDisplayName))
                {
                    return true;
                }
            }

            return false;

        }
        private bool OnlineFolderExist(string sAccessToken, string sContainerUrl, string sDisplayName)
        {

            // Same search as OnlineFileExist but over subfolder items.
            Content c = this.m_Client.GetContents(sAccessToken, sContainerUrl);
            for (int i = 0; i < c.CollectionItems.Count(); i++)
            {
                if (0 == c.CollectionItems.ElementAt(i).DisplayName.CompareTo(sDisplayName))
                {
                    return true;
                }
            }

            return false;

        }

        //オンラインストレージ上のファイルURLを取得する。
        //folderURLからcontentsUrlを作る
        private string GetFileReferUrl(string sAccessToken, string sContainerUrl, string sDisplayName)
        {
            string sRefer = string.Empty;

            // Lists the folder through its contents sub-URL. Returns the Ref of the first file
            // whose display name matches, or an empty string when none does.
            Content c = this.m_Client.GetContents(sAccessToken, sContainerUrl + "/contents");
            for (int i = 0; i < c.FileItems.Count(); i++)
            {
                if (0 == c.FileItems.ElementAt(i).DisplayName.CompareTo(sDisplayName))
                {
                    sRefer = c.FileItems.ElementAt(i).Ref.ToString();
                    return sRefer;
                }
            }

            return sRefer;

        }

        /**********************************
         * バックアップ情報を更新する
         *****
         * ARG1:更新対象のキー
         * ARG2:オンラインストレージ格納先
         * ARG3:オンラインストレージ格納ファイル
         * ARG4:バックアップファイルの状態
         **********************************/
        public bool SaveUploadInfo(string sKey, string sContainer, string sRefer, int sw)
        {
            string sql = string.Empty;

            // Switch 1 or 2 stores the online location and sets switch 9 with a timestamp; switch
            // 3 removes the row.
            if (3 > sw)
            {
                // Single quotes in the URLs are doubled here, while sKey must already be escaped
                // by the caller.
                sql = "update BackupInfo set container='" + sContainer.Replace("'", "''") + "', ";
                sql = sql + "refer ='" + sRefer.Replace("'", "''") + "' ,";
                sql = sql + "switch = 9, [update] = getDate()";
            }
            else
            {
                sql = "delete from BackupInfo";
            }
            sql = sql + " where fullname = '" + sKey + "'";

            // Only a negative DbAccess return is failure, so a key that matches no row still
            // returns true.
            if (0 > this.m_DbAccess.ExecuteSQL(sql))
            {
                return false;
            }
            return true;
        }

        //設定変更されているフォルダを削除フォルダへ移動する
        public bool DeleteChangePathFolders(string sAccessToken, ContainerInfo cInfo)
        {
            ArrayList sql = new ArrayList();

            //ピクチャフォルダの移動処理
            if (this.isPathChanged(this.m_Config.Pictures))
            {
                // isPathChanged clears the flag as it reads it. After a successful move, that
                // category's rows are deleted so its files are uploaded again under the new
                // settings.
                if (this.MoveContainerToDelete(sAccessToken, cInfo,this.m_Config.Pictures))
                {
                    this.m_DbAccess.ExecuteSQL("delete from BackupInfo where category ='" + this.m_Config.Pictures + "'");
                }
            }

            //動画フォルダの移動処理
            if (this.isPathChanged(this.m_Config.Movies))
            {
                if (this.MoveContainerToDelete(sAccessToken, cInfo, this.m_Config.Movies))
                {
                    this.m_DbAccess.ExecuteSQL("delete from BackupInfo where category ='" + this.m_Config.Movies + "'");
                }
            }

            //音楽フォルダの移動処理
            if (this.isPathChanged(this.m_Config.Music))
            {
                if (this.MoveContainerToDelete(sAccessToken, cInfo, this.m_Config.Music))
                {
                    this.m_DbAccess.ExecuteSQL("delete from BackupInfo where category ='" + this.m_Config.Music + "'");
                }
            }

            //文書フォルダフォルダの移動処理
            if (this.isPathChanged(this.m_Config.Documents))
            {
                if (this.MoveContainerToDelete(sAccessToken, cInfo,this.m_Config.Documents))
                {
                    this.m_DbAccess.ExecuteSQL("delete from BackupInfo where category ='" + this.m_Config.Documents + "'");
                }
            }

            // Returns true whatever the individual moves did; failures appear only in the log.
            return true;


        }

        private bool MoveContainerToDelete(string sAccessToken, ContainerInfo cInfo,string sType)
        {
            try
            {
                // A category folder that does not exist online is skipped and counts as success
                // without a log line.
                UserInfo uiInfo = this.m_Client.GetUserInfo(sAccessToken);
                string sContainer = this.m_Client.GetContainerUrl(sAccessToken, this.m_Config.OnlineRootName + "\\"
                        + sType, cInfo.Contents, false);
                if (0 < sContainer.Length)
                {
                    ContainerInfo ci = this.m_Client.GetContainerInfo(sAccessToken, sContainer);
                    // Moves the whole category folder into the user's Deleted folder.
                    this.m_Client.UpdateFolderInfo(sAccessToken, ci, sContainer, uiInfo.Deleted);

                    this.SetLogFile("設定が変更された[" + this.m_Config.OnlineRootName + "\\" + sType + "]フォルダを削除フォルダへ移動しました。", false);
                }
            }
            catch (Exception)
            {
                this.SetLogFile("設定が変更された[" + this.m_Config.OnlineRootName + "\\" + sType + "]フォルダを削除フォルダへ移動できませんでした。", false);
                return false;
            }
            return true;
        }

        //アップグレード処理：旧バージョンのアプリを利用していた場合は旧格納フォルダの情報をリネームする
        private bool MoveContainerUpgraded(string sAccessToken, ContainerInfo cInfo, string sType)
        {
            // Renames root\<sType> to <sType>old under the root folder; both folders have to be
            // found.
            bool bSuccess = false;
            string sPicturesUrl;
            string sPicturesOldUrl;
            string sMsg = string.Empty;

            try
            {
                UserInfo uiInfo = this.m_Client.GetUserInfo(sAccessToken);
                sPicturesUrl = this.m_Client.GetContainerUrl(sAccessToken, this.m_Config.OnlineRootName + "\\"
                        + sType, cInfo.Contents, false);
                sPicturesOldUrl = this.m_Client.GetContainerUrl(sAccessToken, this.m_Config.OnlineRootName
                        , cInfo.Contents, false);
                if (0 < sPicturesUrl.Length && 0 < sPicturesOldUrl.Length)
                {
                    // The folder info is fetched, its display name changed, then written back with
                    // the root folder as parent.
                    ContainerInfo ci = this.m_Client.GetContainerInfo(sAccessToken, sPicturesUrl);
                    ci.DisplayName = sType + "old";
                    this.m_Client.UpdateFolderInfo(sAccessToken, ci, sPicturesUrl, sPicturesOldUrl);
                    
                    sMsg = "旧バージョンの[" + sType + "]フォルダを[" + sType + "old]へリネームしました。";
                    this.SetLogFile(sMsg, false);
                    
                    bSuccess = true;
                }

            }
            catch (Exception)
            {
                sMsg = "旧バージョンの[" + sType + "]フォルダを[" + sType + "old]へリネームできませんでした。";
            }
            // False both on error and when either folder lookup returned empty.
            return bSuccess;
        }
            #endregion

        #region BackupInfoテーブル更新

        /// <summary>
        /// Rebuilds the staging table in one transaction. With bUpdate true it then reconciles
        /// BackupInfo against that table in a second one.
        /// </summary>
        public bool UpdateBackupFileList(bool bUpdate)
        {
            bool bchk = false;

            //処理対象テーブルを空にする。
            ArrayList sql = new ArrayList();
            // The staging table is emptied in the same transaction as the inserts, so a failed
            // rebuild leaves the old list in place.
            sql.Add("delete from BackupInfoNew");

            //Pictureフォルダ格納ファイルsql作成
            sql.AddRange(CreateSqlNewList(m_Config.Pictures));

            //Movieフォルダ格納ファイルsql作成
            sql.AddRange(CreateSqlNewList(m_Config.Movies));

            //Musicフォルダ格納ファイルsql作成
            sql.AddRange(CreateSqlNewList(m_Config.Music));

            //Documentsフォルダ格納ファイルsql作成
            sql.AddRange(CreateSqlNewList(m_Config.Documents));

            //Settingsフォルダ格納ファイルsql作成
            sql.AddRange(CreateSqlNewList(m_Config.Settings));

            //外部コールによる中止
            if (this.BackupStop)
            {
                // A stop request during scanning returns true without running either transaction,
                // so no table changes.
                return true;
            }

            //変更対象適応・Delete・ファイル追加：Tmp&ファイル削除
            if (0 <= this.m_DbAccess.ExecuteTransSQL((string[])sql.ToArray(typeof(string))))
            {
                bchk = true;
            }

            //一覧更新時の場合は一時テーブルの判定更新処理を行う。
            if (false == bUpdate)
            {
                // With bUpdate false only the staging list is refreshed, which is all
                // CopyToLocalStrage and the local counts need.
                return bchk;
            }

            if (bchk)
            {
                sql.Clear();
                // Built from the staging rows just committed, so it has to run after the first
                // transaction succeeds.
                sql = CreateSqlUploadList();

                //外部コールによる中止
                if (this.BackupStop)
                {
                    return true;
                }

                //変更対象適応・Delete・ファイル追加：Tmp&ファイル削除
                if (0 <= this.m_DbAccess.ExecuteTransSQL((string[])sql.ToArray(typeof(string))))
                {
                    bchk = true;
                }
                else
                {
                    bchk = false;
                }
            }
            return bchk;
        }

        //BackupInfoTmpテーブルバックアップ対象ファイル情報格納比較処理
        private ArrayList CreateSqlUploadList()
        {
            // Returns statements only. The caller runs them as one transaction, so the blanket
            // update and the per-file corrections commit together.
            ArrayList sql = new ArrayList();

            //switchをいったん全部古いものにしちゃう。
            string templete = "update BackupInfo set switch = 3, [update] = getDate()";
            // Marks every row as gone. The statements added below move files still present back to
            // 0, 1 or 2, and rows left at 3 are removed online on the next upload.
            sql.Add(templete);

            templete = "select * from BackupInfoNew";
            DataSet ds = this.m_DbAccess.GetDataSet(templete, "NEWLIST");
            DataTable dt = ds.Tables["NEWLIST"];

            foreach (DataRow r in dt.Rows)
            {

                //外部コールによる中止
                if (this.BackupStop)
                {
                    // Stopping here keeps the blanket update in the list; the caller checks
                    // BackupStop again before running it.
                    break;
                }

                // One query per staging row to find the matching BackupInfo row by escaped full
                // name.
                templete = "select * from BackupInfo where fullname='"
                    + this.m_Config.SetEscapeSql(r["fullname"].ToString()) + "'";

                DataSet ds2 = this.m_DbAccess.GetDataSet(templete, "LIST");

                // File not yet tracked: inserted with switch 1 and empty refer and container, so
                // it is uploaded as new.
                if (ds2.Tables["LIST"].Rows.Count <= 0)
                {
                    //新規追加ファイルとして該当フォルダの最大値を取得、同ファイル名が存在しない場合は追加する。
                    templete = "insert into BackupInfo(";
                    templete += "fullname, ";
                    templete += "category, ";
                    templete += "displayname, ";
                    templete += "mediatype, ";
                    templete += "tstamp, ";
                    templete += "size, ";
                    templete += "refer, ";
                    templete += "container, ";
                    templete += "savepath, ";
                    templete += "reserve_int, ";
                    templete += "reserve_str, ";
                    templete += "reserve_date, ";
                    templete += "switch, ";
                    templete += "[update], ";
                    templete += "[create]";
                    templete += ")values(";
                    templete = templete + "'" + this.m_Config.SetEscapeSql(r["fullname"].ToString()) + "', ";
                    templete = templete + "'" + r["category"].ToString() + "', ";
                    templete = templete + "'" + this.m_Config.SetEscapeSql(System.IO.Path.GetFileName(r["fullname"].ToString())) + "', ";
                    templete = templete + "'" + r["mediatype"].ToString() + "', ";
                    // Timestamp and size are read again from disk here rather than taken from the
                    // staging row.
                    templete = templete + "'" + this.m_SInfo.GetFileTimeStamp(this.m_Config.RemoveEscapeSql(r["fullname"].ToString())).ToString() + "', ";
                    templete = templete + this.m_SInfo.GetFileSize(this.m_Config.RemoveEscapeSql(r["fullname"].ToString())) + ",";
                    templete += "'', ";
                    templete += "'', ";
                    templete = templete + "'" + this.m_Config.SetEscapeSql(r["savepath"].ToString()) + "', ";
                    templete += "NULL,";
                    templete += "NULL,";
                    templete += "NULL,";
                    templete += "1,";
                    templete += "getDate(),";
                    templete += "getDate())";
                    sql.Add(templete);
                }
                else
                {
                    // Only the first matching row is used; the break after it ignores any further
                    // match.
                    DataTable dt2 = ds2.Tables["LIST"];

                    //DBにデータが存在していた場合 --- 処理しているファイルに対して１
                    foreach (DataRow r2 in dt2.Rows)
                    {

                        //Size が異なっていた場合データを更新する。
                        if ((ulong.Parse(r["size"].ToString())
                            != ulong.Parse(r2["size"].ToString())) 
                            || (0 != r["tstamp"].ToString().CompareTo(r2["tstamp"].ToString())
                            ) || 0 >= r2["refer"].ToString().Length || 0 >= r2["container"].ToString().Length)
                        {
                            // A different size or timestamp, or a missing refer or container,
                            // forces a new upload, while an unchanged, fully recorded file only
                            // gets its switch reset.
                            templete = "update BackupInfo set ";
                            templete = templete + "tstamp = '" + r["tstamp"].ToString() + "', ";
                            templete = templete + "size = " + r["size"].ToString() + ", ";
                            // Never uploaded becomes switch 1 even when unchanged; uploaded and
                            // changed becomes 2. For example, stored size 1000 with a refer and a
                            // new size of 1200 gives 2.
                            if (0 >= r2["refer"].ToString().Length || 0 >= r2["container"].ToString().Length)
                            {
                                //格納先が未登録の場合は switch が upload。
                                templete = templete + "switch = 1, ";
                            }
                            else
                            {
                                //上記以外で反映するべきものは switch が update。
                                templete = templete + "switch = 2, ";
                            }
                            templete = templete + "[update] = getDate() ";
                            templete = templete + "where fullname = '" + this.m_Config.SetEscapeSql(r["fullname"].ToString()) + "'";
                        }
                        else
                        {
                            //変更がない場合は一覧に反映するだけなのでswichは通常。
                            templete = "update BackupInfo set ";
                            // Unchanged and already stored: switch 0 keeps it out of the upload
                            // pass.
                            templete = templete + "switch = 0, ";
                            templete = templete + "[update] = getDate() ";
                            templete = templete + "where fullname = '" + this.m_Config.SetEscapeSql(r["fullname"].ToString()) + "'";
                        }
                        sql.Add(templete);
                        break;
                    }
                    ds2.Clear();
                    dt2.Clear();
                }
                
            }

            ds.Clear();
            dt.Clear();
            return sql;
        }
        //BackupInfoTmpテーブルバックアップ対象ファイル情報格納比較処理
        private ArrayList CreateSqlNewList(string sType)
        {

            // Collects files under every Root folder of the category and turns them into staging
            // inserts.
            string templete = string.Empty;
            string[] picturesPathList = null;
            string[] picturesFileList = null;

            // iFileList holds paths from all Root rows. iFilter holds, for each path at the same
            // index, the position of the Root row it came from.
            ArrayList iFileList = new ArrayList(); //ファイル一覧と紐づくパスのコンテナ紐付けのためのリスト
            int iLine = 0; //トランザクション内容の数を格納する

            //外部コールによる中止
            ArrayList emptyList = new ArrayList();
            if (this.BackupStop)
            {
                return emptyList;
            }

            #region Common
            //2. DB読み出しに必要なキーを取り出し、バックアップファイル情報を生成する。
            //値を格納
            //1.格納先の一覧を取り出す
            templete = "select * from Config where settingname='Root' and category='" + sType + "' order by set_num2";

            // Root rows in set_num2 order, so iLine below matches that order.
            DataSet ds = this.m_DbAccess.GetDataSet(templete, "SEACHPATH");
            DataTable dt = ds.Tables["SEACHPATH"];

            //バックアップファイルをFetchして、Itemにconfigからファイルを値を格納してListにAddする。
            //1つのAddタグによるItemは格納先のフォルダを解析して作成したArray分で構成する。
            ArrayList iFilter = new ArrayList();
            foreach (DataRow r in dt.Rows)
            {

                //ファイルが配置されているディレクトリを取得する(特定フォルダー以下は除く)
                string sFolder = r["set_str1"].ToString();
                // A three-character root such as D:\ is shortened to D: before being passed to
                // SearchInfo.
                if (3 == sFolder.Length)
                {
                    sFolder = sFolder.Substring(0, 2);
                }

                // An empty root path clears sType, which falls to the final else branch and
                // returns an empty list for the whole category.
                if (sFolder.Length <= 0)
                {
                    sType = "";
                }

                sFolder = this.m_Config.RemoveEscapeSql(sFolder);

                // Each category has its own SearchInfo lister; an unknown category returns no
                // statements.
                if (sType.CompareTo(this.m_Config.Pictures) == 0)
                {
                    picturesFileList = this.m_SInfo.GetPicturesFileList(sFolder);
                }
                else if (sType.CompareTo(this.m_Config.Movies) == 0)
                {
                    picturesFileList = this.m_SInfo.GetMoviesFileList(sFolder);
                }
                else if (sType.CompareTo(this.m_Config.Music) == 0)
                {
                    picturesFileList = this.m_SInfo.GetMusicFileList(sFolder);
                }
                else if (sType.CompareTo(this.m_Config.Documents) == 0)
                {
                    picturesFileList = this.m_SInfo.GetDocumentsFileList(sFolder);
                }
                else if (sType.CompareTo(this.m_Config.Settings) == 0)
                {
                    picturesFileList = this.m_SInfo.GetSettingsFileList(sFolder);
                }
                else
                {
                    //Checked MSGのエラー
                    return emptyList;
                }

                // A null result adds no files, but iLine still advances so later paths keep their
                // Root row position.
                if (null != picturesFileList)
                {
                    //1) まずは送信対象ファイルのリストコンテナ---------------
                    iFileList.AddRange(picturesFileList);
                    for (int n = 0; n < picturesFileList.Count(); n++)
                    {
                        //コンテナに対象フォルダの数値を格納する。
                        iFilter.Add(iLine);
                    }
                }

                // Position of the next Root row, used as the iFilter value for its files.
                iLine++;
                picturesFileList = null;

            } //認識したフォルダの対象ファイルの格納

            //対象ファイルがない場合は処理しない
            picturesPathList = (string[])iFileList.ToArray(typeof(string));
            if (null == picturesPathList)
            {
                return emptyList;
            }

            // emptyList is passed in as the accumulator, so the list returned is the same object
            // filled by CreateSql.
            return CreateSql(sType, picturesPathList, iFilter, emptyList);
            #endregion
            
        }

        //２．対象ファイルのSQLを作成する。
        private ArrayList CreateSql(string sType, string[] picturesPathList, ArrayList iFilter, ArrayList sqlBackupInfoTmp)
        {
            // Produces one insert into BackupInfoNew per path, all with switch 0.
            string templete = string.Empty;
            for (int iCount = 0; iCount < picturesPathList.Length; iCount++)
            {
                //外部コールによる中止
                if (this.BackupStop)
                {
                    // A stop request ends the loop and keeps the statements built so far.
                    break;
                }

                //ファイル名取得
                if (this.m_Config.UploadFileNameMax <= picturesPathList[iCount].Length)
                {
                    // A path at or above UploadFileNameMax characters is logged and left out, and
                    // bCreateNewSql is set to false.
                    SetLogFile("[" + picturesPathList[iCount] + "]はファイル名が長すぎるためアップロードできません。", false);
                    this.bCreateNewSql = false;
                    continue;
                }

                #region

                templete = "insert into BackupInfoNew(";
                templete += "fullname, ";
                templete += "category, ";
                templete += "displayname, ";
                templete += "mediatype, ";
                templete += "tstamp, ";
                templete += "size, ";
                templete += "refer, ";
                templete += "container, ";
                templete += "savepath, ";
                templete += "reserve_int, ";
                templete += "reserve_str, ";
                templete += "reserve_date, ";
                templete += "switch, ";
                templete += "[update], ";
                templete += "[create]";
                templete += ")values(";
                // Full path and file name are escaped; category and media type are inserted as
                // read.
                templete = templete + "'" + this.m_Config.SetEscapeSql(picturesPathList[iCount]) + "', ";
                templete = templete + "'" + sType + "', ";
                templete = templete + "'" + this.m_Config.SetEscapeSql(System.IO.Path.GetFileName(picturesPathList[iCount])) + "', ";

                //3.ファイルの拡張子を格納
                string sql = "select * from Config where settingname='Filter' ";
                sql = sql + "and category = '" + sType + "' ";
                // Media type comes from the category's Filter row. Other categories match on the
                // extension without its dot, for example photo.JPG matches JPG, and Settings takes
                // the row with set_num2 0.
                if (sType.CompareTo(this.m_Config.Settings) != 0)
                {
                    sql = sql + "and set_str1 = '" + this.m_Config.SetEscapeSql(Path.GetExtension(picturesPathList[iCount]).Replace(".", "")) + "'";
                }
                else
                {
                    sql = sql + "and set_num2 = 0";
                }
                // GetConfigValue's result is inserted as the media type, so a missing filter row
                // yields whatever that call returns when nothing matches.
                templete = templete + "'" + this.m_DbAccess.GetConfigValue(sql, "set_str2") + "', ";

                templete = templete + "'" + this.m_SInfo.GetFileTimeStamp(picturesPathList[iCount]).ToString() + "', ";
                templete = templete + this.m_SInfo.GetFileSize(picturesPathList[iCount]) + ",";

                templete += "'', ";
                templete += "'', ";

                // Only non-Settings files get a savepath; Settings cabs are stored straight under
                // their category folder.
                if (sType.CompareTo(this.m_Config.Settings) != 0)
                {
                    //Regist Conrtainer
                    string sRegistHeaderBase = "select * from Config where settingname = 'Root' and category = '" + sType + "'";
                    string sRegistHeader = sRegistHeaderBase + " and (set_num2 =" + iFilter[iCount] + " or set_num2 is NULL)";

                    //1 config value
                    this.m_DbAccess.GetConfigValue(sRegistHeader, "set_str1");

                    //2 get fullname
                    string sRegistDir = Path.GetDirectoryName(picturesPathList[iCount]);

                    // GetDirectoryName keeps the trailing backslash for a drive root, as in C:\,
                    // so it is removed to avoid a doubled separator.
                    if (sRegistDir.EndsWith("\\"))
                    {
                        sRegistDir = sRegistDir.Substring(0, sRegistDir.Length - 1);
                    }

                    // Replaces the colon and adds a leading backslash. For example, C:\Users\Data
                    // becomes \C_drive\Users\Data, and C:\ becomes \C_drive.
                    sRegistDir = "\\" + sRegistDir.Replace(":", "_drive");
                    if (0 < sRegistDir.Length && !sRegistDir.StartsWith("\\"))
                    {
                        sRegistDir = "\\" + sRegistDir;
                    }

                    // Escaped savepath; CopyToLocalStrage and the upload path append it after the
                    // category name.
                    templete = templete + "'" + m_Config.SetEscapeSql(sRegistDir) + "', ";
                }
                else
                {
                    // Settings rows keep an empty savepath.
                    templete = templete + "'', ";
                }

                templete += "NULL,";
                templete += "NULL,";
                templete += "NULL,";
                // Staging rows always start at switch 0; only BackupInfo uses the other values.
                templete += "0,";
                templete += "getDate(),";
                templete += "getDate())";

                sqlBackupInfoTmp.Add(templete);
            }
            #endregion
            return sqlBackupInfoTmp;
        }

        #endregion

        #region 認証情報

        //アカウント情報取得
        public bool GetAccount(string sMailAddress, string sPassword)
        {
            // Any exception from the account call, not only SugarSyncException, is reported as
            // false.
            try
            {
                this.m_Client.GetAccount(sMailAddress, sPassword, this.m_Config.AccessKey,this.m_Config.PrivateAccessKey);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        //アカウント情報保存
        public bool SaveAccount(string sMailAddress, string sPassword)
        {
            // Both values are encrypted with the configured EncryptionString and saved in one
            // transaction, so the ID and password stay in step.
            ArrayList update = new ArrayList();
            
            string templete = string.Empty;

            // An empty address or password is stored as an empty string, because EncryptString
            // returns empty for empty input.
            templete = "update Config set set_str1='"
                + this.EncryptString(sMailAddress, this.m_Config.EncryptionString)
                + "' where settingname='Account' and category='UserID'";
            update.Add(templete);
            templete = "update Config set set_str1='"
                + this.EncryptString(sPassword, this.m_Config.EncryptionString)
                + "' where settingname='Account' and category='Password'";
            update.Add(templete);

            //アカウントのIDとパスワードを更新する
            if (0 > this.m_DbAccess.ExecuteTransSQL((string[])update.ToArray(typeof(string))))
            {
                return false;
            }
            return true;
        }

        //アクセストークンを取得する。
        public string GetAccessToken(string sUid, string sPwd)
        {
            // First gets a refresh token from the credentials, then swaps it for an access token.
            string sRefreshToken;
            string sAccessToken = string.Empty;
            try
            {
                sRefreshToken = this.m_Client.GetRefreshToken(sUid, sPwd, this.m_Config.ApplicationId, this.m_Config.AccessKey,this.m_Config.PrivateAccessKey);
                if (0 >= sRefreshToken.Length)
                {
                    // Empty results are thrown as SugarSyncException so both steps fail the same
                    // way, with an empty return. Other exception types still propagate.
                    throw new SugarSyncException("RefreshToken error.");
                }
                sAccessToken = this.m_Client.GetAccessToken(this.m_Config.AccessKey, this.m_Config.PrivateAccessKey, sRefreshToken);
                if (0 >= sAccessToken.Length)
                {
                    throw new SugarSyncException("AccessToken error.");
                }
            }
            catch (SugarSyncException)
            {
                sAccessToken = string.Empty;
            }
            return sAccessToken;
        }

        //ユーザ情報を取得
        public UserInfo GetUserInfo(string sAccessToken)
        {
            try
            {
                // Only SugarSyncException is turned into null; any other exception reaches the
                // caller.
                return this.m_Client.GetUserInfo(sAccessToken);
            }
            catch (SugarSyncException)
            {
                return null;
            }
        }

        //フォルダ情報を取得
        public ContainerInfo GetContainerInfo(string sAccessToken, string sFolderUrl)
        {
            try
            {
                // Same null-on-SugarSyncException wrapper as GetUserInfo, for folder information.
                return this.m_Client.GetContainerInfo(sAccessToken, sFolderUrl);
            }
            catch (SugarSyncException)
            {
                return null;
            }
        }


        /*********************
         * Encripto
         ********************/
        public string EncryptString(string sourceString, string password)
        {
            // Empty input returns empty without encrypting. Otherwise the Rijndael defaults apply,
            // with a 256-bit key, 128-bit blocks, CBC and PKCS7 padding, and the result is
            // returned as Base64.
            if (0 >= sourceString.Length)
            {
                return string.Empty;
            }

            //RijndaelManagedオブジェクトを作成
            RijndaelManaged rijndael = new RijndaelManaged();

            //パスワードから共有キーと初期化ベクタを作成
            byte[] key, iv;
            // Key and IV are derived from the password alone, so the same text and password always
            // give the same ciphertext. DecryptString relies on that to rebuild them.
            GenerateKeyFromPassword(password, rijndael.KeySize, out key, rijndael.BlockSize, out iv);
            rijndael.Key = key;
            rijndael.IV = iv;

            //文字列をバイト型配列に変換する
            byte[] strBytes = System.Text.Encoding.UTF8.GetBytes(sourceString);

            //対称暗号化オブジェクトの作成
            ICryptoTransform encryptor = rijndael.CreateEncryptor();
            //バイト型配列を暗号化する
            byte[] encBytes = encryptor.TransformFinalBlock(strBytes, 0, strBytes.Length);
            //閉じる
            encryptor.Dispose();

            //バイト型配列を文字列に変換して返す
            return System.Convert.ToBase64String(encBytes);
        }

        /// <summary>
        /// 復号化
        /// </summary>
        public string DecryptString(string sourceString, string password)
        {
            // Empty input returns empty. Otherwise the Base64 text is decoded, so invalid Base64
            // throws FormatException and a wrong key throws CryptographicException.
            if (0 >= sourceString.Length)
            {
                return string.Empty;
            }

            //RijndaelManagedオブジェクトを作成
            RijndaelManaged rijndael = new RijndaelManaged();

            //パスワードから共有キーと初期化ベクタを作成
            byte[] key, iv;
            // Re-derives the same key and IV as EncryptString from the same password.
            GenerateKeyFromPassword(password, rijndael.KeySize, out key, rijndael.BlockSize, out iv);
            rijndael.Key = key;
            rijndael.IV = iv;

            //文字列をバイト型配列に戻す
            byte[] strBytes = System.Convert.FromBase64String(sourceString);

            //対称暗号化オブジェクトの作成
            ICryptoTransform decryptor = rijndael.CreateDecryptor();
            //バイト型配列を復号化する
            //復号化に失敗すると例外CryptographicExceptionが発生
            byte[] decBytes = decryptor.TransformFinalBlock(strBytes, 0, strBytes.Length);
            //閉じる
            decryptor.Dispose();

            //バイト型配列を文字列に戻して返す
            return System.Text.Encoding.UTF8.GetString(decBytes);
        }

        //パスワードから共有キーと初期化ベクタを作成する
        private void GenerateKeyFromPassword(string password, int keySize, out byte[] key, int blockSize, out byte[] iv)
        {
            //パスワードから共有キーと初期化ベクタを作成する
            //saltを決める
            byte[] salt = System.Text.Encoding.UTF8.GetBytes("PCBackupNavi");
            //Rfc2898DeriveBytesオブジェクトを作成する
            System.Security.Cryptography.Rfc2898DeriveBytes deriveBytes = new System.Security.Cryptography.Rfc2898DeriveBytes(password, salt);
            //反復処理回数を指定する
            deriveBytes.IterationCount = 1000;

            //共有キーと初期化ベクタを生成する
            key = deriveBytes.GetBytes(keySize / 8);
            // Key and IV come in turn from one PBKDF2 stream with 1000 iterations. With the
            // default sizes, the key is the first 32 derived bytes and the IV the next 16.
            iv = deriveBytes.GetBytes(blockSize / 8);
        }

        //ストレージユーザＩＤを取得する
        public string GetUserId()
        {
            // An empty stored value is returned as is. Anything else is decrypted, and decryption
            // errors propagate to the caller.
            string sql = "select * from Config where settingname='Account' and category='UserID'";

            string sVal = this.m_DbAccess.GetConfigValue(sql, "set_str1");

            if (0 >= sVal.Length)
            {
                return sVal;
            }

            return this.DecryptString(sVal, this.m_Config.EncryptionString);
        }

        //ストレージユーザのパスワードを取得する
        public string GetUserPassword()
        {
            // Same read-and-decrypt path as GetUserId, for the Password row.
            string sql = "select * from Config where settingname='Account' and category='Password'";

            string sVal = this.m_DbAccess.GetConfigValue(sql, "set_str1");

            if (0 >= sVal.Length)
            {
                return sVal;
            }

            return this.DecryptString(sVal, this.m_Config.EncryptionString);

        }
#endregion

        #region 外部呼出メソッド

        //ブラウザだけを表示するモードかを判定
        public bool GetBrowzerOnlyStatus()
        {

            // Browser-only mode is set_num2 of Startup/Auto, and an empty value counts as 0,
            // meaning off.
            string strSql = "select * from Config where settingname = 'Startup' and category = 'Auto'";

            string strSetVal = this.m_DbAccess.GetConfigValue(strSql, "set_num2");
            if (0 >= strSetVal.Length)
            {
                strSetVal = "0";
            }

            if (0 == int.Parse(strSetVal))
            {
                return false;
            }

            return true;

        }

        //ｉニュースを取得
        public bool GetTInformation()
        {
            // Clears both news fields before loading, so an earlier result never survives a failed
            // fetch.
            bool bRet = false;
            this.m_sGetTInfoTitle = this.m_sGetTInfoUrl = "";
            XmlDocument xmlDoc = new XmlDocument();
            // With a null resolver, no DTD or other external resource referenced by the feed is
            // fetched.
            xmlDoc.XmlResolver = null;
            XmlElement nodeRDF;
            XmlElement chanel;
            int iCHcount;
            XmlNodeList nl;
            try
            {
                // Only WebException is caught below, so malformed XML or an unexpected layout
                // throws to the caller.
                xmlDoc.Load(this.m_Config.GetInformationUrl);
                nodeRDF = xmlDoc.DocumentElement;
                // The channel is taken to be the first child of the root element; the channel
                // title is then replaced by the first item's title.
                chanel = (XmlElement)nodeRDF.FirstChild;
                for (iCHcount = 0; iCHcount < chanel.ChildNodes.Count; iCHcount++)
                {
                    switch (chanel.ChildNodes[iCHcount].Name)
                    {
                        case "title":
                            this.m_sGetTInfoTitle = chanel.ChildNodes[iCHcount].InnerText;
                            break;
                        case "sy:updatePeriod":
                            break;
                        default:
                            break;
                    }
                }
                nl = nodeRDF.GetElementsByTagName("item");
                for (int itemServe = 0; itemServe < nl.Count; itemServe++)
                {
                    XmlNodeList Items = nl[itemServe].ChildNodes;
                    //Item have 8
                    for (int itemCount = 0; itemCount < Items.Count; itemCount++)
                    {
                        // Of each item's children, only title and link are kept; the other named
                        // elements are read and ignored.
                        if (null != Items[itemCount].InnerText)
                        {
                            switch (Items[itemCount].Name)
                            {
                                case "title":
                                    this.m_sGetTInfoTitle = Items[itemCount].InnerText;
                                    break;
                                case "link":
                                    this.m_sGetTInfoUrl = Items[itemCount].InnerText;
                                    break;
                                case "dc:date":
                                    break;
                                case "description":
                                    break;
                                case "dc:format":
                                    break;
                                case "dc:type":
                                    break;
                                case "dc:description":
                                    break;
                                case "dc:identifier":
                                    break;
                                default:
                                    break;
                            }

                        }
                    }
                    // Only the first item is read, giving the latest entry if the feed lists
                    // newest first.
                    break;
                }
            }
            catch (WebException)
            {
            }
            // Success needs both a title and a link.
            if (0 < this.m_sGetTInfoTitle.Length && 0 < this.m_sGetTInfoUrl.Length)
            {
                bRet = true;
            }
            return bRet;
        }

        //ストレージ情報を登録する
        private string m_sType;
        /// <summary>
        /// Public results of GetTInformation: the news title and link.
        /// </summary>
        public string m_sGetTInfoTitle;
        public string m_sGetTInfoUrl;
        /// <summary>
        /// Maps the storage name to set_num3, 0 for SugarSync and 1 for OneDrive. An unknown name
        /// returns false without writing anything.
        /// </summary>
        public bool SetStorageName(string sName)
        {

            string strSql = "update Config set set_num3 = ";
            if (sName.CompareTo(m_Config.SNSugarSync) == 0)
            {
                strSql += "0 ";
            }
            else if (sName.CompareTo(m_Config.SNOneDrive) == 0)
            {
                strSql += "1 ";
            }
            else
            {
                return false;
            }

            strSql += "where settingname = 'Startup' and category = 'Auto'";

            if (0 > this.m_DbAccess.ExecuteSQL(strSql))
            {
                return false;
            }

            // The cached choice changes only after the database update succeeds.
            this.m_sType = sName;
            return true;
        }

        //ストレージ情報を取得
        public string GetStorageName()
        {

            string strSql = "select * from Config where settingname = 'Startup' and category = 'Auto'";

            // Reverse of SetStorageName. An empty value or any number other than 0 or 1 gives an
            // empty name, and non-numeric text makes int.Parse throw.
            string sSetValue = this.m_DbAccess.GetConfigValue(strSql, "set_num3");

            if (sSetValue.Length <= 0)
            {
                return "";
            }

            if (0 == int.Parse(sSetValue))//0: sugarsync 1:OneDrive
            {
                return this.m_Config.SNSugarSync;
            }
            else if (1 == int.Parse(sSetValue))//0: sugarsync 1:OneDrive
            {
                return this.m_Config.SNOneDrive;
            }

            return "";

        }

        //ストレージ選択を同期ストレージ判定をする
        public bool isSugarSync()
        {

            // Reads the database on every call rather than the cached m_sType.
            string sType = this.GetStorageName();
            if (0 == sType.CompareTo(this.m_Config.SNSugarSync))
            {
                return true;
            }

            return false;
        }


        //ストレージ選択をOneDrive判定をする
        public bool isOneDrive()
        {

            string sType = this.GetStorageName();
            if (0 == sType.CompareTo(this.m_Config.SNOneDrive))
            {
                return true;
            }

            return false;
        }

        //セットアップファイルバージョンアップ時に初期化する
        public bool ResetBackupInfo()
        {
            // Clears every BackupInfo row, so the next reconcile treats all files as new.
            bool bRet = true;
            string sql;

            //バックアップファイル格納先の記録を削除
            sql = "delete from BackupInfo";

            if (0 > this.m_DbAccess.ExecuteSQL(sql))
            {
                bRet = false;
            }
            return bRet;
        }

        //OneDriveのタイムアウト設定時間の経過を管理
        public bool isTimeoutOneDrive(DateTime dtStart)
        {
            // DateTime.MinValue means no run has started, so it never times out.
            bool bRet = false;

            if (DateTime.MinValue == dtStart)
            {
                return bRet;
            }

            string sSql;
            {
                // Builds an unpadded year/month/day hour:minute:second string, for example minute
                // 5 written as 5. The database parses this text.
                sSql = dtStart.Year + "/";
                sSql = sSql + dtStart.Month + "/";
                sSql = sSql + dtStart.Day + " ";
                sSql = sSql + dtStart.Hour + ":";
                sSql = sSql + dtStart.Minute + ":";
                sSql += dtStart.Second;

                // Latest upload completion (switch 9) recorded since the run started.
                sSql = "select top(1) [update] from BackupInfo where (switch = 9 and ([update] >= '" + sSql + "')) ";
                sSql += "order by [update] DESC";

                DataSet ds = this.m_DbAccess.GetDataSet(sSql, "INTERVAL");
                if (null != ds)
                {
                    DataTable dt = ds.Tables["INTERVAL"];
                    // With nothing completed since the start, the timeout is measured from
                    // dtStart. TimeoutOneDrive is compared in minutes.
                    if (dt.Rows.Count <= 0)
                    {
                        //BackupInfoに更新がなかった場合は、バックアップ実行開始日時からの経過時間をチェックしてタイムアウトにする。
                        try
                        {
                            TimeSpan ts = DateTime.Now - dtStart;
                            if (m_Config.TimeoutOneDrive < ts.TotalMinutes)
                            {
                                bRet = true;
                            }
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        // Otherwise the timeout is measured from the latest completion, as idle
                        // time since progress last moved.
                        foreach (DataRow r in dt.Rows)
                        {
                            try
                            {
                                // An unparseable timestamp ends the check as not timed out.
                                DateTime dtLast = DateTime.Parse(r["update"].ToString());
                                TimeSpan ts = DateTime.Now - dtLast;
                                if (m_Config.TimeoutOneDrive < ts.TotalMinutes)
                                {
                                    bRet = true;
                                }
                                break;
                            }
                            catch
                            {
                                break;
                            }
                        }
                    }
                }
            }
            return bRet;
        }
        #endregion

        //何行目まで処理をしたかを格納する
        private int iLocalCount;

        //バックアップ処理対象ファイル一覧総ファイル数。
        public int BFileCountTotal { get; set; }

        //バックアップ対象ファイルの残数
        public int BFileCount(bool bLocal)
        {
            // Local mode counts staging rows until BFileCountTotal is set, then subtracts the
            // copied count; online mode counts rows still marked 1, 2 or 3.
            int iCount = 0;
            string sql;
            
            if (bLocal)
            {
                if (0 >= (BFileCountTotal))
                {
                    // Staging rows are written with switch 0, so this filter counts every staged
                    // file.
                    sql = "select * from BackupInfoNew where switch <> 3";
                }
                else
                {
                    // For example, a total of 100 with 40 copied leaves 60.
                    return (BFileCountTotal - iLocalCount);
                }
            }
            else
            {
                sql = "select * from BackupInfo where switch = 1 or switch = 2 or switch = 3";
            }
            DataSet ds = this.m_DbAccess.GetDataSet(sql, "TEMP");
            DataTable dt = ds.Tables["TEMP"];
            iCount = dt.Rows.Count;
            ds.Clear();
            dt.Clear();
            return iCount;
        }

        //バックアップ対象ファイルの進行度を割合で算出
        public int BFileProgressValue(bool bLocal)
        {
            // Done is total minus remaining, shown as a truncated percentage. For example, a total
            // of 200 with 50 remaining gives 75.
            float progress;
            int iVal;
            int iCount = (this.BFileCountTotal - this.BFileCount(bLocal));
            int iTotalCount = this.BFileCountTotal;
            // Gives 0 when the total is unset, nothing is done yet, or remaining is negative so
            // that done exceeds the total.
            if ((iTotalCount < iCount) || (0 >= iTotalCount) || ((0 >= iCount)))
            {
                iVal = 0;
            }
            else { 
                progress = 100 * ((float)iCount / (float)iTotalCount);
                iVal = (int)progress;
            }
            return iVal;
        }

        //Backup対象の総容量
        public long BFileSaveSize(bool bLocal)
        {
            // Local mode sums the whole staging table; online mode sums only rows waiting for
            // upload or update.
            long uCount = 0;
            string sql;
            if (bLocal)
            {
                sql = "select sum(size) as sz from BackupInfoNew";
            }
            else
            {
                sql = "select sum(size) as sz from BackupInfo where switch = 1 or switch = 2";
            }
            DataSet ds = this.m_DbAccess.GetDataSet(sql, "SIZE");
            DataTable dt = ds.Tables["SIZE"];
            foreach (DataRow r in dt.Rows)
            {
                // SUM returns NULL when no rows match, which leaves the size at 0.
                if (r["sz"] != DBNull.Value)
                {
                    uCount = long.Parse(r["sz"].ToString());
                }
                break;
            }
            ds.Clear(); 
            dt.Clear();
            return uCount;
        }
    }
}
