/*
 * Read-only two-column grid of name/value pairs, shown inside a dockable window of the Inventor
 * application. GetInstance creates one shared form on its first call, embeds the form's window
 * handle in a new dockable window docked on the left, and returns that same form on later calls.
 * Callers pass a dictionary to UpdatePropertyDataGridView, which replaces all the rows.
 * UpdateUISettings fixes the grid layout right after InitializeComponent has created the grid.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;

namespace PV_Elite
{
    public class PVEProperties : Form
    {
        private DataGridView propertyDataGrid;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Shared instance. It stays null until the first GetInstance call, which also does the
        /// one-time docking setup.
        /// </summary>
        static PVEProperties pveProperties = null;
        public static PVEProperties GetInstance()
        {
            if (pveProperties == null)
            {
                pveProperties = new PVEProperties();

                //Register dockable window
                Inventor.Application inventorAppCOM = VelleTra.IGlobalRenderer.GetApplication();
                Inventor.UserInterfaceManager userInterfaceManager = inventorAppCOM.UserInterfaceManager;
                Inventor.DockableWindow dwTestWindow = userInterfaceManager.DockableWindows.Add("Test",
                                                                             "MyWindow", "My Add-in Dock");
                // Add child window
                dwTestWindow.AddChild((object)pveProperties.Handle);
                pveProperties.Visible = true;

                // Show it in the UI.
                dwTestWindow.DockingState = Inventor.DockingStateEnum.kDockLeft;
                dwTestWindow.Visible = true;
                // Minimum size of 400 by 300 for the docked window, which is wider than the
                // 380-pixel grid set in UpdateUISettings.
                dwTestWindow.SetMinimumSize(400,300);
            }
            return pveProperties;
        }

        public PVEProperties()
        {
            InitializeComponent();
            UpdateUISettings();
        }

        /// <summary>
        /// Replaces the rows with the given name/value pairs.
        /// </summary>
        public void UpdatePropertyDataGridView(Dictionary<string, string> data)
        {
            // All old rows are removed first, so an empty dictionary leaves an empty grid. Rows
            // follow the dictionary's enumeration order, with the name in column 0 and the value
            // in column 1.
            propertyDataGrid.Rows.Clear();
            foreach (KeyValuePair<string, string> kvPair in data)
            {
                string name = kvPair.Key;
                string value = kvPair.Value;
                string[] row = new string[] { name, value };
                int rowNumber = propertyDataGrid.Rows.Add(row);
            }
        }

        private void UpdateUISettings()
        {
            // Two columns, one for the name and one for the value, with headers hidden.
            propertyDataGrid.ColumnCount = 2;
            propertyDataGrid.ColumnHeadersVisible = false;
            propertyDataGrid.Columns[0].Width = 150;
            propertyDataGrid.Columns[1].Width = 150;
            propertyDataGrid.MultiSelect = false;
            propertyDataGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            propertyDataGrid.AllowUserToResizeColumns = false;
            propertyDataGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            propertyDataGrid.AllowUserToResizeRows = false;
            propertyDataGrid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            propertyDataGrid.RowHeadersVisible = false;
            propertyDataGrid.ScrollBars = ScrollBars.Vertical;
            propertyDataGrid.Width = 380;
            // Rows[0] here is the placeholder new row the grid keeps while AllowUserToAddRows is
            // still true, so the height works out to 20 of its row heights. Turning
            // AllowUserToAddRows off must stay last, or the Rows[0] lookups would fail.
            propertyDataGrid.Height = propertyDataGrid.Rows[0].Height * 20;
            propertyDataGrid.MaximumSize = new Size(430, propertyDataGrid.Rows[0].Height * 20);
            propertyDataGrid.ReadOnly = true;
            this.Width = 300;
            this.Height = 530;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            // No border, because GetInstance embeds the form in a dockable window.
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            propertyDataGrid.Rows[0].Selected = false;
            propertyDataGrid.AllowUserToAddRows = false;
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
            this.propertyDataGrid = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.propertyDataGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // propertyDataGrid
            // 
            this.propertyDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.propertyDataGrid.Location = new System.Drawing.Point(-1, 0);
            this.propertyDataGrid.Name = "propertyDataGrid";
            this.propertyDataGrid.Size = new System.Drawing.Size(706, 475);
            this.propertyDataGrid.TabIndex = 0;
            // 
            // PVEProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(717, 516);
            this.Controls.Add(this.propertyDataGrid);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "PVEProperties";
            this.Text = "PVEProperties";
            ((System.ComponentModel.ISupportInitialize)(this.propertyDataGrid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
