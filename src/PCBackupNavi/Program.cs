/*
 * Starts the application only when no other process holds a mutex named after the product. A
 * second launch instead finds the running instance's window by the title taken from Config, posts
 * it a message, and exits without showing any UI. The first instance routes UI-thread exceptions
 * to a handler that ends its message loop, then runs BNaviMain until it closes. Any exception
 * raised during startup is shown in an error message box.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Common;

namespace PCBackupNavi
{
    static class Program
    {
        /// <summary>
        /// Message number that a second launch posts to the window of the running instance.
        /// </summary>
        private const uint WM_CLOSE = 0x8000;

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        private static extern bool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Mutex mutex = null;

            try {
                // Every launch of the same product opens the same named mutex; initiallyOwned is
                // false, so ownership comes only from the WaitOne below.
                mutex = new Mutex(false, Application.ProductName);

                // A zero timeout tests without blocking: true means this is the first instance,
                // and false means another process already owns the mutex.
                if (mutex.WaitOne(0, false)) {

                    Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
                    // CatchException sends UI-thread exceptions to Application_ThreadException
                    // instead of the default error dialog.
                    Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);

                    Application.Run(new BNaviMain());
                }   
                else {
                    Config config = new Config();
                    IntPtr hWnd;

                    // A null class name matches any window class, so only the title from Config is
                    // compared.
                    hWnd = FindWindow(null, config.WindowName);

                    if (hWnd != IntPtr.Zero) {
                        // If posting fails, this returns at once and skips the mutex cleanup
                        // below; a missing window or a successful post falls through to it.
                        if (!PostMessage(hWnd, WM_CLOSE, IntPtr.Zero, IntPtr.Zero)) {
                            Application.Exit();
                            return;
                        }
                    }
                }

                // Keeps the mutex reachable for the whole Application.Run, so it cannot be
                // collected and its lock dropped while the first instance is still running.
                GC.KeepAlive(mutex);
                mutex.Close();

            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "バックアップナビ クラウド", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            try {
            } finally {
                // Ends the UI thread's message loop, so Application.Run in Main returns and the
                // mutex gets closed.
                Application.ExitThread();
            }
        }
    }
}
