/*
 * xUnit tests that press Form1's Test Label button and check the message box it raises and what
 * reaches printer.out. xUnit builds a new instance for each test, so every test gets its own shown
 * form and an emptied output file. PressTestLabel clicks the button while a timer closes whatever
 * other form opens and records its caption.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SmartDeviceProject1
{
    // Runs in the test assembly's folder, where stubs/printer puts COM1 and printer.out.
    public class Form1Tests : IDisposable
    {
        private Form1 form = new Form1();

        public Form1Tests()
        {
            // Empties the capture file so each test reads only what its own presses printed.
            File.WriteAllText("printer.out", "");
            form.Show();
        }

        public void Dispose()
        {
            form.Close();
        }

        // Presses Test Label with port chosen (null: none) and returns the caption of the message
        // box that the press shows, or null when it shows none.
        private string PressTestLabel(string port)
        {
            string caption = null;
            System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer();

            ((ListBox)form.Controls["listCommPort"]).SelectedItem = port;
            closer.Interval = 100;
            // The click blocks while a dialog is open, and this tick still runs inside that
            // dialog's message loop. It closes the first open form other than the one under test
            // and keeps its caption.
            closer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                    if (open != form)
                    {
                        caption = open.Text;
                        open.Close();
                        break;
                    }
            };
            closer.Start();
            ((Button)form.Controls["btnTestLabel"]).PerformClick();
            // Disposing the timer after the click returns stops it from closing forms during a
            // later press.
            closer.Dispose();
            return caption;
        }

        [Fact]
        public void EachPressPrintsTheTestLabel()
        {
            // Singleline lets .*? match across line breaks inside a label.
            Regex label = new Regex(@"CT~~CD,~CC\^~CT~.*?\^FDtest\^FS.*?\^PQ1,0,1,Y\^XZ", RegexOptions.Singleline);
            string printed = "";

            Assert.Null(PressTestLabel("COM1"));
            Assert.Null(PressTestLabel("COM1"));
            // Printing may finish after the click returns, so this polls the file up to 50 times
            // at 100 ms, about five seconds, until it finds two labels.
            for (int wait = 0; wait < 50 && label.Matches(printed).Count < 2; wait++)
            {
                Thread.Sleep(100);
                printed = File.ReadAllText("printer.out");
            }
            Assert.Equal(2, label.Matches(printed).Count);
        }

        [Fact]
        public void NoPortChosenIsAConfigErrorAndPrintsNothing()
        {
            Assert.Equal("Config Error", PressTestLabel(null));
            Assert.Equal("", File.ReadAllText("printer.out"));
        }

        [Fact]
        public void APortThatWillNotOpenIsAnOpenError()
        {
            Assert.Equal("Open Error", PressTestLabel("COM2"));
        }
    }
}
