using System;
using System.Drawing;
using System.Windows.Forms;

namespace TELMELIN
{
    /// <summary>
    /// The program's window: the log of the websocket server, which starts with the window and
    /// stops when it closes, and buttons to stop and start it in between.
    /// </summary>
    internal class MainWindow : Form
    {
        private readonly TextBox logTextBox;
        private readonly Button startButton;
        private readonly Button stopButton;
        private readonly TextBoxWriter logWriter;
        private NetGainServer server;

        public MainWindow()
        {
            this.Text = typeof(Program).Assembly.GetName().Name;
            this.ClientSize = new Size(640, 400);

            this.logTextBox = new TextBox
            {
                Dock = DockStyle.Fill,
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical
            };
            this.startButton = new Button { Text = "Start", Dock = DockStyle.Left };
            this.stopButton = new Button { Text = "Stop", Dock = DockStyle.Left };
            this.startButton.Click += (sender, e) => this.StartServer();
            this.stopButton.Click += (sender, e) => this.StopServer();

            Panel buttonPanel = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttonPanel.Controls.Add(this.stopButton);
            buttonPanel.Controls.Add(this.startButton);
            this.Controls.Add(this.logTextBox);
            this.Controls.Add(buttonPanel);

            this.logWriter = new TextBoxWriter(this.logTextBox);
            this.Load += (sender, e) => this.StartServer();
            this.FormClosing += (sender, e) => this.StopServer();
        }

        private void StartServer()
        {
            this.server = new NetGainServer(this.logWriter);
            this.server.Message += (sender, args) =>
                this.logWriter.WriteLine("{0:yyyyMMdd HH:mm:ss} {1} {2}", args.DateTime, args.MessageDirection, args.Message);
            try
            {
                this.server.Start();
            }
            catch (Exception ex)
            {
                this.logWriter.WriteLine("Unable to start: {0}", ex.Message);
                this.server.Stop();
                this.server = null;
            }
            this.UpdateButtons();
        }

        private void StopServer()
        {
            if (this.server != null)
            {
                this.server.Stop();
                this.server = null;
            }
            this.UpdateButtons();
        }

        private void UpdateButtons()
        {
            this.startButton.Enabled = this.server == null;
            this.stopButton.Enabled = this.server != null;
        }
    }
}
