namespace PCBackupNavi
{
    partial class BNaviInformationStorages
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
            this.lb_Info = new System.Windows.Forms.Label();
            this.lnk_InfoURL = new System.Windows.Forms.LinkLabel();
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
            this.lbl_Title.Text = "お知らせ";
            // 
            // lb_Info
            // 
            this.lb_Info.BackColor = System.Drawing.Color.Transparent;
            this.lb_Info.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lb_Info.ForeColor = System.Drawing.Color.Yellow;
            this.lb_Info.Location = new System.Drawing.Point(48, 70);
            this.lb_Info.Name = "lb_Info";
            this.lb_Info.Size = new System.Drawing.Size(600, 110);
            this.lb_Info.TabIndex = 15;
            // 
            // lnk_InfoURL
            // 
            this.lnk_InfoURL.AutoSize = true;
            this.lnk_InfoURL.BackColor = System.Drawing.Color.Transparent;
            this.lnk_InfoURL.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lnk_InfoURL.LinkColor = System.Drawing.Color.White;
            this.lnk_InfoURL.Location = new System.Drawing.Point(49, 190);
            this.lnk_InfoURL.Name = "lnk_InfoURL";
            this.lnk_InfoURL.Size = new System.Drawing.Size(320, 18);
            this.lnk_InfoURL.TabIndex = 16;
            this.lnk_InfoURL.TabStop = true;
            this.lnk_InfoURL.Text = "詳細はここをクリックしてください。";
            this.lnk_InfoURL.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnk_InfoURL_LinkClicked);
            // 
            // BNaviInformationStorages
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(16F, 30F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::PCBackupNavi.Properties.Resources.bgdlg;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(680, 270);
            this.Controls.Add(this.lnk_InfoURL);
            this.Controls.Add(this.lb_Info);
            this.MaximumSize = new System.Drawing.Size(680, 270);
            this.Name = "BNaviInformationStorages";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "お知らせ";
            this.Shown += new System.EventHandler(this.BNaviInformationStorages_Shown);
            this.Controls.SetChildIndex(this.lb_Info, 0);
            this.Controls.SetChildIndex(this.lnk_InfoURL, 0);
            this.Controls.SetChildIndex(this.btn_Back, 0);
            this.Controls.SetChildIndex(this.lbl_Title, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label lb_Info;
        private System.Windows.Forms.LinkLabel lnk_InfoURL;
    }
}
