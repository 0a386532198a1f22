namespace PCBackupNavi
{
    partial class BNaviSetting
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
            this.lbl_ScheduleTitle = new System.Windows.Forms.Label();
            this.rb_Week = new System.Windows.Forms.RadioButton();
            this.rb_Month = new System.Windows.Forms.RadioButton();
            this.nud_Day = new System.Windows.Forms.NumericUpDown();
            this.lbl_Day = new System.Windows.Forms.Label();
            this.nud_Hour = new System.Windows.Forms.NumericUpDown();
            this.lbl_Hour = new System.Windows.Forms.Label();
            this.nud_Min = new System.Windows.Forms.NumericUpDown();
            this.lbl_Min = new System.Windows.Forms.Label();
            this.flp_Week = new System.Windows.Forms.FlowLayoutPanel();
            this.lbl_Schedule = new System.Windows.Forms.Label();
            this.btn_Default = new System.Windows.Forms.Button();
            this.btn_Save = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nud_Day)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_Hour)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_Min)).BeginInit();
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
            this.lbl_Title.Text = TITLE_SETTING;
            // 
            // lbl_ScheduleTitle
            // 
            this.lbl_ScheduleTitle.AutoSize = true;
            this.lbl_ScheduleTitle.BackColor = System.Drawing.Color.Transparent;
            this.lbl_ScheduleTitle.Location = new System.Drawing.Point(20, 434);
            this.lbl_ScheduleTitle.Name = "lbl_ScheduleTitle";
            this.lbl_ScheduleTitle.Text = "スケジュール";
            // 
            // rb_Week
            // 
            this.rb_Week.AutoSize = true;
            this.rb_Week.BackColor = System.Drawing.Color.Transparent;
            this.rb_Week.Location = new System.Drawing.Point(100, 432);
            this.rb_Week.Name = "rb_Week";
            this.rb_Week.Text = "毎週";
            this.rb_Week.CheckedChanged += new System.EventHandler(this.Schedule_Changed);
            // 
            // rb_Month
            // 
            this.rb_Month.AutoSize = true;
            this.rb_Month.BackColor = System.Drawing.Color.Transparent;
            this.rb_Month.Location = new System.Drawing.Point(170, 432);
            this.rb_Month.Name = "rb_Month";
            this.rb_Month.Text = "毎月";
            this.rb_Month.CheckedChanged += new System.EventHandler(this.Schedule_Changed);
            // 
            // nud_Day
            // 
            this.nud_Day.Location = new System.Drawing.Point(240, 430);
            this.nud_Day.Maximum = new decimal(new int[] { 31, 0, 0, 0 });
            this.nud_Day.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nud_Day.Name = "nud_Day";
            this.nud_Day.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nud_Day.Size = new System.Drawing.Size(50, 24);
            this.nud_Day.ForeColor = System.Drawing.SystemColors.WindowText;
            this.nud_Day.ValueChanged += new System.EventHandler(this.Schedule_Changed);
            // 
            // lbl_Day
            // 
            this.lbl_Day.AutoSize = true;
            this.lbl_Day.BackColor = System.Drawing.Color.Transparent;
            this.lbl_Day.Location = new System.Drawing.Point(292, 434);
            this.lbl_Day.Name = "lbl_Day";
            this.lbl_Day.Text = "日";
            // 
            // nud_Hour
            // 
            this.nud_Hour.Location = new System.Drawing.Point(330, 430);
            this.nud_Hour.Maximum = new decimal(new int[] { 23, 0, 0, 0 });
            this.nud_Hour.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nud_Hour.Name = "nud_Hour";
            this.nud_Hour.Size = new System.Drawing.Size(50, 24);
            this.nud_Hour.ForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // lbl_Hour
            // 
            this.lbl_Hour.AutoSize = true;
            this.lbl_Hour.BackColor = System.Drawing.Color.Transparent;
            this.lbl_Hour.Location = new System.Drawing.Point(382, 434);
            this.lbl_Hour.Name = "lbl_Hour";
            this.lbl_Hour.Text = "時";
            // 
            // nud_Min
            // 
            this.nud_Min.Location = new System.Drawing.Point(420, 430);
            this.nud_Min.Maximum = new decimal(new int[] { 59, 0, 0, 0 });
            this.nud_Min.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nud_Min.Name = "nud_Min";
            this.nud_Min.Size = new System.Drawing.Size(50, 24);
            this.nud_Min.ForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // lbl_Min
            // 
            this.lbl_Min.AutoSize = true;
            this.lbl_Min.BackColor = System.Drawing.Color.Transparent;
            this.lbl_Min.Location = new System.Drawing.Point(472, 434);
            this.lbl_Min.Name = "lbl_Min";
            this.lbl_Min.Text = "分";
            // 
            // flp_Week
            // 
            this.flp_Week.BackColor = System.Drawing.Color.Transparent;
            this.flp_Week.Location = new System.Drawing.Point(80, 458);
            this.flp_Week.Name = "flp_Week";
            this.flp_Week.Size = new System.Drawing.Size(590, 24);
            // 
            // lbl_Schedule
            // 
            this.lbl_Schedule.BackColor = System.Drawing.Color.Transparent;
            this.lbl_Schedule.ForeColor = System.Drawing.Color.Yellow;
            this.lbl_Schedule.Location = new System.Drawing.Point(83, 484);
            this.lbl_Schedule.Name = "lbl_Schedule";
            this.lbl_Schedule.Size = new System.Drawing.Size(587, 18);
            // 
            // btn_Default
            // 
            this.btn_Default.BackgroundImage = global::PCBackupNavi.Properties.Resources.btn_notext;
            this.btn_Default.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Tile;
            this.btn_Default.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn_Default.Location = new System.Drawing.Point(250, 508);
            this.btn_Default.Name = "btn_Default";
            this.btn_Default.Size = new System.Drawing.Size(200, 45);
            this.btn_Default.Text = "初期設定に戻す";
            this.btn_Default.UseVisualStyleBackColor = true;
            this.btn_Default.Click += new System.EventHandler(this.btn_Default_Click);
            // 
            // btn_Save
            // 
            this.btn_Save.BackgroundImage = global::PCBackupNavi.Properties.Resources.btn_notext;
            this.btn_Save.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Tile;
            this.btn_Save.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn_Save.Location = new System.Drawing.Point(466, 508);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(200, 45);
            this.btn_Save.Text = "保存";
            this.btn_Save.UseVisualStyleBackColor = true;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // BNaviSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = global::PCBackupNavi.Properties.Resources.bgdlg_Settings;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Tile;
            this.ClientSize = new System.Drawing.Size(680, 560);
            this.Controls.Add(this.lbl_ScheduleTitle);
            this.Controls.Add(this.rb_Week);
            this.Controls.Add(this.rb_Month);
            this.Controls.Add(this.nud_Day);
            this.Controls.Add(this.lbl_Day);
            this.Controls.Add(this.nud_Hour);
            this.Controls.Add(this.lbl_Hour);
            this.Controls.Add(this.nud_Min);
            this.Controls.Add(this.lbl_Min);
            this.Controls.Add(this.flp_Week);
            this.Controls.Add(this.lbl_Schedule);
            this.Controls.Add(this.btn_Default);
            this.Controls.Add(this.btn_Save);
            this.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "BNaviSetting";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = TITLE_SETTING;
            this.Shown += new System.EventHandler(this.BNaviSetting_Shown);
            this.Controls.SetChildIndex(this.lbl_ScheduleTitle, 0);
            this.Controls.SetChildIndex(this.rb_Week, 0);
            this.Controls.SetChildIndex(this.rb_Month, 0);
            this.Controls.SetChildIndex(this.nud_Day, 0);
            this.Controls.SetChildIndex(this.lbl_Day, 0);
            this.Controls.SetChildIndex(this.nud_Hour, 0);
            this.Controls.SetChildIndex(this.lbl_Hour, 0);
            this.Controls.SetChildIndex(this.nud_Min, 0);
            this.Controls.SetChildIndex(this.lbl_Min, 0);
            this.Controls.SetChildIndex(this.flp_Week, 0);
            this.Controls.SetChildIndex(this.lbl_Schedule, 0);
            this.Controls.SetChildIndex(this.btn_Default, 0);
            this.Controls.SetChildIndex(this.btn_Save, 0);
            this.Controls.SetChildIndex(this.btn_Back, 0);
            this.Controls.SetChildIndex(this.lbl_Title, 0);
            ((System.ComponentModel.ISupportInitialize)(this.nud_Day)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_Hour)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_Min)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label lbl_ScheduleTitle;
        internal System.Windows.Forms.RadioButton rb_Week;
        internal System.Windows.Forms.RadioButton rb_Month;
        internal System.Windows.Forms.NumericUpDown nud_Day;
        private System.Windows.Forms.Label lbl_Day;
        internal System.Windows.Forms.NumericUpDown nud_Hour;
        private System.Windows.Forms.Label lbl_Hour;
        internal System.Windows.Forms.NumericUpDown nud_Min;
        private System.Windows.Forms.Label lbl_Min;
        private System.Windows.Forms.FlowLayoutPanel flp_Week;
        private System.Windows.Forms.Label lbl_Schedule;
        internal System.Windows.Forms.Button btn_Default;
        internal System.Windows.Forms.Button btn_Save;
    }
}
