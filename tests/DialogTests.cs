/*
 * Drives the add-in's Windows Forms dialogs by calling their private event handlers and reading
 * their private fields through reflection. TestHost.CloseMessageBoxes runs an action and gives
 * back the texts of the message boxes it closed. Settings are checked by reading them back with a
 * fresh RegistrySetting. The colour, visibility and property panels are reached by first loading
 * the vessel sample through the Load button. The help test points MONO_HELP_VIEWER at a script
 * that records its argument, and the update test answers every web request from a local listener
 * set as the process's proxy.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Inventor;
using Xunit;
using Application = System.Windows.Forms.Application;

namespace Tests
{
    /// <summary>
    /// The add-in's dialogs, driven through their own handlers.
    /// </summary>
    public class DialogTests
    {
        static object Call(object form, string handler, params object[] args)
        {
            // Finds a non-public instance method by name and invokes it, so args must match its
            // parameters in count and type. A wrong name makes GetMethod return null and the call
            // throw, and an overloaded name throws AmbiguousMatchException.
            return form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        static T Field<T>(object form, string name)
        {
            // Reads a non-public instance field by name and casts it to T; a wrong name gives null
            // from GetField and the call throws.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        static VelleTra.RegistrySetting Saved()
        {
            // A new RegistrySetting with the same CAppSetting values, so the test sees what was
            // written to the registry rather than what a dialog holds in memory.
            VelleTra.RegistrySetting setting = new VelleTra.RegistrySetting();
            VelleTra.CAppSetting app = new VelleTra.CAppSetting("PVElite", 2017f, "Inventor");
            setting.GetFromRegistry(app);
            setting.GetDefaultDirectoryPath(app);
            return setting;
        }

        /// <summary>
        /// Loads the sample; returns the colour panel the load opened and the assembly.
        /// </summary>
        static VelleTra.PVEColorSetting Load(out HostApplication application, out AssemblyDocument assembly, out string folder)
        {
            // The load must raise no message box, and Single then requires exactly one assembly
            // among the open documents. The panel returned is the one stored in PVEColorSetting's
            // private static field pVEColorSetting.
            VelleTra.StandardAddInServer addIn;
            application = TestHost.Activate(out addIn);
            string input = TestHost.MakeSample("vessel");
            Assert.Empty(TestHost.Load(application, input));
            folder = VelleTra.IGlobalRenderer.GetTempFolderPath(input, false);
            assembly = application.Documents.Items.OfType<AssemblyDocument>().Single();
            return (VelleTra.PVEColorSetting)typeof(VelleTra.PVEColorSetting).GetField("pVEColorSetting", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        static int Row(DataGridView grid, string type)
        {
            // Single throws unless exactly one row has the type in its first cell.
            return grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == type).Index;
        }

        [Fact]
        public void OptionsSavesATypedFolderAndRefusesAMissingOne()
        {
            PV_Elite.Options options = new PV_Elite.Options();
            TextBox box = Field<TextBox>(options, "textBoxDefaultDir");
            // A fresh folder under the temp path, named by a GUID so that runs don't share it.
            string folder = Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "vt-" + Guid.NewGuid().ToString("N"))).FullName;

            box.Text = folder;
            // Leaving the box with an existing folder saves it without any message.
            Assert.Empty(TestHost.CloseMessageBoxes(() => Call(options, "textBoxDefaultDir_Leave", box, EventArgs.Empty)));
            Assert.Equal(folder, Saved().DefaultDirectory);

            box.Text = folder + "-missing";
            // Options_Click with a folder that does not exist shows one message starting with
            // "Directory not found", and the saved folder stays the earlier one.
            Assert.StartsWith("Directory not found", TestHost.CloseMessageBoxes(() => Call(options, "Options_Click", options, EventArgs.Empty)).Single());
            Assert.Equal(folder, Saved().DefaultDirectory);
        }

        [Fact]
        public void HelpHandsTheHelpFileToTheHelpViewer()
        {
            // Mono starts the program that MONO_HELP_VIEWER names with the help file's path; this
            // one records it.
            string dir = Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "vt-" + Guid.NewGuid().ToString("N"))).FullName;
            string viewer = System.IO.Path.Combine(dir, "viewer.sh");
            string received = System.IO.Path.Combine(dir, "received");
            // The script writes to a temporary name and then renames the file, so the polling
            // below never reads a half-written record.
            System.IO.File.WriteAllText(viewer, "#!/bin/sh\necho \"$1\" > " + received + ".tmp && mv " + received + ".tmp " + received + "\n");
            // chmod makes the script executable, so that it can be started as a program.
            Process.Start("chmod", "+x " + viewer).WaitForExit();
            VelleTra.StandardAddInServer addIn;
            HostApplication application = TestHost.Activate(out addIn);
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
            try
            {
                // Runs the third control definition, the help command in this test.
                application.CommandManager.ControlDefinitions[3].Execute();
                // Waits up to 100 × 50 ms, that is five seconds, for the record to appear.
                for (int i = 0; i < 100 && !System.IO.File.Exists(received); i++)
                    Thread.Sleep(50);
            }
            finally
            {
                // Cleared in finally so that a failure cannot leave the viewer set for other
                // tests.
                Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", null);
                addIn.Deactivate();
            }
            // The expected file is res/PV Elite Data Import.chm beside the add-in assembly. Trim
            // drops echo's newline, and GetFullPath normalises the recorded path before the
            // comparison.
            string helpFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(VelleTra.StandardAddInServer).Assembly.Location), "res", "PV Elite Data Import.chm");
            Assert.Equal(helpFile, System.IO.Path.GetFullPath(System.IO.File.ReadAllText(received).Trim()));
        }

        [Theory]
        [InlineData("02.00.00.0001", "A newer version is available for download.")]
        [InlineData("01.00.00.0016", "No update is available. This is the latest version.")]
        public void CheckForUpdatesTellsWhatTheServerOffers(string version, string message)
        {
            // The update server's stand-in: it answers every request, as this process's HTTP proxy.
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            // A background thread, so its endless accept loop does not keep the test process
            // alive.
            new Thread(() =>
            {
                while (true)
                    using (TcpClient client = server.AcceptTcpClient())
                    using (NetworkStream stream = client.GetStream())
                    {
                        StreamReader request = new StreamReader(stream);
                        // Skips the request line and headers up to the blank line. The request
                        // itself is never examined, so every URL gets the same body.
                        while (!string.IsNullOrEmpty(request.ReadLine())) { }
                        // An HTTP/1.0 reply whose body is the version string. In ASCII one
                        // character is one byte, so Content-Length is the string length: 13 for
                        // 02.00.00.0001.
                        byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: " + version.Length + "\r\n\r\n" + version);
                        stream.Write(reply, 0, reply.Length);
                    }
            }) { IsBackground = true }.Start();
            // Every WebRequest in the process that uses the default proxy now goes to the
            // listener.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);

            PV_Elite.Options options = new PV_Elite.Options();
            var messages = TestHost.CloseMessageBoxes(() =>
            {
                Call(options, "buttonCheckForUpdates_Click", null, EventArgs.Empty);
                // The answer comes once the download is done; its file is deleted after it.
                string file = Field<string>(options, "versionFilePath");
                // DoEvents pumps the message loop so that the download's completion can run. The
                // loop ends when the file at versionFilePath is gone or after 10 seconds.
                for (Stopwatch watch = Stopwatch.StartNew(); System.IO.File.Exists(file) && watch.Elapsed.TotalSeconds < 10; )
                    Application.DoEvents();
            });
            // Exactly one message box must appear, with the text for that version.
            Assert.Equal(new[] { message }, messages);
        }

        [Fact]
        public void AColourChangeReachesTheRegistryAndThePartsOfItsType()
        {
            HostApplication application;
            AssemblyDocument assembly;
            string folder;
            VelleTra.PVEColorSetting panel = Load(out application, out assembly, out folder);
            DataGridView grid = Field<DataGridView>(panel, "dataGridView");

            // The colour dialog answers with the new colour.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            // The double click below blocks in a modal dialog. This Windows Forms timer still
            // ticks inside that modal loop. Each tick does nothing until a modal form is open; it
            // then sets colorDialog1's colour and closes the form with OK.
            timer.Tick += (sender, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (dialog == null)
                    return;
                Field<ColorDialog>(panel, "colorDialog1").Color = Color.FromArgb(12, 34, 56);
                dialog.DialogResult = DialogResult.OK;
            };
            timer.Start();
            // Double-clicking column 1 of the Cylinder row opens the dialog that the timer
            // answers.
            Call(panel, "dataGridView1_CellDoubleClick", grid, new DataGridViewCellEventArgs(1, Row(grid, "Cylinder")));
            // Disposed as soon as the handler returns, so it cannot answer a later dialog.
            timer.Dispose();

            Assert.Equal(Color.FromArgb(12, 34, 56), Saved().CylinderColor);
            string[] parts = Directory.GetFiles(System.IO.Path.Combine(folder, "Cylinder"));
            Assert.NotEmpty(parts);
            // Every part file in the Cylinder folder must carry the new RGB values in its style.
            Assert.All(parts, part => Assert.Contains("style \"Cylinder\" (12, 34, 56)", System.IO.File.ReadAllText(part)));

            // OnResetColor restores 192, 192, 192 and saves that value to the registry as well.
            Call(panel, "OnResetColor", null, EventArgs.Empty);
            Assert.Equal(Color.FromArgb(192, 192, 192), Saved().CylinderColor);
            // Closes the panels the load opened, before the next test.
            TestHost.ClosePanels();
        }

        [Fact]
        public void ResetVisibilityShowsTheHiddenTypesAgain()
        {
            HostApplication application;
            AssemblyDocument assembly;
            string folder;
            VelleTra.PVEColorSetting panel = Load(out application, out assembly, out folder);
            DataGridView grid = Field<DataGridView>(panel, "dataGridView");
            // A lazy query, so each assertion below reads the occurrences' current Visible state.
            var occurrences = assembly.ComponentDefinition.Occurrences.Cast<ComponentOccurrence>();

            // A click in column 3 of the Nozzle row hides that type, so at least one occurrence
            // turns invisible.
            Call(panel, "dataGridView1_CellContentClick", grid, new DataGridViewCellEventArgs(3, Row(grid, "Nozzle")));
            Assert.Contains(occurrences, o => !o.Visible);

            Call(panel, "OnResetVisibility", null, EventArgs.Empty);
            // After the reset every occurrence must be visible, not only the nozzles.
            Assert.All(occurrences, o => Assert.True(o.Visible));
            TestHost.ClosePanels();
        }

        [Fact]
        public void SelectingAnElementListsItsProperties()
        {
            HostApplication application;
            AssemblyDocument assembly;
            string folder;
            Load(out application, out assembly, out folder);
            // Picks the one occurrence whose document's display name starts with the type; Single
            // throws if there are none or several.
            Func<string, ComponentOccurrence> part = type => assembly.ComponentDefinition.Occurrences.Cast<ComponentOccurrence>()
                .Single(o => ((Document)o.Definition.Document).DisplayName.StartsWith(type));

            application.CommandManager.UserInputEvents.Select(part("Skirt"));
            application.CommandManager.UserInputEvents.Select(part("Cone"));
            var rows = Field<DataGridView>(PV_Elite.PVEProperties.GetInstance(), "propertyDataGrid").Rows.Cast<DataGridViewRow>()
                .Select(r => r.Cells[0].Value + " = " + r.Cells[1].Value).ToList();
            // The Cone is selected after the Skirt, so the grid shows the Cone's nodes 40 and 50.
            // A single From Node row shows that the Skirt's rows were replaced, not appended.
            Assert.Contains("From Node = 40", rows);
            Assert.Contains("To Node = 50", rows);
            Assert.Single(rows, r => r.StartsWith("From Node"));
            TestHost.ClosePanels();
        }
    }
}
