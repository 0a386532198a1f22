/*
 * Lets the user pick one top-level folder of the account's web archive and scan it on a background
 * thread into a table of remote files. It shows those files as a checkable tree and passes the
 * checked ones to a download dialog. The constructor fills the folder list and the extension
 * filter. initTree starts GetListProc, which fills m_dtOnline while timer_wait polls
 * m_bThreadActive on the UI thread. When the worker ends, the tick handler builds the whole tree
 * from the table. btn_GetFiles_Click turns the checked nodes into paired path and reference lists,
 * then opens BNaviDownloadEx with this form.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Resources;
using System.Drawing;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Threading;
using System.Diagnostics;
using System.Linq;

using Common;
using FileApi;
using SugarSyncApi;

namespace PCBackupNavi
{
    public partial class BnaviExplorer : BaseForm
    {
        private const string TITLE_EXLORER = "ファイルのダウンロード";
        private const int READ_MAX = (10 * 1024);
        private static Config m_Config = null;
        private Modules m_Module = null;
        private DbAccess m_DbAccess = null;

        /// <summary>
        /// These fields are static because GetListProc is static and runs on a worker thread, so
        /// everything it reads or writes must be reachable without an instance.
        /// </summary>
        private static SugarSyncClient m_Client = null;
        private static string m_sAccessToken = null;
        /// <summary>
        /// Each entry is an extension with a leading dot, such as ".pdf". isFile uses it to tell
        /// file nodes from folder nodes, because tree nodes carry no type.
        /// </summary>
        private ArrayList m_aExList = new ArrayList(); // 拡張リスト
        /// <summary>
        /// m_aDownloadPathList and m_aDownloadUrlList are index-aligned: entry i of the URL list is
        /// the remote reference for entry i of the path list, or "" if none was found.
        /// </summary>
        public ArrayList m_aDownloadPathList = new ArrayList(); // ダウンロードファイルリスト
        public ArrayList m_aDownloadUrlList = new ArrayList(); // ダウンロードファイルリスト
        private ContainerInfo m_cContInfo = null;
        /// <summary>
        /// Set on the UI thread by the cancel button or on form close. The worker checks it before
        /// each folder and inside each item loop.
        /// </summary>
        private static bool m_bCancel = false;
        /// <summary>
        /// This is the display name of the chosen top-level folder. It is the first segment of
        /// every PATH and FULLPATH value the worker stores.
        /// </summary>
        private static string m_sRootFolderName = null;
        private static string m_sContentsRefUrl = null;
        /// <summary>
        /// Holds one row per remote file found by the last scan. FULLPATH is PATH plus "\" plus
        /// FNAME, REF is the file's remote reference, and CHECK is always written as false.
        /// </summary>
        public static DataTable m_dtOnline = null;
        private System.Threading.Thread ThreadGetProc = null;
        /// <summary>
        /// True from initTree until the worker's last statement. The timer, the close logic and the
        /// buttons all treat it as the signal that m_dtOnline is still being written.
        /// </summary>
        private static bool m_bThreadActive = false;
        /// <summary>
        /// Set to true when a scan starts and to false only if fetching a folder's contents throws.
        /// </summary>
        private static bool m_bGetList = false;

        public string m_sFileSavePath = string.Empty;
        public bool m_bDLResult = false;
        public bool m_bDLCancel = false;
        private int m_iCurrentIndex = 0;

        public BnaviExplorer(string sAccessToken)
        {
            InitializeComponent();

            this.lbl_Title.Text = TITLE_EXLORER;

            m_Config = new Config();
            m_Module = new Modules();
            m_DbAccess = new DbAccess();
            m_Client = new SugarSyncClient();
            m_sAccessToken = sAccessToken;

            // Binds the folder combo before anything else. Exceptions from the remote calls inside
            // it are not caught and leave the constructor.
            SetRootFolderList();
            m_iCurrentIndex = 0;
            m_bDLResult = false;
            m_bDLCancel = false;
            m_bGetList = false;
            this.StartPosition = FormStartPosition.CenterScreen;

            m_dtOnline = new DataTable();
            m_dtOnline.Columns.Add("FULLPATH", typeof(string));
            m_dtOnline.Columns.Add("PATH", typeof(string));
            m_dtOnline.Columns.Add("FNAME", typeof(string));
            m_dtOnline.Columns.Add("REF", typeof(string));
            m_dtOnline.Columns.Add("CHECK", typeof(bool));
            m_dtOnline.AcceptChanges();

            m_bCancel = false;

            try
            {
                m_aExList.Clear();
                // Loads every Filter setting except the category named by m_Config.Settings and
                // the '写真' value. If the query throws, the list stays empty, isFile returns false
                // for every node and nothing can be selected for download.
                string sql = "select set_str1 from Config where settingname = 'Filter' and category <> '" + m_Config.Settings;
                sql += "' and set_str1 <> '写真'";
                DataSet ds = m_DbAccess.GetDataSet(sql, "FILTER");
                DataTable dt = ds.Tables["FILTER"];
                foreach (DataRow row in dt.Rows) { m_aExList.Add("." + row["set_str1"].ToString()); }
                ds.Clear(); dt.Clear();
            }
            catch { }

            SetAdjustFont();
        }

        private void BnaviExplorer_FormClosing(object sender, FormClosingEventArgs e)
        {
            FormCloseProcess();
        }

        private void btn_Back_Click(object sender, EventArgs e)
        {
            FormCloseProcess();
            // FormCloseProcess waits for any running scan to stop before the form is disposed.
            this.Dispose();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            if (!m_bThreadActive){ return; }
            // 確認メッセージ
            string sMsg = "ファイルの検索を中止しますか？";
            if (DialogResult.Yes == MessageBox.Show(sMsg, TITLE_EXLORER, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk))
            {
                // Only raises the flag. The tree shows the cancelled message on a later timer
                // tick, once the worker has cleared m_bThreadActive.
                m_bCancel = true;
            }
        }

        private void btn_Update_Click(object sender, EventArgs e)
        {
            // Resets the combo to the placeholder row and empties the tree, so a stale listing is
            // not left when the network is down.
            if (!isNetworkActive()) { cmb_Folders.SelectedIndex = 0; treeView1.Nodes.Clear(); return; }
            initTree();
        }

        private void btn_OpenBrowser_Click(object sender, EventArgs e)
        {
            if (!isNetworkActive()) { return; }
            try { Process.Start(m_Config.SSHomeUrl); }
            catch { }
        }

        private void btn_GetFiles_Click(object sender, EventArgs e)
        {
            string sMsg = string.Empty;
            if (m_bThreadActive) { return; }
            if (!isNetworkActive()) { cmb_Folders.SelectedIndex = 0; treeView1.Nodes.Clear(); return; }
            // Index 0 is the placeholder row added by SetRootFolderList, so any value of 0 or less
            // means no folder was chosen.
            if (cmb_Folders.SelectedIndex <= 0)
            {
                sMsg = "ファイルの保存先を指定してください。";
                MessageBox.Show(sMsg, TITLE_EXLORER, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                treeView1.Nodes.Clear();
                return;
            }

            m_aDownloadPathList.Clear();
            m_aDownloadUrlList.Clear();
            // Each path starts with the root folder name, so it has the same form as the FULLPATH
            // column it is matched against below.
            m_aDownloadPathList = GetCheckedFileList(treeView1.Nodes);

            if (m_aDownloadPathList.Count <= 0)
            {
                sMsg = "ダウンロードするファイルを指定してください。";
                MessageBox.Show(sMsg, TITLE_EXLORER, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            //URLリストを作成する
            for (int i = 0; i < m_aDownloadPathList.Count; i++)
            {
                string sFullPath = m_aDownloadPathList[i].ToString();
                //m_dtOnlineから、FULLPATHを指定してURLを取得する
                DataRow[] rows = m_dtOnline.Select("FULLPATH = '" + sFullPath.Replace("'", "''") + "'");
                if (0 < rows.Count()) { m_aDownloadUrlList.Add(rows[0]["REF"].ToString()); }
                else { m_aDownloadUrlList.Add(""); }
            }

            

            string sFolderPath = SetSearchFolderPath();
            // An empty string means the user cancelled the folder dialog.
            if(sFolderPath.Length <= 0){ return; }
            
            sMsg = "ファイルはすべて上書きされます。\r\nダウンロードを開始してよろしいですか？";
            if (DialogResult.Yes == MessageBox.Show(sMsg, TITLE_EXLORER, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk))
            {
                // Both flags are cleared before the modal dialog, which is given this form, so the
                // messages below reflect only what happened during this download.
                m_bDLCancel = false;
                m_bDLResult = false;
                //ダウンロードする
                BNaviDownloadEx frmDL = new BNaviDownloadEx(m_sAccessToken, sFolderPath, this);
                frmDL.ShowDialog();
                // Cancellation is reported first. If neither flag is set, the outcome is treated
                // as a partial failure.
                if (m_bDLCancel) { sMsg = "ファイルのダウンロードを中止しました。"; }
                else if(m_bDLResult) { sMsg = "ファイルのダウンロードを完了しました。"; }
                else { sMsg = "一部ダウンロードできなかったファイルがあります。確認してください。";}

                m_Module.SetLogFile(sMsg, false);
                MessageBox.Show(sMsg, TITLE_EXLORER, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void btn_Help_Click(object sender, EventArgs e)
        {
            try { System.Diagnostics.Process.Start(m_Config.HelpBNaviUrl + "#download"); }
            catch { }
        }

        private void cmb_Folders_SelectedIndexChanged(object sender, EventArgs e)
        {
            // While a scan runs, the tree holds the progress message, so it is kept. When the scan
            // ends, the tick handler restores the selection that was scanned.
            if (!m_bThreadActive) { treeView1.Nodes.Clear(); }
        }

        private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // ユーザー操作によるチェック以外は実行しない
            if (e.Action == TreeViewAction.Unknown) { return; }

            if (e.Node.Nodes.Count > 0) { CheckAllChildNodes(e.Node, e.Node.Checked); }
        }

        private string SetSearchFolderPath()
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = "フォルダを指定してください。";
            fbd.RootFolder = Environment.SpecialFolder.Desktop;
            // The dialog is rooted at the Desktop and opens on the user's documents folder. OK
            // returns the chosen path, and any other result returns an empty string.
            fbd.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            fbd.ShowNewFolderButton = true;
            if (fbd.ShowDialog(this) == DialogResult.OK) { return fbd.SelectedPath; }
            return string.Empty;
        }

        private bool isFile(string sNodePath)
        {
            bool bResult = false;
            for (int i = 0; i < m_aExList.Count; i++)
            {
                // This is a case-insensitive suffix test. For example, "a\report.PDF" matches
                // ".pdf", while a name with no listed extension counts as a folder.
                if (sNodePath.EndsWith(m_aExList[i].ToString(), true, null))
                {
                    bResult = true;
                    break;
                }
            }
            return bResult;
        }

        private bool isNetworkActive()
        {
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                MessageBox.Show("ネットワークに接続できませんでした。\r\nインターネットへの接続を確認してからもう一度実行してください。",
                    TITLE_EXLORER, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Walks the tree in pre-order. AddNode fills a node's children and the loop then descends
        /// into them, so the whole tree is built at once rather than on expand.
        /// </summary>
        private void CreateNodes(TreeNodeCollection nodes)
        {
            if (nodes.Count > 0)
            {
                foreach (System.Windows.Forms.TreeNode node in nodes)
                {
                    AddNode(node);
                    CreateNodes(node.Nodes);
                }
            }
        }

        /// <summary>
        /// 対象ノードにツリーを追加する
        /// </summary>
        /// <param name="node"></param>
        private void AddNode(TreeNode node)
        {
            string sNodeName = string.Empty;
            string sPreName = string.Empty;
            string sFolder = node.FullPath;
            node.Nodes.Clear();
            // LIKE is a substring match, so [, %, _ and ' are escaped to be taken literally. Rows
            // are sorted by PATH and then FNAME, and CheckAllFolderName later removes rows whose
            // path only contains this folder's path somewhere else.
            DataRow[] rows = m_dtOnline.Select("PATH like '%" + sFolder.Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]").Replace("'", "''") + "%'", "PATH, FNAME");
            ArrayList aFolderList = new ArrayList();
            ArrayList aFileList = new ArrayList();

            string[] dirFullPath = sFolder.Split('\\');
            // A stored PATH is the root name followed by the node path's segments. The next
            // segment after those (index N+1, where N is the node path's segment count) is a
            // direct child folder. For example, node "Documents\Work" gives N=2 and iDepth=3: PATH
            // "Root\Documents\Work\Plans" yields folder "Plans", and PATH "Root\Documents\Work"
            // has exactly 3 segments, so its file belongs directly to this node.
            for (int iDepth = dirFullPath.Count() + 1, i = 0; i < rows.Count() && 0 < iDepth; i++)
            {
                dirFullPath.Initialize();
                dirFullPath = rows[i]["PATH"].ToString().Split('\\');
                if (iDepth < dirFullPath.Count())
                {
                    sNodeName = dirFullPath[iDepth].ToString();
                    // Only a name equal to the last one added is skipped, so removing repeats
                    // depends on the PATH sort keeping each subfolder's rows together.
                    if (sPreName != sNodeName)
                        if (CheckAllFolderName(node.FullPath, dirFullPath))
                        {
                            aFolderList.Add(sNodeName);
                            sPreName = sNodeName;
                        }
                }
                if (dirFullPath.Count() == iDepth)
                {
                    if (CheckAllFolderName(node.FullPath, dirFullPath))
                        aFileList.Add(rows[i]["FNAME"].ToString());
                }
            }

            // Child folders are added before files. Because the table holds only files, a folder
            // with no files anywhere below it never gets a node.
            for (int i = 0; i < aFolderList.Count; i++)
            {
                TreeNode stuNode = new TreeNode(aFolderList[i].ToString());
                node.Nodes.Add(stuNode);
            }
            for (int i = 0; i < aFileList.Count; i++)
            {
                TreeNode stuNode = new TreeNode(aFileList[i].ToString());
                node.Nodes.Add(stuNode);
            }
        }


        /// <summary>
        /// Returns true when every segment of ndPath equals the matching segment of fList after its
        /// first (root) entry. AddNode calls it only when fList has at least one more segment than
        /// ndPath, so fList[i + 1] stays within range.
        /// </summary>
        private bool CheckAllFolderName(string ndPath, string[] fList)
        {
            int i = 0;
            string[] sNodePath = ndPath.Split('\\');
            for (i = 0; i < sNodePath.Length; i++)
            {
                if (sNodePath[i].CompareTo(fList[i + 1]) != 0)
                {
                    break;
                }
            }
            if (sNodePath.Length <= i) { return true; }
            return false;
        }

        /// <summary>
        /// 対象ノードのチェックボックスを操作する
        /// </summary>
        /// <param name="treeNode"></param>
        /// <param name="nodeChecked"></param>
        private void CheckAllChildNodes(TreeNode treeNode, bool nodeChecked)
        {
            foreach (TreeNode node in treeNode.Nodes)
            {
                node.Checked = nodeChecked;
                if (node.Nodes.Count > 0) { this.CheckAllChildNodes(node, nodeChecked); }
            }
        }

        /// <summary>
        /// Recurses into every node whether or not it is checked, so a checked file under an
        /// unchecked folder is still collected. Only checked nodes that pass isFile are added.
        /// </summary>
        private ArrayList GetCheckedFileList(TreeNodeCollection nodes)
        {
            ArrayList aResult = new ArrayList();
            if (nodes.Count > 0)
            {
                foreach (System.Windows.Forms.TreeNode node in nodes)
                {
                    if (node.Checked && isFile(node.FullPath))
                    {
                        // For example, with root "Backup" and node path "Documents\a.txt", this
                        // adds "Backup\Documents\a.txt".
                        aResult.Add(m_sRootFolderName + @"\" + node.FullPath);
                    }

                    aResult.AddRange(GetCheckedFileList(node.Nodes));
                }
            }

            return aResult;
        }

        private bool SetRootFolderList()
        {
            //ユーザー情報取得
            UserInfo uInfo = m_Client.GetUserInfo(m_sAccessToken);
            //コンテナ情報取得
            m_cContInfo = m_Client.GetContainerInfo(m_sAccessToken, uInfo.WebArchive);
            //コンテンツ情報取得
            Content cont = m_Client.GetContents(m_sAccessToken, m_cContInfo.Contents);
            // Returns false before binding when the archive has no folders, which leaves the combo
            // with no data source.
            if (cont.CollectionItems.Count() <= 0) { return false; }
            DataTable dt = new DataTable();
            dt.Columns.Add("ID", typeof(string));
            dt.Columns.Add("NAME", typeof(string));

            //「--選択してください--」追加
            DataRow row = dt.NewRow();
            // The placeholder row takes index 0 with an empty ID. This is why the click handlers
            // treat SelectedIndex 0 or less as no selection.
            row["ID"] = "";
            row["NAME"] = "　--検索したいファイルの保存先を選択してください。--";
            dt.Rows.Add(row);
            
            for (int i = 0; i < cont.CollectionItems.Count(); i++)
            {
                row = dt.NewRow();
                // ID holds the folder's contents reference, which initTree passes to the worker as
                // the starting point of the scan.
                row["ID"] = cont.CollectionItems.ElementAt(i).Contents;
                row["NAME"] = cont.CollectionItems.ElementAt(i).DisplayName;
                dt.Rows.Add(row);
            }
            dt.AcceptChanges();

            cmb_Folders.DataSource = dt;
            cmb_Folders.DisplayMember = "NAME";
            cmb_Folders.ValueMember = "ID";

            return true;
        }

        private void initTree()
        {
            // 処理中は無視
            if (m_bThreadActive) { return; }

            if (cmb_Folders.SelectedIndex <= 0)
            {
                MessageBox.Show("保存先のフォルダを選択してください。", TITLE_EXLORER, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // The index is stored so the tick handler can restore the selection that was actually
            // scanned.
            m_iCurrentIndex = cmb_Folders.SelectedIndex;
            m_bCancel = false;

            treeView1.Nodes.Clear();
            treeView1.CheckBoxes = false;
            // While the scan runs, the tree is disabled and shows only this message, with
            // checkboxes off.
            treeView1.Nodes.Add("この処理には数分かかる場合があります。検索中・・・・");
            treeView1.Enabled = false;

            m_sContentsRefUrl = cmb_Folders.SelectedValue.ToString();
            m_sRootFolderName = cmb_Folders.Text;
            // The static fields are set before the thread starts, because the worker reads them
            // from these statics and not from the controls. A fresh access token is also fetched
            // at this point.
            m_sAccessToken = m_Module.GetAccessToken(m_Module.GetUserId(), m_Module.GetUserPassword());

            // The flag is raised on the UI thread before Start, so the buttons and the first timer
            // tick see the scan as running immediately.
            m_bThreadActive = true;
            ThreadGetProc = new Thread(GetListProc);
            ThreadGetProc.Start();
            timer_wait.Enabled = true;
        }

        private void treeView1_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
        }

        private void FormCloseProcess()
        {
            if (m_bThreadActive)
            {
                timer_wait.Enabled = false;
                m_bCancel = true;
                // Pumps messages while waiting, so the UI thread stays responsive until the worker
                // clears m_bThreadActive at its end.
                while (true) { if (!m_bThreadActive) { break; } Thread.Sleep(100); System.Windows.Forms.Application.DoEvents(); }
                ThreadGetProc.Abort();
                Thread.Sleep(3000);
            }
        }

        private void timer_wait_Tick(object sender, EventArgs e)
        {
            // Ticks every 1000 ms and acts only once the worker has finished. Cancellation is
            // checked before failure, and both leave a single message node.
            if (!m_bThreadActive)
            {
                timer_wait.Enabled = false;
                if (m_bCancel) { treeView1.Nodes.Clear(); treeView1.Nodes.Add("ファイルの検索を中止しました。"); return; }
                if (!m_bGetList) { treeView1.Nodes.Clear(); treeView1.Nodes.Add("リストが正常に取得できませんでした。"); return; }

                // Setting the index raises SelectedIndexChanged, which clears the tree now that
                // the worker is inactive. That is why the tree is filled only after this line.
                cmb_Folders.SelectedIndex = m_iCurrentIndex;
                treeView1.Enabled = true;
                treeView1.CheckBoxes = true;
                treeView1.Nodes.Clear();
                TreeNode node = new TreeNode();

                // These root names must match the second segment of each stored PATH, because
                // AddNode compares node paths against the part after the root name.
                node = new TreeNode(m_Config.Pictures); treeView1.Nodes.Add(node);
                node = new TreeNode(m_Config.Movies); treeView1.Nodes.Add(node);
                node = new TreeNode(m_Config.Music); treeView1.Nodes.Add(node);
                node = new TreeNode(m_Config.Documents); treeView1.Nodes.Add(node);
                CreateNodes(treeView1.Nodes);
            }
        }

        private void SetAdjustFont()
        {
            // Reads the horizontal DPI of this form's screen once. Each control's size is then
            // taken from m_Config for that DPI, keeping the font's name and style.
            Graphics hGraphic = this.CreateGraphics();
            float fDpiX = hGraphic.DpiX;
            hGraphic.Dispose();

            // Font Adjust
            lbl_Title.Font = new Font(lbl_Title.Font.Name, m_Config.fSize0975pt(fDpiX), lbl_Title.Font.Style);
            label1.Font = new Font(label1.Font.Name, m_Config.fSize0900pt(fDpiX), label1.Font.Style);
            label2.Font = new Font(label2.Font.Name, m_Config.fSize0900pt(fDpiX), label2.Font.Style);
            label3.Font = new Font(label3.Font.Name, m_Config.fSize0900pt(fDpiX), label3.Font.Style);
            label4.Font = new Font(label4.Font.Name, m_Config.fSize0900pt(fDpiX), label4.Font.Style);
            cmb_Folders.Font = new Font(cmb_Folders.Font.Name, m_Config.fSize1125pt(fDpiX), cmb_Folders.Font.Style);
            treeView1.Font = new Font(treeView1.Font.Name, m_Config.fSize1125pt(fDpiX), treeView1.Font.Style);
            btn_Help.Font = new Font(btn_Help.Font.Name, m_Config.fSize0900pt(fDpiX), btn_Help.Font.Style);

            btn_Update.Font = new Font(btn_Update.Font.Name, m_Config.fSize0900pt(fDpiX), btn_Update.Font.Style);
            btn_Cancel.Font = new Font(btn_Cancel.Font.Name, m_Config.fSize0900pt(fDpiX), btn_Cancel.Font.Style);
            btn_GetFiles.Font = new Font(btn_GetFiles.Font.Name, m_Config.fSize0900pt(fDpiX), btn_GetFiles.Font.Style);
            btn_OpenBrowser.Font = new Font(btn_OpenBrowser.Font.Name, m_Config.fSize0900pt(fDpiX), btn_OpenBrowser.Font.Style);
        }

        /// <summary>
        /// Walks the selected folder depth-first with two stacks that are always pushed and popped
        /// together: one holds display paths and the other holds matching remote references. Each
        /// popped folder adds one row per file to m_dtOnline and pushes its allowed subfolders.
        /// </summary>
        private static void GetListProc()
        {
            m_bThreadActive = true;
            m_bGetList = true;

            /* 深さ優先探索 */
            Stack<string> sFolderPath = new Stack<string>(200);
            Stack<string> sFolderRef = new Stack<string>(200);

            m_dtOnline.Clear();
            sFolderPath.Push(m_sRootFolderName);
            sFolderRef.Push(m_sContentsRefUrl);

            while (sFolderPath.Count > 0)
            {
                if (m_bCancel) { break; }
                string sCurrentPath = sFolderPath.Pop();
                string sCurrentRef = sFolderRef.Pop();
                string[] node = null;
                string[] refs = null;

                Content cont;
                try { cont = m_Client.GetContents(m_sAccessToken, sCurrentRef); }
                catch { m_dtOnline.Clear(); m_bGetList = false; break; }

                ArrayList aFolderList = new ArrayList();
                ArrayList aFolderRefs = new ArrayList();
                try
                {
                    for (int i = 0; i < cont.CollectionItems.Count(); i++)
                    {
                        if (m_bCancel) { break; }
                        string sPath = sCurrentPath + @"\" + cont.CollectionItems.ElementAt(i).DisplayName;
                        // oldで始まるフォルダはダウンロードしない
                        if (!sPath.StartsWith(m_sRootFolderName + @"\" + m_Config.Pictures + "old") &&
                            !sPath.StartsWith(m_sRootFolderName + @"\" + m_Config.Movies + "old") &&
                            !sPath.StartsWith(m_sRootFolderName + @"\" + m_Config.Music + "old") &&
                            !sPath.StartsWith(m_sRootFolderName + @"\" + m_Config.Documents + "old"))
                        {
                            aFolderList.Add(sPath);
                            aFolderRefs.Add(cont.CollectionItems.ElementAt(i).Contents);
                        }
                    }
                    node = (string[])aFolderList.ToArray(typeof(string));
                    refs = (string[])aFolderRefs.ToArray(typeof(string));
                }

                catch { continue; }

                try
                {
                    for (int i = 0; i < cont.FileItems.Count(); i++)
                    {
                        if (m_bCancel) { break; }
                        DataRow dr = m_dtOnline.NewRow();
                        dr["FULLPATH"] = sCurrentPath + @"\" + cont.FileItems.ElementAt(i).DisplayName;
                        dr["PATH"] = sCurrentPath;
                        dr["FNAME"] = cont.FileItems.ElementAt(i).DisplayName;
                        dr["REF"] = cont.FileItems.ElementAt(i).Ref;
                        dr["CHECK"] = false;
                        m_dtOnline.Rows.Add(dr);
                    }
                }
                catch { continue; }
                foreach (string sDir in node) { sFolderPath.Push(sDir); }
                foreach (string sDir in refs) { sFolderRef.Push(sDir); }
            }
            if (m_bCancel) { m_dtOnline.Clear(); }  // 中止された場合はリストを空にする
            m_dtOnline.AcceptChanges();

            // Cleared last, after the table is final, because the UI reads m_dtOnline only after
            // this flag turns false.
            m_bThreadActive = false;
        }

        public override void SystemEvents_DisplaySettingChanged(object sender, EventArgs e)
        {
            // Only while visible: the fixed 680×450 size is restored before the base handler runs.
            // The same size is applied when the form is first shown.
            if (this.Visible) { SetFormSize(); base.SystemEvents_DisplaySettingChanged(sender, e); }
        }
        private void SetFormSize()
        {
            this.Width = 680; this.Height = 450;
        }
        private void BnaviExplorer_Shown(object sender, EventArgs e) { SetFormSize(); }
    }
}
