using System;
using System.Windows.Forms;

namespace PCBackupNavi
{
    /// <summary>
    /// OneDrive(Microsoftアカウント)のサインイン画面
    /// </summary>
    public partial class BNaviAuthDlg : Form
    {
        private string m_sStartUrl;
        private string m_sEndUrl;
        private Action<AuthResult> m_Callback;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sStartUrl">サインイン画面のアドレス</param>
        /// <param name="sEndUrl">認証結果が返るアドレス</param>
        /// <param name="callback">認証結果を受け取る処理</param>
        public BNaviAuthDlg(string sStartUrl, string sEndUrl, Action<AuthResult> callback)
        {
            InitializeComponent();

            m_sStartUrl = sStartUrl;
            m_sEndUrl = sEndUrl;
            m_Callback = callback;
        }

        private void BNaviAuthDlg_Load(object sender, EventArgs e)
        {
            //サインイン画面を表示する
            webBrowser1.Navigate(m_sStartUrl);
        }

        private void webBrowser1_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            //認証結果のアドレスに到達したら、結果を渡して閉じる
            if (e.Url.AbsoluteUri.StartsWith(m_sEndUrl))
            {
                m_Callback(new AuthResult(e.Url));
                Close();
            }
        }
    }
}
