namespace PCBackupNavi
{
    partial class BNaviInformation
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
            this.lb_InfoTitle = new System.Windows.Forms.Label();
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
            this.lbl_Title.Size = new System.Drawing.Size(0, 50);
            this.lbl_Title.Text = "";
            // 
            // lb_InfoTitle
            // 
            this.lb_InfoTitle.AutoSize = true;
            this.lb_InfoTitle.BackColor = System.Drawing.Color.Transparent;
            this.lb_InfoTitle.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lb_InfoTitle.ForeColor = System.Drawing.Color.White;
            this.lb_InfoTitle.Location = new System.Drawing.Point(48, 76);
            this.lb_InfoTitle.Name = "lb_InfoTitle";
            this.lb_InfoTitle.Size = new System.Drawing.Size(897, 60);
            this.lb_InfoTitle.TabIndex = 15;
            this.lb_InfoTitle.Text = "サンプル社から重要なお知らせがあります。";
            // 
            // lnk_InfoURL
            // 
            this.lnk_InfoURL.AutoSize = true;
            this.lnk_InfoURL.BackColor = System.Drawing.Color.Transparent;
            this.lnk_InfoURL.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lnk_InfoURL.ForeColor = System.Drawing.Color.White;
            this.lnk_InfoURL.LinkColor = System.Drawing.Color.White;
            this.lnk_InfoURL.Location = new System.Drawing.Point(48, 125);
            this.lnk_InfoURL.Name = "lnk_InfoURL";
            this.lnk_InfoURL.Size = new System.Drawing.Size(789, 60);
            this.lnk_InfoURL.TabIndex = 16;
            this.lnk_InfoURL.TabStop = true;
            this.lnk_InfoURL.Text = "詳細はここをクリックしてください。";
            this.lnk_InfoURL.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lnk_InfoURL_MouseClick);
            // 
            // BNaviInformation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(16F, 30F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::PCBackupNavi.Properties.Resources.bgdlgS;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(680, 210);
            this.Controls.Add(this.lnk_InfoURL);
            this.Controls.Add(this.lb_InfoTitle);
            this.MaximumSize = new System.Drawing.Size(680, 210);
            this.Name = "BNaviInformation";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "お知らせ";
            this.Shown += new System.EventHandler(this.BNaviInformation_Shown);
            this.Controls.SetChildIndex(this.lbl_Title, 0);
            this.Controls.SetChildIndex(this.btn_Back, 0);
            this.Controls.SetChildIndex(this.lb_InfoTitle, 0);
            this.Controls.SetChildIndex(this.lnk_InfoURL, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label lb_InfoTitle;
        private System.Windows.Forms.LinkLabel lnk_InfoURL;
    }
}
