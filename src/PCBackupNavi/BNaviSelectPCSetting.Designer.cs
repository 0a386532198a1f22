namespace PCBackupNavi
{
    partial class BNaviSelectPCSetting
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cmb_PCList = new System.Windows.Forms.ComboBox();
            this.txt_Folder = new System.Windows.Forms.TextBox();
            this.btn_Folder = new System.Windows.Forms.Button();
            this.btn_Download = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btn_Back
            // 
            this.btn_Back.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_Back.Click += new System.EventHandler(this.btn_Back_Click);
            // 
            // lbl_Title
            // 
            this.lbl_Title.Size = new System.Drawing.Size(220, 50);
            this.lbl_Title.Text = TITLE_PCSETTING;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(48, 70);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(300, 18);
            this.label1.TabIndex = 11;
            this.label1.Text = "PC設定をダウンロードするPCを選択してください。";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(48, 130);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(300, 18);
            this.label2.TabIndex = 12;
            this.label2.Text = "保存先のフォルダを選択してください。";
            // 
            // cmb_PCList
            // 
            this.cmb_PCList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_PCList.Font = new System.Drawing.Font("メイリオ", 11F);
            this.cmb_PCList.Location = new System.Drawing.Point(52, 92);
            this.cmb_PCList.Name = "cmb_PCList";
            this.cmb_PCList.Size = new System.Drawing.Size(400, 30);
            this.cmb_PCList.TabIndex = 1;
            // 
            // txt_Folder
            // 
            this.txt_Folder.Font = new System.Drawing.Font("メイリオ", 11F);
            this.txt_Folder.Location = new System.Drawing.Point(52, 152);
            this.txt_Folder.Name = "txt_Folder";
            this.txt_Folder.Size = new System.Drawing.Size(400, 28);
            this.txt_Folder.TabIndex = 2;
            // 
            // btn_Folder
            // 
            this.btn_Folder.Location = new System.Drawing.Point(466, 152);
            this.btn_Folder.Name = "btn_Folder";
            this.btn_Folder.Size = new System.Drawing.Size(75, 28);
            this.btn_Folder.TabIndex = 3;
            this.btn_Folder.Text = "参照";
            this.btn_Folder.UseVisualStyleBackColor = true;
            this.btn_Folder.Click += new System.EventHandler(this.btn_Folder_Click);
            // 
            // btn_Download
            // 
            this.btn_Download.BackgroundImage = global::PCBackupNavi.Properties.Resources.btn_notext;
            this.btn_Download.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_Download.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold);
            this.btn_Download.ForeColor = System.Drawing.Color.White;
            this.btn_Download.Location = new System.Drawing.Point(466, 200);
            this.btn_Download.Name = "btn_Download";
            this.btn_Download.Size = new System.Drawing.Size(200, 45);
            this.btn_Download.TabIndex = 4;
            this.btn_Download.Text = "ダウンロード";
            this.btn_Download.UseVisualStyleBackColor = true;
            this.btn_Download.Click += new System.EventHandler(this.btn_Download_Click);
            // 
            // BNaviSelectPCSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(16F, 30F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::PCBackupNavi.Properties.Resources.bgdlg;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(680, 270);
            this.Controls.Add(this.btn_Download);
            this.Controls.Add(this.btn_Folder);
            this.Controls.Add(this.txt_Folder);
            this.Controls.Add(this.cmb_PCList);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.MaximumSize = new System.Drawing.Size(680, 270);
            this.Name = "BNaviSelectPCSetting";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = TITLE_PCSETTING;
            this.Shown += new System.EventHandler(this.BNaviSelectPCSetting_Shown);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.cmb_PCList, 0);
            this.Controls.SetChildIndex(this.txt_Folder, 0);
            this.Controls.SetChildIndex(this.btn_Folder, 0);
            this.Controls.SetChildIndex(this.btn_Download, 0);
            this.Controls.SetChildIndex(this.btn_Back, 0);
            this.Controls.SetChildIndex(this.lbl_Title, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmb_PCList;
        private System.Windows.Forms.TextBox txt_Folder;
        private System.Windows.Forms.Button btn_Folder;
        private System.Windows.Forms.Button btn_Download;
    }
}
