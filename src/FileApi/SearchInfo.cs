/*
 * Finds backup candidate files under a root folder for one of five categories: pictures, movies,
 * music, documents or settings. Each category getter reads that category's enabled extensions from
 * the Config table through DbAccess. It then hands them to FileSearchAllDirctory, which walks the
 * folder tree without recursion and keeps the non-hidden files that a per-category predicate
 * accepts. The extension list and the stop flag are static, so the predicates see the list of the
 * latest search, and setting BackupStop on any instance halts a running search. Pictures have a
 * photo mode in which only images carrying a particular bitmap property are kept.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Data;
using System.Linq;
using System.Drawing;

using Common;

namespace FileApi{
    class SearchInfo{
        Config m_Config;
        /// <summary>
        /// Set by GetFilters when the photo marker row is seen, and left true only if no jpg row
        /// follows it; GetPicturesFileList reads it to choose search type 0 over 1.
        /// </summary>
        bool m_bPhoto;
        /// <summary>
        /// Written by each FileSearchAllDirctory call and read by every is* predicate, which has no
        /// other way to get the filter list.
        /// </summary>
        private static String[] targetExtentions;

        /// <summary>
        /// Backed by the static _BackupStop, so this property acts across all instances and on the
        /// static search.
        /// </summary>
        public bool BackupStop{
            set{_BackupStop = value;}
            get{return _BackupStop;}
        }

        public SearchInfo(){
            this.m_Config            = new Config();
            // Creating any SearchInfo clears a stop request, including one meant for a search
            // already running.
            SearchInfo._BackupStop   = false;
            this.m_bPhoto            = false;
        }

        public String[] GetPicturesFileList( String rootPath ) {
            // Reset before GetFilters because the flag persists on the instance between calls.
            m_bPhoto = false;
            String [] extentions = GetFilters( m_Config.Pictures );
            // No enabled filters, or a failed filter query, yields null rather than an empty
            // array.
            if ( extentions.Length <= 0 ) {
                return null;
            }
            if ( m_bPhoto ) {
                // Callers pass the root without a trailing separator; the backslash is appended
                // here.
                return FileSearchAllDirctory( rootPath + "\\", extentions, 0 );
            }
            return FileSearchAllDirctory( rootPath + "\\", extentions, 1 );
        }

        public String[] GetMoviesFileList( String rootPath ) {
            String [] extentions = GetFilters( m_Config.Movies );
            if ( extentions.Length <= 0 ) {
                return null;
            }
            return FileSearchAllDirctory( rootPath + "\\", extentions, 2 );
        }

        public String[] GetMusicFileList( String rootPath ) {
            String [] extentions = GetFilters( m_Config.Music );
            if ( extentions.Length <= 0 ) {
                return null;
            }
            return FileSearchAllDirctory( rootPath + "\\", extentions, 3 );
        }

        public String[] GetDocumentsFileList( String rootPath ) {
            String [] extentions = GetFilters( m_Config.Documents );
            if ( extentions.Length <= 0 ) {
                return null;
            }
            return FileSearchAllDirctory( rootPath + "\\", extentions, 4 );
        }

        public String[] GetSettingsFileList( String rootPath ) {
            // For the settings category GetFilters returns .cab in place of the stored extensions.
            String [] extentions = GetFilters( m_Config.Settings );
            if ( extentions.Length <= 0 ) {
                return null;
            }
            return FileSearchAllDirctory( rootPath + "\\", extentions, 5 );
        }

        /// <summary>
        /// FileInfo.Length throws for a missing file or a directory path, and nothing here catches
        /// it.
        /// </summary>
        public long GetFileSize( String file ) {
            FileInfo info = new FileInfo( file );
            return info.Length;
        }

        /// <summary>
        /// No error handling here; the value is in local time.
        /// </summary>
        public DateTime GetFileTimeStamp( String file ) {
            return File.GetLastWriteTime( file );
        }

        /// <summary>
        /// Returns the dot-prefixed extensions enabled for a category, in set_num2 order; rows png,
        /// gif give .png, .gif. A 写真 row adds .jpg and turns on photo mode, and a later jpg row
        /// turns it off without adding a second .jpg. So rows 写真, png give .jpg, .png with photo
        /// mode on, while 写真, jpg, png give the same list with it off.
        /// </summary>
        private String[] GetFilters( String sKey ) {
            String sSql;
            ArrayList filters = new ArrayList();

            try {
                sSql = "select * from Config";
                sSql += " where settingname='Filter'";
                // Single quotes in the category are doubled so the value stays inside its SQL
                // string literal.
                sSql += " and category='"+sKey.Replace( "'", "''" )+"'";
                sSql += " and set_num1=1";
                sSql += " order by set_num2";

                DbAccess DbAccess = new DbAccess();
                DataSet bands_dset  = DbAccess.GetDataSet( sSql, "FILTERS" );

                // A null DataSet from a failed query throws here, and the empty catch below then
                // returns whatever was gathered, here nothing.
                DataTable table = bands_dset.Tables["FILTERS"];
                String extention;

                    foreach ( DataRow row in table.Rows ){
                        extention = "." + row["set_str1"].ToString();
                        if ( extention.CompareTo( ".写真" ) == 0 ) {
                            m_bPhoto = true;
                            filters.Add( ".jpg" );
                        }else if ( m_bPhoto && extention.CompareTo( ".jpg" ) == 0 ) {
                            m_bPhoto = false;
                        }else{
                            // For settings, the first ordinary row adds .cab and ends the loop, so
                            // the stored extension is ignored and at most one .cab is added.
                            if ( sKey.CompareTo( m_Config.Settings) == 0 ) {
                                filters.Add( ".cab" );
                                break;
                            }else{
                                filters.Add( extention );
                            }
                        }
                    }
                bands_dset.Clear();
                table.Clear();
            }
            catch ( Exception ex ) {
            }
            // Extensions added before an exception are still returned.
            return (String[])filters.ToArray( typeof( String ) );
        }

        /// <summary>
        /// type selects the predicate: 0 photo pictures, 1 pictures, 2 movies, 3 music, 4
        /// documents, 5 settings. Any other type, or a null extension list, returns null, while a
        /// missing root returns an empty array.
        /// </summary>
        static public String[] FileSearchAllDirctory( string root_path, String[] extention, int type ){
            if ( extention == null ) {
                return null;
            }
            targetExtentions = extention;

            List<string> files = new List<string>();
            // Folders wait on an explicit stack, so tree depth is not limited by the call stack;
            // 200 is only the initial capacity.
            Stack<string> pending = new Stack<string>( 200 );         // スタック

            Func<String,bool> fpCheck;
            if ( type == 0 ) {
                fpCheck = isPicturesPhoto;
            } else if ( type == 1 ) {
                fpCheck = isPictures;
            } else if ( type == 2 ) {
                fpCheck = isMovies;
            } else if ( type == 3 ) {
                fpCheck = isMusic;
            } else if ( type == 4 ) {
                fpCheck = isDocuments;
            } else if ( type == 5 ) {
                fpCheck = isSettings;
            }else{
                return null;
            }

            if ( !Directory.Exists( root_path ) ) {
                return files.ToArray();
            }

            pending.Push( root_path );                  //スタックに追加する
            while ( 0 < pending.Count ) {
                // The stop flag is checked per folder, per file and per subfolder; on stop, the
                // files found so far are returned.
                if ( _BackupStop == true ) {
                    break;
                }

                String path = pending.Pop();            //スタックから取り出す
                String[] subDirs     = null;

                // サブディレクトリは複数取得する可能性がある
                // 別のフォルダに対する権限がない等の場合、UnauthorizedAccessExceptionが発生する。
                try {
                    // A folder whose subfolders cannot be listed is skipped whole, its files
                    // included.
                    subDirs = Directory.GetDirectories( path );
                }
                catch ( UnauthorizedAccessException ) {
                    continue;
                }
                catch ( DirectoryNotFoundException ) {
                    continue;
                }
                catch ( Exception ) {
                    continue;
                }

                IEnumerable<String> fileOfDir= null;
                IEnumerable<String> fileNames = null;
                try {
                    fileOfDir = Directory.GetFiles( path );
                    // The query is deferred, so fpCheck runs during the foreach below rather than
                    // inside this try; the predicates catch their own exceptions.
                    fileNames =
                         from pathname in fileOfDir
                         where fpCheck(pathname)
                         select pathname;
                }
                catch ( UnauthorizedAccessException ) {
                    continue;
                }
                catch ( DirectoryNotFoundException ) {
                    continue;
                }
                catch ( Exception ) {
                    continue;
                }

                // サブディレクトリのうち、
                // 　・「ファイル」であるものは配列に追加・・・（１）
                // 　・「フォルダ」であるものは、スタックに積む
                // 順に行う。

                foreach(String name in fileNames) {
                    if ( _BackupStop == true ) {
                        break;
                    }
                    // A file removed or denied between listing and here is skipped.
                    FileAttributes attr;
                    try {
                        attr = File.GetAttributes( name );    // ディレクトリか（NG）
                    }
                    catch ( Exception ) {
                        continue;
                    }
                    // Hidden files are left out, and hidden folders are never pushed, so nothing
                    // under them is searched.
                    if ( ( attr & FileAttributes.Hidden ) == 0 ) {
                        try {
                            files.Add( name );
                        }
                        catch ( System.IO.FileNotFoundException e ) {
                            // 検索した時点ではアクセスできたものの、
                            // 他プロセスによるファイルアクセス、クラウドサービスからのアクセスなどによって
                            // すでに対象ファイルにアクセスできなくなった場合を想定
                        }
                        catch ( Exception ) {
                            // 上記以外の例外をキャッチ。
                            continue;
                        }
                    }
                }
                // Folders pushed last are popped first, so the walk is depth first and enters the
                // last-listed subfolder before its siblings.
                foreach(String name in subDirs) {
                    if ( _BackupStop == true ) {
                        break;
                    }
                    FileAttributes attr;
                    try {
                        attr = File.GetAttributes( name );    // ディレクトリか（NG）
                    }
                    catch ( Exception ) {
                        continue;
                    }
                    if ( ( attr & FileAttributes.Hidden ) == 0 ) {
                        pending.Push( name );
                    }
                }
            }

            // ３．最後に配列を返す。
            return files.ToArray();
        }

        /// <summary>
        /// Opens each matching file as a Bitmap to look for an ASCII-typed 0x9003 property; any
        /// load failure counts as not a photo. The bitmap is disposed before returning, so the file
        /// is not left locked.
        /// </summary>
        private static bool isPicturesPhoto( String name ) {
            // Only the first filter that matches the extension is examined; after that match the
            // result rests on the bitmap alone.
            String ext = String.Empty;
            try {
                ext = Path.GetExtension( name );

                foreach ( String targetExt in targetExtentions ) {
                    if ( String.Compare( ext, targetExt, true ) == 0 ) {
                        using ( Bitmap files = new Bitmap( name ) ) {
                            // プロパティを順に見ていく
                            foreach ( System.Drawing.Imaging.PropertyItem prop in files.PropertyItems ) {
                                if ( prop.Id == 0x9003 && prop.Type == 2 ) {    // Exifデータがあればtrueを返す
                                    return true;
                                }
                            }
                        }
                        return false;
                    }
                }
            }
            catch {
                return false;
            }
            return false;
        }

        /// <summary>
        /// A case-insensitive match of the file's extension, leading dot included, against the
        /// current static filter list; the four predicates below run the same test.
        /// </summary>
        private static bool isPictures( String name ) {
            String ext = String.Empty;
            try {
                ext = Path.GetExtension( name );

                foreach ( String targetExt in targetExtentions ) {
                    if ( String.Compare( ext, targetExt, true ) == 0 ) {
                        return true;
                    }
                }
            }
            catch {
                return false;
            }
            return false;
        }
        /// <summary>
        /// Identical test to isPictures, so that type code 2 maps to a predicate of its own.
        /// </summary>
        private static bool isMovies( String name ) {
            String ext = String.Empty;
            try {
                ext = Path.GetExtension( name );

                foreach ( String targetExt in targetExtentions ) {
                    if ( String.Compare( ext, targetExt, true ) == 0 ) {
                        return true;
                    }
                }
            }
            catch {
                return false;
            }
            return false;
        }
        private static bool isMusic( String name ) {
            String ext = String.Empty;
            try {
                ext = Path.GetExtension( name );

                foreach ( String targetExt in targetExtentions ) {
                    if ( String.Compare( ext, targetExt, true ) == 0 ) {
                        return true;
                    }
                }
            }
            catch {
                return false;
            }
            return false;
        }
        private static bool isDocuments( String name ) {
            String ext = String.Empty;
            try {
                ext = Path.GetExtension( name );

                foreach ( String targetExt in targetExtentions ) {
                    if ( String.Compare( ext, targetExt, true ) == 0 ) {
                        return true;
                    }
                }
            }
            catch {
                return false;
            }
            return false;
        }
        private static bool isSettings( String name ) {
            String ext = String.Empty;
            try {
                ext = Path.GetExtension( name );

                foreach ( String targetExt in targetExtentions ) {
                    if ( String.Compare( ext, targetExt, true ) == 0 ) {
                        return true;
                    }
                }
            }
            catch {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Static so the static FileSearchAllDirctory can read it; cleared by the SearchInfo
        /// constructor and set through BackupStop.
        /// </summary>
        private static bool _BackupStop = false;

    }
}
