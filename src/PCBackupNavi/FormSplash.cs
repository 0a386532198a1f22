/*
 * Borderless, topmost startup window, centered on screen and kept out of the taskbar. Its client
 * area takes the splash image's size, so the stretched image is drawn at its own size.
 */
using System.Windows.Forms;

namespace PCBackupNavi
{
    /// <summary>
    /// 起動時のロゴ表示（BNaviMainが表示して閉じる）
    /// </summary>
    public class FormSplash : Form
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FormSplash()
        {
            this.BackgroundImage = global::PCBackupNavi.Properties.Resources.splash;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = this.BackgroundImage.Size;
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
        }
    }
}
