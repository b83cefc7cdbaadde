using System;

namespace Astro
{
    /// <summary>
    /// Starts the program with its main window.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            System.Windows.Forms.Application.Run(new MainWin());
        }
    }
}
