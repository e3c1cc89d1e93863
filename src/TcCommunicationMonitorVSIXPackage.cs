using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;

namespace TcCommunicationMonitorVSIX
{
    /// <summary>
    /// Defines the TcCommunicationMonitorVSIXPackage class, the package that Visual Studio loads. It
    /// registers the DALI Monitor menu command and its tool window.
    /// </summary>
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [ProvideMenuResource("Menus.ctmenu", 1)]
    [ProvideToolWindow(typeof(TcDALIMonitor))]
    [Guid(PackageGuidString)]
    public sealed class TcCommunicationMonitorVSIXPackage : Package
    {
        public const string PackageGuidString = "5890260c-cf3d-4681-a5df-dfef7c6262ad";

        // ******************************************************************************
        /// <summary>
        /// Registers the menu command once Visual Studio has sited the package.
        /// </summary>
        protected override void Initialize()
        {
            TcDALIMonitorCommand.Initialize(this);
            base.Initialize();
        }
    }
}
