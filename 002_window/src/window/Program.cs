/*
 * Starts the Windows Forms message loop with visual styles enabled and GDI+ text rendering as
 * default, showing Form1.
 */
using System;
using System.Windows.Forms;

namespace window {
    static class Program {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main() {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
