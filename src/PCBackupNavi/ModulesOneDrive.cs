/*
 * Uploads, updates and deletes backup files on OneDrive according to marks in the BackupInfo
 * table, removes cloud folders of categories whose local path changed, and downloads HIKKOSHI*.cab
 * files. BackupOneDrive and liveConDownloadCabFiles each start a worker thread and return at once;
 * callers poll isThreadActive, set bBackupStop to stop, and read GetResult after a download. Every
 * cloud call goes through LiveCall, which waits out a token refresh on the main form and applies a
 * timeout that liveConCancel can cut short. GetFolderId turns backslash paths into folder IDs and
 * caches them in m_FolderIds, which each operation clears when it begins.
 */
namespace PCBackupNavi
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Net.NetworkInformation;
    using System.Threading;
    using System.Threading.Tasks;
    using Common;
    using FileApi;
    using Microsoft.Live;

    class ModulesOneDrive
    {
        //共通定数
        private BNaviMain       m_fm;
        private Config          m_Config;
        private Modules         m_Module;
        private DbAccess        m_DbAccess;

        //実行中のLive呼び出しを中止する
        private CancellationTokenSource m_Cts;

        //ダウンロード結果
        private bool m_bResult;

        //ストレージ格納ルート名
        private string m_sOnlineRootName;

        //フォルダのパスとIDの対応（バックアップ1回分）
        private Dictionary<string, string> m_FolderIds = new Dictionary<string, string>();

        //バックアップ・ダウンロードを中止する
        public bool bBackupStop { get; set; }

        //スレッド実行中はtrue
        public bool isThreadActive { get; private set; }

        //ディスクスペースが足りない場合はtrue
        public bool bNotDiskSpace { get; set; }

        //コンストラクタ
        public ModulesOneDrive(BNaviMain fm)
        {
            this.m_fm = fm;
            this.m_Config = new Config();
            this.m_Module = new Modules();
            this.m_DbAccess = new DbAccess();

            this.m_sOnlineRootName = m_Config.OnlineRootName;
        }

        #region クラウド上の作成処理

        /****************************************************
         *  BackupInfoにUpdate等のマークが設定されている対象を
         *  マークに応じてOneDriveへUpload・Deleteを実行します。（スレッド）
         ****************************************************/
        public void BackupOneDrive()
        {
            // Set before the thread starts, so a caller polling right after this returns already
            // sees the upload as running; the worker's finally block clears it.
            this.isThreadActive = true;
            this.bNotDiskSpace = false;

            Thread t = new Thread(BackupOneDriveProc);
            t.Start();
        }

        private void BackupOneDriveProc()
        {
            string sql;
            bool bUpOK = true; //Upload処理がすべて成功した場合True

            try
            {
                this.m_FolderIds.Clear();

                //BackupInfo更新対象の処理を行う
                sql = "select * from BackupInfo where switch = 1 or switch = 2 or switch = 3 order by size";
                // Switch values 1, 2 and 3 are pending upload, update and delete; ordering by size
                // sends smaller files first.
                DataSet ds = this.m_DbAccess.GetDataSet(sql, "LIST");
                DataTable dt = ds.Tables["LIST"];
                foreach (DataRow r in dt.Rows)
                {
                    // A lost network or a stop request ends the whole loop, and rows not yet
                    // reached are not recorded.
                    if (!NetworkInterface.GetIsNetworkAvailable())
                    {
                        this.m_Module.SetLogFile("ネットワークに接続できませんでした。", false);
                        break;
                    }

                    if (this.bBackupStop)
                    {
                        break;
                    }

                    // sFullName is the unescaped local path used for file access, while sKey is
                    // the SQL-escaped form that SaveUploadInfo uses to identify the row.
                    string sFullName = this.m_Config.RemoveEscapeSql(r["fullname"].ToString());
                    string sKey = this.m_Config.SetEscapeSql(r["fullname"].ToString());
                    string sUpContainer = string.Empty;
                    string sUpRefer = string.Empty;

                    //mark=1:Upload, 2:Update, 3:Delete
                    int iMark = int.Parse(r["switch"].ToString());
                    // A delete mark removes the cloud item by its stored refer ID when there is
                    // one. A failed delete is ignored and the row is recorded with mark 3 either
                    // way, so it never turns bUpOK false.
                    if (3 == iMark)
                    {
                        //オンラインストレージのファイルを削除する。
                        try
                        {
                            if (0 < r["refer"].ToString().Length)
                            {
                                this.LiveCall((c, ct) => c.DeleteAsync(r["refer"].ToString(), ct));
                            }
                        }
                        catch (Exception)
                        {
                        }
                        this.m_Module.SaveUploadInfo(sKey, sUpContainer, sUpRefer, iMark);
                        continue;
                    }

                    try
                    {
                        //ファイルの存在確認
                        if (!File.Exists(sFullName))
                        {
                            // A local file that has vanished is recorded with mark 3 and an empty
                            // container and refer, the same as a delete.
                            this.m_Module.SaveUploadInfo(sKey, sUpContainer, sUpRefer, 3);
                            continue;
                        }

                        //ファイルサイズの上限チェック
                        ulong uSize = ulong.Parse(r["size"].ToString());
                        // A file over OneDriveFileSizeMax is only logged; the row is not recorded
                        // and bUpOK stays true.
                        if (this.m_Config.OneDriveFileSizeMax < uSize)
                        {
                            this.m_Module.SetLogFile("[" + sFullName + "]は100MBを超えているため、バックアップ処理をスキップしました。", false);
                            continue;
                        }

                        //空き容量チェック
                        IDictionary<string, object> quota = this.LiveCall((c, ct) => c.GetAsync(this.m_Config.OneDriveRootPath + "/quota", ct)).Result;
                        // The quota is fetched again for each file and compared with the row's
                        // size. For example, 5000 available and a size of 6000 skips the file and
                        // sets bNotDiskSpace.
                        if (ulong.Parse(quota["available"].ToString()) < uSize)
                        {
                            string sErrMsg = "クラウド上の空き容量が不足しています。";
                            sErrMsg = sErrMsg + "[" + sFullName + "]のバックアップ処理をスキップしました。";
                            this.m_Module.SetLogFile(sErrMsg, false);
                            this.bNotDiskSpace = true;
                            //容量不足でスキップしたPC設定は処理済みにする
                            if (0 == r["category"].ToString().CompareTo(this.m_Config.Settings))
                            {
                                // Only Settings rows are recorded when space runs out; rows of
                                // other categories are left unrecorded.
                                this.m_Module.SaveUploadInfo(sKey, sUpContainer, sUpRefer, iMark);
                            }
                            continue;
                        }

                        //格納先フォルダ
                        string sFolderId = this.GetFolderId(this.m_Config.OneDriveRootName + "\\" + this.m_sOnlineRootName + "\\"
                            + r["category"].ToString() + this.m_Config.RemoveEscapeSql(r["savepath"].ToString()), true);

                        //OneDriveへupload（上書き）
                        using (Stream stream = File.OpenRead(sFullName))
                        {
                            // The target folder, built from OneDriveRootName, the online root, the
                            // category and the row's savepath, is found or created first. The
                            // upload then overwrites any file with the same name, and the returned
                            // id is recorded as the refer, with the folder ID as the container.
                            sUpRefer = this.LiveCall((c, ct) => c.UploadAsync(sFolderId, this.m_Config.RemoveEscapeSql(r["displayname"].ToString()),
                                stream, OverwriteOption.Overwrite, ct)).Result["id"].ToString();
                        }
                        sUpContainer = sFolderId;
                    }
                    catch (Exception)
                    {
                        // A failure in the checks, the folder lookup or the upload is logged and
                        // the file skipped. This includes the cancellation that LiveCall throws on
                        // a stop. bUpOK turns false, which selects the closing log message about
                        // retrying.
                        bUpOK = false;
                        this.m_Module.SetLogFile("[" + sFullName + "]はアップロードできませんでした。", false);
                        continue;
                    }

                    //バックアップファイルの格納先を記録する。
                    if (this.m_Module.SaveUploadInfo(sKey, sUpContainer, sUpRefer, iMark))
                    {
                        //バックアップに成功したPC設定のCabファイルのみ削除する。
                        if (0 == r["category"].ToString().CompareTo(this.m_Config.Settings))
                        {
                            try
                            {
                                // The local Settings Cab file is removed only after its upload has
                                // been recorded, and a failure to delete it is ignored.
                                File.Delete(sFullName);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }

                ds.Clear();
                dt.Clear();

                if (!this.bBackupStop)
                {
                    if (bUpOK)
                    {
                        this.m_Module.SetLogFile("バックアップファイルのアップロードを完了しました。", false);
                    }
                    else
                    {
                        this.m_Module.SetLogFile("バックアップファイルのアップロードを完了しました。今回アップロードできなかったファイルは、次回再アップロードを試行します。", false);
                    }
                }
            }
            finally
            {
                // Cleared in finally, so pollers see the thread end even if the query or logging
                // throws.
                this.isThreadActive = false;
            }
        }

        //設定変更されているフォルダをOneDriveから削除する
        public void DeleteChangePathFolders()
        {
            // Runs on the caller's thread. For each of the four media categories whose path
            // setting changed, it finds the cloud folder without creating it, deletes the folder
            // if found, and then records every BackupInfo row of that category with mark 3.
            string[] sTypes = { this.m_Config.Pictures, this.m_Config.Movies, this.m_Config.Music, this.m_Config.Documents };
            this.m_FolderIds.Clear();

            foreach (string sType in sTypes)
            {
                if (!this.m_Module.isPathChanged(sType))
                {
                    continue;
                }
                string sFolder = this.m_sOnlineRootName + "\\" + sType;
                try
                {
                    string sId = this.GetFolderId(this.m_Config.OneDriveRootName + "\\" + sFolder, false);
                    // A null ID means the folder is not online, so nothing is deleted, but the
                    // rows are still recorded below.
                    if (null != sId)
                    {
                        this.LiveCall((c, ct) => c.DeleteAsync(sId, ct));
                        this.m_Module.SetLogFile("設定が変更された[" + sFolder + "]フォルダを削除しました。", false);
                    }
                }
                catch (Exception)
                {
                    // If the lookup or delete fails, that category's rows are left unrecorded.
                    this.m_Module.SetLogFile("設定が変更された[" + sFolder + "]フォルダを削除できませんでした。", false);
                    continue;
                }

                //そのカテゴリのバックアップ情報を削除する
                DataSet ds = this.m_DbAccess.GetDataSet("select * from BackupInfo", "LIST");
                foreach (DataRow r in ds.Tables["LIST"].Rows)
                {
                    if (0 == r["category"].ToString().CompareTo(sType))
                    {
                        this.m_Module.SaveUploadInfo(this.m_Config.SetEscapeSql(r["fullname"].ToString()), string.Empty, string.Empty, 3);
                    }
                }
                ds.Clear();
            }
        }

        #endregion

        #region PC設定のダウンロード

        //'\'区切りのonlinePathにあるHIKKOSHI*.cabをすべてダウンロードする（スレッド）
        public void liveConDownloadCabFiles(string sDownloadPath, string sOnlinePath)
        {
            // Flag and result are reset before the thread starts, so a poller never takes a
            // previous run's result for this one.
            this.isThreadActive = true;
            this.m_bResult = false;

            Thread t = new Thread(() => DownloadCabFilesProc(sDownloadPath, sOnlinePath));
            t.Start();
        }

        private void DownloadCabFilesProc(string sDownloadPath, string sOnlinePath)
        {
            bool bResult = true;
            try
            {
                this.m_FolderIds.Clear();
                // The online folder is looked up without creating it, and only its direct children
                // are examined.
                foreach (IDictionary<string, object> item in this.GetItems(this.GetFolderId(sOnlinePath, false)))
                {
                    if (this.bBackupStop)
                    {
                        break;
                    }
                    string sName = item["name"].ToString();
                    // Only files whose names start with HIKKOSHI and end with .cab, ignoring case,
                    // are taken. For example, hikkoshi_01.CAB matches, but a folder named
                    // HIKKOSHI.cab does not.
                    if (0 != item["type"].ToString().CompareTo("file")
                        || !sName.StartsWith("HIKKOSHI", StringComparison.OrdinalIgnoreCase)
                        || !sName.EndsWith(".cab", StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    LiveDownloadOperationResult res = this.LiveCall((c, ct) => c.DownloadAsync(item["id"] + "/content", ct));
                    using (Stream fs = File.Create(Path.Combine(sDownloadPath, sName)))
                    {
                        res.Stream.CopyTo(fs);
                    }
                }
            }
            catch (Exception)
            {
                // Any failure ends the loop and makes the result false, including the stop
                // exception from LiveCall. A stop seen at the top of the loop breaks out with the
                // result still true.
                bResult = false;
            }
            // The result is stored before the active flag is cleared, so a caller waiting for
            // isThreadActive to turn false reads the final value.
            this.m_bResult = bResult;
            this.isThreadActive = false;
        }

        //ダウンロード結果（すべてダウンロードできた場合true）
        public bool GetResult()
        {
            return this.m_bResult;
        }

        #endregion

        #region Live呼び出し

        //実行中のLive呼び出しを中止する
        public void liveConCancel()
        {
            // m_Cts is read once into a local, so the check and Cancel use the same instance even
            // if LiveCall replaces m_Cts meanwhile.
            CancellationTokenSource cts = this.m_Cts;
            if (null != cts)
            {
                cts.Cancel();
            }
        }

        //Live呼び出し（TimeoutOneDrive秒で打ち切る）
        private T LiveCall<T>(Func<LiveConnectClient, CancellationToken, Task<T>> call)
        {
            //トークン更新中は待つ
            for (int i = 0; this.m_fm.bRefresh && i < this.m_Config.TimeoutOneDrive * 10; i++)
            {
                // Polls every 100 ms while the main form refreshes its token, for at most
                // TimeoutOneDrive*10 rounds, then calls anyway. For example, a timeout of 30 waits
                // up to 300 × 100 ms = 30 s.
                Thread.Sleep(100);
            }
            if (this.bBackupStop)
            {
                // A stop request surfaces as an exception, which each caller's catch block handles
                // like any other failure.
                throw new OperationCanceledException();
            }
            // Each call gets a fresh source that cancels itself after TimeoutOneDrive seconds,
            // converted here to milliseconds. It is kept in m_Cts so liveConCancel can stop it
            // early.
            this.m_Cts = new CancellationTokenSource(this.m_Config.TimeoutOneDrive * 1000);
            // Blocking on Result makes the call synchronous on the worker thread, and a failed or
            // cancelled task throws an AggregateException.
            return call(this.m_fm.liveConnectClient, this.m_Cts.Token).Result;
        }

        //フォルダ内の一覧を取得する
        private List<object> GetItems(string sFolderId)
        {
            return (List<object>)this.LiveCall((c, ct) => c.GetAsync(sFolderId + "/files", ct)).Result["data"];
        }

        //'\'区切り（Monoでは'/'も混じる）のパスのフォルダIDを取得する（bCreate:ない場合は作成する、作成しない場合はnull）
        private string GetFolderId(string sPath, bool bCreate)
        {
            // The walk starts at OneDriveRootPath and goes one segment at a time, so an empty path
            // returns the root path itself.
            string sId = this.m_Config.OneDriveRootPath;
            string sKey = string.Empty;
            // Both separators split the path and empty segments are dropped. For example, A\\B/
            // and A/B both give the segments A and B.
            foreach (string sName in sPath.Split(new char[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // The cache key is the path so far with a leading backslash, such as \A and then
                // \A\B. A cached prefix skips the listing call for that level.
                sKey = sKey + "\\" + sName;
                if (this.m_FolderIds.ContainsKey(sKey))
                {
                    sId = this.m_FolderIds[sKey];
                    continue;
                }

                string sChild = null;
                foreach (IDictionary<string, object> item in this.GetItems(sId))
                {
                    // A child matches only when its type is folder and its name is equal under
                    // string CompareTo, which is culture-sensitive and case-sensitive; files with
                    // the same name are ignored.
                    if (0 == item["name"].ToString().CompareTo(sName) && 0 == item["type"].ToString().CompareTo("folder"))
                    {
                        sChild = item["id"].ToString();
                        break;
                    }
                }
                if (null == sChild)
                {
                    if (!bCreate)
                    {
                        // With bCreate false, a missing segment ends the walk with null and
                        // nothing is cached for it.
                        return null;
                    }
                    string sParent = sId;
                    // Posting the name under the parent creates the folder, and its returned id is
                    // used for the next level.
                    sChild = this.LiveCall((c, ct) => c.PostAsync(sParent, new Dictionary<string, object> { { "name", sName } }, ct)).Result["id"].ToString();
                }
                this.m_FolderIds[sKey] = sChild;
                sId = sChild;
            }
            return sId;
        }

        #endregion
    }
}
