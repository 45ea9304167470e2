/*
 * Options dialog for choosing a default file-load directory and for checking the web for a newer
 * plugin version. The directory is kept through RegistrySetting, and every read and write passes
 * the same CAppSetting. Browse saves any folder the user picks; leaving the text box or clicking
 * the form surface saves the typed path only if that folder exists. Checking for updates first
 * probes the site, then downloads a version file asynchronously into the temp folder.
 * DownloadFileCompleted then compares that file with AppVersion, finding the file through the
 * shared versionFilePath field.
 */
using System;
using System.IO;
using System.Windows.Forms;
using VelleTra;
using System.Net;

namespace PV_Elite
{
    /// <summary>
    /// This class represents options form.
    /// </summary>
    public class Options : Form
    {
        /// <summary>
        /// This object stores current Registry Setting.
        /// </summary>
        RegistrySetting registrySetting;

        /// <summary>
        /// This object stores the application settings.
        /// </summary>
        CAppSetting appSetting;

        private TextBox textBoxDefaultDir;
        private Button buttonBrowse;
        private GroupBox groupBox1;
        private Label aboutUs;
        private GroupBox groupBox2;
        private Button buttonCheckForUpdates;
        private Button buttonOK;

        /// <summary>
        /// Set by the update check just before the download starts, and read by
        /// DownloadFileCompleted, which has no other way to find the downloaded file.
        /// </summary>
        string versionFilePath = String.Empty;

        /// <summary>
        /// Four dot-separated integer parts, which DownloadFileCompleted parses as 1, 0, 0 and 16
        /// and compares part by part with the downloaded version; it is also shown in the About
        /// text.
        /// </summary>
        private string AppVersion = "01.00.00.0016";

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// This constructor loads the settings and initializes the form.
        /// </summary>
        public Options()
        {
            // Settings identity passed to every registry read and write in this form, so loading
            // and saving use the same key.
            appSetting = new CAppSetting("PVElite", 2017f, "Inventor");

            registrySetting = new RegistrySetting();
            // Reads the stored directory through appSetting. Its DefaultDirectory is copied into
            // the text box only after InitializeComponent, because textBoxDefaultDir is null until
            // then.
            registrySetting.GetDefaultDirectoryPath(appSetting);              
            InitializeComponent();
            
            textBoxDefaultDir.Text = registrySetting.DefaultDirectory;
            aboutUs.Text = "PV Elite plugin for Autodesk Inventor\n\n" +
            "Example Engineering\n100 Sample Street\nSuite 100\nSpringfield, 00000\n\n" + "Version " + AppVersion;
        }

        /// <summary>
        /// Callback method to handle Browse button
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
            // The user can only pick folders that already exist, so this path skips the
            // Directory.Exists check used by the other two save paths.
            folderBrowserDialog1.ShowNewFolderButton = false;
            DialogResult folderRes = folderBrowserDialog1.ShowDialog();
            // Cancel leaves both the text box and the stored setting untouched.
            if (folderRes == DialogResult.OK)
            {
                textBoxDefaultDir.Text = folderBrowserDialog1.SelectedPath;
                registrySetting.DefaultDirectory = textBoxDefaultDir.Text;
                // Saved at once rather than when the form closes, so the OK button has nothing
                // left to write.
                registrySetting.SaveDefaultDirectoryPath(appSetting);
            }
        }

        /// <summary>
        /// Callback method to handle leave event of textbox
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void textBoxDefaultDir_Leave(object sender, EventArgs e)
        {
            // An invalid path stays in the text box but is not stored, so the registry keeps the
            // last valid directory.
            if (!Directory.Exists(textBoxDefaultDir.Text))
            {
                DisplayErrorMessage("Error", "Directory not found at provided path.\n" +
                    textBoxDefaultDir.Text + "\nPlease choose valid path.");
            }
            else
            {
                registrySetting.DefaultDirectory = textBoxDefaultDir.Text;
                registrySetting.SaveDefaultDirectoryPath(appSetting);
            }
        }

        /// <summary>
        /// Callback method to handle click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void Options_Click(object sender, EventArgs e)
        {
            // Same check and save as on leaving the text box, run when the form surface itself is
            // clicked.
            if (!Directory.Exists(textBoxDefaultDir.Text))
            {
                DisplayErrorMessage("Error", "Directory not found at provided path.\n" +
                    textBoxDefaultDir.Text + "\nPlease choose valid path.");
            }
            else
            {

                registrySetting.DefaultDirectory = textBoxDefaultDir.Text;
                registrySetting.SaveDefaultDirectoryPath(appSetting);
            }
        }

        public void DisplayErrorMessage(string title, string description)
        {
            MessageBox.Show(description, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Check for Updates Click Event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void buttonCheckForUpdates_Click(object sender, EventArgs e)
        {
			try
            {
                // The site is probed synchronously first, so an offline machine gets a specific
                // message instead of a failed download.
                if (CheckForInternetConnection())
                {
                    // Restored to the arrow in DownloadFileCompleted when the download finishes or
                    // fails.
                    Cursor.Current = Cursors.WaitCursor;
                    string tempPath = Path.GetTempPath();
                    // With a temp path such as C:\Temp\, the file lands at
                    // C:\Temp\PVEInvVersion\pvinventorversion.txt; CreateDirectory creates the
                    // folder if it is missing.
                    string pveInvVersion = tempPath + "PVEInvVersion";
                    string versionFile = pveInvVersion + @"\pvinventorversion.txt";
                    Directory.CreateDirectory(pveInvVersion);
                    // An older copy is removed first, so a file left over from an earlier check is
                    // not mistaken for the new result.
                    if (File.Exists(versionFile)) File.Delete(versionFile);
                    versionFilePath = versionFile;
                    WebClient wClient = new WebClient();
                    Uri downloadUri = new Uri(@"http://www.vendor.example/uploads/dwnld/PVElite/pvinventorversion.txt");
                    wClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(DownloadFileCompleted);
                    // Returns at once. The result is handled on completion in
                    // DownloadFileCompleted, which reads the file through versionFilePath.
                    wClient.DownloadFileAsync(downloadUri, versionFile);
                }
                else
                {
                    MessageBox.Show("Internet connection not found.",
                                    "PV Elite Inventor",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                
            }
            catch
            {

                // Reached on any exception while preparing or starting the download, such as a
                // temp-folder or file error. Errors during the transfer itself arrive in
                // DownloadFileCompleted instead.
                MessageBox.Show("Something went wrong.\nPlease try again.",
                                "PV Elite Inventor",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void DownloadFileCompleted(object sender,System.ComponentModel.AsyncCompletedEventArgs e)
        {
            Cursor.Current = Cursors.Arrow;
            // A failed or cancelled download stops here, before the file is read.
            if (e.Error != null || e.Cancelled)
            {
                MessageBox.Show("Something went wrong.\nPlease try again.",
                                "PV Elite Inventor",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            string verstr = File.ReadAllText(versionFilePath);
            string[] inVersion = verstr.Split('.');
            string[] appVersionarray = AppVersion.Split('.');

            string message = Properties.Resources.UpdateHotFixVersion;
            int[] appver = new int[4];
            int[] webVer = new int[4];
            // Both version strings need at least four integer parts; a web version that does not
            // have them is reported as an error.
            for (int i=0 ; i < 4; i++)
            {
                if (inVersion.Length < 4 || !Int32.TryParse(inVersion[i], out webVer[i]))
                {
                    MessageBox.Show("Something went wrong.\nPlease try again.",
                                    "PV Elite Inventor",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                appver[i] = Int32.Parse(appVersionarray[i]);
            }
            if (webVer[0] > appver[0])  message = Properties.Resources.UpdateNewerVersion;
            else if (webVer[1] > appver[1])  message = Properties.Resources.UpdateServicePackVersion;
            else if (webVer[2] > appver[2])  message = Properties.Resources.UpdateMinorVersion;
            else if (webVer[3] > appver[3])  message = Properties.Resources.UpdateHotFixVersion;
            else message = Properties.Resources.UpdateNotAvailable;

            MessageBox.Show(message,
                            "PV Elite Inventor",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
            // The downloaded copy is deleted after the result has been shown.
            if(File.Exists(versionFilePath)) File.Delete(versionFilePath);
        }

        /// <summary>
        /// Returns true if a connection to the site can be opened and false on any exception. The
        /// stream is only opened and disposed, never read.
        /// </summary>
        private bool CheckForInternetConnection()
        {
            try
            {
                using (var client = new WebClient())
                {
                    using (var stream = client.OpenRead("http://www.vendor.example"))
                    {
                        return true;
                    }
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Click Event for Ok button
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Closes without saving, because the directory is already stored on Browse, on leaving
            // the text box, or on a form click.
            Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textBoxDefaultDir = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.aboutUs = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.buttonCheckForUpdates = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxDefaultDir
            // 
            this.textBoxDefaultDir.Location = new System.Drawing.Point(7, 20);
            this.textBoxDefaultDir.Name = "textBoxDefaultDir";
            this.textBoxDefaultDir.Size = new System.Drawing.Size(406, 20);
            this.textBoxDefaultDir.TabIndex = 0;
            this.textBoxDefaultDir.Leave += new System.EventHandler(this.textBoxDefaultDir_Leave);
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(419, 19);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(73, 23);
            this.buttonBrowse.TabIndex = 1;
            this.buttonBrowse.Text = "Browse";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buttonBrowse);
            this.groupBox1.Controls.Add(this.textBoxDefaultDir);
            this.groupBox1.Location = new System.Drawing.Point(5, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(498, 51);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Default File Load Directory";
            // 
            // aboutUs
            // 
            this.aboutUs.AutoSize = true;
            this.aboutUs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.aboutUs.Location = new System.Drawing.Point(7, 29);
            this.aboutUs.Name = "aboutUs";
            this.aboutUs.Size = new System.Drawing.Size(125, 26);
            this.aboutUs.TabIndex = 3;
            this.aboutUs.Text = "Example Engineering\r\nPVE Elite Inventor Plugin";
            this.aboutUs.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.aboutUs);
            this.groupBox2.Location = new System.Drawing.Point(5, 70);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(498, 144);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "About";
            // 
            // buttonCheckForUpdates
            // 
            this.buttonCheckForUpdates.DialogResult = System.Windows.Forms.DialogResult.No;
            this.buttonCheckForUpdates.Image = Properties.Resources.checkforupdates;
            this.buttonCheckForUpdates.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonCheckForUpdates.Location = new System.Drawing.Point(41, 232);
            this.buttonCheckForUpdates.Name = "buttonCheckForUpdates";
            this.buttonCheckForUpdates.Size = new System.Drawing.Size(137, 45);
            this.buttonCheckForUpdates.TabIndex = 5;
            this.buttonCheckForUpdates.Text = "Check for Updates";
            this.buttonCheckForUpdates.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCheckForUpdates.UseVisualStyleBackColor = true;
            this.buttonCheckForUpdates.Click += new System.EventHandler(this.buttonCheckForUpdates_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(407, 232);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 45);
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // Options
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(515, 301);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCheckForUpdates);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(397, 340);
            this.Name = "Options";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.Click += new System.EventHandler(this.Options_Click);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
