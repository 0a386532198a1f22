/*
 * Downloads the files listed in the parent BnaviExplorer's path and URL lists on a background
 * thread, saving each one under the chosen folder. The constructor copies references to those
 * lists into static fields, starts DownloadProcMain and enables a one-second WinForms timer. The
 * worker writes success or failure straight into the parent's m_bDLResult and clears
 * m_bThreadActive when it is done, at which point the timer disposes the form. A confirmed cancel
 * goes through FormCloseProcess instead: it sets m_bCancel, waits for the worker and reports the
 * cancel through the parent's m_bDLCancel.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

using Common;
using SugarSyncApi;

namespace PCBackupNavi {
    public partial class BNaviDownloadEx : BaseFormDownload {
        #region "Const"
        private const string TITLE_DOWNLOAD = "ファイルのダウンロード";
        private const int READ_MAX = 4096;
        #endregion

        #region "Variable and iProperty"
        private static Config m_Config;
        private static Modules m_Module;
        private static SugarSyncClient m_Client;

        private static string m_sAccessToken;
        private static bool m_bCancel = false;
        private static string m_sDownlaodPath;
        /// <summary>
        /// The two lists are parallel: entry i of the URL list is saved to entry i of the path
        /// list, relative to m_sDownlaodPath. The loop counts path entries, so the URL list needs
        /// at least as many entries.
        /// </summary>
        private static System.Collections.ArrayList m_aDownloadPathList = new System.Collections.ArrayList();
        private static System.Collections.ArrayList m_aDownloadUrlList = new System.Collections.ArrayList();
        private static bool m_bThreadActive = false;
        private System.Threading.Thread ThreadBackupProc;
        private static BnaviExplorer pf;
        #endregion

        #region "Control Events"
        public BNaviDownloadEx(string sAccessToken, string sSavePath, BnaviExplorer fParent) {
            InitializeComponent();
            this.ShowInTaskbar = false;             //タスクバーに表示するかどうか

            // 設定情報の取得
            m_Config = new Config();

            // モジュールの初期化
            m_Module = new Modules();
            m_Client = new SugarSyncClient();

            m_bThreadActive = false;
            m_bCancel = false;

            m_sAccessToken = sAccessToken;
            pf = fParent;
            // These hold the parent's own list objects rather than copies, so the worker sees any
            // change the parent makes to them while it runs.
            m_aDownloadPathList = pf.m_aDownloadPathList;
            m_aDownloadUrlList = pf.m_aDownloadUrlList;
            m_sDownlaodPath = sSavePath;

            // フォント変更
            SetAdjustFont();

            // スリープキャンセル
            m_Module.SetSleepCancel();

            m_bThreadActive = true;
            ThreadBackupProc = new System.Threading.Thread(new ThreadStart(DownloadProcMain));
            ThreadBackupProc.Start();

            timer1.Enabled = true;
            this.AutoSize = false;
        }

        private void btn_Cancel_Click(object sender, EventArgs e) {
            if (DialogResult.Yes == MessageBox.Show("ファイルのダウンロードを中止します。よろしいですか？", TITLE_DOWNLOAD, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk)) {
                FormCloseProcess();
                this.Dispose();
            }
        }
        /// <summary>
        /// フォームクローズイベント
        /// </summary>
        private void BNaviDownloadEx_FormClosing(object sender, FormClosingEventArgs e) {
            FormCloseProcess();
        }

        /// <summary>
        /// Tick runs on the UI thread. No cleanup step is needed here, because the worker writes
        /// its result into the parent itself.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e) {
            // バックアップ中に強制終了
            if (m_bCancel) {
                return;
            }

            if (m_bThreadActive == false) {
                m_Module.ResetSleepCancel();
                ThreadBackupProc.Abort();
                this.Dispose();
            }
        }

        private void FormCloseProcess() {
            // This acts only while the worker runs; any later call does nothing.
            if (m_bThreadActive) {
                m_Module.SetLogFile("ファイルのダウンロードを中止しました。", false);

                this.timer1.Enabled = false;

                //スリープキャンセル
                m_Module.ResetSleepCancel();

                m_bCancel = true;

                // This waits in 100 ms steps, pumping messages with DoEvents, until the worker
                // sees m_bCancel and returns.
                while (true) {
                    if (!m_bThreadActive) {
                        break;
                    }

                    //100ミリ秒待機
                    System.Threading.Thread.Sleep(100);
                    Application.DoEvents();
                }

                // A cancel is reported through m_bDLCancel, and m_bDLResult is set to true,
                // overriding any failure the worker recorded.
                pf.m_bDLResult = true;
                pf.m_bDLCancel = true;

                ThreadBackupProc.Abort();

                System.Threading.Thread.Sleep(3000);
            }
        }
        #endregion

        #region "Get Control"
        private void SetAdjustFont() {
            Graphics gh = this.CreateGraphics();
            float fPixLen = gh.DpiX;
            gh.Dispose();

            label1.Font = new Font(label1.Font.Name, m_Config.fSize0900pt(fPixLen), label1.Font.Style);
            btn_Cancel.Font = new Font(btn_Cancel.Font.Name, m_Config.fSize0900pt(fPixLen), btn_Cancel.Font.Style);
        }

        private static void DownloadProcMain() {
            m_bThreadActive = true;
            // The result starts as success; any failed attempt or failed file sets it to false.
            pf.m_bDLResult = true;

            m_sAccessToken = m_Module.GetAccessToken(m_Module.GetUserId(), m_Module.GetUserPassword());
            m_Module.SetLogFile("ファイルのダウンロードを開始しました。", false);

            // Each entry gets up to three GetFile attempts, and each failure refreshes the token.
            // A failed attempt marks the whole download failed even if a retry then succeeds.
            for (int i = 0; i < m_aDownloadPathList.Count; i++) {
                if (m_bCancel) {
                    break;
                }
                System.IO.Stream stream = null;
                for (int j = 0; j < 3; j++) {
                    if (m_bCancel) {
                        break;
                    }

                    try {
                        // An empty URL skips the fetch, and the check before saving skips it too,
                        // so such entries are passed over without a log entry.
                        if (m_aDownloadUrlList[i].ToString().Length <= 0) {
                            break;
                        }
                        stream = m_Client.GetFile(m_sAccessToken, m_aDownloadUrlList[i].ToString());
                    } catch (Exception) {
                        m_sAccessToken = m_Module.GetAccessToken(m_Module.GetUserId(), m_Module.GetUserPassword());
                        pf.m_bDLResult = false;
                        continue;
                    }
                    break;
                }

                if (m_aDownloadUrlList[i].ToString().Length > 0) {
                    //保存用
                    System.IO.Stream fs = null;
                    // For example, save path C:\dl and list entry sub\a.txt give C:\dl\sub\a.txt,
                    // and the folder C:\dl\sub is created if it is missing.
                    string sFilePath = m_sDownlaodPath + @"\" + m_aDownloadPathList[i].ToString();
                    // フォルダが無ければ作成
                    if (!System.IO.Directory.Exists(sFilePath.Substring(0, sFilePath.LastIndexOf(@"\")))) {
                        System.IO.Directory.CreateDirectory(sFilePath.Substring(0, sFilePath.LastIndexOf(@"\")));
                    }
                    try {
                        fs = System.IO.File.Create(sFilePath);
                        try {
                            byte[] buf = new byte[READ_MAX];
                            int n;
                            while ((n = stream.Read(buf, 0, buf.Length)) > 0) {
                                fs.Write(buf, 0, n);
                                buf = new byte[READ_MAX];
                                if (m_bCancel) {
                                    fs.Close();
                                    if (!System.IO.File.Exists(sFilePath)) {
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
                            if (System.IO.File.Exists(sFilePath)) {
                                System.IO.File.Delete(sFilePath);
                            }
                            m_Module.SetLogFile("[" + sFilePath + "]" + "がダウンロードできませんでした。", false);
                            pf.m_bDLResult = false;
                            continue;
                        }
                        fs.Close();
                    } catch (Exception) {
                        if (stream != null) {
                            stream.Close();
                        }
                        if (fs != null) {
                            fs.Close();
                        }
                        if (System.IO.File.Exists(sFilePath)) {
                            System.IO.File.Delete(sFilePath);
                        }
                        m_Module.SetLogFile("[" + sFilePath + "]" + "が作成できませんでした。", false);
                        m_Module.SetLogFile("処理を中断します。もう一度最初からやり直してください。", false);
                        pf.m_bDLResult = false;
                        break;
                    }
                }
            }
            // Clearing this flag is what lets the timer dispose the form, or FormCloseProcess stop
            // waiting.
            m_bThreadActive = false;
        }
        #endregion

        private void BNaviDownloadEx_Shown(object sender, EventArgs e) {

        }
    }
}
