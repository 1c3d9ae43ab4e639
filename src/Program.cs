using System;
using System.Windows.Forms;

namespace SmartDeviceProject1
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // Run blocks until Form1 closes, which ends the program.
            Application.Run(new Form1());
        }
    }
}
