/*
 * A notice dialog that shows a title and a link given by the caller; clicking the link opens the
 * stored URL with Process.Start, and any failure is ignored. The Back button disposes the form,
 * the fonts are scaled once from the screen DPI, and the fixed size is applied again on Shown and
 * on display changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using Common;

namespace PCBackupNavi
{
    public partial class BNaviInformation : BaseForm
    {
        private string m_sLinkUrl;
        private Config m_Config;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BNaviInformation(string sTitle, string sUrl)
        {
            InitializeComponent();

            //Configクラスをインスタンス化する
            m_Config = new Config();

            // テキスト
            lb_InfoTitle.Text = sTitle;
            // Stored so that the link click handler can open it.
            m_sLinkUrl = sUrl;

            // フォント
            SetAdjustFont();
        }

        private void btn_Back_Click(object sender, EventArgs e)
        {
            Dispose();
        }

        private void lnk_InfoURL_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(m_sLinkUrl);
            }
            catch
            {
                // A failure to open the URL is ignored.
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
            // Only resizes while the form is shown, and only then passes the event to the base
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
            // The DPI is read from a temporary Graphics that is disposed right after.
            float dpiX = g.DpiX;
            g.Dispose();
            lbl_Title.Font = new Font(lbl_Title.Font.Name, m_Config.fSize0975pt(dpiX), lbl_Title.Font.Style);
            lb_InfoTitle.Font = new Font(lb_InfoTitle.Font.Name, m_Config.fSize1800pt(dpiX), lb_InfoTitle.Font.Style);
            lnk_InfoURL.Font = new Font(lnk_InfoURL.Font.Name, m_Config.fSize1800pt(dpiX), lnk_InfoURL.Font.Style);
        }
        private void SetFormSize()
        {
            //フォームのサイズ
            this.Width = 680;
            // Same width and height as the designer's ClientSize and MaximumSize.
            this.Height = 210;
        }
        private void BNaviInformation_Shown(object sender, EventArgs e)
        {
            SetFormSize();
        }
    }
}
