/*
 * Starts the program by running MainForm on a single-threaded apartment thread with visual styles
 * enabled.
 */
using System;
using System.Windows.Forms;

namespace WindowsFormsApplication7
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}
