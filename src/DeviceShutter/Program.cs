/*
 * Starts the main window only when no other process holds the named mutex.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace DeviceShutter
{
    static class Program
    {
        static Mutex _mutex;

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            _mutex = new Mutex(false, "DSClient");

            // A zero timeout returns at once; false means another process already owns the mutex,
            // so this launch just shows a message and exits.
            if (!_mutex.WaitOne(0, false))
            {
                MessageBox.Show("Device Shutterは既に起動されています");
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
