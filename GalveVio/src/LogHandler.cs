/*
 * Writes a plain-text import log for a given file. The constructor derives a .txt path in the same
 * directory and deletes any old log there. CreateLogFile checks that the directory is writable and
 * sets the flag that gates every write. StartLog writes a header, the WriteLog overloads append
 * failure lines, and FinishLog writes a footer with the time elapsed since construction.
 */
using System;
using System.IO;

namespace GalveVio
{
    public class LogHandler
    {
        String logFilePath = "";
        Boolean canCreate = false;
        DateTime startTime;

        public LogHandler(String path)
        {
            startTime = System.DateTime.Now;
            String dir = Path.GetDirectoryName(path);
            String file = Path.GetFileNameWithoutExtension(path) + ".txt";
            // The path is joined with a backslash, so "C:\jobs\tank.dat" becomes
            // "C:\jobs\tank.txt".
            logFilePath = dir + "\\" + file;
            if(File.Exists(logFilePath))
            {
                // Deleting the old log means each run starts with an empty file.
                File.Delete(logFilePath);
            }
        }

        public Boolean CreateLogFile()
        {
            String dir = Path.GetDirectoryName(this.logFilePath);
            // A temporary file with a GUID name is created and deleted to test write access before
            // the real log is touched.
            String tempFile = Path.Combine(dir, Guid.NewGuid().ToString() + ".tmp");

            try
            {
                using (File.Create(tempFile)) { }
                File.Delete(tempFile);
                this.canCreate = true;
                StreamWriter sw = null;
                try
                {
                    sw = File.CreateText(this.logFilePath);
                }
                catch { }
                finally
                {
                    sw.Close();
                }
            }
            catch
            {
                // Any failure during the probe leaves writing disabled, so later WriteLog calls do
                // nothing.
                this.canCreate = false;
            }

            return this.canCreate;
        }

        

        public void StartLog(String pvFileName, String product = "Inventor")
        {
            String desc =
                "\r\n\r\n\t\t------------------------------------------------\r\n\t\t\tFabrikam Design PV Elite " + product + "\r\n\t\t------------------------------------------------\r\n\r\n" +
                "PV Elite File: " + pvFileName + "\r\n" +
                "Model loading started " + System.DateTime.Now.ToString("MM/dd/yyyy hh:mm tt") + ".\r\n";
            WriteLog(desc);
        }

        public void FinishLog()
        {
            // Elapsed time is measured from construction, not from the StartLog call.
            TimeSpan ts = System.DateTime.Now - this.startTime;
            // Parts are not zero-padded and whole days are dropped, so 1h 5m 3s prints as "1:5:3".
            String totalTime = "Total Time Elapsed " + ts.Hours + ":" + ts.Minutes + ":" + ts.Seconds;
            WriteLog("\r\nModel loading finished " + System.DateTime.Now.ToString("MM/dd/yyyy h:mm tt") + ".\r\n" + totalTime + "." + "\r\n"); 
        }

        public void WriteLog(String desc)
        {
            if (this.canCreate)
            {
                StreamWriter sw = null;
                // The file is opened and closed on every call, and write errors are swallowed so
                // logging never interrupts the import.
                try
                {
                    if (File.Exists(this.logFilePath))
                    {
                        sw = File.AppendText(this.logFilePath);
                        sw.WriteLine(desc);
                    }
                    else
                    {
                        sw = File.CreateText(this.logFilePath);
                        sw.WriteLine(desc);
                    }
                }
                catch { }
                finally
                {
                    if (sw != null)
                        sw.Close();
                }
            }
        }


        public void WriteLog(int elementId, String elementDesc, String detailType, String detailDesc)
        {
            // A blank or whitespace-only description falls back to a type name looked up from the
            // element id.
            if (elementDesc.Trim() == "")
                elementDesc = Global.GetElementTypeString(elementId);

            elementDesc = elementDesc.TrimEnd(' ');
            String desc = "";
            // The detail description appears in the message only when it is not blank.
            if (detailDesc.Trim() == "")
                desc = "\tFailed to import " + detailType + " on " + elementDesc + " element.";
            else
                desc = "\tFailed to import " + detailType + " with description '" + detailDesc + "' on " + elementDesc + " element.";
            WriteLog(desc);
        }

        public void WriteLog(int elementId, String elementDesc)
        {
            if (elementDesc.Trim() == "")
                elementDesc = Global.GetElementTypeString(elementId);

            String desc = "\tFailed to import element " + elementDesc + ".";
            WriteLog(desc);
        }

        /// <summary>
        /// Returns the derived .txt path, not the path given to the constructor.
        /// </summary>
        public String GetLogFilePath()
        {
            return this.logFilePath;
        }

    }
}
