namespace PCBackupNavi
{
    partial class BnaviExplorer
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmb_Folders = new System.Windows.Forms.ComboBox();
            this.btn_GetFiles = new System.Windows.Forms.Button();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.btn_Update = new System.Windows.Forms.Button();
            this.timer_wait = new System.Windows.Forms.Timer(this.components);
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_OpenBrowser = new System.Windows.Forms.Button();
            this.btn_Help = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btn_Back
            // 
            this.btn_Back.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_Back.Click += new System.EventHandler(this.btn_Back_Click);
            // 
            // cmb_Folders
            // 
            this.cmb_Folders.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Folders.DropDownWidth = 400;
            this.cmb_Folders.Font = new System.Drawing.Font("メイリオ", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cmb_Folders.ForeColor = System.Drawing.Color.DimGray;
            this.cmb_Folders.FormattingEnabled = true;
            this.cmb_Folders.Location = new System.Drawing.Point(21, 141);
            this.cmb_Folders.Name = "cmb_Folders";
            this.cmb_Folders.Size = new System.Drawing.Size(430, 63);
            this.cmb_Folders.TabIndex = 9;
            this.cmb_Folders.SelectedIndexChanged += new System.EventHandler(this.cmb_Folders_SelectedIndexChanged);
            // 
            // btn_GetFiles
            // 
            this.btn_GetFiles.BackgroundImage = global::PCBackupNavi.Properties.Resources.btn_notext;
            this.btn_GetFiles.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_GetFiles.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn_GetFiles.ForeColor = System.Drawing.Color.White;
            this.btn_GetFiles.Location = new System.Drawing.Point(468, 331);
            this.btn_GetFiles.Name = "btn_GetFiles";
            this.btn_GetFiles.Size = new System.Drawing.Size(200, 45);
            this.btn_GetFiles.TabIndex = 10;
            this.btn_GetFiles.Text = "選択したファイルをダウンロード";
            this.btn_GetFiles.UseVisualStyleBackColor = true;
            this.btn_GetFiles.Click += new System.EventHandler(this.btn_GetFiles_Click);
            // 
            // treeView1
            // 
            this.treeView1.BackColor = System.Drawing.SystemColors.Info;
            this.treeView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeView1.CheckBoxes = true;
            this.treeView1.Font = new System.Drawing.Font("メイリオ", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.treeView1.ForeColor = System.Drawing.Color.DimGray;
            this.treeView1.Location = new System.Drawing.Point(21, 177);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(430, 250);
            this.treeView1.TabIndex = 11;
            this.treeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterCheck);
            this.treeView1.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView1_BeforeExpand);
            // 
            // btn_Update
            // 
            this.btn_Update.BackgroundImage = global::PCBackupNavi.Properties.Resources.btn_notext;
            this.btn_Update.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_Update.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn_Update.ForeColor = System.Drawing.Color.White;
            this.btn_Update.Location = new System.Drawing.Point(466, 134);
            this.btn_Update.Name = "btn_Update";
            this.btn_Update.Size = new System.Drawing.Size(200, 45);
            this.btn_Update.TabIndex = 12;
            this.btn_Update.Text = "ファイルを検索する";
            this.btn_Update.UseVisualStyleBackColor = true;
            this.btn_Update.Click += new System.EventHandler(this.btn_Update_Click);
            // 
            // timer_wait
            // 
            this.timer_wait.Interval = 1000;
            this.timer_wait.Tick += new System.EventHandler(this.timer_wait_Tick);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.BackgroundImage = global::PCBackupNavi.Properties.Resources.btn_notext;
            this.btn_Cancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_Cancel.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn_Cancel.ForeColor = System.Drawing.Color.White;
            this.btn_Cancel.Location = new System.Drawing.Point(466, 185);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(200, 45);
            this.btn_Cancel.TabIndex = 13;
            this.btn_Cancel.Text = "検索中止";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_OpenBrowser
            // 
            this.btn_OpenBrowser.BackgroundImage = global::PCBackupNavi.Properties.Resources.btn_notext;
            this.btn_OpenBrowser.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_OpenBrowser.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn_OpenBrowser.ForeColor = System.Drawing.Color.White;
            this.btn_OpenBrowser.Location = new System.Drawing.Point(468, 382);
            this.btn_OpenBrowser.Name = "btn_OpenBrowser";
            this.btn_OpenBrowser.Size = new System.Drawing.Size(200, 45);
            this.btn_OpenBrowser.TabIndex = 14;
            this.btn_OpenBrowser.Text = "ブラウザで確認する";
            this.btn_OpenBrowser.UseVisualStyleBackColor = true;
            this.btn_OpenBrowser.Click += new System.EventHandler(this.btn_OpenBrowser_Click);
            // 
            // btn_Help
            // 
            this.btn_Help.BackgroundImage = global::PCBackupNavi.Properties.Resources.btn_notext;
            this.btn_Help.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_Help.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn_Help.ForeColor = System.Drawing.Color.White;
            this.btn_Help.Location = new System.Drawing.Point(464, 62);
            this.btn_Help.Name = "btn_Help";
            this.btn_Help.Size = new System.Drawing.Size(200, 45);
            this.btn_Help.TabIndex = 16;
            this.btn_Help.Text = "ヘルプ";
            this.btn_Help.UseVisualStyleBackColor = true;
            this.btn_Help.Click += new System.EventHandler(this.btn_Help_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label3.ForeColor = System.Drawing.Color.Yellow;
            this.label3.Location = new System.Drawing.Point(19, 98);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(524, 30);
            this.label3.TabIndex = 19;
            this.label3.Text = "※PCへの保存先は任意で指定できます。";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label2.ForeColor = System.Drawing.Color.Yellow;
            this.label2.Location = new System.Drawing.Point(19, 81);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(626, 30);
            this.label2.TabIndex = 18;
            this.label2.Text = "※フォルダ名は、クラウド上のフォルダ名と同じです。";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(19, 61);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(583, 30);
            this.label1.TabIndex = 17;
            this.label1.Text = "ファイルの保存先フォルダ名を選択してください。";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label4.ForeColor = System.Drawing.Color.Yellow;
            this.label4.Location = new System.Drawing.Point(19, 116);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(1065, 30);
            this.label4.TabIndex = 20;
            this.label4.Text = "※PCへの保存先にある同じ名前のファイルはすべて上書きされますのでご注意ください。";
            // 
            // BnaviExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(16F, 30F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::PCBackupNavi.Properties.Resources.bgdlg_Explorer;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(680, 450);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btn_Help);
            this.Controls.Add(this.btn_OpenBrowser);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Update);
            this.Controls.Add(this.cmb_Folders);
            this.Controls.Add(this.btn_GetFiles);
            this.Controls.Add(this.treeView1);
            this.MaximumSize = new System.Drawing.Size(680, 450);
            this.Name = "BnaviExplorer";
            this.ShowInTaskbar = false;
            this.Text = "ファイルのダウンロード";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BnaviExplorer_FormClosing);
            this.Shown += new System.EventHandler(this.BnaviExplorer_Shown);
            this.Controls.SetChildIndex(this.treeView1, 0);
            this.Controls.SetChildIndex(this.btn_GetFiles, 0);
            this.Controls.SetChildIndex(this.lbl_Title, 0);
            this.Controls.SetChildIndex(this.cmb_Folders, 0);
            this.Controls.SetChildIndex(this.btn_Back, 0);
            this.Controls.SetChildIndex(this.btn_Update, 0);
            this.Controls.SetChildIndex(this.btn_Cancel, 0);
            this.Controls.SetChildIndex(this.btn_OpenBrowser, 0);
            this.Controls.SetChildIndex(this.btn_Help, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox cmb_Folders;
        private System.Windows.Forms.Button btn_GetFiles;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.Button btn_Update;
        private System.Windows.Forms.Timer timer_wait;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_OpenBrowser;
        private System.Windows.Forms.Button btn_Help;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
    }
}
