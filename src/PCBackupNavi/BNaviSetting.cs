/*
 * Edits the backup settings: which file types of each category to back up, the search folders for
 * the four media categories, and a weekly or monthly schedule. The constructor builds one row per
 * category at runtime: a checkbox panel, a yellow summary label and, for the first four
 * categories, a folder combo with add and delete buttons. It then adds seven weekday boxes, loads
 * the stored values through SetupModules and takes a snapshot of each category's folder list.
 * Saving gathers SQL statements from SetupModules into one list and applies them together; the
 * reset button only reloads the defaults into the controls.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Common;

namespace PCBackupNavi
{
    public partial class BNaviSetting : BaseForm
    {
        private const string TITLE_SETTING = "バックアップ設定";

        // 種別ごとのファイルタイプ（Filterのset_num2の順）
        private static readonly string[][] TYPE_TEXTS = {
            new string[] { "写真", "jpg", "tif", "bmp", "png" },
            new string[] { "mov", "wmv", "mp4", "mts" },
            new string[] { "mp3", "wma", "aac" },
            new string[] { "xls", "xlsx", "doc", "docx", "ppt", "pptx", "pdf", "txt" },
            new string[] { "インターネットオプション", "お気に入り", "RSSフィード", "Outlook", "Windows Live メール" }
        };
        // 曜日（日曜日から）
        private static readonly string[] WEEK_TEXTS = { "日", "月", "火", "水", "木", "金", "土" };

        private Config m_Config;
        private SetupModules m_SetupModules;
        /// <summary>
        /// Category names from Config. Index n in this array is also the row index, the Tag value
        /// and the folder combo index used throughout.
        /// </summary>
        private string[] m_sTypes;
        private string[] m_sFolders;            // 保存済みの検索対象フォルダ

        /// <summary>
        /// Jagged array: m_cbTypes[n][i] is checkbox i of category n, created from TYPE_TEXTS[n].
        /// </summary>
        internal CheckBox[][] m_cbTypes;        // ファイルタイプ
        internal Label[] m_lblTypes;            // 種別ごとの設定内容
        /// <summary>
        /// Holds only four entries: the settings category at index 4 has no folder row, so the
        /// folder loops stop at index 3.
        /// </summary>
        internal ComboBox[] m_cmbFolders;       // 検索対象フォルダ（画像・動画・音楽・書類）
        internal CheckBox[] m_cbWeek;           // 曜日

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BNaviSetting()
        {
            InitializeComponent();

            //Configクラスをインスタンス化する
            m_Config = new Config();

            // SetupModulesクラスをインスタンス化する
            m_SetupModules = new SetupModules();

            // The order must match TYPE_TEXTS, because CreateTypeRows pairs m_sTypes[n] with
            // TYPE_TEXTS[n].
            m_sTypes = new string[] { m_Config.Pictures, m_Config.Movies, m_Config.Music, m_Config.Documents, m_Config.Settings };
            m_sFolders = new string[4];

            // 種別ごとの行を作成する
            CreateTypeRows();

            // 曜日
            m_cbWeek = new CheckBox[WEEK_TEXTS.Length];
            // Index 0 is Sunday; the '|'-separated weekday flags in SetSettings rely on this
            // order.
            for (int i = 0; i < WEEK_TEXTS.Length; i++) {
                m_cbWeek[i] = new CheckBox();
                m_cbWeek[i].AutoSize = true;
                m_cbWeek[i].Text = WEEK_TEXTS[i];
                m_cbWeek[i].CheckedChanged += new EventHandler(Schedule_Changed);
                flp_Week.Controls.Add(m_cbWeek[i]);
            }

            // Outlook、Windows Live メールはインストールされている場合のみ
            m_cbTypes[4][3].Enabled = m_Config.isOutlook();
            // These are indices 3 and 4 of the settings row; the boxes are created either way and
            // are only disabled when the program is absent.
            m_cbTypes[4][4].Enabled = m_Config.isWindowsLiveMail();

            // 現在の設定を表示する
            SetSettings(false);
            // Snapshot of the folders as loaded, taken after SetSettings(false); btn_Save_Click
            // compares against it to find categories whose folders changed. The reset button does
            // not refresh it.
            for (int i = 0; i < m_sFolders.Length; i++) {
                m_sFolders[i] = GetFolders(i);
            }

            // フォント
            SetAdjustFont();
        }

        /// <summary>
        /// 種別ごとのファイルタイプ、設定内容、検索対象フォルダの行を作成する
        /// </summary>
        private void CreateTypeRows()
        {
            m_cbTypes = new CheckBox[m_sTypes.Length][];
            m_lblTypes = new Label[m_sTypes.Length];
            m_cmbFolders = new ComboBox[4];
            // Rows stack downward from y=60. For row 0, the panel spans 60–84 and the summary
            // label starts at 85 (bottom 103), so y becomes 106; the combo sits at 106 and the
            // buttons at 105, and y then becomes 136 for the next row.
            int y = 60;

            for (int n = 0; n < m_sTypes.Length; n++) {
                Label lbl = new Label();
                lbl.AutoSize = true;
                lbl.BackColor = Color.Transparent;
                lbl.Location = new Point(20, y + 4);
                lbl.Text = m_sTypes[n];
                Controls.Add(lbl);

                FlowLayoutPanel flp = new FlowLayoutPanel();
                flp.Location = new Point(80, y);
                // PC設定は2行
                flp.Size = new Size(590, n < m_cmbFolders.Length ? 24 : 48);
                flp.BackColor = Color.Transparent;
                Controls.Add(flp);

                m_cbTypes[n] = new CheckBox[TYPE_TEXTS[n].Length];
                for (int i = 0; i < TYPE_TEXTS[n].Length; i++) {
                    m_cbTypes[n][i] = new CheckBox();
                    m_cbTypes[n][i].AutoSize = true;
                    m_cbTypes[n][i].Text = TYPE_TEXTS[n][i];
                    // The row index in Tag lets one shared handler find the matching summary
                    // label.
                    m_cbTypes[n][i].Tag = n;
                    m_cbTypes[n][i].CheckedChanged += new EventHandler(FileType_Changed);
                    flp.Controls.Add(m_cbTypes[n][i]);
                }

                m_lblTypes[n] = new Label();
                m_lblTypes[n].BackColor = Color.Transparent;
                m_lblTypes[n].ForeColor = Color.Yellow;
                // Positions come from the panel's fixed bounds, so the layout is fixed at creation
                // and does not follow how the checkboxes wrap inside the panel.
                m_lblTypes[n].Location = new Point(83, flp.Bottom + 1);
                m_lblTypes[n].Size = new Size(587, 18);
                Controls.Add(m_lblTypes[n]);
                y = m_lblTypes[n].Bottom + 3;

                if (n < m_cmbFolders.Length) {
                    m_cmbFolders[n] = new ComboBox();
                    m_cmbFolders[n].DropDownStyle = ComboBoxStyle.DropDownList;
                    m_cmbFolders[n].ForeColor = SystemColors.WindowText;
                    m_cmbFolders[n].Location = new Point(83, y);
                    m_cmbFolders[n].Size = new Size(417, 24);
                    Controls.Add(m_cmbFolders[n]);

                    Button btnAdd = new Button();
                    btnAdd.Location = new Point(506, y - 1);
                    btnAdd.Size = new Size(74, 25);
                    btnAdd.BackgroundImage = Properties.Resources.btn_notext;
                    btnAdd.BackgroundImageLayout = ImageLayout.Stretch;
                    btnAdd.Text = "追加";
                    // Tag carries the category index to the add and delete handlers.
                    btnAdd.Tag = n;
                    btnAdd.Click += new EventHandler(btn_FolderAdd_Click);
                    Controls.Add(btnAdd);

                    Button btnDel = new Button();
                    btnDel.Location = new Point(586, y - 1);
                    btnDel.Size = new Size(74, 25);
                    btnDel.BackgroundImage = Properties.Resources.btn_notext;
                    btnDel.BackgroundImageLayout = ImageLayout.Stretch;
                    btnDel.Text = "削除";
                    btnDel.Tag = n;
                    btnDel.Click += new EventHandler(btn_FolderDel_Click);
                    Controls.Add(btnDel);
                    y += 30;
                }
            }
        }

        /// <summary>
        /// 設定内容を画面に表示する
        /// </summary>
        /// <param name="bDefault">true:初期設定、false:現在の設定</param>
        private void SetSettings(bool bDefault)
        {
            // ファイルタイプ
            for (int n = 0; n < m_sTypes.Length; n++) {
                // Each ArrayList entry is compared as text with "1". The loop stops at the shorter
                // of the checkbox row and the list, and any extra checkboxes keep their current
                // state.
                ArrayList aCheck = m_SetupModules.GetFileTypesCheckList(m_sTypes[n], bDefault);
                for (int i = 0; i < m_cbTypes[n].Length && i < aCheck.Count; i++) {
                    m_cbTypes[n][i].Checked = (aCheck[i].ToString().CompareTo("1") == 0);
                }
                m_lblTypes[n].Text = m_SetupModules.GetSettingFileTypes(m_cbTypes[n], m_sTypes[n]);
            }

            // 検索対象フォルダ
            for (int n = 0; n < m_cmbFolders.Length; n++) {
                m_cmbFolders[n].Items.Clear();
                // The stored folders form one '/'-separated string, and empty segments are
                // dropped: "C:\A//D:\B" yields two items, and the first item is then selected.
                foreach (string sFolder in m_SetupModules.GetSettingSearchRootEx(m_sTypes[n], bDefault).Split('/')) {
                    if (0 < sFolder.Length) {
                        m_cmbFolders[n].Items.Add(sFolder);
                    }
                }
                if (0 < m_cmbFolders[n].Items.Count) {
                    m_cmbFolders[n].SelectedIndex = 0;
                }
            }

            // スケジュール
            if (m_SetupModules.GetScheduleType(bDefault).CompareTo(m_Config.Month) == 0) {
                rb_Month.Checked = true;
            } else {
                // Any stored type other than m_Config.Month selects the weekly schedule.
                rb_Week.Checked = true;
            }
            // Weekday flags are '|'-separated, starting from Sunday: "1|0|0|0|0|0|1" checks Sunday
            // and Saturday, and missing trailing entries leave their boxes unchecked.
            string[] sWeek = m_SetupModules.GetScheduleWeek(bDefault).Split('|');
            for (int i = 0; i < m_cbWeek.Length; i++) {
                m_cbWeek[i].Checked = (i < sWeek.Length && sWeek[i].CompareTo("1") == 0);
            }
            // int.Parse throws on non-numeric text, and NumericUpDown.Value throws when the value
            // is outside the designer ranges (day 1–31, hour 0–23, minute 0–59).
            nud_Day.Value = int.Parse(m_SetupModules.GetScheduleDay(bDefault));
            nud_Hour.Value = int.Parse(m_SetupModules.GetScheduleHour(bDefault));
            nud_Min.Value = int.Parse(m_SetupModules.GetScheduleMin(bDefault));
            // Refreshes the schedule summary explicitly, because the Checked and Value assignments
            // above raise no change event when the value is already the same.
            Schedule_Changed(null, null);
        }

        /// <summary>
        /// 画面の検索対象フォルダを'/'区切りで返す
        /// </summary>
        private string GetFolders(int nType)
        {
            // Joins the combo items in display order: "C:\A" and "D:\B" become "C:\A/D:\B", and an
            // empty list gives an empty string.
            string sRet = string.Empty;
            foreach (object item in m_cmbFolders[nType].Items) {
                if (0 < sRet.Length) { sRet += "/"; }
                sRet += item.ToString();
            }
            return sRet;
        }

        /// <summary>
        /// 検索対象フォルダを追加する
        /// </summary>
        /// <param name="nType">種別（0:画像、1:動画、2:音楽、3:書類）</param>
        /// <param name="sPath">フォルダ</param>
        internal void AddFolder(int nType, string sPath)
        {
            // '/'はフォルダの区切りなので、Monoのパスは'\'にする
            sPath = sPath.Replace('/', '\\');
            // A path that is already listed is not added again, but it is still selected.
            if (!m_cmbFolders[nType].Items.Contains(sPath)) {
                m_cmbFolders[nType].Items.Add(sPath);
            }
            m_cmbFolders[nType].SelectedItem = sPath;
        }

        private void btn_FolderAdd_Click(object sender, EventArgs e)
        {
            int nType = (int)((Button)sender).Tag;
            using (FolderBrowserDialog fbd = new FolderBrowserDialog()) {
                fbd.Description = m_sTypes[nType] + "をバックアップするフォルダを選択してください。";
                if (fbd.ShowDialog(this) == DialogResult.OK) {
                    AddFolder(nType, fbd.SelectedPath);
                }
            }
        }

        private void btn_FolderDel_Click(object sender, EventArgs e)
        {
            ComboBox cmb = m_cmbFolders[(int)((Button)sender).Tag];
            // Nothing is removed when no item is selected; after a removal, the first remaining
            // path is selected.
            if (0 <= cmb.SelectedIndex) {
                cmb.Items.RemoveAt(cmb.SelectedIndex);
            }
            if (0 < cmb.Items.Count) {
                cmb.SelectedIndex = 0;
            }
        }

        private void FileType_Changed(object sender, EventArgs e)
        {
            // The category comes from the Tag set in CreateTypeRows, and the summary is rebuilt
            // from the whole row each time.
            int n = (int)((CheckBox)sender).Tag;
            m_lblTypes[n].Text = m_SetupModules.GetSettingFileTypes(m_cbTypes[n], m_sTypes[n]);
        }

        private void Schedule_Changed(object sender, EventArgs e)
        {
            // Monthly shows the chosen day, so day 15 gives "毎月15日"; weekly shows the SetupModules
            // summary of the weekday boxes. The hour and minute boxes have no change handler, so
            // they never refresh this label.
            if (rb_Month.Checked) {
                lbl_Schedule.Text = "毎月" + nud_Day.Value.ToString() + "日";
            } else {
                lbl_Schedule.Text = m_SetupModules.GetSettingDaysOfWeek(m_cbWeek);
            }
        }

        /// <summary>
        /// 初期設定に戻す（保存はしない）
        /// </summary>
        private void btn_Default_Click(object sender, EventArgs e)
        {
            // m_sFolders keeps the values loaded at construction, so a later save marks every
            // category whose default folders differ from that snapshot.
            SetSettings(true);
        }

        /// <summary>
        /// 保存ボタン
        /// </summary>
        private void btn_Save_Click(object sender, EventArgs e)
        {
            // Statements are collected in a fixed order (file types, search folders, schedule,
            // then path-changed markers) and passed to UpdateSettings in a single call.
            ArrayList aSql = new ArrayList();

            for (int n = 0; n < m_sTypes.Length; n++) {
                aSql.AddRange(m_SetupModules.CreateSqlSetFileTypes(m_cbTypes[n], m_sTypes[n]));
            }
            aSql.AddRange(m_SetupModules.CreateSqlSetSearchFolderEx(GetFolders(0), GetFolders(1), GetFolders(2), GetFolders(3)));
            aSql.AddRange(m_SetupModules.CreateSqlSetSchedule(rb_Month.Checked ? m_Config.Month : m_Config.Week,
                nud_Day.Value.ToString(), nud_Hour.Value.ToString(), nud_Min.Value.ToString(), m_cbWeek));

            // フォルダが変更された種別は、次のバックアップでオンラインのフォルダを移動する
            for (int n = 0; n < m_sFolders.Length; n++) {
                // The comparison is on the joined string, so removing a folder and adding it
                // again, which moves it to the end, also counts as a change.
                if (GetFolders(n).CompareTo(m_sFolders[n]) != 0) {
                    aSql.Add(m_SetupModules.CreateSqlPathChanged(m_sTypes[n]));
                }
            }

            // On failure the form stays open with the edits intact, and m_bResult is left unset.
            if (!m_SetupModules.UpdateSettings(aSql)) {
                MessageBox.Show("設定を保存できませんでした。", TITLE_SETTING, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // m_bResult is set only after a successful save; the back button disposes the form
            // without setting it.
            m_bResult = true;
            Dispose();
        }

        private void btn_Back_Click(object sender, EventArgs e)
        {
            Dispose();
        }

        /// <summary>
        /// 画面のサイズ変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void SystemEvents_DisplaySettingChanged(object sender, EventArgs e)
        {
            // Only a visible form resizes and forwards the event to the base handler.
            if (this.Visible)
            {
                SetFormSize();

                // 処理は、基底処理を呼ぶ
                base.SystemEvents_DisplaySettingChanged(sender, e);
            }
        }

        /// <summary>
        /// アプリケーションの解像度に合わせたフォントの大きさを設定する
        /// </summary>
        private void SetAdjustFont()
        {
            //GraphicsオブジェクトからDPIを得る
            System.Drawing.Graphics g = this.CreateGraphics();
            float dpiX = g.DpiX;
            g.Dispose();
            // Only the title and the form font are resized. Runtime-created controls and designer
            // controls without their own Font inherit the form font, while btn_Default and
            // btn_Save keep their explicit fonts.
            lbl_Title.Font = new Font(lbl_Title.Font.Name, m_Config.fSize0975pt(dpiX), lbl_Title.Font.Style);
            // 他のコントロールはフォームのフォントを使う
            this.Font = new Font(this.Font.Name, m_Config.fSize0900pt(dpiX), this.Font.Style);
        }

        /// <summary>
        /// Sets the client area, not the outer size, to the designer's 680×560; it is called on
        /// Shown and on display changes.
        /// </summary>
        private void SetFormSize()
        {
            //フォームのサイズ
            this.ClientSize = new Size(680, 560);
        }

        private void BNaviSetting_Shown(object sender, EventArgs e)
        {
            SetFormSize();
        }
    }
}
