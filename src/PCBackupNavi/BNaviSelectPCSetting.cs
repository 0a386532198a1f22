/*
 * Lets the user choose one backed-up PC and a local folder, downloads that PC's settings file into
 * the folder, and on success starts a helper program if it is installed. The constructor fills the
 * PC list from whichever online storage Modules reports, either SugarSync collection items or
 * OneDrive subfolders, and then scales the fonts to the screen DPI. The download button checks
 * both inputs and hands the access token, container info, folder and PC name to a modal
 * BNaviDownload dialog. It reads m_bDLResult only after that dialog returns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using Common;
using SugarSyncApi;

namespace PCBackupNavi
{
    public partial class BNaviSelectPCSetting : BaseForm
    {
        /// <summary>
        /// The designer code uses this for both the form caption and the title label, and every
        /// message box here uses it as its caption.
        /// </summary>
        private const string TITLE_PCSETTING = "PC設定のダウンロード";

        private Config m_Config;
        private Modules m_Module;
        /// <summary>
        /// Parent main form: its liveConnectClient serves the OneDrive queries, and it is passed on
        /// to the download dialog.
        /// </summary>
        private BNaviMain fm;
        private string m_sAccessToken;
        /// <summary>
        /// Only the SugarSync branch of SetPCList sets this; with OneDrive it stays null and is
        /// passed to the download dialog as null.
        /// </summary>
        private ContainerInfo m_cContInfo;

        // BNaviDownloadの結果
        public bool m_bDLResult;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BNaviSelectPCSetting(string sAccessToken, BNaviMain pf)
        {
            // SetPCList and SetAdjustFont below use the controls and m_Config, so they must run
            // after InitializeComponent and after the two instantiations.
            InitializeComponent();

            fm = pf;
            m_sAccessToken = sAccessToken;
            // This form only ever clears the flag, so a true value after the dialog closes comes
            // from outside this form.
            m_bDLResult = false;

            //Configクラスをインスタンス化する
            m_Config = new Config();

            //Modulesクラスをインスタンス化する
            m_Module = new Modules();

            // バックアップしたPCの一覧
            SetPCList();

            // フォント
            SetAdjustFont();
        }

        /// <summary>
        /// バックアップしたPCの一覧を作る（このPCを最初に選択する）
        /// </summary>
        private void SetPCList()
        {
            // Reads the user info, then the web archive container, then its contents; each
            // collection item's display name becomes one PC entry. These calls run while the
            // constructor is running.
            if (m_Module.isSugarSync())
            {
                SugarSyncClient client = new SugarSyncClient();
                //ユーザー情報取得
                UserInfo uInfo = client.GetUserInfo(m_sAccessToken);
                //コンテナ情報取得
                m_cContInfo = client.GetContainerInfo(m_sAccessToken, uInfo.WebArchive);
                //コンテンツ情報取得
                Content cont = client.GetContents(m_sAccessToken, m_cContInfo.Contents);
                for (int i = 0; i < cont.CollectionItems.Count(); i++)
                {
                    cmb_PCList.Items.Add(cont.CollectionItems.ElementAt(i).DisplayName);
                }
            }
            else if (m_Module.isOneDrive())
            {
                // ルートフォルダの下のフォルダ
                foreach (IDictionary<string, object> item in GetOneDriveFolders(m_Config.OneDriveRootPath))
                {
                    // Only the top-level folder whose name equals OneDriveRootName is opened, and
                    // its subfolders are listed as PCs; if no folder matches, the list stays
                    // empty.
                    if (0 == item["name"].ToString().CompareTo(m_Config.OneDriveRootName))
                    {
                        foreach (IDictionary<string, object> pc in GetOneDriveFolders(item["id"].ToString()))
                        {
                            cmb_PCList.Items.Add(pc["name"].ToString());
                        }
                    }
                }
            }
            // Preselects this PC by name; if OnlineRootName is not among the items, nothing is
            // selected and the download button asks the user to choose.
            cmb_PCList.SelectedItem = m_Config.OnlineRootName;
        }

        /// <summary>
        /// OneDriveのフォルダ内のフォルダ一覧
        /// </summary>
        private List<IDictionary<string, object>> GetOneDriveFolders(string sFolderId)
        {
            // Lists a folder's children through its "/files" path, waits for the async result, and
            // keeps only the entries whose type is exactly "folder".
            List<object> items = (List<object>)fm.liveConnectClient.GetAsync(sFolderId + "/files").Result.Result["data"];
            return items.Cast<IDictionary<string, object>>().Where(item => 0 == item["type"].ToString().CompareTo("folder")).ToList();
        }

        /// <summary>
        /// 保存先フォルダの選択
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Folder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                txt_Folder.Text = fbd.SelectedPath;
            }
        }

        /// <summary>
        /// ダウンロードボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Download_Click(object sender, EventArgs e)
        {
            // Both a PC and a non-empty folder text are required; the code does not check that the
            // folder exists.
            if (cmb_PCList.SelectedIndex < 0)
            {
                MessageBox.Show("ダウンロードするPCを選択してください。", TITLE_PCSETTING, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (txt_Folder.Text.Length <= 0)
            {
                MessageBox.Show("保存先のフォルダを選択してください。", TITLE_PCSETTING, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            BNaviDownload dlg = new BNaviDownload(this, m_sAccessToken, m_cContInfo, txt_Folder.Text, cmb_PCList.SelectedItem.ToString(), fm);
            // ShowDialog blocks until the download dialog closes, so the result flag below is read
            // only after the download has finished.
            dlg.ShowDialog();

            if (!m_bDLResult)
            {
                MessageBox.Show("PC設定ファイルがダウンロードできませんでした。もう一度ダウンロードを実行してください。", TITLE_PCSETTING, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            MessageBox.Show("PC設定ファイルのダウンロードを完了しました。", TITLE_PCSETTING, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            // PC引越ナビを起動する
            string sPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\PC Hikkoshi Navi\pcnavi.exe";
            // The program is started only when its executable exists under Program Files, and any
            // exception from Process.Start is ignored, so a failed launch adds no message after
            // the success message.
            if (File.Exists(sPath))
            {
                try
                {
                    Process.Start(sPath);
                }
                catch
                {
                }
            }
        }

        private void btn_Back_Click(object sender, EventArgs e)
        {
            Dispose();
        }

        /// <summary>
        /// 画面のサイズ変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void SystemEvents_DisplaySettingChanged(object sender, EventArgs e)
        {
            // Only a visible form resizes and forwards the event; hidden instances ignore display
            // changes.
            if (this.Visible)
            {
                SetFormSize();

                // 処理は、基底処理を呼ぶ
                base.SystemEvents_DisplaySettingChanged(sender, e);
            }
        }
        /// <summary>
        /// アプリケーションの解像度に合わせたフォントの大きさを設定する
        /// </summary>
        private void SetAdjustFont()
        {
            //GraphicsオブジェクトからDPIを得る
            System.Drawing.Graphics g = this.CreateGraphics();
            float dpiX = g.DpiX;
            g.Dispose();
            // Each control keeps its font family and style; only the size comes from the Config
            // helpers for the measured horizontal DPI.
            lbl_Title.Font = new Font(lbl_Title.Font.Name, m_Config.fSize0975pt(dpiX), lbl_Title.Font.Style);
            label1.Font = new Font(label1.Font.Name, m_Config.fSize0900pt(dpiX), label1.Font.Style);
            label2.Font = new Font(label2.Font.Name, m_Config.fSize0900pt(dpiX), label2.Font.Style);
            cmb_PCList.Font = new Font(cmb_PCList.Font.Name, m_Config.fSize1100pt(dpiX), cmb_PCList.Font.Style);
            txt_Folder.Font = new Font(txt_Folder.Font.Name, m_Config.fSize1100pt(dpiX), txt_Folder.Font.Style);
            btn_Folder.Font = new Font(btn_Folder.Font.Name, m_Config.fSize0900pt(dpiX), btn_Folder.Font.Style);
            btn_Download.Font = new Font(btn_Download.Font.Name, m_Config.fSize0900pt(dpiX), btn_Download.Font.Style);
        }
        /// <summary>
        /// Sets a fixed outer size equal to the designer's MaximumSize; it is reapplied when the
        /// form is shown and after display changes.
        /// </summary>
        private void SetFormSize()
        {
            //フォームのサイズ
            this.Width = 680;
            this.Height = 270;
        }
        private void BNaviSelectPCSetting_Shown(object sender, EventArgs e)
        {
            SetFormSize();
        }
    }
}
