/*
 * Base form for download screens whose disposal first closes a still-visible modal dialog, so the
 * calling window can be used again.
 */
using System.Windows.Forms;

namespace PCBackupNavi
{
    /// <summary>
    /// ダウンロード画面の基底フォーム
    /// </summary>
    public class BaseFormDownload : Form
    {
        protected override void Dispose(bool disposing)
        {
            //表示中のダイアログは先に閉じて、呼び出し元の画面を使える状態に戻す
            if (disposing && this.Modal && this.Visible) {
                this.Close();
            }
            base.Dispose(disposing);
        }
    }
}
