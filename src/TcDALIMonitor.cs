using System;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;
using System.Runtime.InteropServices;

namespace TcCommunicationMonitorVSIX
{
    /// <summary>
    /// Defines the TcDALIMonitor class.
    /// </summary>
    [Guid("ad0c71fb-e088-49e7-86e6-e6c9235058cc")]
    public class TcDALIMonitor : ToolWindowPane
    {
        // ******************************************************************************
		/// <summary>
		/// Initializes a new instance of the TcDALIMonitor class.
		/// </summary>
        public TcDALIMonitor() : base(null)
        {
            base.Caption = "DALI Monitor";
            // Window is a get-only auto-property, so it can be assigned only in the constructor.
            this.Window = new TcDALIMonitorControl();
        }

        public override IWin32Window Window { get; }
    }
}
