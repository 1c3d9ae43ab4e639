/*
 * Sends a fixed test label to a serial printer whose port name is picked from a list. The button
 * handler first reads the selected name. It then opens a SerialPort at 9600 baud with no parity,
 * one stop bit and no handshake, writes the command text and closes the port. A failure to open or
 * write is reported in a message box and ends the handler early.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;

namespace SmartDeviceProject1
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Button btnTestLabel;
        private System.Windows.Forms.ListBox listCommPort;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

        private void btnTestLabel_Click(object sender, EventArgs e)
        {
            string CommPort;
            string PrintLine;
            SerialPort Printer = new SerialPort();

            // The command text is built on each click, and each segment ends with CR LF. WriteLine
            // also appends the port's NewLine after the whole block.
            PrintLine = "CT~~CD,~CC^~CT~" + "\r\n" +
"^XA~TA000~JSN^LT0^MNW^MTT^PON^PMN^LH0,0^JMA^PR2,2~SD25^JUS^LRN^CI0^XZ" + "\r\n" +
"^XA" + "\r\n" +
"^MMT" + "\r\n" +
"^PW406" + "\r\n" +
"^LL0203" + "\r\n" +
"^LS0" + "\r\n" +
"^FT88,121^A0N,83,120^FH\\^FDtest^FS" + "\r\n" +
"^PQ1,0,1,Y^XZ" + "\r\n";

            CommPort = listCommPort.Text;
            // An empty port name stops here, before any port is opened.
            if (CommPort.Length == 0)
                MessageBox.Show("Serial Port must be specified.", "Config Error");
            else
            {
                // Open the printer and output test label  
                Printer.PortName = CommPort;
                Printer.BaudRate = 9600;
                Printer.Parity = System.IO.Ports.Parity.None;
                Printer.StopBits = System.IO.Ports.StopBits.One;
                Printer.Handshake = System.IO.Ports.Handshake.None;
                try
                {
                    // If opening fails, the handler returns before the timeouts are set or
                    // anything is written.
                    Printer.Open();
                }
                catch (Exception ee)
                {
                    MessageBox.Show("Failed to Open Printer Port.\n" + ee.ToString(), "Open Error");
                    return;						// Exit sub.
                }
                // Timeouts are in milliseconds, so a write that blocks longer than 200 ms throws
                // and lands in the catch below.
                Printer.ReadTimeout = 200;
                Printer.WriteTimeout = 200;
                if (Printer.IsOpen == true)
                {
                    try
                    {
                        Printer.WriteLine(PrintLine);
                    }
                    catch
                    {
                        // The port is closed before the message box, so it is not held open while
                        // the user reads the error.
                        Printer.Close();
                        MessageBox.Show("Write failure on printer port.", "Write Error");
                        return;					// Exit sub.
                    }
                }
                Printer.Close();
            }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.btnTestLabel = new System.Windows.Forms.Button();
            this.listCommPort = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // btnTestLabel
            // 
            this.btnTestLabel.Location = new System.Drawing.Point(67, 204);
            this.btnTestLabel.Name = "btnTestLabel";
            this.btnTestLabel.Size = new System.Drawing.Size(85, 20);
            this.btnTestLabel.TabIndex = 0;
            this.btnTestLabel.Text = "Test Label";
            this.btnTestLabel.Click += new System.EventHandler(this.btnTestLabel_Click);
            // 
            // listCommPort
            // 
            this.listCommPort.Items.Add("COM1");
            this.listCommPort.Items.Add("COM2");
            this.listCommPort.Items.Add("COM3");
            this.listCommPort.Items.Add("COM4");
            this.listCommPort.Items.Add("COM5");
            this.listCommPort.Items.Add("COM6");
            this.listCommPort.Items.Add("COM7");
            this.listCommPort.Items.Add("COM8");
            this.listCommPort.Items.Add("COM9");
            this.listCommPort.Location = new System.Drawing.Point(67, 55);
            this.listCommPort.Name = "listCommPort";
            this.listCommPort.Size = new System.Drawing.Size(100, 128);
            this.listCommPort.TabIndex = 1;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.listCommPort);
            this.Controls.Add(this.btnTestLabel);
            this.Menu = this.mainMenu1;
            this.Name = "Form1";
            this.Text = "Form1";
            this.ResumeLayout(false);

		}
		#endregion
	}
}
