/*
 * Downloads the saved PC settings files on a background thread while this window shows a marquee
 * bar and waits for it. The constructor stores its arguments in static fields, starts
 * DownloadProcMain and enables a one-second timer. The worker either runs GetSettingFile for
 * SugarSync or hands the OneDrive case to ModulesOneDrive and polls it. The worker and the form
 * communicate only through the static flags m_bThreadActive, m_bCancel and m_bDLResult. When the
 * timer sees the worker has finished, ClearnUp reports the result to the parent's m_bDLResult; a
 * cancel instead goes through FormCloseProcess, which waits for the worker and deletes
 * HIKKOSHI*.cab files.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

using Common;
using SugarSyncApi;

namespace PCBackupNavi {
    public partial class BNaviDownload : BaseFormDownload {
        #region "Const"
        private const string TITLE_DOWNLOAD = "PC設定のダウンロード";
        private const int READ_MAX = 4096;
        #endregion

        #region "Variable and iProperty"
        /// <summary>
        /// These are static so the static worker methods can reach them; each constructor call
        /// overwrites them, so a second instance would replace the first one's values.
        /// </summary>
        private static Config m_Config;
        private static Modules m_Module;
        private static ModulesOneDrive m_ModuleOned;
        private static SugarSyncClient m_Client;

        private static string m_sAccessToken;
        private static ContainerInfo m_cContInfo;
        private static string m_sDownlaodPath;
        private static string m_sOnlineRootName;
        /// <summary>
        /// m_bDLResult holds the outcome. m_bCancel asks the worker to stop at its next check.
        /// m_bThreadActive is true from just before the worker starts until it returns, and the
        /// timer and FormCloseProcess both poll it.
        /// </summary>
        private static bool m_bDLResult = false;
        private static bool m_bCancel = false;
        private static bool m_bThreadActive = false;
        private System.Threading.Thread ThreadBackupProc;
        /// <summary>
        /// The parent receives the final outcome through its m_bDLResult field.
        /// </summary>
        private static BNaviSelectPCSetting pf;
        private static BNaviMain pfMain;
        #endregion

        #region "Control Events"
        public BNaviDownload(BNaviSelectPCSetting fParent, string sAccessToken, ContainerInfo cContInfo, string sDownlaodPath, string sOnlineRootName, BNaviMain fm) {

            InitializeComponent();
            this.ShowInTaskbar = false;             //タスクバーに表示するかどうか

            // 設定情報の取得
            m_Config = new Config();

            // モジュールの初期化
            m_Module = new Modules();
            m_Client = new SugarSyncClient();

            // The flags are reset because static values left by an earlier window would otherwise
            // carry over, for example a leftover m_bCancel would stop the new worker at once.
            m_bDLResult = false;
            m_bThreadActive = false;
            m_bCancel = false;

            pf = fParent;
            pfMain = fm;

            // パスの作成
            m_ModuleOned = new ModulesOneDrive(pfMain);
            m_sAccessToken = sAccessToken;
            m_cContInfo = cContInfo;
            m_sDownlaodPath = sDownlaodPath;
            m_sOnlineRootName = sOnlineRootName;

            // フォント変更
            SetAdjustFont();

            // スリープキャンセル
            m_Module.SetSleepCancel();

            // The flag is set before Start, so a worker that ends at once is not marked running again.
            m_bThreadActive = true;
            ThreadBackupProc = new System.Threading.Thread(new ThreadStart(DownloadProcMain));
            ThreadBackupProc.Start();

            // The timer starts after the worker, and its Elapsed handler runs on the UI thread
            // because the form is set as its SynchronizingObject.
            timer1.Enabled = true;
        }

        /// <summary>
        /// Only a Yes answer stops the download; FormCloseProcess blocks until the worker has
        /// returned, and then the form is disposed.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e) {
            if (DialogResult.Yes == MessageBox.Show("PC設定ファイルのダウンロードを中止します。よろしいですか？", TITLE_DOWNLOAD, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk)) {
                FormCloseProcess();
                this.Dispose();
            }
        }
        /// <summary>
        /// フォームクローズイベント
        /// </summary>
        private void BNaviDownload_FormClosing(object sender, FormClosingEventArgs e) {
            FormCloseProcess();
        }

        private void FormCloseProcess() {
            // This does nothing once the worker has finished, so a second call, or a close after
            // the timer has already wrapped up, leaves the files and the result untouched.
            if (m_bThreadActive) {
                //サーバーからダウンロード中に強制終了したら処理が止まらないため…

                m_Module.SetLogFile("PC設定ファイルのダウンロードを中止しました。", false);

                this.timer1.Enabled = false;
                // A cancel always reports failure to the parent.
                pf.m_bDLResult = false;

                //スリープキャンセル
                m_Module.ResetSleepCancel();

                // The worker checks this flag per file, per retry and per 4096-byte chunk, so it
                // leaves at its next check.
                m_bCancel = true;

                // OneDrive
                m_ModuleOned.bBackupStop = true;
                m_ModuleOned.liveConCancel();

                // This waits on the UI thread in 100 ms steps and pumps messages with DoEvents.
                // For OneDrive the worker returns only after the module's own thread is no longer
                // active, which is why the module is told to stop first.
                while (true) {
                    if (!m_bThreadActive) {
                        break;
                    }

                    //100ミリ秒待機
                    System.Threading.Thread.Sleep(100);
                    Application.DoEvents();
                }

                ThreadBackupProc.Abort();

                System.Threading.Thread.Sleep(3000);

                try {
                    //ダウンロードして途中で終了したPC設定のファイルを削除
                    string[] aFiles = System.IO.Directory.GetFiles(m_sDownlaodPath, "HIKKOSHI*.cab");   // Directory
                    foreach (string sFilePath in aFiles) {
                        System.IO.File.Delete(sFilePath);
                    }
                } catch (Exception) {
                }

            }
        }

        /// <summary>
        /// Once a cancel has started, this skips its work and leaves the cleanup to
        /// FormCloseProcess.
        /// </summary>
        private void timer1_Elapsed(object sender, ElapsedEventArgs e) {
            // バックアップ中に強制終了
            if (m_bCancel) {
                return;
            }

            // OneDriveの強制終了
            if (m_ModuleOned.bBackupStop) {
                return;
            }

            if (m_bThreadActive == false) {

                this.timer1.Enabled = false;

                // For OneDrive the worker never sets m_bDLResult, so the result is taken from the
                // module here; for SugarSync it comes from GetSettingFile and DownloadProcMain.
                if (m_Module.isOneDrive()) {
                    m_bDLResult = m_ModuleOned.GetResult();
                }

                ClearnUp(m_bDLResult);

                //スリープキャンセル
                m_Module.ResetSleepCancel();

                ThreadBackupProc.Abort();
                this.Dispose();
            }
        }
        #endregion

        #region "Get Control"
        /// <summary>
        /// Downloads every HIKKOSHI*.cab (case-insensitive) in the Settings container. It returns
        /// false when the container URL cannot be resolved or its contents cannot be listed;
        /// failures while saving a file go to m_bDLResult instead.
        /// </summary>
        private static bool GetSettingFile(string sDownloadPath, string sOnlineRootName) {
            // If the lookup throws or returns nothing, the URL stays empty and the call returns
            // false before anything is logged.
            string sContainerURI = string.Empty;

            m_bDLResult = true;

            try {
                // A fresh token is fetched with the stored credentials, replacing the one passed
                // to the constructor.
                m_sAccessToken = m_Module.GetAccessToken(m_Module.GetUserId(), m_Module.GetUserPassword());
                sContainerURI = m_Client.GetContainerUrl(m_sAccessToken, sOnlineRootName + @"\" + m_Config.Settings, m_cContInfo.Contents, false);
            } catch (Exception) {
            }

            if (sContainerURI.Length <= 0)
                return false;

            m_Module.SetLogFile("PC設定のダウンロードを開始しました。", false);

            Content list;
            try {
                list = m_Client.GetContents(m_sAccessToken, sContainerURI + "/contents");
            } catch (Exception) {
                return false;
            }

            // Items that don't match HIKKOSHI*.cab are skipped; because ignoreCase is true, a name
            // such as hikkoshi_01.CAB also matches.
            for (int i = 0; i < list.FileItems.Count(); i++) {
                if (m_bCancel) {
                    break;
                }
                if (list.FileItems.ElementAt(i).DisplayName.StartsWith("HIKKOSHI", true, null) && list.FileItems.ElementAt(i).DisplayName.EndsWith(".cab", true, null)) {
                    try {
                        if (!Directory.Exists(sDownloadPath)) {
                            Directory.CreateDirectory(sDownloadPath);
                        }
                    } catch (Exception) {
                        m_bDLResult = false;
                        break;
                    }
                    System.IO.Stream stream = null;
                    // There are up to three attempts, and each failure fetches a new token before
                    // the retry. If all three fail, or a cancel comes first, stream stays null,
                    // the read below throws, and the inner catch logs that as a save failure.
                    for (int j = 0; j < 3; j++) {
                        if (m_bCancel) {
                            break;
                        }

                        try {
                            stream = m_Client.GetFile(m_sAccessToken, list.FileItems.ElementAt(i).Ref);
                        } catch (Exception) {
                            m_sAccessToken = m_Module.GetAccessToken(m_Module.GetUserId(), m_Module.GetUserPassword());
                            continue;
                        }
                        break;
                    }

                    //保存用
                    System.IO.Stream fs = null;
                    string sFilePath = string.Empty;
                    try {
                        sFilePath = sDownloadPath + @"\" + list.FileItems.ElementAt(i).DisplayName;
                        fs = System.IO.File.Create(sFilePath);
                        try {
                            byte[] buf = new byte[READ_MAX];
                            int n;
                            // The copy goes 4096 bytes at a time; a cancel between chunks closes
                            // and deletes the partial file, then stops the copy for this file.
                            while ((n = stream.Read(buf, 0, buf.Length)) > 0) {
                                fs.Write(buf, 0, n);
                                buf = new byte[READ_MAX];
                                if (m_bCancel) {
                                    fs.Close();
                                    if (!System.IO.File.Exists(sFilePath)) {    // File
                                        break;
                                    }
                                    System.IO.File.Delete(sFilePath);
                                    break;
                                }
                            }
                            stream.Close();
                        } catch (Exception) {
                            if (stream != null) {
                                stream.Close();
                            }
                            if (fs != null) {
                                fs.Close();
                            }
                            if (System.IO.File.Exists(sFilePath)) {  // File
                                System.IO.File.Delete(sFilePath);
                            }
                            m_Module.SetLogFile("[" + list.FileItems.ElementAt(i).DisplayName + "]" + "が保存できませんでした。", false);
                            m_bDLResult = false;
                            break;
                        }
                        fs.Close();
                    } catch (Exception) {
                        if (stream != null) {
                            stream.Close();
                        }
                        if (fs != null) {
                            fs.Close();
                        }
                        if (System.IO.File.Exists(sFilePath)) {     // File
                            System.IO.File.Delete(sFilePath);
                        }
                        m_Module.SetLogFile("[" + list.FileItems.ElementAt(i).DisplayName + "]" + "が作成できませんでした。", false);
                        m_bDLResult = false;
                        break;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// On failure this deletes every HIKKOSHI*.cab in the download folder, including files that
        /// were saved completely, so no partial set is left behind. Either way the outcome goes to
        /// the parent through pf.m_bDLResult.
        /// </summary>
        private static void ClearnUp(bool bResult) {
            if (!bResult) {
                try {
                    //ダウンロードしたPC設定のファイルを削除
                    string[] aFiles = System.IO.Directory.GetFiles(m_sDownlaodPath, "HIKKOSHI*.cab");   // Directory
                    foreach (string sFilePath in aFiles) {
                        System.IO.File.Delete(sFilePath);
                    }
                } catch (Exception) {
                }
                m_Module.SetLogFile("PC設定ファイルがダウンロードできませんでした。もう一度ダウンロードを実行してください。", false);
                pf.m_bDLResult = false;
            } else {
                m_Module.SetLogFile("PC設定ファイルのダウンロードを完了しました。", false);
                pf.m_bDLResult = true;
            }
        }

        /// <summary>
        /// This reads the horizontal DPI from a temporary Graphics and rebuilds the label and
        /// button fonts at the size Config.fSize0900pt returns for it, keeping each font's name and
        /// style.
        /// </summary>
        private void SetAdjustFont() {
            Graphics gh = this.CreateGraphics();
            float fPixLen = gh.DpiX;
            gh.Dispose();

            label1.Font = new Font(label1.Font.Name, m_Config.fSize0900pt(fPixLen), label1.Font.Style);
            btn_Cancel.Font = new Font(btn_Cancel.Font.Name, m_Config.fSize0900pt(fPixLen), btn_Cancel.Font.Style);
        }

        /// <summary>
        /// Every branch ends by clearing m_bThreadActive, which is the signal the timer and
        /// FormCloseProcess wait for. If neither service is selected it ends at once, and
        /// m_bDLResult stays false from the constructor.
        /// </summary>
        private static void DownloadProcMain() {
            m_bThreadActive = true;

            if (m_Module.isSugarSync()) {
                // A container that can't be resolved or listed counts as a failed download.
                if (!GetSettingFile(m_sDownlaodPath, m_sOnlineRootName)) {
                    m_bDLResult = false;
                }
            } else  if (m_Module.isOneDrive()) {
                // ダウンロードフォルダの作成
                try {
                    if (!Directory.Exists(m_sDownlaodPath)) {
                        Directory.CreateDirectory(m_sDownlaodPath);
                    }
                } catch (Exception) {
                    // If the folder can't be created the worker ends early; the timer then takes
                    // the result from ModulesOneDrive.GetResult.
                    m_bThreadActive = false;
                    return;
                }
                // The remote folder joins three parts with backslashes; for example, roots A and
                // PC1 with Settings S give A\PC1\S.
                m_ModuleOned.liveConDownloadCabFiles(m_sDownlaodPath, m_Config.OneDriveRootName + @"\" + m_sOnlineRootName + @"\" + m_Config.Settings);

                // ダウンロード完了待ち
                do {
                    System.Threading.Thread.Sleep(1000);    // 1秒

                } while (m_ModuleOned.isThreadActive);
            }

            m_bThreadActive = false;
        }
        #endregion

        private void BNaviDownload_Shown(object sender, EventArgs e) {

        }
    }
}
