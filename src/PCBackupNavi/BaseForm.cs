/*
 * Base window for the app's screens. It subscribes to the system-wide display-settings event so it
 * can re-anchor the back button at the top right. It unsubscribes when disposed, so the static
 * event stops holding the form.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace PCBackupNavi
{
    /// <summary>
    /// 各画面の基底フォーム（タイトルと戻るボタン、画面のサイズ変更）
    /// </summary>
    public partial class BaseForm : Form
    {
        // ダイアログの結果（呼び出し元が参照する）
        public bool m_bResult;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BaseForm()
        {
            InitializeComponent();

            m_bResult = false;

            //画面のサイズ変更イベントハンドラ
            SystemEvents.DisplaySettingsChanged += new EventHandler(SystemEvents_DisplaySettingChanged);
            this.Disposed += new EventHandler(BaseForm_Disposed);
        }

        /// <summary>
        /// 画面のサイズ変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void SystemEvents_DisplaySettingChanged(object sender, EventArgs e)
        {
            //戻るボタンを右上に置き直す
            btn_Back.Location = new System.Drawing.Point(this.ClientSize.Width - btn_Back.Width - 10, 10);
        }

        private void BaseForm_Disposed(object sender, EventArgs e)
        {
            // A new delegate with the same target and method compares equal, so this removes the
            // handler added in the constructor.
            SystemEvents.DisplaySettingsChanged -= new EventHandler(SystemEvents_DisplaySettingChanged);
        }
    }
}
