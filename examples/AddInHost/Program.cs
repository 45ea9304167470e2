// The host's part of a run of the add-in, on the stand-in for the CAD host (stubs/Inventor):
// creates the application, activates the add-in, prints the ribbon it built, executes the button
// named on the command line and deactivates the add-in again.
//
//   AddInHost                      prints the ribbon
//   AddInHost load FILE.pvdb       the Load button; the file dialog answers with FILE.pvdb
//   AddInHost options|help|colors  the Options, Help or Color settings button
//   ... --wait N                   keeps running N seconds, then closes the add-in's windows
//                                  (default: runs until the user closes them)
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Inventor;
using Application = System.Windows.Forms.Application;
using Path = System.IO.Path;

static class Program
{
    // The buttons in the order the add-in defines them.
    static readonly string[] s_commands = { "load", "colors", "help", "options" };

    [STAThread]
    static int Main(string[] args)
    {
        List<string> argList = args.ToList();
        double waitSeconds = double.MaxValue;
        int wait = argList.IndexOf("--wait");
        if (wait >= 0 && wait + 1 < argList.Count)
        {
            waitSeconds = double.Parse(argList[wait + 1]);
            argList.RemoveRange(wait, 2);
        }

        HostApplication application = new HostApplication();
        VelleTra.StandardAddInServer addIn = new VelleTra.StandardAddInServer();
        addIn.Activate(new HostAddInSite(application), true);

        foreach (RibbonTab tab in application.UserInterfaceManager.Ribbons[1].RibbonTabs)
        {
            Console.WriteLine("Tab: " + tab.DisplayName);
            foreach (RibbonPanel panel in tab.RibbonPanels)
            {
                Console.WriteLine("  Panel: " + panel.DisplayName);
                foreach (CommandControl control in panel.CommandControls)
                    Console.WriteLine("    Button: " + control.DisplayName);
            }
        }

        int exitCode = 0;
        if (argList.Count > 0)
        {
            int index = Array.IndexOf(s_commands, argList[0]);
            if (index < 0)
            {
                Console.Error.WriteLine("Unknown command " + argList[0] + "; use one of " + string.Join(", ", s_commands));
                exitCode = 2;
            }
            else
            {
                if (argList.Count > 1)
                    application.FileDialogAnswer = Path.GetFullPath(argList[1]);
                ButtonDefinition button = application.CommandManager.ControlDefinitions[index + 1];
                Console.WriteLine("Executing: " + button.DisplayName);

                // As the host would, keep the windows of the add-in working until they are closed,
                // and report what fails in them without stopping. A modal window (the Options
                // dialog, a message box) runs its own loop inside the command, so the timer that
                // closes the windows after N seconds runs in that loop too.
                Application.ThreadException += (sender, e) => Console.Error.WriteLine("Error: " + e.Exception.Message);
                Stopwatch watch = Stopwatch.StartNew();
                Timer closer = new Timer { Interval = 100 };
                closer.Tick += (sender, e) =>
                {
                    if (watch.Elapsed.TotalSeconds >= waitSeconds)
                        CloseWindows();
                };
                closer.Start();
                button.Execute();
                while ((Application.OpenForms.Count > 0 || wait >= 0) && watch.Elapsed.TotalSeconds < waitSeconds)
                {
                    try
                    {
                        Application.DoEvents();
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine("Error: " + e.Message);
                    }
                    System.Threading.Thread.Sleep(20);
                }
                closer.Dispose();
                CloseWindows();
            }
        }

        addIn.Deactivate();
        return exitCode;
    }

    static void CloseWindows()
    {
        foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
        {
            Console.WriteLine("Window: " + form.Text);
            form.Close();
        }
    }
}
