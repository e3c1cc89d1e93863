// The example stands in for the host, Visual Studio, which is not on these machines. It does only
// what Visual Studio does when the DALI Monitor command opens the tool window: it creates the tool
// window pane and shows the pane's Window in a frame titled with the pane's Caption, until closed.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TcCommunicationMonitorVSIX.Example
{
    /// <summary>
    /// Defines the Program class.
    /// </summary>
    public static class Program
    {
        // ******************************************************************************
        /// <summary>
        /// Shows the DALI Monitor tool window until its frame is closed.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // As FindToolWindow would, create the pane; its Window is the monitor control.
            TcDALIMonitor monitor = new TcDALIMonitor();
            Control window = (Control)monitor.Window;
            window.Dock = DockStyle.Fill;

            using (Form frame = new Form())
            {
                frame.Text = monitor.Caption;
                frame.ClientSize = new Size(1040, 400);
                frame.Controls.Add(window);
                Application.Run(frame);
            }
        }
    }
}
