using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Task = System.Threading.Tasks.Task;

namespace TcCommunicationMonitorVSIX
{
    /// <summary>
    /// Command handler
    /// </summary>
    internal sealed class TcDALIMonitorCommand
    {
        public const int CommandId = 0x0100;

        public static readonly Guid CommandSet = new Guid("1413e2d3-c963-40a7-a6aa-0680f44e3a1f");

        private readonly Package package;

        private TcDALIMonitorCommand(Package package)
        {
            this.package = package ?? throw new ArgumentNullException("package");

            // If the command service is unavailable, the menu command is not registered and no
            // error is raised.
            OleMenuCommandService commandService = this.ServiceProvider.GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
            if (commandService != null)
            {
                var menuCommandID = new CommandID(CommandSet, CommandId);
                var menuItem = new MenuCommand(this.ShowToolWindow, menuCommandID);
                commandService.AddCommand(menuItem);
            }
        }

        public static TcDALIMonitorCommand Instance { get; private set; }

        private IServiceProvider ServiceProvider { get { return this.package; } }

        /// <summary>
        /// Each call replaces Instance and registers the menu command again.
        /// </summary>
        public static void Initialize(Package package) { Instance = new TcDALIMonitorCommand(package); }

        private void ShowToolWindow(object sender, EventArgs e)
        {
            // Get the instance number 0 of this tool window. This window is single instance so this instance
            // is actually the only one.
            // The last flag is set to true so that if the tool window does not exists it will be created.
            ToolWindowPane window = package.FindToolWindow(typeof(TcDALIMonitor), 0, true);
            // If the window cannot be created, this throws instead of failing silently, so the
            // menu action reports the failure.
            if ((window == null) || (window.Frame == null))
            {
                throw new NotSupportedException("Cannot create tool window");
            }

            IVsWindowFrame windowFrame = (IVsWindowFrame)window.Frame;
            Microsoft.VisualStudio.ErrorHandler.ThrowOnFailure(windowFrame.Show());
        }
    }
}
