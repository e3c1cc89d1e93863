/*
 * Checks that the package class and its embedded menu resource agree, and that the command behind
 * the menu's only button gets registered. The test follows the button's guid and id attributes to
 * their GuidSymbol and IDSymbol entries. It matches the symbol that the Commands element names as
 * package against the class GUID. It then runs Initialize by reflection, takes the menu command
 * service from the package and looks the button's command up there.
 */
using System;
using System.ComponentModel.Design;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Microsoft.VisualStudio.Shell;
using TcCommunicationMonitorVSIX;
using Xunit;

namespace TcCommunicationMonitorVSIX.Tests
{
    /// <summary>
    /// The package as Visual Studio loads it, against the menu resource that names its command.
    /// </summary>
    public class PackageTests
    {
        /// <summary>
        /// Every element of the resource is in this XML namespace, so names must be qualified with
        /// it or Descendants finds nothing.
        /// </summary>
        private static readonly XNamespace CommandTable = "http://schemas.microsoft.com/VisualStudio/2005-10-18/CommandTable";

        [Fact]
        public void PackageRegistersTheCommandOfItsMenuButton()
        {
            XDocument menu = XDocument.Load(typeof(PackageTests).Assembly.GetManifestResourceStream("TcCommunicationMonitorVSIXPackage.vsct"));
            // Single fails the test if the resource holds no Button or more than one.
            XElement button = menu.Descendants(CommandTable + "Button").Single();
            XElement commandSet = Symbol(menu, "GuidSymbol", (string)button.Attribute("guid"));
            XElement commandId = Symbol(commandSet, "IDSymbol", (string)button.Attribute("id"));
            XElement packageGuid = Symbol(menu, "GuidSymbol", (string)menu.Root.Element(CommandTable + "Commands").Attribute("package"));
            Assert.Equal(typeof(TcCommunicationMonitorVSIXPackage).GUID, new Guid((string)packageGuid.Attribute("value")));

            // Visual Studio sites the package and then calls its Initialize; SetSite cannot run here.
            TcCommunicationMonitorVSIXPackage package = new TcCommunicationMonitorVSIXPackage();
            typeof(TcCommunicationMonitorVSIXPackage).GetMethod("Initialize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(package, null);

            OleMenuCommandService commands = (OleMenuCommandService)((IServiceProvider)package).GetService(typeof(IMenuCommandService));
            // Base 16 accepts a leading 0x, so an IDSymbol value such as 0x0100 becomes 256.
            CommandID command = new CommandID(new Guid((string)commandSet.Attribute("value")), Convert.ToInt32((string)commandId.Attribute("value"), 16));
            Assert.NotNull(commands.FindCommand(command));
        }

        private static XElement Symbol(XContainer scope, string kind, string name)
        {
            // The IDSymbol is searched only under its own GuidSymbol, and a name that is missing
            // or repeated in that scope fails the test through Single.
            return scope.Descendants(CommandTable + kind).Single(symbol => (string)symbol.Attribute("name") == name);
        }
    }
}
