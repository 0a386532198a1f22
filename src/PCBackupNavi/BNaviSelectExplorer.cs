using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using Common;

namespace PCBackupNavi
{
    public partial class BNaviSelectExplorer : BaseForm
    {
        private const string TITLE_SELECT = "バックアップしたファイルを探す";

        private Config m_Config;
        private Modules m_Module;
        private BNaviMain fm;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BNaviSelectExplorer(string sAccessToken, BNaviMain pf)
        {
            InitializeComponent();

            fm = pf;

            //Configクラスをインスタンス化する
            m_Config = new Config();

            //Modulesクラスをインスタンス化する
            m_Module = new Modules();

            // ファイルの検索はSugarSyncのみ
            btn_Explorer.Visible = m_Module.isSugarSync();

            // フォント
            SetAdjustFont();
        }

        /// <summary>
        /// Webページを開く
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Browzer_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_Module.isSugarSync())
                {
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
            fm.bBrowzer = true;
            Dispose();
        }

        /// <summary>
        /// ファイルを探してダウンロードする
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Explorer_Click(object sender, EventArgs e)
        {
            fm.bBrowzer = false;
            Dispose();
        }

        private void btn_Back_Click(object sender, EventArgs e)
        {
            fm.bBrowzer = true;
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
            btn_Browzer.Font = new Font(btn_Browzer.Font.Name, m_Config.fSize0900pt(dpiX), btn_Browzer.Font.Style);
            btn_Explorer.Font = new Font(btn_Explorer.Font.Name, m_Config.fSize0900pt(dpiX), btn_Explorer.Font.Style);
        }
        private void SetFormSize()
        {
            //フォームのサイズ
            this.Width = 680;
            this.Height = 210;
        }
        private void BNaviSelectExplorer_Shown(object sender, EventArgs e)
        {
            SetFormSize();
        }
    }
}
