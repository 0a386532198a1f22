using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using Common;

namespace PCBackupNavi
{
    public partial class BNaviInformationStorages : BaseForm
    {
        private string m_sLinkUrl;
        private Config m_Config;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BNaviInformationStorages(ArrayList infos, string sUrl, Form owner)
        {
            InitializeComponent();

            this.Owner = owner;

            //Configクラスをインスタンス化する
            m_Config = new Config();

            // 告知の各行
            lb_Info.Text = string.Join("\r\n", (string[])infos.ToArray(typeof(string)));
            m_sLinkUrl = sUrl;

            // フォント
            SetAdjustFont();
        }

        private void btn_Back_Click(object sender, EventArgs e)
        {
            Dispose();
        }

        private void lnk_InfoURL_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(m_sLinkUrl);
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
            lb_Info.Font = new Font(lb_Info.Font.Name, m_Config.fSize0900pt(dpiX), lb_Info.Font.Style);
            lnk_InfoURL.Font = new Font(lnk_InfoURL.Font.Name, m_Config.fSize0900pt(dpiX), lnk_InfoURL.Font.Style);
        }
        private void SetFormSize()
        {
            //フォームのサイズ
            this.Width = 680;
            this.Height = 270;
        }
        private void BNaviInformationStorages_Shown(object sender, EventArgs e)
        {
            SetFormSize();
        }
    }
}
