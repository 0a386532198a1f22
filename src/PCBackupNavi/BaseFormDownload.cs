using System.Windows.Forms;

namespace PCBackupNavi
{
    /// <summary>
    /// ダウンロード画面の基底フォーム
    /// </summary>
    public class BaseFormDownload : Form
    {
    }
}
