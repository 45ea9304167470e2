/*
 * Checks through the test host that activating the add-in builds its ribbon tab, panel and
 * buttons, and that deactivating it clears the global application. Also checks that loading a file
 * which is not a vessel database reports both the reader's error and the build's error and writes
 * no part files.
 */
using System.Linq;
using Inventor;
using Xunit;

namespace Tests
{
    public class AddInTests
    {
        [Fact]
        public void ActivateBuildsTheRibbonTabPanelAndButtons()
        {
            VelleTra.StandardAddInServer addIn;
            HostApplication application = TestHost.Activate(out addIn);

            // Index 1 picks the first ribbon, its first tab and that tab's first panel, and the
            // button names are compared in their order on the panel.
            RibbonTab tab = (RibbonTab)application.UserInterfaceManager.Ribbons[1].RibbonTabs[1];
            RibbonPanel panel = (RibbonPanel)tab.RibbonPanels[1];
            Assert.Equal("Vessel Data Import", tab.DisplayName);
            Assert.Equal("Vessel Options", panel.DisplayName);
            Assert.Equal(new[] { "Load File", "Help", "Options" }, panel.CommandControls.Items.Select(c => c.DisplayName));
            // The colour settings button is defined, but not placed on the panel.
            Assert.Equal("Color Settings", application.CommandManager.ControlDefinitions[2].DisplayName);
            addIn.Deactivate();
            // After Deactivate the application held by IGlobalRenderer is null again.
            Assert.Null(VelleTra.IGlobalRenderer.GetApplication());
        }

        [Fact]
        public void LoadingAFileThatCannotBeReadShowsTheErrorAndBuildsNothing()
        {
            VelleTra.StandardAddInServer addIn;
            HostApplication application = TestHost.Activate(out addIn);

            // Not a vessel file: the Load button's command reads it, the reader rejects it and the
            // build fails with the add-in's error message.
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "vt-not-a-vessel.pvdb");
            // Plain text, so the file cannot be read as a database.
            System.IO.File.WriteAllText(file, "not a database");
            var messages = TestHost.Load(application, file);

            Assert.Contains(messages, m => m.Contains("corrupted"));
            Assert.Contains(messages, m => m.StartsWith("An unknown error occurred"));
            string parts = VelleTra.IGlobalRenderer.GetTempFolderPath(file, false);
            // GetTempFolderPath gives the folder this file's parts would go to, and searching all
            // its subfolders shows that no part of any type was written.
            Assert.Empty(System.IO.Directory.GetFiles(parts, "*", System.IO.SearchOption.AllDirectories));
            addIn.Deactivate();
        }
    }
}
