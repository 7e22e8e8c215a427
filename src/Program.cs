using System;
using System.Windows.Forms;

namespace Mencoder_GUI
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
	// Blocks until the main form closes.
	Application.Run(new MainForm());
        }
    }
}
