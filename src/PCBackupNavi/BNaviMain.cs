/*
 * Runs a backup tool that mostly lives in the notification area. On construction it loads settings
 * and signs in to the configured cloud storage: SugarSync through a user ID and password that
 * yield an access token, or OneDrive through an OAuth sign-in dialog that produces a
 * LiveConnectClient. It then starts a schedule timer. Backups run on a worker thread,
 * BackupProcMain for the cloud or LocalBackupProcMain for a folder, and that thread shares static
 * fields with the UI thread: m_bThreadActive marks a run in progress, m_bResume marks a stop not
 * made by the user, and m_iRetry counts resumed runs. The button handlers and timer_schedule_Tick
 * check the network, then the account (GetToken before CheckAccount), then m_bThreadActive, and
 * only then start the worker. While a run is active, timer_icon_Tick animates the tray icon,
 * watches OneDrive runs for disconnection and timeout, and reports the result once the worker
 * clears m_bThreadActive.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using System.Net.NetworkInformation;
using SugarSyncApi;
using System.Threading;
using Microsoft.Win32;
using Microsoft.Live;
using System.Threading.Tasks;

namespace PCBackupNavi
{
    /// <summary>
    /// Main form of the tool. It also implements IRefreshTokenHandler, so any LiveAuthClient
    /// created with this form as handler stores and reads its refresh token through the
    /// refreshTokenInfo field, which lives only in memory.
    /// </summary>
    public class BNaviMain : BaseForm, IRefreshTokenHandler
    {
        /* 定義 */
        private const string TITLE_BNAVI = "バックアップナビ クラウド";
        /// <summary>
        /// Window message that WndProc treats as a request to bring the form back from the tray;
        /// 0x8000 is the first value of the application-defined message range (WM_APP).
        /// </summary>
        private const int WM_SHOWME = 0x8000;

        /* メンバ変数 */
        private static string m_sAccessToken = String.Empty;
        /// <summary>
        /// CheckAccount treats a non-null client as a signed-in OneDrive account, and GetToken uses
        /// it to choose between refreshing and a new interactive sign-in.
        /// </summary>
        public LiveConnectClient liveConnectClient = null;
        public LiveAuthClient liveAuthClient = null;
        public LiveConnectSession session = null;
        /// <summary>
        /// Filled by SaveRefreshTokenAsync and read back by RetrieveRefreshTokenAsync;
        /// OneRefreshToken does nothing while it is null.
        /// </summary>
        public RefreshTokenInfo refreshTokenInfo = null;
        /// <summary>
        /// Set on entry to OneRefreshToken, so it is true while a token refresh is in progress.
        /// </summary>
        public bool bRefresh { get; set; }

        /// <summary>
        /// Its entries stay null until GetToken's interactive branch fills them; OneRefreshToken
        /// passes the same array to InitializeAsync.
        /// </summary>
        private string[] scopes = new string[4];
        private string sStartUrl { get; set; }
        private string sEndUrl { get; set; }
        /// <summary>
        /// Sign-in dialog of the current OneDrive login, or null; CleanupAuthForm disposes it.
        /// </summary>
        private BNaviAuthDlg af = null;
        /// <summary>
        /// True while OnOneDriveAuthCompleted awaits the code exchange; GetToken pumps messages
        /// until it drops back to false.
        /// </summary>
        private bool bExchange = false;

        /// <summary>
        /// User and container info from the last SugarSync login; CheckAccount needs both non-null
        /// and the token non-empty.
        /// </summary>
        private static SugarSyncApi.UserInfo m_uUserInfo;
        private static SugarSyncApi.ContainerInfo m_cContInfo;
        private static Common.Config m_Config;
        private static Modules m_Module;
        private static ModulesOneDrive m_ModuleOned;
        /// <summary>
        /// 0 means a full backup; a value above 0 makes BackupProcMain resume only the files left
        /// over from before. timer_schedule_Tick stops retrying once it reaches m_Config.RetryMax.
        /// </summary>
        private static int m_iRetry;
        /// <summary>
        /// Set when a run is stopped by suspend, network loss, server timeout or an unhandled
        /// exception. The worker then clears it instead of calling SetBackupCancelStatus, so
        /// leftover files stay eligible for a later resume.
        /// </summary>
        private static bool m_bResume;
        /// <summary>
        /// Set true at the start of each worker procedure and false before each of its exits; every
        /// UI entry point refuses to start another run while it is true.
        /// </summary>
        private static bool m_bThreadActive = false;
        /// <summary>
        /// Counts timer_icon ticks (250 ms each) for the OneDrive network check; -1 turns the check
        /// off.
        /// </summary>
        private int m_iDisconnectCount;
        /// <summary>
        /// Counts timer_icon ticks for the OneDrive server timeout check; -1 turns it off, and
        /// after 2400 ticks (600 s) isTimeoutOneDrive is asked.
        /// </summary>
        private int m_iCheckDBCount;
        /// <summary>
        /// Start time of the current OneDrive upload, passed to isTimeoutOneDrive.
        /// </summary>
        private static DateTime m_dtStart;
        /// <summary>
        /// Ticks since the progress label was last refreshed; -1 means a run has just started and
        /// "preparing" is shown.
        /// </summary>
        private int m_iProgressCount;
        /// <summary>
        /// Result of CopyToLocalStrage; false makes the end-of-run balloon report failed files for
        /// a local run.
        /// </summary>
        private static bool m_bLocalBackupResult = false;
        /// <summary>
        /// True when the current or last run is a local backup. It selects the count passed to
        /// BFileCount, the cancel prompt text and the progress refresh rate.
        /// </summary>
        private static bool m_bLoacal;

        /// <summary>
        /// The constructor saves this value with SetStorageName after BNaviGetStart closes, and
        /// btn_Account_Click reloads it from m_Module after the same dialog.
        /// </summary>
        public static string sStorage { get; set; }
        /// <summary>
        /// Animation frames that timer_icon_Tick cycles through while a backup runs.
        /// </summary>
        private Icon[] tasktrayIcons;
        private int currentTasktrayIconIndex = 0;

        /// <summary>
        /// Each run creates a new thread here; nothing joins it, and FormCloseProcess polls
        /// m_bThreadActive instead.
        /// </summary>
        private Thread ThreadBackupProc = null;
        /// <summary>
        /// True when the settings DB file did not exist at startup; BNaviMain_Shown then opens the
        /// settings dialog.
        /// </summary>
        bool m_bFirst;
        private string m_sAppVersion;
        /// <summary>
        /// True while a pre-backup upgrade is still pending; it is cleared after UpgradeDone
        /// succeeds.
        /// </summary>
        private bool m_bUpgraded;
        /// <summary>
        /// Reset to false before BNaviSelectExplorer is shown; the built-in explorer opens
        /// afterwards only if it is still false.
        /// </summary>
        public bool bBrowzer;

        /* コントロール */
        private IContainer components = null;
        private Button btn_BackupDone;
        private Button btn_Setting;
        private Button btn_SugarSync;
        private NotifyIcon notifyIcon1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem OpenToolStripMenuItem;
        private ToolStripMenuItem EndToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private Button btn_Account;
        private Button btn_Help;
        private Button btn_BackupCancel;
        private System.Windows.Forms.Timer timer_icon;
        private System.Windows.Forms.Timer timer_schedule;
        private CheckBox cb_ScheduleCancel;
        private CheckBox cb_AutoStart;
        private ToolStripMenuItem reportToolStripMenuItem;
        private Button btn_PCSetDownload;
        private PictureBox img_arrow1;
        private PictureBox pictureBox1;
        private Button btn_LocalBackup;
        private WebBrowser webBrowser1;
        private ProgressBar progressBar1;
        private Label lbl_Count;
        private PictureBox pb_reload;
        private LinkLabel link_log;

        /* コンストラクタ */
        public BNaviMain()
        {
            //アプリケーション例外をキャッチするためのイベントハンドラを登録。
            Thread.GetDomain().UnhandledException += new UnhandledExceptionEventHandler(Application_UnhandledExceptionEventHandler);

            // No OneDrive token refresh is running yet.
            bRefresh = false;

            // The -1 counters keep timer_icon_Tick's network, timeout and progress logic idle
            // until a run starts.
            m_bResume = false;
            m_iDisconnectCount = -1;
            m_iCheckDBCount = -1;
            m_iProgressCount = -1;
            m_bLoacal = false;
            m_dtStart = DateTime.MinValue;

            //ロゴ表示
            FormSplash fs = new FormSplash();
            // Refresh paints the splash at once, because no message loop is running yet and the
            // work below blocks the thread.
            fs.Show();
            fs.Refresh();

            // Event handlers are attached here, so the Checked assignments further down already
            // raise CheckedChanged.
            InitializeComponent();

            //セッション終了イベントハンドラ
            SystemEvents.SessionEnding += new SessionEndingEventHandler(SystemEvents_SessionEnding);
            //サスペンドイベントイベントハンドラ
            SystemEvents.PowerModeChanged += new PowerModeChangedEventHandler(SystemEvents_PowerModeChanged);

            //設定取得
            m_Config = new Common.Config();
            // A missing DB file marks a first run.
            m_bFirst = false;
            if (!File.Exists(m_Config.DbName))
            {
                m_bFirst = true;
            }

            // ModulesOneDrive gets a reference to this form; both modules are static so the worker
            // threads can reach them.
            m_Module = new Modules();
            m_ModuleOned = new ModulesOneDrive(this);

            // Only the first three version parts are kept; the revision is dropped.
            FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            m_sAppVersion = fvi.FileMajorPart + "." + fvi.FileMinorPart + "." + fvi.FileBuildPart;
            // Start with no resume.
            m_iRetry = 0;

            //タイマーをDBから読み込んだ値に設定
            timer_schedule.Interval = m_Config.Interval;

            //PC引越が5.0以下のPCバックアップナビ1.4では、PC引越ナビボタンを非表示にします
            if (m_Config.isMoreThanWin8() == false || m_Config.CheckPCHikkoshiVersion() == false)
            {
                //マスターバックアップ保存場所へアップロードボタンを非表示に
                btn_PCSetDownload.Visible = false;
                //オンラインストレージを見るボタンを上に持っていく
                btn_Help.Location = new Point(466, 228);
            }

            //タスクトレイ
            string path = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\ico";
            // Animation restarts at the first frame.
            currentTasktrayIconIndex = 0;
            // Icons are loaded from the "ico" folder beside the executable; a missing file makes
            // the Icon constructor throw here.
            tasktrayIcons = new Icon[]
            {
                new Icon(path + "\\reload_01.ico"),
                new Icon(path + "\\reload_02.ico"),
                new Icon(path + "\\reload_03.ico"),
                new Icon(path + "\\reload_04.ico"),
            };

            //自動起動スケジュール設定
            cb_ScheduleCancel.Checked = m_Module.GetSheduleCancelStatus();
            // A stored true raises cb_AutoStart_CheckedChanged, which rewrites the Run registry
            // value and saves the status again; the schedule check box line above likewise calls
            // SetScheduleCancelStatus when it changes.
            cb_AutoStart.Checked = m_Module.GetAutoStartStatus();

            //ストレージ名取得
            sStorage = m_Module.GetStorageName();

            //セルフSugarSync利用の場合はログイン処理実行
            if (m_Module.isSugarSync())
            {
                // Silent login (bInfo false): on failure the SugarSync fields stay unset, so
                // CheckAccount fails below.
                GetSugarSyncBaseInfo(m_Module.GetUserId(), m_Module.GetUserPassword(), false);
            }

            //スプラッシュ表示
            Thread.Sleep(3000);
            // The splash stays up at least three seconds plus the startup work before it.
            fs.Close();

            //onedriveのtoken取得
            if (m_Module.isOneDrive())
            {
                // liveConnectClient is still null here, so with bInit true GetToken opens the
                // OneDrive sign-in dialog.
                GetToken(false, true);
            }

            // アカウント未設定の可能性があったら先に呼ぶ
            if (!CheckAccount(false))
            {
                // The setup dialog is offered only when online, because it needs the storage
                // service.
                if (NetworkInterface.GetIsNetworkAvailable())
                {
                    // Storage unchosen, or SugarSync chosen with an empty ID or password.
                    if ((sStorage.Length <= 0)
                    || (m_Module.isSugarSync() && ((m_Module.GetUserId().Length <= 0) || (m_Module.GetUserPassword().Length <= 0))))
                    {
                        // The dialog receives this form; afterwards the storage name is saved and
                        // a sign-in is tried, and for OneDrive bInit true can open the sign-in
                        // dialog.
                        BNaviGetStart dlg = new BNaviGetStart(this);
                        dlg.ShowDialog();
                        m_Module.SetStorageName(sStorage);
                        GetToken(false, true);
                    }
                    // アカウント未設定の可能性が高いのでトークン説明を飛ばす
                    if (m_Module.isOneDrive())
                    {
                        // With bInit false no dialog opens: GetToken only refreshes when a client
                        // already exists and otherwise returns false.
                        GetToken(false, false);
                    }
                }
            }

            //アップグレード確認
            m_bUpgraded = false;
            // Only a SugarSync user upgraded from an earlier version sees this notice, once per
            // launch, and m_bUpgraded then makes the next backup run UpgradeDone first.
            if (m_Module.isUpgradedBeforeV12(m_sAppVersion) && m_Module.isSugarSync() && m_Module.isUpgradedBeforeV10())
            {   //アップグレード事前確認する場合
                // The flag is read by btn_BackupDone_Click and timer_schedule_Tick.
                m_bUpgraded = true;
                //表示文言編集
                String sMessage;
                // The notice says the four standard folders will be renamed with an "old" suffix
                // and recreated in the new layout.
                sMessage = "Ver.1.2から複数のバックアップ対象フォルダの指定ができるようになりました。";
                sMessage += "次回バックアップから、新しいフォルダ構成でファイルが保存されるようになります。\r\n";
                //表示文言追加
                sMessage += "現在オンライン上にある「" + m_Config.Pictures + "」「" + m_Config.Movies + "」";
                sMessage += "「" + m_Config.Music + "」「" + m_Config.Documents + "」フォルダは、";
                sMessage += "「" + m_Config.Pictures + "old」というようにリネームされます。\r\n";
                sMessage += "今後バックアップを実行すると、新しい構成で「" + m_Config.Pictures + "」「" + m_Config.Movies + "」";
                sMessage += "「" + m_Config.Music + "」「" + m_Config.Documents + "」フォルダが作成されます。\r\n";
                MessageBox.Show(sMessage, TITLE_BNAVI, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            //オートバックアップタイマー起動
            timer_schedule.Enabled = true;

            //タスクトレイへ移動させる
            SetTaskTray(true);

            // No local destination is chosen yet.
            m_sLocalBackupPath = String.Empty;

            //情報表示
            ShowInformation();

            // Fonts are scaled to the screen DPI after the controls exist.
            SetAdjustFont();
        }

        /// <summary>
        /// If the account is usable and this is not a first run, the form hides to the tray. On a
        /// first run the settings dialog opens with the schedule timer paused, so no automatic
        /// backup starts while it is open. Otherwise the form stays visible.
        /// </summary>
        private void BNaviMain_Shown(object sender, EventArgs e)
        {
            if (CheckAccount(false) && !m_bFirst)
            {
                //アカウント情報に問題がなければ、タスクトレイへ移動
                SetTaskTray(false);
            }
            else
            {
                //アカウント情報に問題があるので、アカウント設定メニューを表示する
                if (m_bFirst)
                {
                    // The timer is paused only for the length of the modal dialog.
                    timer_schedule.Enabled = false;
                    BNaviSetting dlg = new BNaviSetting();
                    dlg.ShowDialog();
                    timer_schedule.Enabled = true;
                }
            }
        }

        /// <summary>
        /// The base handler runs first so normal message handling is kept; the custom message then
        /// restores the window.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            if (m.Msg == WM_SHOWME)
            {   //タスクトレイから復帰
                RestoreTaskTray();
            }
        }

        /// <summary>
        /// Closing a visible form through the user's close action only hides it to the tray; other
        /// close reasons, such as Application.Exit or shutdown, are let through.
        /// </summary>
        private void BNaviMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.Visible && (e.CloseReason == CloseReason.UserClosing))
            {   //メニューボタン「戻る」で閉じれた場合
                //終了を止める
                e.Cancel = true;
                //閉じるのではなく、タスクトレイに移動する
                SetTaskTray(false);
            }
        }

        /// <summary>
        /// Unsubscribes the session handler, cancels and waits for any backup, hides the tray icon,
        /// then ends the application.
        /// </summary>
        private void BNaviMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            SystemEvents.SessionEnding -= new SessionEndingEventHandler(SystemEvents_SessionEnding);
            FormCloseProcess(true);
            Application.Exit();
        }

        /// <summary>
        /// Logs only logoff and shutdown; other reasons exit without a log line. Application.Exit
        /// closes the form with a reason other than UserClosing, so FormClosing does not cancel it
        /// and FormClosed runs the cleanup.
        /// </summary>
        private void SystemEvents_SessionEnding(object sender, SessionEndingEventArgs e)
        {
            String sMessage = "";
            if (e.Reason == SessionEndReasons.Logoff)
            {
                sMessage = "サインアウトされました。";
            }
            if (e.Reason == SessionEndReasons.SystemShutdown)
            {
                sMessage = "シャットダウンされました。";
            }
            if (0 < sMessage.Length)
            {
                m_Module.SetLogFile(sMessage, false);
            }
            Application.Exit();
        }

        /// <summary>
        /// Logs in to SugarSync in three steps: access token, then user info, then the container
        /// info from the user's WebArchive, storing each in the static fields. Empty credentials
        /// fail without any network call. On failure with bInfo true an error box is shown. It
        /// returns true only when all three steps succeed.
        /// </summary>
        private bool GetSugarSyncBaseInfo(String sUserId, String sPassword, bool bInfo)
        {
            String sTempToken = String.Empty;
            bool bRet = true;

            if ((sUserId.Length <= 0) || (sPassword.Length <= 0))
            {
                bRet = false;
            }
            else
            {
                // The previous token is kept so that a failed token request leaves the old token
                // in place.
                sTempToken = m_sAccessToken;
                m_sAccessToken = m_Module.GetAccessToken(sUserId, sPassword);
                if (m_sAccessToken.Length <= 0)
                {   //トークン取得に失敗
                    m_sAccessToken = sTempToken;
                    bRet = false;
                }
                else
                {   //ユーザー情報取得
                    // A null result is stored as is, so CheckAccount fails afterwards.
                    m_uUserInfo = m_Module.GetUserInfo(m_sAccessToken);
                    if (m_uUserInfo == null)
                    {
                        bRet = false;
                    }
                    else
                    {   //取得したユーザ情報からコンテナ情報を取得する
                        // The container comes from the user's WebArchive value.
                        m_cContInfo = m_Module.GetContainerInfo(m_sAccessToken, m_uUserInfo.WebArchive);
                        if (m_cContInfo == null)
                        {   //コンテナ情報がない場合はFalseをかえす
                            bRet = false;
                        }
                    }
                }
            }

            if (!bRet)
            {   //アカウント取得エラーの場合情報を通知する
                if (bInfo == true)
                {
                    String sMessage = "クラウドサービスへ接続できませんでした。\r\n";
                    sMessage += "登録したメールアドレス、パスワードを確認してください。";
                    MessageBox.Show(sMessage, TITLE_BNAVI, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            return bRet;
        }

        /// <summary>
        /// Decides whether the chosen storage is ready. OneDrive needs a client; SugarSync needs
        /// token, user info and container info; no storage counts as not ready. With bShowDlg the
        /// user may set the account up at once, with the schedule timer paused, and the return
        /// value reflects the result of that setup.
        /// </summary>
        private bool CheckAccount(bool bShowDlg)
        {
            bool bRet = true;

            if (m_Module.isOneDrive())
            {
                if (liveConnectClient == null)
                {   //アカウント情報が未設定
                    bRet = false;
                }
            }
            else if (m_Module.isSugarSync())
            {
                // All three checks run, so any one missing SugarSync item fails the account.
                if (m_sAccessToken.Length <= 0)
                {   //アカウント情報が未設定
                    bRet = false;
                }
                if (m_uUserInfo == null)
                {
                    bRet = false;
                }
                if (m_cContInfo == null)
                {
                    bRet = false;
                }
            }
            else
            {   //接続先が未設定の場合
                bRet = false;
            }

            //エラーメッセージ表示
            if (!bRet)
            {
                if (bShowDlg == true)
                {
                    String sMessage = "クラウドサービスへ接続できませんでした。\r\n";
                    sMessage += "アカウントを登録しますか？";

                    if (DialogResult.Yes == MessageBox.Show(sMessage, TITLE_BNAVI, MessageBoxButtons.YesNo, MessageBoxIcon.Information))
                    {   //アカウント設定画面を起動する
                        timer_schedule.Enabled = false;
                        if (m_Module.isSugarSync())
                        {
                            // Re-login happens only when the account dialog set m_bResult;
                            // GetToken with bInit false does not touch auto start, so it is
                            // enabled here instead.
                            BNaviAccount dlg = new BNaviAccount(this);
                            dlg.ShowDialog();
                            //アクセストークンなどを見直す。
                            if ((m_bResult == true) && (GetToken(true, false) == true))
                            {
                                bRet = true;

                                if (m_Module.GetAutoStartStatus() == false)
                                {   //オートバックアップチェック
                                    m_Module.SetAutoStartStatus(true);
                                    cb_AutoStart.Checked = true;
                                }
                            }
                        }
                        else if (m_Module.isOneDrive())
                        {
                            // bInit true lets GetToken open the OneDrive sign-in dialog.
                            bRet = GetToken(true, true);
                        }
                        else
                        {
                            // No storage is chosen yet, so the user is pointed to the account
                            // button and the result stays false.
                            String message = "「アカウント設定」ボタンから、バックアップに利用する場所を選択してください。";
                            MessageBox.Show(message, TITLE_BNAVI, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        timer_schedule.Enabled = true;
                    }
                }
            }

            return bRet;
        }

        /// <summary>
        /// Starts a cloud backup by hand. The checks run in this order: network, a run already
        /// active, the user's confirmation, a token refresh, the account check (which can offer
        /// setup) and the pending upgrade. Then the worker starts and the icon timer watches it.
        /// </summary>
        private void btn_BackupDone_Click(object sender, EventArgs e)
        {
            //ネットワークに接続されているかどうかを確かめる
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                String sMessage = "ネットワークに接続できませんでした。\r\n";
                sMessage += "バックアップを実行するにはインターネットへの接続が必要です。";
                MessageBox.Show(sMessage, TITLE_BNAVI, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            //バックアップ中だった場合はメッセージを表示する
            if (m_bThreadActive)
            {
                String sMessage = "現在バックアップ処理中です。処理が完了するまでお待ちください。";
				MessageBox.Show(sMessage, TITLE_BNAVI, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            String message = "バックアップを今すぐ実行しますか？";
            if (DialogResult.Yes == MessageBox.Show(message, TITLE_BNAVI, MessageBoxButtons.YesNo, MessageBoxIcon.Information))
            {
                //トークンを取得し直す
                GetToken(false, false);

                //Access Tokenがなければアカウント設定を表示させる
                if (!CheckAccount(true))
                {
                    return; // アカウント設定後も、バックアップ先口座情報がリセットされていればキャンセルされる。
                }

                //アップグレード確認
                if (m_bUpgraded && m_Module.isSugarSync())
                {   //アップグレードを行ったことのあるSugarSync利用の場合
                    //事前アップグレードを行う
                    if (!m_Module.UpgradeDone(m_sAccessToken, m_cContInfo))
                    {   //失敗しても終わり
                        return;
                    }
                    //アップグレード優先フラグを消す
                    m_Module.RefreshBackupInfo(m_sAppVersion);
                    //アップグレード確認フラグを落とす
                    m_bUpgraded = false;
                }

                //タスクトレイに移動させる
                SetTaskTray(false);

                //最初の1回目だけバックアップActiveチェックリトライはなし
                m_iRetry = 0;
                // A manual start clears the resume flag; if files are left from before, m_iRetry
                // becomes 1 and the worker resumes them instead of building a new list.
                m_bResume = false;
                if (m_Module.isBackupContinue())
                {
                    m_iRetry++;
                }

                //情報表示
                ShowInformation();

                //バックアップ開始
                try
                {
                    // If starting the thread throws, the exception is ignored and the lines below
                    // still run.
                    ThreadBackupProc = new Thread(BackupProcMain);
                    ThreadBackupProc.Start();
                }
                catch
                {
                }

                //タスクトレイアイコンの設定
                timer_icon.Enabled = true;
                // Disconnect and timeout watching start from 0, and progress at -1 shows
                // "preparing" on the first icon tick.
                m_iDisconnectCount = 0;
                m_iCheckDBCount = 0;
                m_iProgressCount = -1;
                m_Module.BFileCountTotal = 0;
                m_bLoacal = false;
            }
        }

        /// <summary>
        /// Opens the settings dialog unless a backup is running, with the schedule timer paused
        /// while it is open.
        /// </summary>
        private void btn_Setting_Click(object sender, EventArgs e)
        {
            if (m_bThreadActive)
            {
                String sMessage = "現在バックアップ処理中です。処理が完了するまでお待ちください。";
				MessageBox.Show(sMessage, TITLE_BNAVI, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            timer_schedule.Enabled = false;
            BNaviSetting dlg = new BNaviSetting();
            dlg.ShowDialog();
            timer_schedule.Enabled = true;
        }

        /// <summary>
        /// Lets the user browse backed-up files. With the browser-only setting it opens the
        /// storage's web home page and returns before the busy check. Otherwise it refreshes the
        /// token, checks the account, shows the explorer selection, and opens the built-in explorer
        /// unless that selection set bBrowzer.
        /// </summary>
        private void btn_SugarSync_Click(object sender, EventArgs e)
        {
            //ネットワークに接続されているかどうかを確かめる
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                String sMessage = "ネットワークに接続できませんでした。\r\nバックアップしたファイルを探すにはインターネットへの接続が必要です。";
                MessageBox.Show(sMessage, TITLE_BNAVI, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (m_Module.GetBrowzerOnlyStatus())
            {
                try
                {
                    if (m_Module.isSugarSync())
                    {
                        // Errors from starting the browser are ignored.
                        Process.Start(m_Config.SSHomeUrl);
                    }
                    else if (m_Module.isOneDrive())
                    {
                        Process.Start(m_Config.ODHomeUrl);
                    }
                }
                catch
                {
                }
                return;
            }

            if (m_bThreadActive)
            {
                String sMessage = "現在バックアップ処理中です。処理が完了するまでお待ちください。";
				MessageBox.Show(sMessage, TITLE_BNAVI, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            //トークンを取得し直す
            GetToken(false, false);

            //Access Tokenがなければアカウント設定を表示させる
            if (!CheckAccount(true))
            {
                return;
            }

            // The schedule timer stays paused while either explorer dialog is open.
            timer_schedule.Enabled = false;

            bBrowzer = false;
            BNaviSelectExplorer dlg = new BNaviSelectExplorer(m_sAccessToken, this);
            dlg.ShowDialog();
            if (!bBrowzer)
            {
                BnaviExplorer doning_form = new BnaviExplorer(m_sAccessToken);
                doning_form.ShowDialog();
            }

            timer_schedule.Enabled = true;
        }

        /// <summary>
        /// Opens the PC-setting selection dialog after the same network, busy, token and account
        /// checks as a manual backup, with the schedule timer paused.
        /// </summary>
        private void btn_PCSetDownload_Click(object sender, EventArgs e)
        {
            //ネットワークに接続されているかどうかを確かめる
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                String sMessage = "ネットワークに接続できませんでした。\r\n";
                sMessage += "「PC引越ナビ」と連携してPC設定を復元、引っ越しするにはインターネットへの接続が必要です。";
                MessageBox.Show(sMessage, TITLE_BNAVI, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            //バックアップ中だった場合はメッセージを表示する
            if (m_bThreadActive)
            {
                String sMessage = "現在バックアップ処理中です。処理が完了するまでお待ちください。";
				MessageBox.Show(sMessage, TITLE_BNAVI, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            //トークンを取得し直す
            GetToken(false, false);

            //Access Tokenがなければアカウント設定を表示させる
            if (!CheckAccount(true))
            {
                return;
            }

            timer_schedule.Enabled = false;

            BNaviSelectPCSetting dlg = new BNaviSelectPCSetting(m_sAccessToken, this);
            dlg.ShowDialog();

            timer_schedule.Enabled = true;
        }

        /// <summary>
        /// The back button hides the form to the tray instead of closing it.
        /// </summary>
        private void btn_Back_Click(object sender, EventArgs e)
        {
            //閉じるのではなく、タスクトレイに移動する
            SetTaskTray(false);
        }

        /// <summary>
        /// Returns true when the file at sPath has major version 5 or higher, for example 5.0 gives
        /// true and 4.9 gives false; a missing file makes GetVersionInfo throw.
        /// </summary>
        private bool CheckPCHikkoshiVersion(String sPath)
        {
            bool bRet = false;

            FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(sPath);
            if (5 <= fvi.FileMajorPart)
            {
                bRet = true;
            }

            return bRet;
        }

        /// <summary>
        /// Sets the tray icon's tooltip and balloon text, shows or hides the form according to
        /// bVisible, keeps the tray icon visible, and shows a short balloon.
        /// </summary>
        private void SetTaskTray(bool bVisible)
        {
            String sProductName = TITLE_BNAVI;

            String sFileName = "";
            if (File.Exists(sFileName))
            {
                notifyIcon1.Icon = new Icon(sFileName, 16, 16);
            }
            notifyIcon1.BalloonTipIcon = ToolTipIcon.Info;
            notifyIcon1.BalloonTipText = "通知領域のアイコン、またはスタートメニューからいつでも起動できます。";     //バルーンに表示される文字列を設定
            notifyIcon1.BalloonTipTitle = sProductName;                 //バルーンに表示されるタイトルを設定
            notifyIcon1.Text = sProductName;

            this.Visible = bVisible;
            notifyIcon1.Visible = true;
            notifyIcon1.ShowBalloonTip(500);
        }

        /// <summary>
        /// Shows the form again, undoes a minimized state and brings it to the front.
        /// </summary>
        private void RestoreTaskTray()
        {
            this.Visible = true;
            if (WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
            }
            this.Activate();
        }

        /// <summary>
        /// Opens the tray menu on a left click through NotifyIcon's non-public ShowContextMenu, by
        /// reflection. When that method is not found, the menu is shown at the cursor instead.
        /// </summary>
        private void notifyIcon1_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {   //左クリックでコンテキストメニューを開く(標準はダブルクリック)
                MethodInfo mi = typeof(NotifyIcon).GetMethod("ShowContextMenu", BindingFlags.Instance | BindingFlags.NonPublic);
                if (mi != null)
                {
                    mi.Invoke(notifyIcon1, null);
                }
                else
                {   //Monoには非公開メソッドがないため、メニューを直接開く
                    contextMenuStrip1.Show(Cursor.Position);
                }
            }
        }

        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            //メニュー表示する
            RestoreTaskTray();
        }

        private void OpenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //メニュー表示する
            RestoreTaskTray();
        }

        /// <summary>
        /// Opens the log in Notepad; the path is quoted so spaces survive, and launch errors are
        /// ignored.
        /// </summary>
        private void reportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("Notepad.exe", '"' + m_Config.LogFileName + '"');
            }
            catch
            {
            }
        }

        /// <summary>
        /// The exit menu cancels and waits for any backup, hides the tray icon, then ends this
        /// thread's message loop.
        /// </summary>
        private void EndToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //バックアップキャンセル処理
            FormCloseProcess(true);
            Application.ExitThread();
        }

        /// <summary>
        /// Reopens storage setup unless offline or busy. If the dialog set m_bResult, a changed
        /// storage or an unusable account gets a full sign-in (bInit true, which can open OneDrive
        /// login or enable auto start). Otherwise the token is only refreshed, for the case where
        /// the app key changed.
        /// </summary>
        private void btn_Account_Click(object sender, EventArgs e)
        {
            //ネットワークに接続されているかどうかを確かめる
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                String sMessage = "ネットワークに接続できませんでした。\r\nアカウント設定するにはインターネットへの接続が必要です。";
                MessageBox.Show(sMessage, TITLE_BNAVI, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            //バックアップ中だった場合はメッセージを表示する
            if (m_bThreadActive)
            {
                String sMessage = "現在バックアップ処理中です。処理が完了するまでお待ちください。";
				MessageBox.Show(sMessage, TITLE_BNAVI, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            timer_schedule.Enabled = false;
            // The old name is compared with the one reloaded after the dialog.
            String sSaveStorage = sStorage;
            BNaviGetStart dlg = new BNaviGetStart(this);
            dlg.ShowDialog();
            sStorage = m_Module.GetStorageName();
            if (m_bResult)
            {
                if ((sSaveStorage.CompareTo(sStorage) != 0) || (CheckAccount(false) == false))
                {
                    GetToken(false, true);
                }
                else
                {   //AppKeyが変わった場合には変更する
                    GetToken(false, false);
                }
                cb_AutoStart.Checked = m_Module.GetAutoStartStatus();
                // Cleared so a later dialog starts from false.
                m_bResult = false;
            }
            timer_schedule.Enabled = true;
        }

        /// <summary>
        /// Opens the help page at its "#main" anchor; launch errors are ignored.
        /// </summary>
        private void btn_Help_Click(object sender, EventArgs e)
        {
            // ヘルプボタン、ヘルプボタン
            try
            {
                Process.Start(m_Config.HelpBNaviUrl + "#main");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stops a running backup after confirmation. A second request while the stop is still in
        /// progress only shows a wait message. m_bResume stays false here, so the worker records
        /// the run as cancelled by the user.
        /// </summary>
        private void btn_BackupCancel_Click(object sender, EventArgs e)
        {
            // バックアップ中断
            if (!m_bThreadActive)
            {
                return;
            }

            if (m_Module.BackupStop || m_ModuleOned.bBackupStop)
            {
                String sMessage = "バックアップ終了処理中です。しばらくお待ちください。";
                MessageBox.Show(sMessage, TITLE_BNAVI, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            String sMessage2 = "バックアップを中止しますか？";
            // Only cloud runs mention resuming, since their leftover files can be resumed.
            if (m_bLoacal == false)
            {
                sMessage2 += "\r\n再度「いますぐバックアップ」を選択するとバックアップを再開します。";
            }
            if (DialogResult.Yes == MessageBox.Show(sMessage2, TITLE_BNAVI, MessageBoxButtons.YesNo, MessageBoxIcon.Information))
            {
                // Every module operation is cancelled; the OneDrive upload is stopped only while
                // its thread is active.
                m_Module.HikkoshiCancel();
                m_Module.BackupCancel();
                m_Module.UploadCancel();

                if (m_ModuleOned.isThreadActive)
                {
                    m_ModuleOned.bBackupStop = true;
                    m_ModuleOned.liveConCancel();
                }
            }
        }

        /// <summary>
        /// Saves the "no automatic backup" choice at once; timer_schedule_Tick reads it before each
        /// normal run.
        /// </summary>
        private void cb_ScheduleCancel_CheckedChanged(object sender, EventArgs e)
        {
            m_Module.SetScheduleCancelStatus(cb_ScheduleCancel.Checked);
        }

        /// <summary>
        /// Keeps the HKCU Run value, named m_Config.WindowName and holding the executable path, in
        /// step with the check box. Unchecking asks first, and answering No re-checks the box. That
        /// re-entry writes the value again and saves true before this call goes on. A registry
        /// exception returns before SetAutoStartStatus, so the stored status is left as it was.
        /// </summary>
        private void cb_AutoStart_CheckedChanged(object sender, EventArgs e)
        {
            const string KEY_NAME = @"Software\Microsoft\Windows\CurrentVersion\Run";

            if (true == cb_AutoStart.Checked)
            {
                try
                {
                    RegistryKey runKey = Registry.CurrentUser.CreateSubKey(KEY_NAME);
                    runKey.SetValue(m_Config.WindowName, Application.ExecutablePath);
                    runKey.Close();
                }
                catch (Exception)
                {
                    return;
                }
            }
            else
            {
                String sMessage = "Windows利用終了後は自動バックアップ機能がご利用できなくなります。\r\nよろしいですか？\r\n";
                if (DialogResult.Yes == MessageBox.Show(sMessage, TITLE_BNAVI, MessageBoxButtons.YesNo, MessageBoxIcon.Information))
                {
                    try
                    {
                        RegistryKey runKey = Registry.CurrentUser.CreateSubKey(KEY_NAME);
                        // DeleteValue throws when the value does not exist, which also ends here
                        // without saving the status.
                        runKey.DeleteValue(m_Config.WindowName);
                        runKey.Close();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }
                else
                {
                    cb_AutoStart.Checked = true;
                }
            }
            m_Module.SetAutoStartStatus(cb_AutoStart.Checked);
        }

        /// <summary>
        /// Automatic backup check on every schedule tick, whose interval the constructor sets from
        /// m_Config.Interval. It first clears a stale OneDrive stop flag. It skips silently when
        /// offline, the account is unusable or a run is active. It chooses a resume while leftover
        /// files remain and retries are left, or else a normal run when scheduling is allowed and
        /// isBackupStart agrees.
        /// </summary>
        private void timer_schedule_Tick(object sender, EventArgs e)
        {
            // A stop flag left over from an earlier run would end the next OneDrive upload at
            // once, so it is cleared whenever that thread is idle.
            if (!m_ModuleOned.isThreadActive)
            {
                m_ModuleOned.bBackupStop = false;
            }

            //ネットワークに接続されているかどうかを確かめる
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                return;
            }

            //アカウント設定状況の確認
            if (CheckAccount(false) == false)
            {
                return;
            }

            if (m_bThreadActive)
            {
                return;
            }

            //アップグレード確認
            if (m_bUpgraded && m_Module.isSugarSync())
            {   //アップグレードを行ったことのあるSugarSync利用の場合
                //事前アップグレードを行う
                if (!m_Module.UpgradeDone(m_sAccessToken, m_cContInfo))
                {   //失敗しても終わり
                    return;
                }
                //アップグレード優先フラグを消す
                m_Module.RefreshBackupInfo(m_sAppVersion);
                //アップグレード確認フラグを落とす
                m_bUpgraded = false;
            }

            // Example with RetryMax 3: a full run leaves files, and the following ticks resume
            // with m_iRetry 1, 2 and 3. The worker then marks the run cancelled, and from the next
            // tick 3 < 3 fails, so the normal path is used. The resume path skips the
            // schedule-cancel check.
            if (m_Module.isBackupContinue() && (m_iRetry < m_Config.RetryMax))
            {   //前回、バックアップしていないファイルがあり、リトライ上限以内
                GetToken(false, false);
                m_iRetry++;
            }
            else
            {   //通常バックアップ
                //通常スケジュールバックアップ処理を行わない指定なら処理しない
                if (m_Module.GetSheduleCancelStatus() == true)
                {
                    return;
                }

                //バックアップ処理開始条件のチェック
                if (m_Module.isBackupStart())
                {
                    //トークンを取得
                    GetToken(false, false);

                    //最初の1回目だけバックアップActiveチェックリトライはなし
                    m_iRetry = 0;
                    // Same start rule as a manual backup: leftovers turn a normal start into a
                    // resume.
                    m_bResume = false;
                    if (m_Module.isBackupContinue())
                    {
                        m_iRetry++;
                    }
                }
                else
                {   //バックアップ処理を行う必要がない
                    return;
                }
            }

            //情報表示
            ShowInformation();

            //バックアップ開始
            try
            {
                ThreadBackupProc = new Thread(BackupProcMain);
                ThreadBackupProc.Start();
            }
            catch
            {
            }

            //タスクトレイアイコンの設定
            timer_icon.Enabled = true;
            // Watchdog counters start at 0 and progress at -1 for the new run.
            m_iDisconnectCount = 0;
            m_iCheckDBCount = 0;
            m_iProgressCount = -1;
            m_Module.BFileCountTotal = 0;
            m_bLoacal = false;
        }

        /// <summary>
        /// Runs every 250 ms while a backup is active. During OneDrive runs it counts ticks to
        /// catch a network loss or a server timeout and cancels with m_bResume set. When the worker
        /// has finished it restores the icon, stops itself and reports the result. Otherwise it
        /// animates the icon and refreshes the progress text.
        /// </summary>
        private void timer_icon_Tick(object sender, EventArgs e)
        {
            //ネットワーク切断検知処理
            if (m_Module.isOneDrive() && m_bThreadActive && (0 <= m_iDisconnectCount))
            {
                // The network is checked on tick 20 and on every tick past 40. A reachable network
                // resets the count to 0, so reaching 41 means it was unreachable at tick 20. A
                // cancel therefore needs the network down at both tick 20 and tick 41, about 5 s
                // apart.
                m_iDisconnectCount++;
                if (20 == m_iDisconnectCount || 40 < m_iDisconnectCount)
                {
                    if (!NetworkInterface.GetIsNetworkAvailable())
                    {
                        if (40 < m_iDisconnectCount)
                        {
                            // Marked as a resume so the worker does not record a user cancel, and
                            // both counters go to -1 to stop further watching.
                            m_bResume = true;
                            m_Module.SetLogFile("ネットワークが切断されました。バックアップ処理を中止します。", false);
                            m_Module.HikkoshiCancel();
                            m_Module.BackupCancel();
                            m_Module.UploadCancel();
                            if (m_ModuleOned.isThreadActive)
                            {
                                m_ModuleOned.bBackupStop = true;
                                m_ModuleOned.liveConCancel();
                            }
                            m_iDisconnectCount = -1;
                            m_iCheckDBCount = -1;
                        }
                    }
                    else
                    {
                        m_iDisconnectCount = 0;
                    }
                }
                // This timeout check sits inside the OneDrive block, so it runs only during
                // OneDrive runs.
                if (0 <= m_iCheckDBCount)
                {   //待機時間計測しているならカウンタ加算
                    m_iCheckDBCount++;
                    // Past 2400 ticks (about 600 s) isTimeoutOneDrive judges from m_dtStart; when
                    // it says no timeout, the count starts again.
                    if (2400 < m_iCheckDBCount)
                    {
                        if (m_Module.isTimeoutOneDrive(m_dtStart))
                        {
                            m_bResume = true;
                            m_Module.SetLogFile("サーバーが応答しませんでした。バックアップ処理を中止します。", false);
                            m_Module.HikkoshiCancel();
                            m_Module.BackupCancel();
                            m_Module.UploadCancel();
                            if (m_ModuleOned.isThreadActive)
                            {
                                m_ModuleOned.bBackupStop = true;
                                m_ModuleOned.liveConCancel();
                            }
                            m_iDisconnectCount = -1;
                            m_iCheckDBCount = -1;
                        }
                        else
                        {
                            m_iCheckDBCount = 0;
                        }
                    }
                }
            }

            //バックアップ処理が終わっていたら、
            //アニメーション表示用タイマーを終了させる
            if (!m_bThreadActive)
            {
                //バックアップアイコンの設定
                notifyIcon1.Icon = this.Icon;
                // The timer stops itself, so this end-of-run branch runs once per run.
                timer_icon.Enabled = false;

                //バックアップ完了通知
                if ((m_bLocalBackupResult == false) && (m_bLoacal == true))
                {
                    notifyIcon1.BalloonTipText = "バックアップできなかったファイルがあります。レポートを表示して確認してください。";
                }
                else if (!m_Module.bCreateNewSql || m_Module.isBackupContinue())
                {   //アップロードできなかったファイルがある場合はメッセージ表示
                    notifyIcon1.BalloonTipText = "アップロードできなかったファイルがあります。レポートを表示して確認してください。";
                    m_Module.bCreateNewSql = true;
                }
                else
                {
                    notifyIcon1.BalloonTipText = "バックアップ処理を完了しました。";
                }
                // The balloon text set here also decides whether clicking it opens the log.
                notifyIcon1.ShowBalloonTip(30000);

                //空き容量が足りなかったメッセージ表示
                if (m_Module.bNotDiskSpace || m_ModuleOned.bNotDiskSpace)
                {
                    String sMessage;
                    sMessage = "クラウド上の容量が不足しています。\r\n";
                    sMessage += "バックアップ対象、またはクラウド上のファイルを整理するか、契約容量をアップしてください。";
                    MessageBox.Show(sMessage, TITLE_BNAVI, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_Module.bNotDiskSpace = false;
                }

                // Progress items are hidden and the log link comes back.
                lbl_Count.Visible = false;
                progressBar1.Visible = false;
                pb_reload.Visible = false;
                link_log.Visible = true;
            }
            else
            {
                //通知画像
                notifyIcon1.Icon = tasktrayIcons[currentTasktrayIconIndex];
                //次の画像
                currentTasktrayIconIndex++;
                //アニメーションを繰り返す
                if (tasktrayIcons.Length <= currentTasktrayIconIndex)
                {
                    currentTasktrayIconIndex = 0;
                }

                //プログレスバー、残り件数表示
                Bitmap bmp = new Bitmap(pb_reload.Image);
                bmp.RotateFlip(RotateFlipType.Rotate90FlipNone);
                Image oldImage = pb_reload.Image;
                pb_reload.Image = (Image)bmp;
                oldImage.Dispose();
                // The label refreshes on the first tick of a run (-1), then every 120 ticks (30 s)
                // for cloud runs or every 4 ticks (1 s) for local runs, because the count restarts
                // at 0 and is incremented straight after.
                if ((120 < m_iProgressCount) || (4 < m_iProgressCount && m_bLoacal) || m_iProgressCount < 0)
                {
                    if (m_iProgressCount < 0)
                    {
                        progressBar1.Value = 0;
                        pb_reload.Visible = true;
                        lbl_Count.Text = "バックアップ準備中...";
                        lbl_Count.Visible = true;
                        link_log.Visible = false;
                    }

                    if (0 < m_Module.BFileCountTotal)
                    {
                        // Shows done over total, where done is total minus the remaining count;
                        // for example 200 total and 50 remaining gives "150/200 完了".
                        lbl_Count.Text = (m_Module.BFileCountTotal - m_Module.BFileCount(m_bLoacal)).ToString() + "/"
                            + m_Module.BFileCountTotal.ToString() + " 完了";
                    }
                    m_iProgressCount = 0;
                }
                m_iProgressCount++;
            }
        }

        /// <summary>
        /// Cancels the backup and the upload, waits for the worker to clear m_bThreadActive, and
        /// when bSignOut is true hides the tray icon. Suspend passes false, so the icon stays.
        /// </summary>
        private void FormCloseProcess(bool bSignOut)
        {
            m_Module.BackupCancel();
            m_Module.UploadCancel();

            if (m_ModuleOned.isThreadActive) {
                m_ModuleOned.bBackupStop = true;
                m_ModuleOned.liveConCancel();
            }

            //バックアップ処理が終わるのを待つ
            while (true)
            {
                if (m_bThreadActive == false)
                {
                    break;
                }
                Thread.Sleep(100);
                Application.DoEvents();
            }

            if (bSignOut == true)
            {   //Windows終了による場合はトレイアイコンを削除する
                notifyIcon1.Visible = false;
            }
        }

        /// <summary>
        /// Copies the backup set to a folder the user picks. Unlike cloud runs it needs no network
        /// or account check. The OneDrive watchdogs are switched off with -1, and m_bLoacal selects
        /// local counts and local messages.
        /// </summary>
        private void btn_LocalBackup_Click(object sender, EventArgs e)
        {
            //バックアップ中だった場合はメッセージを表示する
            if (m_bThreadActive)
            {
                String sMessage = "現在バックアップ処理中です。処理が完了するまでお待ちください。";
                MessageBox.Show(sMessage, TITLE_BNAVI, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            //変数初期化
            m_sLocalBackupPath = String.Empty;

            //保存対象フォルダを取得
            m_sLocalBackupPath = SetSearchFolderPath();
            // An empty path means the folder dialog was cancelled.
            if (m_sLocalBackupPath.Length <= 0)
            {
                return;
            }

            String message = "指定のフォルダへファイルをバックアップします。ファイルはすべて上書きされます。よろしいですか？";
            if (DialogResult.Yes == MessageBox.Show(message, TITLE_BNAVI, MessageBoxButtons.YesNo, MessageBoxIcon.Information))
            {
                //タスクトレイに移動させる
                SetTaskTray(false);

                //バックアップ初期化
                m_bLocalBackupResult = false;

                //バックアップ開始
                ThreadBackupProc = new Thread(LocalBackupProcMain);
                ThreadBackupProc.Start();

                //タスクトレイアイコンの設定
                timer_icon.Enabled = true;
                m_iDisconnectCount = -1;
                m_iCheckDBCount = -1;
                m_iProgressCount = -1;
                m_Module.BFileCountTotal = 0;
                m_bLoacal = true;
            }
        }

        /// <summary>
        /// Static so the static LocalBackupProcMain can read the destination.
        /// </summary>
        private static String m_sLocalBackupPath;
        /// <summary>
        /// Shows a folder picker that starts at the user's documents folder; it returns the chosen
        /// path, or an empty string when cancelled.
        /// </summary>
        private String SetSearchFolderPath()
        {
            System.Windows.Forms.FolderBrowserDialog fbd = new FolderBrowserDialog();

            fbd.Description = "フォルダを指定してください。";
            fbd.RootFolder = Environment.SpecialFolder.Desktop;
            fbd.SelectedPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            fbd.ShowNewFolderButton = true;

            if (fbd.ShowDialog(this) == DialogResult.OK)
            {
                return fbd.SelectedPath;
            }
            else
            {
                return String.Empty;
            }
        }

        #region IRefreshTokenHandler Support

        /// <summary>
        /// Called by LiveAuthClient when it has a refresh token; the token is kept only in this
        /// field for the life of the form.
        /// </summary>
        Task IRefreshTokenHandler.SaveRefreshTokenAsync(RefreshTokenInfo tokenInfo)
        {
            return Task.Factory.StartNew(() =>
            {
                refreshTokenInfo = tokenInfo;
            });
        }

        /// <summary>
        /// Returns the token saved above; in debug builds the assert fires if none has been saved
        /// yet.
        /// </summary>
        Task<RefreshTokenInfo> IRefreshTokenHandler.RetrieveRefreshTokenAsync()
        {
            return Task.Factory.StartNew(() =>
            {
                Debug.Assert(refreshTokenInfo != null);
                return refreshTokenInfo;
            });
        }

        #endregion


        #region "OAuth認証画面"

        /// <summary>
        /// Because this is async void, the code before the first await runs synchronously inside
        /// the dialog's callback, so bExchange is already true when control returns to the dialog.
        /// The finally block clears bExchange even when the exchange throws, which ends GetToken's
        /// wait.
        /// </summary>
        private async void OnOneDriveAuthCompleted(AuthResult res)
        {
            if (res.AuthorizeCode != null)
            {
                // The auth code from the login dialog is exchanged for a session while GetToken
                // waits on bExchange; liveConnectClient stays null if the dialog returns no code,
                // and GetToken reads that as failure.
                bExchange = true;
                try
                {
                    this.session = await AuthClient.ExchangeAuthCodeAsync(res.AuthorizeCode);
                    this.liveConnectClient = new LiveConnectClient(this.session);
                }
                finally
                {
                    bExchange = false;
                }
            }
            this.CleanupAuthForm();
        }

        /// <summary>
        /// Creates the auth client on first use with the app key and this form as refresh-token
        /// handler. The setter moves the PropertyChanged subscription to the new client and clears
        /// liveConnectClient, so replacing or removing the auth client also signs out the connect
        /// client.
        /// </summary>
        private LiveAuthClient AuthClient
        {
            get
            {
                if (this.liveAuthClient == null)
                {
                    this.AuthClient = new LiveAuthClient(m_Config.OneDriveAppKey, this);
                }
                return this.liveAuthClient;
            }
            set
            {
                if (this.liveAuthClient != null)
                {
                    this.liveAuthClient.PropertyChanged -= new PropertyChangedEventHandler(liveAuthClient_PropertyChanged);
                }
                this.liveAuthClient = value;
                if (this.liveAuthClient != null)
                {
                    this.liveAuthClient.PropertyChanged += new PropertyChangedEventHandler(liveAuthClient_PropertyChanged);
                }
                this.liveConnectClient = null; 
            }
        }

        void liveAuthClient_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "Session") return;
        }

        /// <summary>
        /// Releases the sign-in dialog when it closes.
        /// </summary>
        private void BNaviAuthDlg_FormClosed(object sender, FormClosedEventArgs e)
        {
            CleanupAuthForm();
        }

        /// <summary>
        /// Both the auth callback and the dialog's FormClosed call this; the null check turns the
        /// second call into a no-op.
        /// </summary>
        private void CleanupAuthForm()
        {
            if (this.af != null)
            {
                this.af.Dispose();
                this.af = null;
            }
        }
        #endregion

        /// <summary>
        /// Gets or refreshes credentials for the chosen storage and returns false when offline.
        /// SugarSync runs the full login on every call. OneDrive refreshes when a client exists, or
        /// with bInit opens the sign-in dialog. bInfo shows SugarSync login errors, and bInit also
        /// lets SugarSync switch auto start on.
        /// </summary>
        private bool GetToken(bool bInfo, bool bInit)
        {
            bool bResult = false;

            if (!NetworkInterface.GetIsNetworkAvailable())
            {   //オフライン
                return bResult;
            }

            if (m_Module.isSugarSync())
            {
                if (GetSugarSyncBaseInfo(m_Module.GetUserId(), m_Module.GetUserPassword(), bInfo))
                {   //SugarSyncアクセストークンが取得できた
                    if (!m_Module.GetAutoStartStatus())
                    {   //オートバックアップチェック
                        if (bInit)
                        {
                            m_Module.SetAutoStartStatus(true);
                            cb_AutoStart.Checked = true;
                        }
                    }
                    //SugarSyncアクセストークンが取得できたということはOneDriveトークンクリア
                    liveConnectClient = null;
                    // A SugarSync login drops any OneDrive client, so CheckAccount cannot mix the
                    // two.
                    bResult = true;
                }
            }
            else if (m_Module.isOneDrive())
            {
                if (liveConnectClient != null)
                {
                    // OneRefreshToken is async void and is not awaited, so true is returned before
                    // the refresh finishes.
                    OneRefreshToken();
                    bResult = true;
                }
                else
                {
                    if (bInit)
                    {
                        // Sign-in, OneDrive read and write, and offline access, the last of which
                        // yields a refresh token.
                        scopes[0] = "wl.signin";
                        scopes[1] = "wl.skydrive";
                        scopes[2] = "wl.skydrive_update";
                        scopes[3] = "wl.offline_access";

                        sStartUrl = AuthClient.GetLoginUrl(scopes);
                        // The desktop redirect endpoint of the Live login, passed to the dialog
                        // together with the login URL.
                        sEndUrl = "https://login.live.com/oauth20_desktop.srf";

                        af = new BNaviAuthDlg(sStartUrl, sEndUrl, OnOneDriveAuthCompleted);
                        af.FormClosed += new FormClosedEventHandler(BNaviAuthDlg_FormClosed);
                        // Modal; OnOneDriveAuthCompleted receives the result through the callback.
                        af.ShowDialog(this);

                        // The dialog can close before the code exchange has finished, so it is waited for.
                        while (bExchange)
                        {
                            Thread.Sleep(100);
                            Application.DoEvents();
                        }

                        if (liveConnectClient != null)
                        {   //OneDriveのトークン取得
                            // OneDrive does not use the SugarSync token, so it is cleared.
                            m_sAccessToken = "";
                            bResult = true;
                        }

                        // The check box is reloaded from the stored status after the dialog.
                        cb_AutoStart.Checked = m_Module.GetAutoStartStatus();
                    }
                }
            }

            return bResult;
        }

        /// <summary>
        /// Only works when a refresh token has been saved. It builds a new LiveAuthClient with this
        /// form as token handler and initializes it with the same scopes, then replaces session and
        /// client with the result. Any exception is swallowed and the old client is kept.
        /// </summary>
        public async void OneRefreshToken()
        {
            bRefresh = true;
            try
            {
                if (refreshTokenInfo != null)
                {
                    var authClient = new LiveAuthClient(m_Config.OneDriveAppKey, this);
                    var result = await authClient.InitializeAsync(scopes);
                    this.session = result.Session;
                    this.liveConnectClient = new LiveConnectClient(this.session);
                }
                else
                {
                    return;
                }
            }
            catch (Exception)
            {
            }
            bRefresh = false;
        }

        /// <summary>
        /// Loads the logout URL in the hidden webBrowser1, then drops both clients; the setter also
        /// unsubscribes PropertyChanged.
        /// </summary>
        public void SignOut()
        {
            // ブラウザで認証サイトに遷移します
            this.webBrowser1.Navigate(AuthClient.GetLogoutUrl());
            this.liveConnectClient = null;
            this.AuthClient = null;
        }

        /// <summary>
        /// Clearing the token makes CheckAccount fail for SugarSync until the next GetToken.
        /// </summary>
        public void SSLogout()
        {
            m_sAccessToken = string.Empty;
        }

        /// <summary>
        /// Worker for cloud runs. With m_iRetry above 0 it resumes the leftover files; otherwise it
        /// builds PC setting files, deletes folders for changed paths, rebuilds the file list and
        /// uploads it. OneDrive uploads run on ModulesOneDrive's own thread, which is polled once a
        /// second. It logs the outcome and clears m_bThreadActive.
        /// </summary>
        private static void BackupProcMain()
        {
            m_bThreadActive = true;

            m_Module.BackupCancelReset();
            // Cancel and disk-space flags from the previous run are cleared first.
            m_ModuleOned.bBackupStop = false;
            m_Module.bNotDiskSpace = false;

            if (0 < m_iRetry)
            {   //ファイルリトライの場合
                // A resume counts only the files still left.
                m_Module.BFileCountTotal = m_Module.BFileCount(m_bLoacal);
                String sMessage = "前回バックアップできなかったファイルがあります。残りのバックアップ処理を再開します。";
                m_Module.SetLogFile(sMessage, false);

                if (m_Module.isSugarSync())
                {
                    m_Module.UpdateOnlineStorage(m_sAccessToken, m_cContInfo);
                }
                else if (m_Module.isOneDrive())
                {
                    // The timeout watch in timer_icon_Tick measures from this moment.
                    m_dtStart = DateTime.Now;
                    m_ModuleOned.BackupOneDrive();
                    // The loop sleeps at least once, then ends when the upload thread finishes or
                    // a stop is requested.
                    do
                    {   //スレッドが終わるまで待つ
                        Thread.Sleep(1000);
                    } while (m_ModuleOned.isThreadActive && !m_ModuleOned.bBackupStop);
                }
                // In the resume path the active flag is cleared before the result is logged.
                m_bThreadActive = false;
                if (m_Module.BackupStop || m_ModuleOned.bBackupStop)
                {
                    // A user stop records a cancel; a stop flagged as a resume only clears the
                    // flag, so the leftovers stay eligible.
                    if (m_bResume == false)
                    {
                        m_Module.SetBackupCancelStatus();
                    }
                    else
                    {
                        m_bResume = false;
                    }
                    sMessage = "バックアップ処理を中止しました。";
                    m_Module.SetLogFile(sMessage, false);
                    return;
                }
                // Reaching the cap marks the run cancelled, so no further resumes are attempted.
                if (m_Config.RetryMax <= m_iRetry)
                {   // 上限回数再開してもバックアップできないファイルがあったら、キャンセル扱いとして、バックアップ処理しない指定状態にする。
                    m_Module.SetBackupCancelStatus();
                }
                // Leftovers are left for a later timer tick to resume.
                if (m_Module.isBackupContinue())
                {
                    sMessage = "一部バックアップできませんでした。しばらく後に残りのバックアップ処理を再開します。";
                    m_Module.SetLogFile(sMessage, false);
                    return;
                }
                else
                {
                    sMessage = "バックアップ処理を完了しました。";
                    m_Module.SetLogFile(sMessage, false);
                }
            }
            else
            {
                //PC設定ファイルのバックアップ
                int iRet = m_Module.Hikkoshi();
                // -2 means not enough disk space to create PC setting files; any other negative
                // value is a general failure. Both end the run without an upload.
                if (iRet == -2)
                {
                    String sMessage = "PC設定を作成するためのディスク容量が不足しています。";
                    m_Module.SetLogFile(sMessage, false);

                    m_bThreadActive = false;
                    return;
                }
                if (iRet < 0)
                {
                    String sMessage = "PC設定ファイルを作成できませんでした。";
                    m_Module.SetLogFile(sMessage, false);

                    m_bThreadActive = false;
                    return;
                }

                if (m_Module.isSugarSync())
                {
                    // The result is ignored, so a failed delete does not stop the backup.
                    if (m_Module.DeleteChangePathFolders(m_sAccessToken, m_cContInfo) != true)
                    {   //フォルダ削除に失敗しても止まらない
                    }
                }
                else if(m_Module.isOneDrive())
                {
                    m_ModuleOned.DeleteChangePathFolders();
                }

                //バックアップ対象ファイルのリストを作成する
                {
                    String sMessage = "バックアップリストを作成開始します。";
                    m_Module.SetLogFile(sMessage, false);
                }
                // When the list cannot be built the upload is skipped, and the run is still logged
                // as complete unless a stop was requested.
                if (m_Module.UpdateBackupFileList(true))
                {
                    m_Module.BFileCountTotal = m_Module.BFileCount(m_bLoacal);

                    {
                        String sMessage = "バックアップリストを作成完了しました。アップロードを開始します。";
                        m_Module.SetLogFile(sMessage, false);
                    }

                    //オンラインストレージを更新する
                    if (m_Module.isSugarSync())
                    {
                        m_Module.UpdateOnlineStorage(m_sAccessToken, m_cContInfo);
                    }
                    else if (m_Module.isOneDrive())
                    {
                        m_dtStart = DateTime.Now;
                        m_ModuleOned.BackupOneDrive();
                        do
                        {   //スレッドが終わるまで待つ
                            Thread.Sleep(1000);
                        } while (m_ModuleOned.isThreadActive && !m_ModuleOned.bBackupStop);
                    }
                }
                if (m_Module.BackupStop || m_ModuleOned.bBackupStop)
                {
                    if (m_bResume == false)
                    {
                        m_Module.SetBackupCancelStatus();
                    }
                    else
                    {
                        m_bResume = false;
                    }

                    String sMessage = "バックアップ処理を中止しました。";
                    m_Module.SetLogFile(sMessage, false);
                }
                else
                {
                    String sMessage = "バックアップ処理を完了しました。";
                    m_Module.SetLogFile(sMessage, false);
                }
            }

            m_bThreadActive = false;
        }

        /// <summary>
        /// Worker for local runs: builds the file list, warns when the destination drive has less
        /// free space than BFileSaveSize, copies the files to m_sLocalBackupPath, and logs the
        /// outcome.
        /// </summary>
        private static void LocalBackupProcMain()
        {
            m_bThreadActive = true;

            m_Module.BackupCancelReset();
            m_ModuleOned.bBackupStop = false;

            String sMessage = "ローカルバックアップ処理を開始しました。";
            m_Module.SetLogFile(sMessage, true);

            //バックアップ対象ファイルのリストを作成する
            if (m_Module.UpdateBackupFileList(false))
            {
                //空き容量を確認する
                try
                {
                    DriveInfo di = new DriveInfo(Path.GetPathRoot(m_sLocalBackupPath));
                    // Only a ready drive is checked; an error while reading the drive is swallowed
                    // and the copy goes ahead.
                    if (di.IsReady && (di.TotalFreeSpace < m_Module.BFileSaveSize(true)))
                    {
                        sMessage = "保存先の容量が不足しているためバックアップできない場合があります。処理を継続しますか。";
                        // This runs on the worker thread with no owner window, so the box uses
                        // DefaultDesktopOnly and No as the default button.
                        if (DialogResult.Yes != MessageBox.Show(sMessage, TITLE_BNAVI, MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2, MessageBoxOptions.DefaultDesktopOnly))
                        {   //とりやめ
                            sMessage = "バックアップ処理を中止しました。";
                            m_Module.SetLogFile(sMessage, false);

                            m_bThreadActive = false;
                            return;
                        }
                    }
                }
                catch
                {
                }

                // The total is taken before the copy so the progress label has a base.
                m_Module.BFileCountTotal = m_Module.BFileCount(m_bLoacal);
                {
                    sMessage = "バックアップリストを作成完了しました。指定されたフォルダへバックアップを開始します。";
                    m_Module.SetLogFile(sMessage, false);
                }
                m_bLocalBackupResult = m_Module.CopyToLocalStrage(m_sLocalBackupPath);
            }
            // Only the Modules stop flag counts here, since a local run does not use the OneDrive
            // module.
            if (m_Module.BackupStop)
            {
                if (m_bResume == false)
                {
                    m_Module.SetBackupCancelStatus();
                }
                else
                {
                    m_bResume = false;
                }

                sMessage = "バックアップ処理を中止しました。";
                m_Module.SetLogFile(sMessage, false);
            }
            else
            {
                sMessage = "バックアップ処理を完了しました。";
                m_Module.SetLogFile(sMessage, false);
            }

            m_bThreadActive = false;
        }

        /// <summary>
        /// Reacts to display changes only while visible, resetting the fixed size before the base
        /// handling.
        /// </summary>
        public override void SystemEvents_DisplaySettingChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                SetFormSize();
                base.SystemEvents_DisplaySettingChanged(sender, e);
            }
        }

        /* メンバ関数 */
        private void ShowInformation()
        {
            if (m_Module.GetTInformation())
            {
                new BNaviInformation(m_Module.m_sGetTInfoTitle, m_Module.m_sGetTInfoUrl).Show();
            }
        }

        /// <summary>
        /// Matches the designer's ClientSize and MaximumSize.
        /// </summary>
        private void SetFormSize()
        {
            this.Width = 680;
            this.Height = 400;
        }

        /// <summary>
        /// Reads the horizontal DPI and rebuilds each font with the same name and style and a size
        /// from the config: fSize0975pt for the title and check boxes, fSize0900pt for buttons and
        /// labels.
        /// </summary>
        private void SetAdjustFont()
        {
            Graphics gfx = this.CreateGraphics();
            //pointの件数を取得
            float fDpiX = gfx.DpiX;
            gfx.Dispose();

            lbl_Title.Font = new Font(lbl_Title.Font.Name, m_Config.fSize0975pt(fDpiX), lbl_Title.Font.Style);
            cb_ScheduleCancel.Font = new Font(cb_ScheduleCancel.Font.Name, m_Config.fSize0975pt(fDpiX), cb_ScheduleCancel.Font.Style);
            cb_AutoStart.Font = new Font(cb_AutoStart.Font.Name, m_Config.fSize0975pt(fDpiX), cb_AutoStart.Font.Style);
            btn_Help.Font = new Font(btn_Help.Font.Name, m_Config.fSize0900pt(fDpiX), btn_Help.Font.Style);
            btn_Account.Font = new Font(btn_Account.Font.Name, m_Config.fSize0900pt(fDpiX), btn_Account.Font.Style);
            btn_LocalBackup.Font = new Font(btn_LocalBackup.Font.Name, m_Config.fSize0900pt(fDpiX), btn_LocalBackup.Font.Style);
            btn_BackupCancel.Font = new Font(btn_BackupCancel.Font.Name, m_Config.fSize0900pt(fDpiX), btn_BackupCancel.Font.Style);
            lbl_Count.Font = new Font(lbl_Count.Font.Name, m_Config.fSize0900pt(fDpiX), lbl_Count.Font.Style);
            link_log.Font = new Font(link_log.Font.Name, m_Config.fSize0900pt(fDpiX), link_log.Font.Style);
        }

        /// <summary>
        /// Opens the log only for the two failure balloons that timer_icon_Tick sets, matched by
        /// their leading text.
        /// </summary>
        private void notifyIcon1_BalloonTipClicked(object sender, EventArgs e)
        {
            if (notifyIcon1.BalloonTipText.StartsWith("アップロードできなかったファイルがあります。")
            || notifyIcon1.BalloonTipText.StartsWith("バックアップできなかったファイルがあります。"))
            {   // クリックされたらレポート(プルログ)表示する
                try
                {
                    System.Diagnostics.Process.Start("Notepad.exe", '"' + m_Config.LogFileName + '"');
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// On suspend, a running backup is marked as a resume, the event is logged, and the backup
        /// is cancelled and waited for while the tray icon is kept. Resume and status changes do
        /// nothing.
        /// </summary>
        private void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            String sMessage = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");

            switch (e.Mode) {
            case PowerModes.Suspend:
                if (m_bThreadActive)
                {
                    m_bResume = true;
                }
                
                sMessage = "サスペンドされました。";
                m_Module.SetLogFile(sMessage, false);
                FormCloseProcess(false);
                break;

            case PowerModes.Resume:
            case PowerModes.StatusChange:
                break;
            }
        }

        /// <summary>
        /// Last resort for exceptions on any thread. It stops both modules with the resume flag set
        /// and logs a server-timeout message, then warns the user and exits. Each half has its own
        /// try, so a failure in logging still lets the warning and exit run.
        /// </summary>
        private static void Application_UnhandledExceptionEventHandler(object sender, UnhandledExceptionEventArgs e)
        {
            //アプリケーション例外をキャッチする
            try
            {
                m_bResume = true;
                m_Module.BackupStop = true;
                m_ModuleOned.bBackupStop = true;
                m_ModuleOned.liveConCancel();
                m_Module.SetLogFile("サーバーが応答しませんでした。バックアップ処理を中止します。", false);
            }
            catch  //ログ書き込みでもエラー
            {
            }
            try
            {
                String sMessage = "サーバーが応答しなくなりました。一旦処理を終了します。デスクトップアイコンからもう一度バックアップナビ クラウドを起動してください。";
                MessageBox.Show(sMessage, TITLE_BNAVI, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Application.Exit();
            }
            catch  //終了処理でエラー
            {
            }
        }

        /// <summary>
        /// The log link opens the log file in Notepad.
        /// </summary>
        private void link_log_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            try
            {
                System.Diagnostics.Process.Start("Notepad.exe", '"' + m_Config.LogFileName + '"');
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clicking the spinning reload image also opens the log.
        /// </summary>
        private void pb_reload_MouseClick(object sender, MouseEventArgs e) {
            try
            {
                System.Diagnostics.Process.Start("Notepad.exe", '"' + m_Config.LogFileName + '"');
            }
            catch
            {
            }
        }

        /// <summary>
        /// Disposes the designer components (tray icon, menu, timers) with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. timer_icon ticks every 250 ms, the unit behind all the tick counts
        /// above, and timer_schedule's 10000 ms is replaced by m_Config.Interval in the
        /// constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(BNaviMain));
            this.btn_BackupDone = new Button();
            this.btn_Setting = new Button();
            this.btn_SugarSync = new Button();
            this.notifyIcon1 = new NotifyIcon(this.components);
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.OpenToolStripMenuItem = new ToolStripMenuItem();
            this.reportToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.EndToolStripMenuItem = new ToolStripMenuItem();
            this.btn_Account = new Button();
            this.btn_Help = new Button();
            this.btn_BackupCancel = new Button();
            this.timer_icon = new System.Windows.Forms.Timer(this.components);
            this.timer_schedule = new System.Windows.Forms.Timer(this.components);
            this.cb_ScheduleCancel = new CheckBox();
            this.cb_AutoStart = new CheckBox();
            this.btn_PCSetDownload = new Button();
            this.img_arrow1 = new PictureBox();
            this.pictureBox1 = new PictureBox();
            this.btn_LocalBackup = new Button();
            this.webBrowser1 = new WebBrowser();
            this.progressBar1 = new ProgressBar();
            this.lbl_Count = new Label();
            this.pb_reload = new PictureBox();
            this.link_log = new LinkLabel();
            this.contextMenuStrip1.SuspendLayout();
            ((ISupportInitialize)(this.img_arrow1)).BeginInit();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((ISupportInitialize)(this.pb_reload)).BeginInit();
            this.SuspendLayout();
            // 
            // btn_Back
            // 
            this.btn_Back.BackgroundImageLayout = ImageLayout.Stretch;
            this.btn_Back.Click += new EventHandler(this.btn_Back_Click);
            // 
            // lbl_Title
            // 
            this.lbl_Title.Size = new Size(220, 50);
            this.lbl_Title.Text = "管理メニュー";
            // 
            // btn_BackupDone
            // 
            this.btn_BackupDone.BackgroundImage = global::PCBackupNavi.Properties.Resources.btn1_2;
            this.btn_BackupDone.BackgroundImageLayout = ImageLayout.Stretch;
            this.btn_BackupDone.Location = new Point(240, 67);
            this.btn_BackupDone.Name = "btn_BackupDone";
            this.btn_BackupDone.Size = new Size(200, 150);
            this.btn_BackupDone.TabIndex = 3;
            this.btn_BackupDone.UseVisualStyleBackColor = true;
            this.btn_BackupDone.Click += new EventHandler(this.btn_BackupDone_Click);
            // 
            // btn_Setting
            // 
            this.btn_Setting.BackColor = Color.Transparent;
            this.btn_Setting.BackgroundImage = global::PCBackupNavi.Properties.Resources.btn1_5;
            this.btn_Setting.BackgroundImageLayout = ImageLayout.Stretch;
            this.btn_Setting.Font = new Font("MS UI Gothic", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.btn_Setting.ForeColor = Color.White;
            this.btn_Setting.Location = new Point(16, 67);
            this.btn_Setting.Name = "btn_Setting";
            this.btn_Setting.Size = new Size(200, 150);
            this.btn_Setting.TabIndex = 1;
            this.btn_Setting.UseVisualStyleBackColor = false;
            this.btn_Setting.Click += new EventHandler(this.btn_Setting_Click);
            // 
            // btn_SugarSync
            // 
            this.btn_SugarSync.BackgroundImage = global::PCBackupNavi.Properties.Resources.btn1_1;
            this.btn_SugarSync.BackgroundImageLayout = ImageLayout.Stretch;
            this.btn_SugarSync.ForeColor = Color.Transparent;
            this.btn_SugarSync.Location = new Point(466, 67);
            this.btn_SugarSync.Name = "btn_SugarSync";
            this.btn_SugarSync.Size = new Size(200, 150);
            this.btn_SugarSync.TabIndex = 7;
            this.btn_SugarSync.UseVisualStyleBackColor = true;
            this.btn_SugarSync.Click += new EventHandler(this.btn_SugarSync_Click);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon1.Icon = ((Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "notifyIcon1";
            this.notifyIcon1.BalloonTipClicked += new EventHandler(this.notifyIcon1_BalloonTipClicked);
            this.notifyIcon1.MouseDoubleClick += new MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
            this.notifyIcon1.MouseUp += new MouseEventHandler(this.notifyIcon1_MouseUp);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new Size(40, 40);
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
            this.OpenToolStripMenuItem,
            this.reportToolStripMenuItem,
            this.toolStripSeparator1,
            this.EndToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(270, 136);
            // 
            // OpenToolStripMenuItem
            // 
            this.OpenToolStripMenuItem.Name = "OpenToolStripMenuItem";
            this.OpenToolStripMenuItem.Size = new Size(269, 42);
            this.OpenToolStripMenuItem.Text = "設定";
            this.OpenToolStripMenuItem.ToolTipText = "管理メニューを起動します。";
            this.OpenToolStripMenuItem.Click += new EventHandler(this.OpenToolStripMenuItem_Click);
            // 
            // reportToolStripMenuItem
            // 
            this.reportToolStripMenuItem.Name = "reportToolStripMenuItem";
            this.reportToolStripMenuItem.Size = new Size(269, 42);
            this.reportToolStripMenuItem.Text = "レポートを表示";
            this.reportToolStripMenuItem.Click += new EventHandler(this.reportToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(266, 6);
            // 
            // EndToolStripMenuItem
            // 
            this.EndToolStripMenuItem.Name = "EndToolStripMenuItem";
            this.EndToolStripMenuItem.Size = new Size(269, 42);
            this.EndToolStripMenuItem.Text = "終了";
            this.EndToolStripMenuItem.ToolTipText = "バックアップを終了します。";
            this.EndToolStripMenuItem.Click += new EventHandler(this.EndToolStripMenuItem_Click);
            // 
            // btn_Account
            // 
            this.btn_Account.BackgroundImage = global::PCBackupNavi.Properties.Resources.btn_notext;
            this.btn_Account.BackgroundImageLayout = ImageLayout.Stretch;
            this.btn_Account.Font = new Font("MS UI Gothic", 9F, FontStyle.Bold);
            this.btn_Account.ForeColor = Color.White;
            this.btn_Account.Location = new Point(16, 228);
            this.btn_Account.Name = "btn_Account";
            this.btn_Account.Size = new Size(200, 45);
            this.btn_Account.TabIndex = 2;
            this.btn_Account.Text = "アカウント設定";
            this.btn_Account.UseVisualStyleBackColor = true;
            this.btn_Account.Click += new EventHandler(this.btn_Account_Click);
            // 
            // btn_Help
            // 
            this.btn_Help.BackgroundImage = global::PCBackupNavi.Properties.Resources.btn_notext;
            this.btn_Help.BackgroundImageLayout = ImageLayout.Stretch;
            this.btn_Help.Font = new Font("MS UI Gothic", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.btn_Help.ForeColor = Color.White;
            this.btn_Help.Location = new Point(466, 330);
            this.btn_Help.Name = "btn_Help";
            this.btn_Help.Size = new Size(200, 45);
            this.btn_Help.TabIndex = 9;
            this.btn_Help.Text = "ヘルプ";
            this.btn_Help.UseVisualStyleBackColor = true;
            this.btn_Help.Click += new EventHandler(this.btn_Help_Click);
            // 
            // btn_BackupCancel
            // 
            this.btn_BackupCancel.BackgroundImage = global::PCBackupNavi.Properties.Resources.btn_notext;
            this.btn_BackupCancel.BackgroundImageLayout = ImageLayout.Stretch;
            this.btn_BackupCancel.Font = new Font("MS UI Gothic", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.btn_BackupCancel.ForeColor = Color.White;
            this.btn_BackupCancel.Location = new Point(240, 278);
            this.btn_BackupCancel.Name = "btn_BackupCancel";
            this.btn_BackupCancel.Size = new Size(200, 45);
            this.btn_BackupCancel.TabIndex = 4;
            this.btn_BackupCancel.Text = "バックアップ中止";
            this.btn_BackupCancel.UseVisualStyleBackColor = true;
            this.btn_BackupCancel.Click += new EventHandler(this.btn_BackupCancel_Click);
            // 
            // timer_icon
            // 
            this.timer_icon.Interval = 250;
            this.timer_icon.Tick += new EventHandler(this.timer_icon_Tick);
            // 
            // timer_schedule
            // 
            this.timer_schedule.Interval = 10000;
            this.timer_schedule.Tick += new EventHandler(this.timer_schedule_Tick);
            // 
            // cb_ScheduleCancel
            // 
            this.cb_ScheduleCancel.AutoSize = true;
            this.cb_ScheduleCancel.BackColor = Color.Transparent;
            this.cb_ScheduleCancel.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.cb_ScheduleCancel.ForeColor = Color.White;
            this.cb_ScheduleCancel.Location = new Point(240, 336);
            this.cb_ScheduleCancel.Name = "cb_ScheduleCancel";
            this.cb_ScheduleCancel.Size = new Size(376, 37);
            this.cb_ScheduleCancel.TabIndex = 5;
            this.cb_ScheduleCancel.Text = "自動でバックアップしない";
            this.cb_ScheduleCancel.UseVisualStyleBackColor = false;
            this.cb_ScheduleCancel.CheckedChanged += new EventHandler(this.cb_ScheduleCancel_CheckedChanged);
            // 
            // cb_AutoStart
            // 
            this.cb_AutoStart.AutoEllipsis = true;
            this.cb_AutoStart.BackColor = Color.Transparent;
            this.cb_AutoStart.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.cb_AutoStart.ForeColor = Color.White;
            this.cb_AutoStart.Location = new Point(240, 350);
            this.cb_AutoStart.Name = "cb_AutoStart";
            this.cb_AutoStart.Size = new Size(217, 40);
            this.cb_AutoStart.TabIndex = 6;
            this.cb_AutoStart.Text = "Windows利用開始時に自動起動";
            this.cb_AutoStart.UseVisualStyleBackColor = false;
            this.cb_AutoStart.CheckedChanged += new EventHandler(this.cb_AutoStart_CheckedChanged);
            // 
            // btn_PCSetDownload
            // 
            this.btn_PCSetDownload.BackgroundImage = global::PCBackupNavi.Properties.Resources.btn1_3;
            this.btn_PCSetDownload.BackgroundImageLayout = ImageLayout.Stretch;
            this.btn_PCSetDownload.Location = new Point(466, 228);
            this.btn_PCSetDownload.Name = "btn_PCSetDownload";
            this.btn_PCSetDownload.Size = new Size(200, 95);
            this.btn_PCSetDownload.TabIndex = 8;
            this.btn_PCSetDownload.UseVisualStyleBackColor = true;
            this.btn_PCSetDownload.Click += new EventHandler(this.btn_PCSetDownload_Click);
            // 
            // img_arrow1
            // 
            this.img_arrow1.BackColor = Color.Transparent;
            this.img_arrow1.BackgroundImageLayout = ImageLayout.Stretch;
            this.img_arrow1.Image = global::PCBackupNavi.Properties.Resources.arrow;
            this.img_arrow1.Location = new Point(219, 123);
            this.img_arrow1.Name = "img_arrow1";
            this.img_arrow1.Size = new Size(20, 35);
            this.img_arrow1.TabIndex = 126;
            this.img_arrow1.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = Color.Transparent;
            this.pictureBox1.BackgroundImageLayout = ImageLayout.Stretch;
            this.pictureBox1.Image = global::PCBackupNavi.Properties.Resources.arrow;
            this.pictureBox1.Location = new Point(444, 123);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(20, 35);
            this.pictureBox1.TabIndex = 126;
            this.pictureBox1.TabStop = false;
            // 
            // btn_LocalBackup
            // 
            this.btn_LocalBackup.BackgroundImage = global::PCBackupNavi.Properties.Resources.btn_notext;
            this.btn_LocalBackup.BackgroundImageLayout = ImageLayout.Stretch;
            this.btn_LocalBackup.Font = new Font("MS UI Gothic", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.btn_LocalBackup.ForeColor = Color.White;
            this.btn_LocalBackup.Location = new Point(240, 228);
            this.btn_LocalBackup.Name = "btn_LocalBackup";
            this.btn_LocalBackup.Size = new Size(200, 45);
            this.btn_LocalBackup.TabIndex = 127;
            this.btn_LocalBackup.Text = "ローカルバックアップ";
            this.btn_LocalBackup.UseVisualStyleBackColor = true;
            this.btn_LocalBackup.Click += new EventHandler(this.btn_LocalBackup_Click);
            // 
            // webBrowser1
            // 
            this.webBrowser1.Location = new Point(654, 381);
            this.webBrowser1.MinimumSize = new Size(1, 1);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new Size(10, 14);
            this.webBrowser1.TabIndex = 128;
            this.webBrowser1.Visible = false;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new Point(25, 330);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(155, 10);
            this.progressBar1.TabIndex = 129;
            this.progressBar1.Visible = false;
            // 
            // lbl_Count
            // 
            this.lbl_Count.AutoSize = true;
            this.lbl_Count.BackColor = Color.Transparent;
            this.lbl_Count.Font = new Font("メイリオ", 9F);
            this.lbl_Count.ForeColor = Color.White;
            this.lbl_Count.Location = new Point(47, 361);
            this.lbl_Count.Name = "lbl_Count";
            this.lbl_Count.Size = new Size(369, 45);
            this.lbl_Count.TabIndex = 130;
            this.lbl_Count.Text = "9999999/9999999 完了";
            this.lbl_Count.Visible = false;
            // 
            // pb_reload
            // 
            this.pb_reload.BackColor = Color.Transparent;
            this.pb_reload.Image = ((Image)(resources.GetObject("pb_reload.Image")));
            this.pb_reload.InitialImage = ((Image)(resources.GetObject("pb_reload.InitialImage")));
            this.pb_reload.Location = new Point(25, 360);
            this.pb_reload.Margin = new Padding(0);
            this.pb_reload.MaximumSize = new Size(18, 18);
            this.pb_reload.MinimumSize = new Size(18, 18);
            this.pb_reload.Name = "pb_reload";
            this.pb_reload.Size = new Size(18, 18);
            this.pb_reload.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pb_reload.TabIndex = 131;
            this.pb_reload.TabStop = false;
            this.pb_reload.Visible = false;
            this.pb_reload.MouseClick += new MouseEventHandler(this.pb_reload_MouseClick);
            // 
            // link_log
            // 
            this.link_log.ActiveLinkColor = Color.White;
            this.link_log.AutoSize = true;
            this.link_log.BackColor = Color.Transparent;
            this.link_log.Font = new Font("メイリオ", 9F);
            this.link_log.LinkColor = Color.White;
            this.link_log.Location = new Point(22, 361);
            this.link_log.Name = "link_log";
            this.link_log.Size = new Size(410, 45);
            this.link_log.TabIndex = 132;
            this.link_log.TabStop = true;
            this.link_log.Text = "バックアップログを確認する";
            this.link_log.LinkClicked += new LinkLabelLinkClickedEventHandler(this.link_log_LinkClicked);
            // 
            // BNaviMain
            // 
            this.AutoScaleDimensions = new SizeF(16F, 30F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = global::PCBackupNavi.Properties.Resources.bg;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(680, 400);
            this.Controls.Add(this.link_log);
            this.Controls.Add(this.pb_reload);
            this.Controls.Add(this.lbl_Count);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.btn_LocalBackup);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.img_arrow1);
            this.Controls.Add(this.btn_PCSetDownload);
            this.Controls.Add(this.cb_AutoStart);
            this.Controls.Add(this.cb_ScheduleCancel);
            this.Controls.Add(this.btn_BackupCancel);
            this.Controls.Add(this.btn_Account);
            this.Controls.Add(this.btn_Help);
            this.Controls.Add(this.btn_Setting);
            this.Controls.Add(this.btn_SugarSync);
            this.Controls.Add(this.btn_BackupDone);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new Size(680, 400);
            this.Name = "BNaviMain";
            this.FormClosing += new FormClosingEventHandler(this.BNaviMain_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.BNaviMain_FormClosed);
            this.Shown += new EventHandler(this.BNaviMain_Shown);
            this.Controls.SetChildIndex(this.btn_BackupDone, 0);
            this.Controls.SetChildIndex(this.btn_SugarSync, 0);
            this.Controls.SetChildIndex(this.btn_Setting, 0);
            this.Controls.SetChildIndex(this.btn_Help, 0);
            this.Controls.SetChildIndex(this.btn_Account, 0);
            this.Controls.SetChildIndex(this.lbl_Title, 0);
            this.Controls.SetChildIndex(this.btn_Back, 0);
            this.Controls.SetChildIndex(this.btn_BackupCancel, 0);
            this.Controls.SetChildIndex(this.cb_ScheduleCancel, 0);
            this.Controls.SetChildIndex(this.cb_AutoStart, 0);
            this.Controls.SetChildIndex(this.btn_PCSetDownload, 0);
            this.Controls.SetChildIndex(this.img_arrow1, 0);
            this.Controls.SetChildIndex(this.pictureBox1, 0);
            this.Controls.SetChildIndex(this.btn_LocalBackup, 0);
            this.Controls.SetChildIndex(this.webBrowser1, 0);
            this.Controls.SetChildIndex(this.progressBar1, 0);
            this.Controls.SetChildIndex(this.lbl_Count, 0);
            this.Controls.SetChildIndex(this.pb_reload, 0);
            this.Controls.SetChildIndex(this.link_log, 0);
            this.contextMenuStrip1.ResumeLayout(false);
            ((ISupportInitialize)(this.img_arrow1)).EndInit();
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            ((ISupportInitialize)(this.pb_reload)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
