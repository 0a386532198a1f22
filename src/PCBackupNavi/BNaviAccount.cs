using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using Common;

namespace PCBackupNavi
{
    public partial class BNaviAccount : BaseForm
    {
        private const string TITLE_ACCOUNT = "アカウント登録";

        private Config m_Config;
        private Modules m_Module;
        private BaseForm m_Owner;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BNaviAccount(BaseForm owner)
        {
            InitializeComponent();

            m_Owner = owner;

            //Configクラスをインスタンス化する
            m_Config = new Config();

            //Modulesクラスをインスタンス化する
            m_Module = new Modules();

            // 登録済みのアカウント
            txt_MailAddress.Text = m_Module.GetUserId();
            txt_Password.Text = m_Module.GetUserPassword();

            // フォント
            SetAdjustFont();
        }

        /// <summary>
        /// 登録ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Regist_Click(object sender, EventArgs e)
        {
            if (!CheckInput())
            {
                return;
            }

            // アクセストークンが取得できればアカウントを保存する
            if (m_Module.GetAccessToken(txt_MailAddress.Text, txt_Password.Text).Length <= 0)
            {
                String sMessage = "クラウドサービスへ接続できませんでした。\r\n";
                sMessage += "登録したメールアドレス、パスワードを確認してください。";
                MessageBox.Show(sMessage, TITLE_ACCOUNT, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            m_Module.SaveAccount(txt_MailAddress.Text, txt_Password.Text);
            m_Owner.m_bResult = true;
            Dispose();
        }

        /// <summary>
        /// 新規作成ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Create_Click(object sender, EventArgs e)
        {
            if (!CheckInput())
            {
                return;
            }

            // アカウントを作成してから登録する
            if (!m_Module.GetAccount(txt_MailAddress.Text, txt_Password.Text))
            {
                MessageBox.Show("アカウントを作成できませんでした。", TITLE_ACCOUNT, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            btn_Regist_Click(sender, e);
        }

        /// <summary>
        /// 入力チェック
        /// </summary>
        private bool CheckInput()
        {
            if ((txt_MailAddress.Text.Length <= 0) || (txt_Password.Text.Length <= 0))
            {
                MessageBox.Show("メールアドレスとパスワードを入力してください。", TITLE_ACCOUNT, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(m_Config.GetTAccountUrl);
            }
            catch
            {
                return;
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
            lbl_Title.Font = new Font(lbl_Title.Font.Name, m_Config.fSize0975pt(dpiX), lbl_Title.Font.Style);
            label1.Font = new Font(label1.Font.Name, m_Config.fSize0900pt(dpiX), label1.Font.Style);
            label2.Font = new Font(label2.Font.Name, m_Config.fSize0900pt(dpiX), label2.Font.Style);
            txt_MailAddress.Font = new Font(txt_MailAddress.Font.Name, m_Config.fSize1100pt(dpiX), txt_MailAddress.Font.Style);
            txt_Password.Font = new Font(txt_Password.Font.Name, m_Config.fSize1100pt(dpiX), txt_Password.Font.Style);
            linkLabel1.Font = new Font(linkLabel1.Font.Name, m_Config.fSize0900pt(dpiX), linkLabel1.Font.Style);
            btn_Regist.Font = new Font(btn_Regist.Font.Name, m_Config.fSize0900pt(dpiX), btn_Regist.Font.Style);
            btn_Create.Font = new Font(btn_Create.Font.Name, m_Config.fSize0900pt(dpiX), btn_Create.Font.Style);
        }
        private void SetFormSize()
        {
            //フォームのサイズ
            this.Width = 680;
            this.Height = 270;
        }
        private void BNaviAccount_Shown(object sender, EventArgs e)
        {
            SetFormSize();
        }
    }
}
