using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Inventor;
using Application = System.Windows.Forms.Application;
using Xunit;

// The add-in keeps its application, its model and its panels in static fields, so the tests run
// one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Sample files, the add-in activated on the stand-in host, and the windows it opens.
    /// </summary>
    static class TestHost
    {
        public static string RepoRoot
        {
            get
            {
                DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "VesselData.slnx")))
                    dir = dir.Parent;
                return dir.FullName;
            }
        }

        /// <summary>
        /// Makes NAME.pvdb in a new folder of its own from examples/NAME.sql and returns its path.
        /// </summary>
        public static string MakeSample(string name)
        {
            string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "vt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string path = System.IO.Path.Combine(dir, name + ".pvdb");
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + path))
            {
                connection.Open();
                using (SQLiteCommand command = connection.CreateCommand())
                {
                    command.CommandText = System.IO.File.ReadAllText(System.IO.Path.Combine(RepoRoot, "examples", name + ".sql"));
                    command.ExecuteNonQuery();
                }
            }
            return path;
        }

        /// <summary>
        /// A new stand-in application with the add-in activated on it, as the host does at start.
        /// </summary>
        public static HostApplication Activate(out VelleTra.StandardAddInServer addIn)
        {
            HostApplication application = new HostApplication();
            addIn = new VelleTra.StandardAddInServer();
            addIn.Activate(new HostAddInSite(application), true);
            return application;
        }

        /// <summary>
        /// Loads file through the add-in's Load button and returns the texts of the message boxes
        /// the load showed (each is closed).
        /// </summary>
        public static List<string> Load(HostApplication application, string file)
        {
            application.FileDialogAnswer = file;
            return CloseMessageBoxes(() => application.CommandManager.ControlDefinitions[1].Execute());
        }

        /// <summary>
        /// Runs action and closes every message box it shows; returns their texts.
        /// </summary>
        public static List<string> CloseMessageBoxes(Action action)
        {
            List<string> texts = new List<string>();
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
                {
                    texts.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                    form.Close();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            return texts;
        }

        /// <summary>
        /// Closes the colour panel (and with it its dockable window) when it is open.
        /// </summary>
        public static void ClosePanels()
        {
            object panel = typeof(VelleTra.PVEColorSetting).GetField("pVEColorSetting", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            if (panel != null)
                ((VelleTra.PVEColorSetting)panel).CloseForm();
        }
    }
}
