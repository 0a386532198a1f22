/*
 * A dialog that lets the user pick the backup storage from two entries taken from Config, saves
 * the choice through Modules and, when it differs from the stored one, resets backup info, shows a
 * notice dialog and signs out of the other service through the owning BNaviMain. The constructor
 * fills the combo box, preselects the stored storage or OneDrive and, for OneDrive, starts an
 * asynchronous lookup that puts the account name into linkLabel2. After saving, SugarSync opens
 * the BNaviAccount dialog and OneDrive sets fm.m_bResult, and then the form disposes itself. The
 * link and help handlers open URLs from Config, and any failure there is ignored.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Live;
using Common;

namespace PCBackupNavi
{
    public partial class BNaviGetStart : BaseForm
    {
        /// <summary>
        /// Used by the designer code as the text of lbl_Title.
        /// </summary>
        private const string TITLE_GETSTART = "使ってみよう";

        /// <summary>
        /// Config supplies the storage names, the URLs and the DPI-based font sizes used on this
        /// form.
        /// </summary>
        private Config m_Config;
        private Modules m_Module;
        private BNaviMain fm;
        private SetupModules m_SetupModules;
        /// <summary>
        /// Holds the storage name; the constructor loads it, and the save handler overwrites it
        /// only when the combo box has a selection.
        /// </summary>
        private string m_sStorage;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BNaviGetStart(BNaviMain pf)
        {
            InitializeComponent();

            fm = pf;

            //Configクラスをインスタンス化する
            m_Config = new Config();

            //Modulesクラスをインスタンス化する
            m_Module = new Modules();

            // SetupModulesクラスをインスタンス化する
            m_SetupModules = new SetupModules();

            // フォント
            SetAdjustFont();

            // 選択できる保存場所
            cmb_SelStorage.Items.Add(m_Config.SNSugarSync);
            cmb_SelStorage.Items.Add(m_Config.SNOneDrive);

            // ユーザー名をクリア
            linkLabel2.Text = "";

            // データ保存場所の取得
            m_sStorage = m_Module.GetStorageName();
            // An empty stored name, for example before any save, falls back to preselecting
            // OneDrive.
            if (0 < m_sStorage.Length)
            {
                // データが有れば、ストレージを取得し、選択していたストレージを表示する
                cmb_SelStorage.SelectedItem = m_sStorage;
            }
            else
            {
                // OneDriveが最初から選択されているようにする
                cmb_SelStorage.SelectedItem = m_Config.SNOneDrive;
            }

            // OneDriveでなければ終了
            if (!m_Module.isOneDrive())
            {
                // Hiding the link and returning skips the account-name lookup when the current
                // storage is not OneDrive.
                linkLabel2.Visible = false;
                return;
            }

            // ユーザー名称
            SetOneDriveUserName(fm.liveConnectClient);
        }

        /// <summary>
        /// OneDriveユーザー名称更新
        /// </summary>
        /// <param name="lcc">liveConnectClient</param>
        private async void SetOneDriveUserName(LiveConnectClient lcc)
        {
            // The constructor cleared this text, so it is restored here before the account name
            // can be prefixed to it.
            linkLabel2.Text = "別のアカウントでOneDriveを使う";

            // With no client there is no account to show, so the link is hidden.
            if (null == lcc)
            {
                linkLabel2.Visible = false;
                return;
            }

            try
            {
                // The method is async void, so the constructor does not wait and the label changes
                // later, when the "me" request completes.
                LiveOperationResult operationResult = await lcc.GetAsync("me");
                dynamic result = operationResult.Result;
                // For a returned name N, the text becomes "Nさんとは別のアカウントでOneDriveを使う".
                linkLabel2.Text = result.name + "さんとは" + linkLabel2.Text;
            }
            catch
            {
                // On any failure the link keeps the text without a name.
                return;
            }
        }

        /// <summary>
        /// 保存ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_SaveAccount_Click(object sender, EventArgs e)
        {
            /// 告知用メッセージの作成
            ArrayList infos = new ArrayList();
            // Stays empty when neither storage branch matches, and it is only passed on when infos
            // has entries.
            string sURL = "";
            infos.Clear();

            // 名称保存
            string sOldStorage = m_Module.GetStorageName();

            // SelectedIndex is -1 when nothing is selected, and m_sStorage then keeps the value
            // loaded in the constructor.
            if (0 <= cmb_SelStorage.SelectedIndex)
            {
                // 選択したデータ
                m_sStorage = cmb_SelStorage.SelectedItem.ToString();
            }

            // 名称をレジストリに保存
            m_Module.SetStorageName(m_sStorage);

            // CompareTo returns 0 only for equal names, so the reset, the notice and the sign-outs
            // run only when the storage really changes.
            if (0 != sOldStorage.CompareTo(m_sStorage))
            {
                // 保存先変更の場合は、バックアップ情報リセット＆告知
                m_Module.ResetBackupInfo();
                // These checks run after SetStorageName has stored m_sStorage.
                if (m_Module.isSugarSync())
                {
                    // SugarSyncは、契約必須
                    infos.Add("本サービスをご利用になるには、SugarSyncのサービスへのご加入が必要です。");
                    // Three blank entries make this list four entries long, the same count as the
                    // OneDrive branch.
                    infos.Add("");
                    infos.Add("");
                    infos.Add("");
                    sURL = m_Config.AboutSSUrl;

                    // ブラウザのみの設定解除
                    m_SetupModules.SetBrowzerOnlyStatus(false);

                    // Switching to SugarSync signs out of the Microsoft account through the main
                    // form.
                    fm.SignOut();

                }
                else if (m_Module.isOneDrive())
                {
                    // OneDriveは、マイクロソフトアカウントへの登録必須
                    infos.Add("本サービスをご利用になるには、Microsoftアカウントへの登録が必要です。");
                    // The 100MB per-file limit and the report hint are shown to the user only in
                    // the OneDrive notice.
                    infos.Add("バックアップできるファイルのサイズは、1ファイル100MBまでとなります。");
                    infos.Add("※100MBを超えるファイルはバックアップできません。");
                    infos.Add("※バックアップがされなかったファイルは「レポートを表示」でご確認いただけます。");
                    sURL = m_Config.AboutODUrl;

                    // ブラウザのみの設定
                    m_SetupModules.SetBrowzerOnlyStatus(true);

                    // アカウントリセット
                    m_Module.SaveAccount("", "");

                    // サインインする際に「自動的にバックアップを開始する」にチェックを入れてもらう
                    if (false == m_Module.GetAutoStartStatus())
                    {
                        // Only written when the status is currently false.
                        m_Module.SetAutoStartStatus(true);
                    }

                    // Switching to OneDrive logs out of SugarSync through the main form.
                    fm.SSLogout();

                }

                // 告知
                if (0 < infos.Count)
                {
                    // 告知画面を表示する
                    BNaviInformationStorages bnis = new BNaviInformationStorages(infos, sURL, this);
                    // ShowDialog is modal, so the account steps below wait until the notice is
                    // closed.
                    bnis.ShowDialog();
                }
            }

            // SugarSyncのサインイン画面を表示する
            if (m_Module.isSugarSync())
            {
                //PCナビバックアップアカウント変更画面を表示する
                BNaviAccount bAccount = new BNaviAccount(this);
                // SugarSync needs account details, so the account dialog opens on every save with
                // SugarSync, whether or not the storage changed.
                bAccount.ShowDialog();
            }
            else if (m_Module.isOneDrive())
            {
                // OneDrive needs no dialog here; only the flag on the main form is set.
                fm.m_bResult = true;
            }

            // Closes this form on every path, after any dialogs opened above have been closed.
            Dispose();
        }

        /// <summary>
        /// Uses the current combo box selection, which may not have been saved yet.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // ストレージ
            if (cmb_SelStorage.SelectedIndex < 0)
            {
                MessageBox.Show("バックアップに利用する場所を選択してください。", lbl_Title.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            string sStorage = cmb_SelStorage.SelectedItem.ToString();

            try
            {
                if (0 == sStorage.CompareTo(m_Config.SNSugarSync))
                {
                    // SugarSync
                    System.Diagnostics.Process.Start(m_Config.AboutSSUrl);
                }
                else if (0 == sStorage.CompareTo(m_Config.SNOneDrive))
                {
                    // OneDrive
                    System.Diagnostics.Process.Start(m_Config.AboutODUrl);
                }
            }
            catch
            {
                // A failure to start the browser is ignored.
                return;
            }
        }

        /// <summary>
        /// Closes the form without storing the selection.
        /// </summary>
        private void btn_Back_Click(object sender, EventArgs e)
        {
            Dispose();
        }

        private void btn_Help_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(m_Config.HelpBNaviUrl);
            }
            catch
            {
                return;
            }
        }
        /// <summary>
        /// 画面のサイズ変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void SystemEvents_DisplaySettingChanged(object sender, EventArgs e)
        {
            // Only resizes while the form is shown, and only then passes the event on to the base
            // class.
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
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetAdjustFont()
        {
            //GraphicsオブジェクトからDPIを得る
            System.Drawing.Graphics g = this.CreateGraphics();
            // The DPI is read once from a temporary Graphics, which is disposed straight after.
            float dpiX = g.DpiX;
            g.Dispose();
            // Each font keeps its name and style; only its size is recomputed from the DPI through
            // Config.
            lbl_Title.Font = new Font(lbl_Title.Font.Name, m_Config.fSize0975pt(dpiX), lbl_Title.Font.Style);
            label1.Font = new Font(label1.Font.Name, m_Config.fSize1125pt(dpiX), label1.Font.Style);
            label2.Font = new Font(label2.Font.Name, m_Config.fSize0900pt(dpiX), label2.Font.Style);
            label3.Font = new Font(label3.Font.Name, m_Config.fSize0900pt(dpiX), label3.Font.Style);
            label4.Font = new Font(label4.Font.Name, m_Config.fSize0900pt(dpiX), label4.Font.Style);
            linkLabel1.Font = new Font(linkLabel1.Font.Name, m_Config.fSize0900pt(dpiX), linkLabel1.Font.Style);
            linkLabel2.Font = new Font(linkLabel2.Font.Name, m_Config.fSize0900pt(dpiX), linkLabel2.Font.Style);
            btn_SaveAccount.Font = new Font(btn_SaveAccount.Font.Name, m_Config.fSize0900pt(dpiX), btn_SaveAccount.Font.Style);
            btn_Help.Font = new Font(btn_Help.Font.Name, m_Config.fSize0900pt(dpiX), btn_Help.Font.Style);
            cmb_SelStorage.Font = new Font(cmb_SelStorage.Font.Name, m_Config.fSize1100pt(dpiX), cmb_SelStorage.Font.Style);
        }
        private void SetFormSize()
        {
            //フォームのサイズ
            this.Width = 680;
            // This size is applied again on Shown and whenever the display settings change while
            // the form is visible.
            this.Height = 380;
        }
        private void BNaviGetStart_Shown(object sender, EventArgs e)
        {
            SetFormSize();
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The link only acts while the stored storage is OneDrive.
            if (true == m_Module.isSugarSync())
            {
                // SugarSyncの時は動作しない
                MessageBox.Show("現在バックアップにMicrosoftアカウントはご利用いただいておりません。", lbl_Title.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Only Yes resets the backup info and signs out; No leaves everything unchanged.
            if(DialogResult.Yes == MessageBox.Show("バックアップでご利用中のMicrosoftアカウントからサインアウトします。次にサインインしたアカウントで、もう一度すべてバックアップされます。よろしいですか？", lbl_Title.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk))
            {
                m_Module.ResetBackupInfo();
                fm.SignOut();
                MessageBox.Show("サインアウトしました。もう一度バックアップに利用する場所を選択してアカウントを登録してください。", lbl_Title.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // After the sign-out there is no account name left to show, so the link is hidden.
                linkLabel2.Visible = false;
            }

        }
    }

}
