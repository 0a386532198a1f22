namespace PCBackupNavi
{
    partial class BNaviSelectExplorer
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
            this.btn_Browzer = new System.Windows.Forms.Button();
            this.btn_Explorer = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btn_Back
            // 
            this.btn_Back.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_Back.Click += new System.EventHandler(this.btn_Back_Click);
            // 
            // lbl_Title
            // 
            this.lbl_Title.Size = new System.Drawing.Size(300, 50);
            this.lbl_Title.Text = TITLE_SELECT;
            // 
            // btn_Browzer
            // 
            this.btn_Browzer.BackgroundImage = global::PCBackupNavi.Properties.Resources.btn_notext;
            this.btn_Browzer.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_Browzer.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold);
            this.btn_Browzer.ForeColor = System.Drawing.Color.White;
            this.btn_Browzer.Location = new System.Drawing.Point(52, 100);
            this.btn_Browzer.Name = "btn_Browzer";
            this.btn_Browzer.Size = new System.Drawing.Size(260, 45);
            this.btn_Browzer.TabIndex = 1;
            this.btn_Browzer.Text = "Webページを開く";
            this.btn_Browzer.UseVisualStyleBackColor = true;
            this.btn_Browzer.Click += new System.EventHandler(this.btn_Browzer_Click);
            // 
            // btn_Explorer
            // 
            this.btn_Explorer.BackgroundImage = global::PCBackupNavi.Properties.Resources.btn_notext;
            this.btn_Explorer.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_Explorer.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold);
            this.btn_Explorer.ForeColor = System.Drawing.Color.White;
            this.btn_Explorer.Location = new System.Drawing.Point(366, 100);
            this.btn_Explorer.Name = "btn_Explorer";
            this.btn_Explorer.Size = new System.Drawing.Size(260, 45);
            this.btn_Explorer.TabIndex = 2;
            this.btn_Explorer.Text = "ファイルを探してダウンロード";
            this.btn_Explorer.UseVisualStyleBackColor = true;
            this.btn_Explorer.Click += new System.EventHandler(this.btn_Explorer_Click);
            // 
            // BNaviSelectExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(16F, 30F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::PCBackupNavi.Properties.Resources.bgdlgS;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(680, 210);
            this.Controls.Add(this.btn_Explorer);
            this.Controls.Add(this.btn_Browzer);
            this.MaximumSize = new System.Drawing.Size(680, 210);
            this.Name = "BNaviSelectExplorer";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = TITLE_SELECT;
            this.Shown += new System.EventHandler(this.BNaviSelectExplorer_Shown);
            this.Controls.SetChildIndex(this.btn_Browzer, 0);
            this.Controls.SetChildIndex(this.btn_Explorer, 0);
            this.Controls.SetChildIndex(this.btn_Back, 0);
            this.Controls.SetChildIndex(this.lbl_Title, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Button btn_Browzer;
        private System.Windows.Forms.Button btn_Explorer;
    }
}
