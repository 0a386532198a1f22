using System;
using System.Windows.Forms;

namespace PCBackupNavi
{
    public partial class BNaviSetting : BaseForm
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BNaviSetting()
        {
            InitializeComponent();
        }

        private void btn_Back_Click(object sender, EventArgs e)
        {
            Dispose();
        }
    }
}
