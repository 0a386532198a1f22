namespace PCBackupNavi.Properties {
    /// <summary>
    ///   リソースを検索するための、厳密に型付けされたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder というクラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションを指定して
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PCBackupNavi.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての resource lookup に対し現在のスレッドの CurrentUICulture
        ///   プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Bitmap 型にキャッシュされたイメージを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap arrow {
            get {
                object obj = ResourceManager.GetObject("arrow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Bitmap 型にキャッシュされたイメージを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap bg {
            get {
                object obj = ResourceManager.GetObject("bg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Bitmap 型にキャッシュされたイメージを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap bg_GetStart {
            get {
                object obj = ResourceManager.GetObject("bg_GetStart", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Bitmap 型にキャッシュされたイメージを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap bgdlg {
            get {
                object obj = ResourceManager.GetObject("bgdlg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Bitmap 型にキャッシュされたイメージを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap bgdlg_Explorer {
            get {
                object obj = ResourceManager.GetObject("bgdlg_Explorer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Bitmap 型にキャッシュされたイメージを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap bgdlg_Settings {
            get {
                object obj = ResourceManager.GetObject("bgdlg_Settings", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Bitmap 型にキャッシュされたイメージを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap bgdlgS {
            get {
                object obj = ResourceManager.GetObject("bgdlgS", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Bitmap 型にキャッシュされたイメージを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap btn_close {
            get {
                object obj = ResourceManager.GetObject("btn_close", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Bitmap 型にキャッシュされたイメージを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap btn_help {
            get {
                object obj = ResourceManager.GetObject("btn_help", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Bitmap 型にキャッシュされたイメージを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap btn_notext {
            get {
                object obj = ResourceManager.GetObject("btn_notext", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Bitmap 型にキャッシュされたイメージを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap btn_return {
            get {
                object obj = ResourceManager.GetObject("btn_return", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Bitmap 型にキャッシュされたイメージを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap btn_return1 {
            get {
                object obj = ResourceManager.GetObject("btn_return1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Bitmap 型にキャッシュされたイメージを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap btn1_1 {
            get {
                object obj = ResourceManager.GetObject("btn1_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Bitmap 型にキャッシュされたイメージを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap btn1_2 {
            get {
                object obj = ResourceManager.GetObject("btn1_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Bitmap 型にキャッシュされたイメージを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap btn1_3 {
            get {
                object obj = ResourceManager.GetObject("btn1_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Bitmap 型にキャッシュされたイメージを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap btn1_4 {
            get {
                object obj = ResourceManager.GetObject("btn1_4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Bitmap 型にキャッシュされたイメージを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap btn1_5 {
            get {
                object obj = ResourceManager.GetObject("btn1_5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Bitmap 型にキャッシュされたイメージを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap btn2_1 {
            get {
                object obj = ResourceManager.GetObject("btn2-1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Bitmap 型にキャッシュされたイメージを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap btn2_1_on {
            get {
                object obj = ResourceManager.GetObject("btn2-1-on", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Bitmap 型にキャッシュされたイメージを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap btn2_2 {
            get {
                object obj = ResourceManager.GetObject("btn2-2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Bitmap 型にキャッシュされたイメージを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap btn2_2_on {
            get {
                object obj = ResourceManager.GetObject("btn2-2-on", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Bitmap 型にキャッシュされたイメージを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap btn3_1 {
            get {
                object obj = ResourceManager.GetObject("btn3-1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Bitmap 型にキャッシュされたイメージを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap btn3_1_on {
            get {
                object obj = ResourceManager.GetObject("btn3-1-on", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Bitmap 型にキャッシュされたイメージを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap btn3_2 {
            get {
                object obj = ResourceManager.GetObject("btn3-2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Bitmap 型にキャッシュされたイメージを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap btn3_2_on {
            get {
                object obj = ResourceManager.GetObject("btn3-2-on", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Bitmap 型にキャッシュされたイメージを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap btn3_3 {
            get {
                object obj = ResourceManager.GetObject("btn3-3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Bitmap 型にキャッシュされたイメージを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap btn3_3_on {
            get {
                object obj = ResourceManager.GetObject("btn3-3-on", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Bitmap 型にキャッシュされたイメージを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap btn3_4 {
            get {
                object obj = ResourceManager.GetObject("btn3-4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Bitmap 型にキャッシュされたイメージを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap btn4_1 {
            get {
                object obj = ResourceManager.GetObject("btn4-1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Bitmap 型にキャッシュされたイメージを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap btn4_2 {
            get {
                object obj = ResourceManager.GetObject("btn4-2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Bitmap 型にキャッシュされたイメージを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap check {
            get {
                object obj = ResourceManager.GetObject("check", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Bitmap 型にキャッシュされたイメージを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap reload {
            get {
                object obj = ResourceManager.GetObject("reload", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Bitmap 型にキャッシュされたイメージを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap splash {
            get {
                object obj = ResourceManager.GetObject("splash", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
