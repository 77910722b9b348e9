using System;
using System.Windows.Forms;

namespace Win81ToUSB {
    static class Program {
        /// <summary>
        /// Dialogs and the clipboard in Windows Forms need a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main() {
            Application.EnableVisualStyles();
            Application.Run(new frmMain());
        }
    }
}
