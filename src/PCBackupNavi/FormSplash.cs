using System;
using System.Windows.Forms;

namespace PCBackupNavi
{
    /// <summary>
    /// 起動時のロゴ表示（3秒後に閉じる）
    /// </summary>
    public class FormSplash : Form
    {
        private Timer timer_close;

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

            //3秒後に閉じる
            timer_close = new Timer();
            timer_close.Interval = 3000;
            timer_close.Tick += new EventHandler(timer_close_Tick);
            timer_close.Start();
        }

        private void timer_close_Tick(object sender, EventArgs e)
        {
            timer_close.Stop();
            timer_close.Dispose();
            this.Close();
        }
    }
}
