/*
 * Holds the backup tool's fixed settings, along with the helpers that derive paths, SQL text and
 * environment checks from them. Most members are read-only properties that return private
 * constants. The path properties (StrageFolder, DbName, TempFolder, LogFileName, ConnectionString)
 * all go through GetStrageFolder, which asks the native library for a shell folder on every
 * access, so no path is cached. The statements from defaultValueList insert into the Config and
 * DefaultSettings tables that the CREATE strings define, so those tables must exist before the
 * inserts run. The only per-instance state is the six font-size fields, each filled on the first
 * call to its fSize method.
 */
using System;
using System.Collections;
using System.Text;
using Common;
using System.Diagnostics;
using System.Security.Cryptography;
using System.IO;
using System.Runtime.InteropServices;
using System.Management;
using System.Data.SqlServerCe;
using Microsoft.Win32;
using System.Windows.Forms;

namespace Common
{
    /// <summary>
    /// Has no explicit constructor, so each instance starts with all font-size fields at 0. Every
    /// other value comes from a constant or is recomputed per call. Exceptions are caught only
    /// inside the try blocks shown, so failures from native, WMI, registry or COM calls elsewhere
    /// reach the caller.
    /// </summary>
    class Config
    {
        // 暗号化·復号化
        private const string _EncryptionString = "YOUR_ENCRYPTION_KEY";

        // 定数
        #region FilterCategory
        private const string _Pictures = "画像";
        /// <summary>
        /// CreateSqlDefaultValues writes these same literal strings into the category column, so a
        /// value changed here no longer matches the rows those inserts create.
        /// </summary>
        private const string _Movies = "動画";
        private const string _Music = "音楽";
        private const string _Documents = "書類";
        /// <summary>
        /// This label is the category of the Filter rows for settings items and of the Root row
        /// whose path is the Temp folder rather than a shell folder.
        /// </summary>
        private const string _Settings = "PC設定";
        #endregion
        #region Schedule
        /// <summary>
        /// The default Schedule rows store 'week' literally in set_str1, which matches _Week. Month
        /// and Week expose the two kinds.
        /// </summary>
        private const string _Month = "month";
        private const string _Week = "week";
        /// <summary>
        /// Returned unchanged by Interval; no unit conversion is applied anywhere in this class.
        /// </summary>
        private const int _Interval = 600000;
        /// <summary>
        /// Returned by RetryMax; nothing in this class retries on its own.
        /// </summary>
        private const int _RetryMax = 3;
        #endregion

        // WEB参照URL
        private const string _GetInformationUrl = "http://vendor-portal.example/tps/zz/backupnavi/rss/notice.rdf";
        /// <summary>
        /// These link targets are exposed through read-only properties with matching names; nothing
        /// in this class opens or fetches them.
        /// </summary>
        private const string _GetTAccountUrl = "http://www.sugarsync.jp/partner08";
        private const string _HelpBNaviUrl = "http://vendor-portal.example/tps/zz/backupnavi/help/index_v140.html";
        private const string _AboutSSUrl = "http://vendor-portal.example/tps/zz/backupnavi/slnk/index.html";
        private const string _SSHomeUrl = "https://www.sugarsync.com/home";

        /// <summary>
        /// Online-service credentials, returned verbatim by ApplicationId, AccessKey and
        /// PrivateAccessKey.
        /// </summary>
        private const string _ApplicationId = "YOUR_SUGARSYNC_APPLICATION_ID";
        private const string _AccessKey = "YOUR_SUGARSYNC_ACCESS_KEY";
        private const string _PrivateAccessKey = "YOUR_SUGARSYNC_PRIVATE_ACCESS_KEY";
        /// <summary>
        /// Returned by WindowName.
        /// </summary>
        private const string _WindowName = "バックアップナビ クラウド";

        /// <summary>
        /// Starts with a backslash because GetStrageFolder appends it directly to a parent path
        /// that has had its last segment and separator cut off.
        /// </summary>
        private const string _StrageFolder = @"\PCBackupNavi";          //ナビで使うフォルダ
        /// <summary>
        /// A bare file name; DbName joins it to the storage folder with a backslash.
        /// </summary>
        private const string _DbName = @"BNavidb.sdf";                  //バックアップDB名
        private const string _ConnectionString = @"Data Source = '@DBNAME'; Password = YOUR_DB_PASSWORD; Encrypt = TRUE;";    //接続文字列
        /// <summary>
        /// LogFileName places this file in the Temp subfolder, the same folder that TempFolder
        /// returns.
        /// </summary>
        private const string _LogFileName = "BNavi.log";                //ログファイル名
        /// <summary>
        /// Returned as is by PCSetttingFolderName.
        /// </summary>
        private const string _PCSetttingFolderName = "バックアップナビ"; // PC設定アップ先フォルダ名
        
        #region OneDrive
        /// <summary>
        /// OneDriveAppKey and OneDriveSecret return these client credentials unchanged.
        /// </summary>
        private const string _OneDriveAppKey = "YOUR_ONEDRIVE_CLIENT_ID";      //AppKy
        private const string _OneDriveSecret = "YOUR_ONEDRIVE_CLIENT_SECRET";    //Client Secret
        /// <summary>
        /// Returned by OneDriveRootPath; this class builds no request from it.
        /// </summary>
        private const string _OneDriveRootPath = "me/skydrive";         //OneDriveのルートフォルダ

        /// <summary>
        /// Service-name strings, exposed by SNSugarSync and SNOneDrive.
        /// </summary>
        private const string _SNSugarSync = "SugarSync";
        private const string _SNOneDrive = "OneDrive";
        /// <summary>
        /// Returned by OneDriveRootName.
        /// </summary>
        private const string _OneDriveRootName = @"バックアップナビ_クラウド"; //ルートフォルダ名
        private const string _ODHomeUrl = "https://onedrive.live.com/";
        private const string _AboutODUrl = "https://onedrive.live.com/about/ja-jp/";
        /// <summary>
        /// 104857600 bytes is 100 × 1024 × 1024, i.e. 100 MiB. Because the type is ulong, comparing
        /// it with a signed length such as a long needs an explicit conversion.
        /// </summary>
        private const ulong  _OneDriveFileSizeMax = 104857600UL;        //ファイルサイズ上限
        /// <summary>
        /// This is the same width as the nvarchar(256) name columns in the BackupInfo tables.
        /// </summary>
        private const int _UploadFileNameMax = 256;                     //アップロードファイル名の制限
        /// <summary>
        /// No conversion is done, so a caller handing this to an API that takes milliseconds has to
        /// scale it by 1000.
        /// </summary>
        private const int _TimeoutOneDrive = 60;                        //接続時間60秒
        #endregion

        // DB作成用SQL文
        private const string _CREATE_BUCKUPINFO_TABLE = @"
            CREATE TABLE [BackupInfo]
            (
             [fullname] [nvarchar](256) PRIMARY KEY NOT NULL,
             [category] [nvarchar](50) NOT NULL,
             [displayname] [nvarchar](256) NOT NULL,
             [mediatype] [nvarchar](50) NULL,
             [tstamp] [datetime] NOT NULL,
             [size] [bigint] NOT NULL,
             [refer] [nvarchar](256) NULL,
             [container] [nvarchar](256) NULL,
             [savepath] [nvarchar](256) NOT NULL,
             [reserve_int] [int] NULL,
             [reserve_str] [nvarchar](128) NULL,
             [reserve_date] [datetime] NULL,
             [switch] [int] NOT NULL,
             [update] [datetime] NOT NULL,
             [create] [datetime] NOT NULL )
        ";
        /// <summary>
        /// Identical to BackupInfo column for column; only the table name differs. In both tables
        /// fullname is the primary key, so inserting the same full name twice fails with a key
        /// violation.
        /// </summary>
        private const string _CREATE_BUCKUPINFO_NEW_TABLE = @"
            CREATE TABLE [BackupInfoNew]
            (
             [fullname] [nvarchar](256) PRIMARY KEY NOT NULL,
             [category] [nvarchar](50) NOT NULL,
             [displayname] [nvarchar](256) NOT NULL,
             [mediatype] [nvarchar](50) NULL,
             [tstamp] [datetime] NOT NULL,
             [size] [bigint] NOT NULL,
             [refer] [nvarchar](256) NULL,
             [container] [nvarchar](256) NULL,
             [savepath] [nvarchar](256) NOT NULL,
             [reserve_int] [int] NULL,
             [reserve_str] [nvarchar](128) NULL,
             [reserve_date] [datetime] NULL,
             [switch] [int] NOT NULL,
             [update] [datetime] NOT NULL,
             [create] [datetime] NOT NULL )
        ";
        /// <summary>
        /// Config has no primary key or unique constraint, so inserting the same settingname and
        /// category pair twice creates duplicate rows instead of failing.
        /// </summary>
        private const string _CREATE_CONFIG_TABLE = @"
            CREATE TABLE [Config]
            (
             [settingname] [nvarchar](50) NOT NULL,
             [category] [nvarchar](50) NOT NULL,
             [set_str1] [nvarchar](256) NULL,
             [set_str2] [nvarchar](256) NULL,
             [set_str3] [nvarchar](256) NULL,
             [set_num1] [int] NULL,
             [set_num2] [int] NULL,
             [set_num3] [int] NULL,
             [set_date1] [datetime] NULL,
             [set_date2] [datetime] NULL,
             [set_date3] [datetime] NULL,
             [create] [datetime] NOT NULL )
        ";

        /// <summary>
        /// Same columns as Config. CreateSqlDefaultValues fills both tables with the same Filter,
        /// Root and Schedule rows, but the Account, Schedule Cancel and Startup rows go only into
        /// Config.
        /// </summary>
        private const string _CREATE_DEFAULT_TABLE = @"
            CREATE TABLE [DefaultSettings]
            (
             [settingname] [nvarchar](50) NOT NULL,
             [category] [nvarchar](50) NOT NULL,
             [set_str1] [nvarchar](256) NULL,
             [set_str2] [nvarchar](256) NULL,
             [set_str3] [nvarchar](256) NULL,
             [set_num1] [int] NULL,
             [set_num2] [int] NULL,
             [set_num3] [int] NULL,
             [set_date1] [datetime] NULL,
             [set_date2] [datetime] NULL,
             [set_date3] [datetime] NULL,
             [create] [datetime] NOT NULL )
        ";

        /// <summary>
        /// システムの取得元フォルダをフルパスで戻す
        /// </summary>
        /// <param name="dest"></param>
        /// <param name="type"></param>

        [DllImport("Hikkoshi.dll")]
        private static extern void GetShellFolerPath(StringBuilder dest, int type);

        #region Member
        // フォントサイズ
        private float _fSize0900pt;
        /// <summary>
        /// Cached font sizes, where 0 means not yet computed. Each fSize method fills its own field
        /// from the first dpi it receives and returns that field from then on.
        /// </summary>
        private float _fSize0975pt;
        private float _fSize1100pt;
        private float _fSize1125pt;
        private float _fSize1200pt;
        private float _fSize1800pt;

        #region DLLの宣言
        /// <summary>
        /// OutlookがインストールされているかどうかをDLLから確認する
        /// </summary>
        [DllImport("Hikkoshi.dll")]
        private static extern int isOutlookActive();
        #endregion
        #endregion

        #region Methods
        #region private
        /// <summary>
        /// ナビのデータ保存フォルダ名称を返す
        /// </summary>
        /// <returns></returns>
        private string GetStrageFolder()
        {
            // Starts empty, so if the native call itself throws, the method returns an empty
            // string. Callers such as DbName then build a path that begins with a backslash.
            string sRet = "";

            try
            {
                // The capacity of 1024 sets the size of the buffer the native function writes the
                // folder path into.
                StringBuilder rootpath = new StringBuilder(1024);
                // The path's exact value matters less than its shape, because its last segment is
                // cut off on the next lines.
                GetShellFolerPath(rootpath, 0x0B);
                sRet = rootpath.ToString();
                // Drops the last path segment and then appends _StrageFolder, so the storage
                // folder becomes a sibling of the shell folder: C:\A\B becomes C:\A\PCBackupNavi.
                // If the path has no backslash (including an empty result), LastIndexOf returns -1
                // and Substring throws. The catch then returns the raw shell path, because sRet
                // was already assigned it.
                sRet = sRet.Substring(0, sRet.LastIndexOf('\\'));
                sRet += _StrageFolder;
            }
            catch (Exception)
            {
            }

            return sRet;
        }

        /// <summary>
        /// DPIに合わせたフォントサイズを返す
        /// </summary>
        /// <param name="fdpi"></param>
        /// <param name="fsize"></param>
        /// <returns></returns>
        private float GetAdjustFontSize(float fdpi, float fsize)
        {
            float fret;
            // Scales only above the 96 dpi baseline. At 96 or below, the size comes back
            // unchanged, without the 0.92 factor or rounding.
            if (96 < fdpi)
            {
                // 96 / fdpi is float division because fdpi is a float. Example: fdpi 120 and fsize
                // 9 give 9 × 0.8 = 7.2, then 7.2 × 0.92 = 6.624, which rounds to 6.62.
                fret = fsize * (96 / fdpi);

                // 結果を縮小させる
                fret *= 0.92f;

                // Rounding goes through decimal to exactly two places, with halves rounded away
                // from zero instead of to the even digit.
                decimal dec1 = (decimal)fret;
                dec1 = Math.Round(dec1, 2, MidpointRounding.AwayFromZero);
                fret = (float)dec1;
            }
            else
            {
                // No rounding on this branch, so a size such as 9.75 at 96 dpi stays 9.75.
                fret = fsize;
            }

            return fret;
        }

        /// <summary>
        /// 定型SQL処理(DB作成時)
        /// </summary>
        /// <returns></returns>
        private ArrayList CreateSqlDefaultValues()
        {
            // Builds 66 statements in this order: 25 Filter inserts for DefaultSettings, the same
            // 25 for Config, one Root row per category into each table, the Schedule row into each
            // table, then the Config-only Account, Schedule Cancel and Startup rows. Only the Root
            // rows depend on the machine; every other value is a literal.
            ArrayList defaultValueList = new ArrayList();

            // フィルタテーブル用
            defaultValueList.Add("insert into DefaultSettings(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '画像', '写真', NULL, NULL, 1, 0, NULL, NULL, NULL, NULL, getDate())");
            // In Filter rows, set_str1 holds the extension or item label and set_str2 the MIME
            // type (NULL in the first picture row). set_num1 holds a 0 or 1, and set_num2 gives
            // the row's position within its category.
            defaultValueList.Add("insert into DefaultSettings(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '画像', 'jpg', 'image/jpeg', NULL, 1, 1, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into DefaultSettings(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '画像', 'tif', 'image/tiff', NULL, 0, 2, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into DefaultSettings(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '画像', 'bmp', 'image/bmp', NULL, 0, 3, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into DefaultSettings(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '画像', 'png', 'image/png', NULL, 0, 4, NULL, NULL, NULL, NULL, getDate())");
            // set_num2 positions restart at 0 for each new category; here the video rows count 0
            // to 3.
            defaultValueList.Add("insert into DefaultSettings(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '動画', 'mov', 'video/quicktime', NULL, 0, 0, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into DefaultSettings(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '動画', 'wmv', 'video/x-ms-wmv', NULL, 0, 1, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into DefaultSettings(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '動画', 'mp4', 'video/mp4', NULL, 0, 2, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into DefaultSettings(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '動画', 'mts', 'application/metastream', NULL, 0, 3, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into DefaultSettings(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '音楽', 'mp3', 'audio/mpeg', NULL, 1, 0, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into DefaultSettings(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '音楽', 'wma', 'audio/x-ms-wma', NULL, 0, 1, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into DefaultSettings(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '音楽', 'aac', 'audio/aac', NULL, 1, 2, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into DefaultSettings(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '書類', 'xls', 'application/msexcel', NULL, 0, 0, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into DefaultSettings(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '書類', 'xlsx', 'application/msexcel', NULL, 1, 1, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into DefaultSettings(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '書類', 'doc', 'application/msword', NULL, 0, 2, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into DefaultSettings(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '書類', 'docx', 'application/msword', NULL, 1, 3, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into DefaultSettings(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '書類', 'ppt', 'application/mspowerpoint', NULL, 0, 4, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into DefaultSettings(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '書類', 'pptx', 'application/mspowerpoint', NULL, 1, 5, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into DefaultSettings(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '書類', 'pdf', 'application/pdf', NULL, 1, 6, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into DefaultSettings(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '書類', 'txt', 'text/plain', NULL, 0, 7, NULL, NULL, NULL, NULL, getDate())");
            // These settings rows carry item labels instead of file extensions, and all five share
            // one generic binary MIME type.
            defaultValueList.Add("insert into DefaultSettings(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', 'PC設定', 'インターネットオプション', 'application/octet-stream', NULL, 0, 0, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into DefaultSettings(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', 'PC設定', 'お気に入り', 'application/octet-stream', NULL, 0, 1, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into DefaultSettings(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', 'PC設定', 'RSSフィード', 'application/octet-stream', NULL, 0, 2, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into DefaultSettings(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', 'PC設定', 'Outlook', 'application/octet-stream', NULL, 0, 3, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into DefaultSettings(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', 'PC設定', 'Windows Live メール', 'application/octet-stream', NULL, 0, 4, NULL, NULL, NULL, NULL, getDate())");

            // 通常設定用
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '画像', '写真', NULL, NULL, 1, 0, NULL, NULL, NULL, NULL, getDate())");
            // The Config block repeats every DefaultSettings Filter row word for word, so both
            // tables start identical. A row changed in one block must also be changed in the other
            // to keep them matched.
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '画像', 'jpg', 'image/jpeg', NULL, 1, 1, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '画像', 'tif', 'image/tiff', NULL, 0, 2, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '画像', 'bmp', 'image/bmp', NULL, 0, 3, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '画像', 'png', 'image/png', NULL, 0, 4, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '動画', 'mov', 'video/quicktime', NULL, 0, 0, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '動画', 'wmv', 'video/x-ms-wmv', NULL, 0, 1, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '動画', 'mp4', 'video/mp4', NULL, 0, 2, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '動画', 'mts', 'application/metastream', NULL, 0, 3, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '音楽', 'mp3', 'audio/mpeg', NULL, 1, 0, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '音楽', 'wma', 'audio/x-ms-wma', NULL, 0, 1, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '音楽', 'aac', 'audio/aac', NULL, 1, 2, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '書類', 'xls', 'application/msexcel', NULL, 0, 0, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '書類', 'xlsx', 'application/msexcel', NULL, 1, 1, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '書類', 'doc', 'application/msword', NULL, 0, 2, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '書類', 'docx', 'application/msword', NULL, 1, 3, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '書類', 'ppt', 'application/mspowerpoint', NULL, 0, 4, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '書類', 'pptx', 'application/mspowerpoint', NULL, 1, 5, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '書類', 'pdf', 'application/pdf', NULL, 1, 6, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', '書類', 'txt', 'text/plain', NULL, 0, 7, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', 'PC設定', 'インターネットオプション', 'application/octet-stream', NULL, 0, 0, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', 'PC設定', 'お気に入り', 'application/octet-stream', NULL, 0, 1, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', 'PC設定', 'RSSフィード', 'application/octet-stream', NULL, 0, 2, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', 'PC設定', 'Outlook', 'application/octet-stream', NULL, 0, 3, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Filter', 'PC設定', 'Windows Live メール', 'application/octet-stream', NULL, 0, 4, NULL, NULL, NULL, NULL, getDate())");


            // ルートフォルダテーブル用
            StringBuilder rootpath = new StringBuilder(1024);

            /* 画像フォルダ */
            rootpath.Length = 0;
            // Tries the category-specific shell folder first. When the native call leaves the
            // buffer empty, the 0x06 lookup below serves as the fallback, the same one used for
            // the video and music rows.
            GetShellFolerPath(rootpath, 0x18);
            // Length is the only success test, because the native function returns nothing.
            if (rootpath.Length <= 0)
            {
                GetShellFolerPath(rootpath, 0x06);
            }
            // SetEscapeSql doubles single quotes, so a path such as C:\X'Y is written as C:\X''Y
            // and stays a single SQL string literal.
            defaultValueList.Add("insert into DefaultSettings(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Root', '画像', '" + this.SetEscapeSql(rootpath.ToString()) + "', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, getDate())");
            // The same escaped path goes into Config, so both tables start with the same picture
            // root.
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Root', '画像', '" + this.SetEscapeSql(rootpath.ToString()) + "', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, getDate())");

            /* 動画フォルダ */
            rootpath.Length = 0;
            // Video root, using the same try-then-fall-back pattern as the picture root.
            GetShellFolerPath(rootpath, 0x1A);
            if (rootpath.Length <= 0)
            {
                GetShellFolerPath(rootpath, 0x06);
            }
            defaultValueList.Add("insert into DefaultSettings(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Root', '動画', '" + this.SetEscapeSql(rootpath.ToString()) + "', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Root', '動画', '" + this.SetEscapeSql(rootpath.ToString()) + "', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, getDate())");

            /* 音楽ファイル */
            rootpath.Length = 0;
            // Music root, using the same fallback pattern.
            GetShellFolerPath(rootpath, 0x19);
            if (rootpath.Length <= 0)
            {
                GetShellFolerPath(rootpath, 0x06);
            }
            defaultValueList.Add("insert into DefaultSettings(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Root', '音楽', '" + this.SetEscapeSql(rootpath.ToString()) + "', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Root', '音楽', '" + this.SetEscapeSql(rootpath.ToString()) + "', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, getDate())");
            /* マイドキュメント */
            rootpath.Length = 0;
            // The documents root uses the 0x06 lookup directly, with no fallback. An empty result
            // is stored as an empty string literal.
            GetShellFolerPath(rootpath, 0x06);
            defaultValueList.Add("insert into DefaultSettings(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Root', '書類', '" + this.SetEscapeSql(rootpath.ToString()) + "', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Root', '書類', '" + this.SetEscapeSql(rootpath.ToString()) + "', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, getDate())");

            /* ナビデータフォルダ直下Tempフォルダ */
            rootpath.Length = 0;
            GetShellFolerPath(rootpath, 0x06);
            // The stored root is TempFolder, which calls GetStrageFolder again. If that call
            // fails, the stored value is just \Temp.
            defaultValueList.Add("insert into DefaultSettings(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Root', 'PC設定', '" + this.SetEscapeSql(this.TempFolder) + "', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Root', 'PC設定', '" + this.SetEscapeSql(this.TempFolder) + "', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, getDate())");

            // スケジュールテーブル用
            defaultValueList.Add("insert into DefaultSettings(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Set', 'Schedule', 'week', '0|0|0|1|0|0|0', NULL, 30, 0, 0, '2010/1/1 0:00', NULL, NULL, getDate())");
            // set_str1 is 'week', which matches _Week. set_str2 holds seven 0/1 values separated
            // by pipes, and set_num1 to set_num3 hold 30, 0 and 0. Both tables receive the same
            // row.
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Set', 'Schedule', 'week', '0|0|0|1|0|0|0', NULL, 30, 0, 0, '2010/1/1 0:00', NULL, NULL, getDate())");
            // Account rows start with every value column NULL, so only the settingname and
            // category identify them until values are written.
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Account', 'UserID', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, getDate())");
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Account', 'Password', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, getDate())");
            // Schedule Cancel starts with set_num1 set to 0.
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Schedule', 'Cancel', NULL, NULL, NULL, 0, NULL, NULL, NULL, NULL, NULL, getDate())");

            // スタートアップ用テーブル
            defaultValueList.Add("insert into Config(settingname, category, set_str1, set_str2, set_str3, set_num1, set_num2, set_num3, set_date1, set_date2, set_date3, [create])" +
                                            "values('Startup', 'Auto', '1.3.0', NULL, NULL, 0, NULL, NULL, NULL, NULL, NULL, getDate())");

            // Each call builds a new list, including fresh native folder lookups.
            return defaultValueList;
        }

        /// <summary>
        /// カテゴリ・ユーザ名で識別用オンライン検索ルートフォルダ名称を取得する
        /// </summary>
        /// <returns></returns>
        private string GetCategoryRootName()
        {
            // Every part starts empty, so a failed or empty WMI query still returns the user name
            // followed by an underscore.
            string sCategory = string.Empty;
            string sProductID = string.Empty;
            string sProductVersion = string.Empty;
            string sProductIDNumber = string.Empty;
            
            // The whole WMI query runs inside this try, so any exception it raises is swallowed.
            try
            {
                //localhostにある「root/cimv2」ネームスペースの、「Win32_ComputerSystemProduct」クラスのインスタンスを列挙するクエリを作成
                ObjectQuery oq = new ObjectQuery("SELECT * FROM Win32_ComputerSystemProduct");
                //指定したクエリによって取得するオブジェクトを調べるためのクラスを作成
                ManagementObjectSearcher query = new ManagementObjectSearcher(oq);
                
                //クエリを実行し、見つかった各オブジェクトについて調べる
                foreach (ManagementObject mo in query.Get())
                {
                    //各プロパティの値を取得する
                    sCategory = mo["Name"].ToString();
                    // Each loop pass overwrites these values, so if several instances are
                    // returned, the last one's values win.
                    sProductVersion = mo["Version"].ToString();
                    sProductIDNumber = mo["IdentifyingNumber"].ToString();
                }
                // バージョンの先頭の単語を使う
                sProductVersion = sProductVersion.Replace(",", "");
                // The test is > 0, not >= 0, so a version that starts with a space, or has no
                // space at all (-1), is kept whole. Example: "AB 12,3" becomes "AB 123" after
                // commas are removed, then "AB".
                if (0 < sProductVersion.IndexOf(" "))
                {
                    sProductVersion = sProductVersion.Substring(0, sProductVersion.IndexOf(" "));
                }

                // Example: version word "AB" and identifying number "X9" give "ABX9". If any
                // earlier step throws, for instance ToString on a null property, this line is
                // skipped and sProductID stays empty.
                sProductID = sProductVersion + sProductIDNumber;
            }
            catch (Exception)
            {
            }
            
            // The user name and underscore are added outside the try, so they appear even when the
            // hardware part is empty.
            return Environment.UserName + "_" + sProductID;
        }
        #endregion

        #region public
        /// <summary>
        /// 検索時にSQL文判定にひっかかる文字を置き換える
        /// </summary>
        /// <param name="sStr"></param>
        /// <returns></returns>
        public string SetEscapeSql(string sStr)
        {
            // Doubles every single quote, so O'K becomes O''K; no other character is changed. A
            // null argument throws from Replace.
            string sRet = sStr;

            // シングルクォート２つに置き換え
            sRet = sRet.Replace("'", "''");

            return sRet;
        }

        /// <summary>
        /// 検索時にSQL文判定で置き換えた文字を戻す
        /// </summary>
        /// <param name="sStr"></param>
        /// <returns></returns>
        public string RemoveEscapeSql(string sStr)
        {
            // Returns its argument as is. SQL reads '' inside a literal as one quote, so text
            // written through SetEscapeSql is stored with single quotes and needs no undoing when
            // read back.
            string sRet = sStr;

            return sRet;
        }

        /// <summary>
        /// Windows7以上判定
        /// </summary>
        /// <returns></returns>
        public bool isMoreThanWin7()
        {
            // True for NT version 6.1 or later: 6.1 and 6.2 pass, 6.0 fails, and any major version
            // above 6 passes whatever its minor version.
            bool bRet = false;

            OperatingSystem os = Environment.OSVersion;
            PlatformID pid = os.Platform;
            // Non-NT platforms leave bRet false.
            if (pid == PlatformID.Win32NT)
            {
                if (os.Version.Major > 6)
                {
                    bRet = true;
                }
                else if (os.Version.Major == 6 && os.Version.Minor >= 1)
                {
                    bRet = true;
                }
            }
            return bRet;
        }

        /// <summary>
        /// Windows8以上判定
        /// </summary>
        /// <returns></returns>
        public bool isMoreThanWin8()
        {
            // Same shape as isMoreThanWin7, with the threshold at 6.2: version 6.1 returns false
            // here but true there.
            bool bRet = false;

            OperatingSystem os = Environment.OSVersion;
            PlatformID pid = os.Platform;
            if (pid == PlatformID.Win32NT)
            {
                if (os.Version.Major > 6)
                {
                    bRet = true;
                }
                else if (os.Version.Major == 6 && os.Version.Minor >= 2)
                {
                    bRet = true;
                }
            }
            return bRet;
        }

        /// <summary>
        /// Windows Vista判定
        /// </summary>
        /// <returns></returns>
        public bool isWinVista()
        {
            // Matches exactly 6.0. Both 6.1 and 5.x return false.
            bool bRet = false;

            OperatingSystem os = Environment.OSVersion;
            PlatformID pid = os.Platform;
            if (pid == PlatformID.Win32NT)
            {
                if (os.Version.Major == 6 && os.Version.Minor == 0)
                {
                    bRet = true;
                }
            }
            return bRet;
        }

        /// <summary>
        /// WindowsXP判定
        /// </summary>
        /// <returns></returns>
        public bool isWinXp()
        {
            // Matches exactly 5.1. Both 5.0 and 5.2 return false.
            bool bRet = false;

            OperatingSystem os = Environment.OSVersion;
            PlatformID pid = os.Platform;
            if (pid == PlatformID.Win32NT)
            {
                if (os.Version.Major == 5 && os.Version.Minor == 1)
                {
                    bRet = true;
                }
            }
            return bRet;
        }

        /// <summary>
        /// windowslive
        /// </summary>
        /// <returns></returns>
        public bool isWindowsLiveMail()
        {
            RegistryKey rKey;

            string sKeyWinLive = @"Software\Microsoft\Windows Live Mail";

            // Tests only whether the key exists under HKEY_CURRENT_USER; no value is read. The key
            // is opened writable, so if access is refused, OpenSubKey throws an exception instead
            // of the method returning false.
            rKey = Registry.CurrentUser.OpenSubKey(sKeyWinLive, true);
            if (rKey != null)
            {
                // キーを閉じる 
                rKey.Close();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Officeバージョン判定
        /// </summary>
        /// <param name="applicationID"></param>
        /// <returns></returns>
        private Config.OfficeVersion GetOfficeVersion(string applicationID)
        {
            // Resolves the ProgID through the registry. A null result means no COM class is
            // registered, which is reported as None.
            Type objType = Type.GetTypeFromProgID(applicationID);
            if (objType == null)
            {
                return Config.OfficeVersion.None;
            }

            //オブジェクトを作る
            Object objInstance = Activator.CreateInstance(objType);
            // Activator.CreateInstance starts the COM server. Exceptions from it or from the
            // late-bound InvokeMember call are not caught, because only the parsing below is
            // inside a try.
            if (objInstance == null)
            {
                return Config.OfficeVersion.None;
            }

            //「Version」プロパティを取得する
            Object objVersion = objInstance.GetType().InvokeMember(
                "Version",
                System.Reflection.BindingFlags.GetProperty,
                null,
                objInstance,
                null);

            //バージョン文字列をdouble型に変換する
            double dbVersion;
            // Only the major part before the first dot is parsed, so "12.0" gives 12. A null
            // Version makes ToString throw, which the catch turns into None.
            try
            {
                var versionStrArray = objVersion.ToString().Split('.');
                if (!double.TryParse(versionStrArray[0], out dbVersion))
                {
                    // An empty or non-numeric major part, such as in ".5", also yields None.
                    return Config.OfficeVersion.None;
                }
            }
            catch
            {
                return Config.OfficeVersion.None;
            }

            //Officeのバージョンを解析
            if (dbVersion >= 14) return OfficeVersion.Office2010;
            // Checks run from the highest threshold down, so each major version maps to the
            // highest bucket it reaches: 14 or more is handled above, then 12–13, 11, 10 and 9.
            // Anything under 9 gets NotSupportedVersion, so 13 maps the same as 12.
            if (dbVersion >= 12) return OfficeVersion.Office2007;
            if (dbVersion >= 11) return OfficeVersion.Office2003;
            if (dbVersion >= 10) return OfficeVersion.Office2002;
            if (dbVersion >= 9)  return OfficeVersion.Office2000;
            return OfficeVersion.NotSupportedVersion;
        }

        /// <summary>
        /// Outlook判定
        /// </summary>
        /// <returns></returns>
        public bool isOutlook()
        {
            // Any nonzero result from the native check counts as true, not just 1.
            if (isOutlookActive() == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// PC引越しナビのバージョンがサポートされているかチェック
        /// </summary>
        /// <returns></returns>
        public bool CheckPCHikkoshiVersion()
        {
            // Looks only in the ProgramFiles folder this process reports. If the executable is
            // missing, the method returns false without reading any version.
            string strPCHikkoshiPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            // The leading backslash is needed because GetFolderPath returns the folder without a
            // trailing separator.
            strPCHikkoshiPath += @"\PC Hikkoshi Navi\pcnavi.exe";

            if (File.Exists(strPCHikkoshiPath))
            {
                // バージョンを取得する
                try
                {
                    // A major version below 5 fails, and 5.0 needs build 4 or later. Minor
                    // versions above 0 under 5, and majors of 6 or more, pass. Examples: 4.9.9 is
                    // false, 5.0.3 is false, 5.0.4 is true and 5.1.0 is true.
                    FileVersionInfo ver = FileVersionInfo.GetVersionInfo(strPCHikkoshiPath);
                    if (ver.FileMajorPart < 5)
                    {
                        return false;
                    }
                    if (ver.FileMajorPart == 5 && ver.FileMinorPart == 0 && ver.FileBuildPart < 4)
                    {
                        return false;
                    }
                }
                catch
                {
                    // Any failure while reading the version info counts as unsupported.
                    return false;
                }

                return true;
            }

           return false;
        }
        #endregion
        #endregion

        #region Properties
        #region public
        /// <summary>
        /// ウインドウタイトルプロパティ
        /// </summary>
        public string WindowName
        {
            get { return Config._WindowName; }
        }
        /// <summary>
        /// 暗号化／復号
        /// </summary>
        public string EncryptionString
        {
            get { return Config._EncryptionString; }
        }
        /// <summary>
        /// アプリケーションID
        /// </summary>
        public string ApplicationId
        {
            get { return Config._ApplicationId; }
        }
        /// <summary>
        /// アクセスキー
        /// </summary>
        public string AccessKey
        {
            get { return Config._AccessKey; }
        }
        /// <summary>
        /// プライベートアクセスキー
        /// </summary>
        public string PrivateAccessKey
        {
            get { return Config._PrivateAccessKey; }
        }
        /// <summary>
        /// ナビのデータ保存フォルダ名称を返す
        /// </summary>
        public string StrageFolder
        {
            // Recomputed on every access through the native lookup, so two reads can differ if the
            // shell folder changes.
            get { return GetStrageFolder(); }
        }
        /// <summary>
        /// データベースファイル
        /// </summary>
        public string DbName
        {
            // If the storage folder comes back empty, this yields \BNavidb.sdf.
            get { return GetStrageFolder() + @"\" + _DbName; }
        }
        /// <summary>
        /// 一時保存場所
        /// </summary>
        public string TempFolder
        {
            // Only builds the path; the folder is not created here.
            get { return GetStrageFolder() + @"\Temp"; }
        }
        /// <summary>
        /// 接続文字列
        /// </summary>
        public string ConnectionString
        {
            get
            {
                string strRet = _ConnectionString;
                // The path is escaped because it sits inside single quotes in the connection
                // string. C:\A'B\x.sdf becomes C:\A''B\x.sdf, so the quote does not end the Data
                // Source value early.
                strRet = strRet.Replace("@DBNAME", this.SetEscapeSql(DbName));
                return strRet;
            }
        }
        /// <summary>
        /// ログファイル名
        /// </summary>
        public string LogFileName
        {
            // The same Temp folder that TempFolder returns. This property does not create it, so
            // it must exist before the log is written.
            get { return GetStrageFolder() + @"\Temp\" + _LogFileName; }
        }
        /// <summary>
        /// BackupInfoテーブルを作る
        /// </summary>
        public string CREATE_BUCKUPINFO_TABLE
        {
            // The CREATE TABLE strings are returned verbatim and run as is; they contain no
            // markers to replace.
            get { return _CREATE_BUCKUPINFO_TABLE; }
        }
        /// <summary>
        /// BackupInfoNewテーブルを作る
        /// </summary>
        public string CREATE_BUCKUPINFO_NEW_TABLE
        {
            get { return _CREATE_BUCKUPINFO_NEW_TABLE; }
        }
        /// <summary>
        /// Configテーブルを作る
        /// </summary>
        public string CREATE_CONFIG_TABLE
        {
            get { return _CREATE_CONFIG_TABLE; }
        }
        /// <summary>
        /// DefaultSettingsテーブルを作る
        /// </summary>
        public string CREATE_DEFAULT_TABLE
        {
            get { return _CREATE_DEFAULT_TABLE; }
        }
        /// <summary>
        /// 画像プロパティ
        /// </summary>
        public string Pictures
        {
            get { return _Pictures; }
        }
        /// <summary>
        /// 動画プロパティ
        /// </summary>
        public string Movies
        {
            get { return _Movies; }
        }
        /// <summary>
        /// 音楽プロパティ
        /// </summary>
        public string Music
        {
            get { return _Music; }
        }
        /// <summary>
        /// 書類プロパティ
        /// </summary>
        public string Documents
        {
            get { return _Documents; }
        }
        /// <summary>
        /// 設定プロパティ
        /// </summary>
        public string Settings
        {
            get { return _Settings; }
        }
        /// <summary>
        /// 月指定プロパティ
        /// </summary>
        public string Month
        {
            get { return _Month; }
        }
        /// <summary>
        /// 週指定プロパティ
        /// </summary>
        public string Week
        {
            get { return _Week; }
        }
        /// <summary>
        /// DB初期値SQLプロパティ
        /// </summary>
        public ArrayList defaultValueList
        {
            // Each read calls CreateSqlDefaultValues again, repeating the native folder lookups
            // and returning a new list.
            get { return CreateSqlDefaultValues(); }
        }
        /// <summary>
        /// オンライン検索のルートフォルダ名称プロパティ
        /// </summary>
        public string OnlineRootName
        {
            // Each read runs the WMI query again.
            get { return GetCategoryRootName(); }
        }
        /// <summary>
        /// スケジュールインターバル
        /// </summary>
        public int Interval
        {
            get { return _Interval; }
        }
        /// <summary>
        /// リトライ
        /// </summary>
        public int RetryMax
        {
            get { return _RetryMax; }
        }
        /// <summary>
        /// インフォメーション取得
        /// </summary>
        public string GetInformationUrl
        {
            get { return _GetInformationUrl; }
        }
        /// <summary>
        /// T-Accountへの遷移先発行
        /// </summary>
        public string GetTAccountUrl
        {
            get { return _GetTAccountUrl; }
        }
        /// <summary>
        /// バックアップナビ　ヘルプ
        /// </summary>
        public string HelpBNaviUrl
        {
            get { return _HelpBNaviUrl; }
        }
        /// <summary>
        /// SugarSync
        /// </summary>
        public string AboutSSUrl
        {
            get { return _AboutSSUrl; }
        }
        /// <summary>
        /// PC設定アップ先フォルダ名
        /// </summary>
        public string PCSetttingFolderName
        {
            get { return _PCSetttingFolderName; }
        }

        /// <summary>
        /// SugarSync
        /// </summary>
        public string SSHomeUrl
        {
            get { return _SSHomeUrl; }
        }

        /// <summary>
        /// Caches the first result: later calls return the stored value whatever fdpi they pass. A
        /// first call at 120 dpi stores 6.62, and a later call at 144 dpi, which would compute
        /// 5.52, still returns 6.62.
        /// </summary>
        public float fSize0900pt(float fdpi)
        {
            if (_fSize0900pt <= 0)
            {
                _fSize0900pt = GetAdjustFontSize(fdpi, 9);
            }
            return _fSize0900pt;
        }
        /// <summary>
        /// Example: at 120 dpi, 9.75 × 0.8 = 7.8, then × 0.92 = 7.176, which is stored as 7.18.
        /// </summary>
        public float fSize0975pt(float fdpi)
        {
            if (_fSize0975pt <= 0)
            {
                _fSize0975pt = GetAdjustFontSize(fdpi, 9.75f);
            }
            return _fSize0975pt;
        }
        /// <summary>
        /// Example: at 144 dpi, 11 × 0.667 ≈ 7.333, then × 0.92 ≈ 6.747, which is stored as 6.75.
        /// </summary>
        public float fSize1100pt(float fdpi)
        {
            if (_fSize1100pt <= 0)
            {
                _fSize1100pt = GetAdjustFontSize(fdpi, 11);
            }
            return _fSize1100pt;
        }
        /// <summary>
        /// Example: at 96 dpi the size is not scaled, so 11.25 is stored and returned from then on.
        /// </summary>
        public float fSize1125pt(float fdpi)
        {
            if (_fSize1125pt <= 0)
            {
                _fSize1125pt = GetAdjustFontSize(fdpi, 11.25f);
            }
            return _fSize1125pt;
        }
        /// <summary>
        /// Example: at 144 dpi, 12 × 0.667 = 8, then × 0.92 = 7.36.
        /// </summary>
        public float fSize1200pt(float fdpi)
        {
            if (_fSize1200pt <= 0)
            {
                _fSize1200pt = GetAdjustFontSize(fdpi, 12);
            }
            return _fSize1200pt;
        }
        /// <summary>
        /// Example: at 120 dpi, 18 × 0.8 = 14.4, then × 0.92 = 13.248, which is stored as 13.25.
        /// </summary>
        public float fSize1800pt(float fdpi)
        {
            if (_fSize1800pt <= 0)
            {
                _fSize1800pt = GetAdjustFontSize(fdpi, 18);
            }
            return _fSize1800pt;
        }

        #region 定数 OneDrive
        /// <summary>
        /// OneDrive：アプリケーション認証キー
        /// </summary>
        public string OneDriveAppKey
        {
            // The OneDrive constants below are returned unchanged; none of these properties reads
            // or computes anything.
            get { return Config._OneDriveAppKey; }
        }

        /// <summary>
        /// OneDrive：シークレットキー
        /// </summary>
        public string OneDriveSecret
        {
            get { return Config._OneDriveSecret; }
        }

        /// <summary>
        /// OneDrive：ルートフォルダ
        /// </summary>
        public string OneDriveRootPath
        {
            get { return Config._OneDriveRootPath; }
        }

        /// <summary>
        /// SugarSyncWEBサービス名称
        /// </summary>
        public string SNSugarSync
        {
            get { return Config._SNSugarSync; }
        }

        /// <summary>
        /// OneDriveWEBサービス名称
        /// </summary>
        public string SNOneDrive
        {
            get { return Config._SNOneDrive; }
        }

        /// <summary>
        /// OneDrive：ルートフォルダ
        /// </summary>
        public string OneDriveRootName
        {
            get { return Config._OneDriveRootName; }
        }

        /// <summary>
        /// OneDrive：HOMEリンク
        /// </summary>
        public string ODHomeUrl
        {
            get { return Config._ODHomeUrl; }
        }
        /// <summary>
        /// OneDrive
        /// </summary>
        public string AboutODUrl
        {
            get { return Config._AboutODUrl; }
        }

        /// <summary>
        /// OneDriveアップロード最大ファイルサイズ
        /// </summary>
        public ulong OneDriveFileSizeMax
        {
            // 100 MiB as a ulong; see _OneDriveFileSizeMax for the arithmetic.
            get { return Config._OneDriveFileSizeMax; }
        }

        /// <summary>
        /// アップロードファイルネーム最大値
        /// </summary>
        public Int32 UploadFileNameMax
        {
            get { return Config._UploadFileNameMax; }
        }

        /// <summary>
        /// オンラインサービスの接続時の基本タイムアウト時間
        /// </summary>
        public int TimeoutOneDrive
        {
            // A count of seconds with no conversion applied.
            get { return Config._TimeoutOneDrive; }
        }
        #endregion
        #endregion
        #endregion

        /// <summary>
        /// Private, so only this class can use it; GetOfficeVersion is its one user. None covers a
        /// missing class, a failed instance or a parse failure, and NotSupportedVersion covers a
        /// parsed major version below 9. The remaining members follow the thresholds in ascending
        /// order.
        /// </summary>
        private enum OfficeVersion
        {
            /// <summary>
            /// 不明
            /// </summary>
            None,
            /// <summary>
            /// 未対応バージョン
            /// </summary>
            NotSupportedVersion,
            /// <summary>
            /// Office2000
            /// </summary>
            Office2000,
            /// <summary>
            /// Office2002
            /// </summary>
            Office2002,
            /// <summary>
            /// Office2003
            /// </summary>
            Office2003,
            /// <summary>
            /// Office2007
            /// </summary>
            Office2007,
            /// <summary>
            /// Office2010
            /// </summary>
            Office2010
        }
    }
}
