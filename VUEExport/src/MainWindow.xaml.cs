/*
 * Lists the input files of a chosen source folder and exports each checked one to a .vue file in a
 * destination folder, through native calls. Files with .pv and .pvdb extensions form group 0 and
 * .tk, .tkdb and .tki files form group 1, shown in a grouped, sortable list with check boxes. A
 * second list holds one color per element name; its values are read from and written to the
 * current user's registry under strRegString + "ElementColors", falling back to the built-in color
 * arrays. Source and destination histories live in two stacks that UpdateList reorders and
 * BuildHomeMenu turns into home menu entries. The constructor loads paths, histories, sort state
 * and column widths, and SetRegistryData saves them again. UserMessages collects the status lines
 * shown to the user, and several handlers remove older lines by type before adding new ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using Intergraph.UX.WPF.Toolkit;
using WF = System.Windows.Forms;
using System.Windows.Documents;
using Telerik.Windows.Controls.Docking;
using Microsoft.Win32;
using System.Diagnostics;

namespace VUEExport
{
    public partial class MainWindow
    {
        /// <summary>
        /// Created in the constructor before the first BuildHomeMenu call, which copies this
        /// reference into every Recent Source menu item; the item's CommandParameter is the folder
        /// path passed on to RecentSourceList_SelectionChanged.
        /// </summary>
        public ICommand UpdateSource { get; private set; }
        /// <summary>
        /// Same as UpdateSource but for Recent Destination items; the chosen path goes to
        /// RecentDestinationList_SelectionChanged.
        /// </summary>
        public ICommand UpdateDestination { get; private set; }

        /// <summary>
        /// Bound to the Exit menu item, which saves settings through Exit_Click before closing.
        /// </summary>
        public ICommand ExitApplication { get; private set; }

        /// <summary>
        /// Set by UpdateListItems when the source folder holds at least one .pv or .pvdb file. It
        /// decides whether the ElementNames rows appear in the color list and whether the color
        /// handlers touch them. UpdateListItems returns early for an empty or missing folder, so
        /// the previous value stays in that case.
        /// </summary>
        public bool HasPVEliteFiles { get; set; }
        /// <summary>
        /// Set by UpdateListItems when the source folder holds any .tk, .tkdb or .tki file; it
        /// controls the TANKInputNames rows the same way HasPVEliteFiles controls the ElementNames
        /// rows.
        /// </summary>
        public bool HasTankFiles { get; set; }
        /// <summary>
        /// Wraps the private UxtMessages field; DataContext is the window itself, so XAML bindings
        /// reach the messages through this property.
        /// </summary>
        public ObservableCollection<UxtMessage> UserMessages
        {
            get { return UxtMessages; }
            set { UxtMessages = value; }
        }
        
        /// <summary>
        /// Registry key handle shared by most methods. Each use reassigns it through CreateSubKey,
        /// which opens the key or creates it empty, so a first run reads missing values as null
        /// instead of failing.
        /// </summary>
        private RegistryKey rk;
        /// <summary>
        /// Property name, not header text, of the column the list is sorted by (for example
        /// "FileName"). It is null until the first successful Sort and is saved as the "Header"
        /// value.
        /// </summary>
        private string _lastHeaderClicked;
        /// <summary>
        /// Starts as Ascending, the enum's default value, and is saved as its name ("Ascending" or
        /// "Descending").
        /// </summary>
        private ListSortDirection _lastDirection;
        private ICollectionView myDataView;
        private ObservableCollection<UxtMessage> UxtMessages;

        /// <summary>
        /// Most recent folder on top. The constructor pushes File9 down to File0, so File0 ends on
        /// top, and SetRegistryData enumerates from the top and writes File0 first; the order
        /// therefore survives a restart.
        /// </summary>
        private Stack<string> SourcePlaces = new Stack<string>();
        private Stack<string> DestinationPlaces = new Stack<string>();

        /// <summary>
        /// Scratch buffer for UpdateList; its initial fifteen empty slots are replaced by the
        /// stack's contents on first use.
        /// </summary>
        string[] stringArray = new string[15];

        /// <summary>
        /// Root key for this tool's own settings; the subkeys Settings, RecentSource,
        /// RecentDestination and ElementColors are appended to it.
        /// </summary>
        private string strRegString = @"Software\Intergraph CAS\PVElite\2017\VUEExport\";
        /// <summary>
        /// Read only by PVElite_Colors, which looks up PVElementNames values under this key to
        /// import colors.
        /// </summary>
        private string strPVRegString = @"Software\Intergraph CAS\PVElite\2017\Options\";
        /// <summary>
        /// Read only by PVElite_Colors, which looks up TKInputNames values under this key.
        /// </summary>
        private string strTKRegString = @"Software\Intergraph CAS\TANK\2016\Options\";

        /// <summary>
        /// Rebuilt by every UpdateListItems call and bound as listView's ItemsSource; Sort sorts
        /// its default view.
        /// </summary>
        private List<MyFileItem> FilesList;
        /// <summary>
        /// Rows of the color list, ElementNames rows first and then TANKInputNames rows. The color
        /// handlers reach rows by that index order.
        /// </summary>
        private List<ColorItem> DetailsColorList;

        /// <summary>
        /// Row labels and registry value names for the .pv family. These 24 entries match by index
        /// with ElementColors and PVElementNames.
        /// </summary>
        private string[] ElementNames = {"Cylinders", "Elliptical Head", "Torispherical Head", "Hemi Head",
                                                "Conical", "Welded Flat", "Flange", "Skirt", "Appendix 9 Jacket",
                                                "Bar Stiffener", "Clip", "Expansion Joint", "Floating Head", "Tubesheet",
                                                "Radial Nozzle", "Hillside Nozzle", "Insulation", "Lugs", "Structural Legs",
                                                "Pipe Legs", "Platforms", "Saddles", "Structural Rings", "Basering" };

        /// <summary>
        /// Default color per ElementNames entry, used when the ElementColors key holds no value for
        /// that name and by ResetAll_Click.
        /// </summary>
        private Color[] ElementColors = { Color.FromRgb(255, 51, 0), Color.FromRgb(0, 102, 0), Color.FromRgb(51, 153, 102), Color.FromRgb(0, 153, 153),
                                                    Color.FromRgb(51, 153, 255), Color.FromRgb(153, 204, 255), Color.FromRgb(102, 0, 255), Color.FromRgb(102, 204, 255),
                                                    Color.FromRgb(139, 69, 19), Color.FromRgb(0, 255, 0), Color.FromRgb(255, 211, 155), Color.FromRgb(34, 115, 249), 
                                                    Color.FromRgb(193, 255, 193), Color.FromRgb(205, 127, 50), Color.FromRgb(0, 255, 0), Color.FromRgb(128, 0, 0), 
                                                    Color.FromRgb(255, 0, 255), Color.FromRgb(231, 148, 141), Color.FromRgb(128, 0, 0), Color.FromRgb(0, 255, 0), 
                                                    Color.FromRgb(0, 255, 255), Color.FromRgb(128, 0, 0), Color.FromRgb(128, 0, 0), Color.FromRgb(195, 195, 195) };

        /// <summary>
        /// Value names read by PVElite_Colors, by index: entry i supplies the color of
        /// ElementNames[i], so "Nozzle Color" at index 14 feeds "Radial Nozzle". The last two
        /// entries are identical, so Structural Rings and Basering import the same value.
        /// </summary>
        private string[] PVElementNames = {"Cylinder Color", "Ellipse Color", "Torisphere Color", "Sphere Color",
                                                "Cone Color", "Welded Flat Color", "Body Flange Color", "Skirt Color", 
                                                "Appendix9Jacket Color", "Bar Ring Color", "Clip Color", "Expansion Joint Color",
                                                "FloatingHead Color", "Tubesheet Color", "Nozzle Color", "Hillside Nozzle Color",
                                                "Insulation Color", "Lug Color", "Leg Color", "Pipe Leg Color", "Platform Color",
                                                "Saddle Color", "Base Ring Color", "Base Ring Color"};

        /// <summary>
        /// Row labels and registry value names for the .tk family, matching TKInputNames and
        /// TankInputColors by index.
        /// </summary>
        private string[] TANKInputNames = { "Shell Plate", "Roof", "Nozzles", "Insulation" };
        private string[] TKInputNames = { "Shell Course Color", "Roof Color", "Nozzle Color", "Insulation Color" };
        private Color[] TankInputColors = { Color.FromRgb(192, 192, 192), Color.FromRgb(34, 115, 249), Color.FromRgb(0, 102, 255), Color.FromRgb(255, 0, 255) };

        /// <summary>
        /// The order matters here. UserMessages must exist before UpdateListItems, because that
        /// call reaches SetStatus through UnCheckAll and EnableExportBtn. The commands must exist
        /// before BuildHomeMenu copies them into the menu items.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            var userPreferences = new UserPreferences();
            // Window size, position and state come from a new UserPreferences; SetRegistryData
            // stores the same fields through one on save.
            this.Height = userPreferences._windowHeight;
            this.Width = userPreferences._windowWidth;
            this.Top = userPreferences._windowTop;
            this.Left = userPreferences._windowLeft;
            this.WindowState = userPreferences._windowState;

            UserMessages = new ObservableCollection<UxtMessage>();
            
            // Makes the window its own binding source, so XAML bindings resolve to properties such
            // as UserMessages and the Has...Files flags.
            DataContext = this;

            rk = Registry.CurrentUser.CreateSubKey(strRegString + "Settings");
            string strValue = (string)(rk.GetValue("SourceFolderPath"));
            // A saved folder is loaded and listed at once. UpdateListItems itself returns when the
            // folder is empty or no longer exists, so a stale path only fills the text box.
            if (strValue != "")
            {
                SourceFolderPath.Text = strValue;
                // At this point _lastHeaderClicked is still null, so the Sort call inside
                // UpdateListItems returns without effect; the saved sort is applied further down.
                UpdateListItems();
            }

            rk = Registry.CurrentUser.CreateSubKey(strRegString + "Settings");
            strValue = (string)(rk.GetValue("DestinationFolderPath"));
            if (strValue != "")
            {
                DestinationFolderPath.Text = strValue;
            }      

            //Reading back source recent file history from registry
            string regString = strRegString + "RecentSource";
            // A missing FileN value reads as null and is skipped, so a history shorter than ten
            // entries loads without gaps.
            rk = Registry.CurrentUser.CreateSubKey(regString);
            //Loop to read the last 10 history items from Registry Hive
            for (int i = 9; i >= 0; i--)
            {
                strValue = (string)(rk.GetValue("File" + i.ToString()));
                if (strValue != null)
                    SourcePlaces.Push(strValue);
            }

            //Reading back destination recent file history from registry
            regString = strRegString + "RecentDestination";
            rk = Registry.CurrentUser.CreateSubKey(regString);
            //Loop to read the last 10 history items from Registry Hive
            for (int i = 9; i >= 0; i--)
            {
                strValue = (string)(rk.GetValue("File" + i.ToString()));
                if (strValue != null)
                    DestinationPlaces.Push(strValue);
            }

            regString = strRegString + "Settings";
            rk = Registry.CurrentUser.CreateSubKey(regString);

            // The check box state was saved as a boolean, which the registry keeps as the text
            // "True" or "False". Convert.ToBoolean turns a missing value (null) into false, so the
            // box stays cleared on first run.
            if (Convert.ToBoolean(rk.GetValue("FolderChecked")))
            {
                DestSourceChck.IsChecked = Convert.ToBoolean(rk.GetValue("FolderChecked"));
                // With the box checked, the destination always mirrors the source, even if the
                // saved destination path differs.
                if (SourceFolderPath.Text != DestinationFolderPath.Text)
                    DestinationFolderPath.Text = SourceFolderPath.Text;
            }
            
            if (rk.GetValue("StatusWidth") != null)
                ((listView.View as GridView).Columns[1]).Width = Convert.ToDouble(rk.GetValue("StatusWidth"));

            if (rk.GetValue("Type") != null)
                ((listView.View as GridView).Columns[2]).Width = Convert.ToDouble(rk.GetValue("Type"));

            if (rk.GetValue("FileNameWidth") != null)
                ((listView.View as GridView).Columns[3]).Width = Convert.ToDouble(rk.GetValue("FileNameWidth"));

            if (rk.GetValue("SizeWidth") != null)
                ((listView.View as GridView).Columns[4]).Width = Convert.ToDouble(rk.GetValue("SizeWidth"));

            if (rk.GetValue("ModifiedWidth") != null)
                ((listView.View as GridView).Columns[5]).Width = Convert.ToDouble(rk.GetValue("ModifiedWidth"));

            // Falls back to sorting by file name. Any Direction value other than "Ascending",
            // including a missing one, sorts descending.
            string strHeader = (string)(rk.GetValue("Header"));
            if (strHeader == null)
                strHeader = "FileName";
            string strdirction = (string)(rk.GetValue("Direction"));
            if (strdirction == "Ascending")
                Sort(strHeader, ListSortDirection.Ascending);
            else
                Sort(strHeader, ListSortDirection.Descending);

            // Only the handle opened last, the Settings key, is closed here.
            rk.Close();
     
            UpdateSource = new RelayCommand<string>(SourceName =>
            {
                RecentSourceList_SelectionChanged(SourceName);
            });

            UpdateDestination = new RelayCommand<string>(DestnName =>
            {
                RecentDestinationList_SelectionChanged(DestnName);
            });

            ExitApplication = new RelayCommand(() =>
            {
                Exit_Click();
            });

            // Builds the first home menu from the loaded histories; UpdateList rebuilds it
            // whenever a history changes.
            BuildHomeMenu();
        }
        /// <summary>
        /// Lets the user pick a new source folder. The old folder goes into the history first, then
        /// the list and color rows are rebuilt for the new one.
        /// </summary>
        private void Button_Click_BrowseSource(object sender, RoutedEventArgs e)
        {
            WF.FolderBrowserDialog folderDialog = new System.Windows.Forms.FolderBrowserDialog();

            folderDialog.Description = "Browse for Source Folder";
            folderDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;

            WF.DialogResult result = folderDialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // Records the folder being replaced, so the history holds previous folders and the
                // current one enters it only when it is replaced in turn.
                UpdateList(SourceFolderPath.Text, SourcePlaces);

                //Store the latest folder in Registry Hive
                string strLatestPath = folderDialog.SelectedPath;
                // Writes the path to its own SourceFolderPath subkey. The constructor reads the
                // Settings subkey, which SetRegistryData updates on close.
                rk = Registry.CurrentUser.CreateSubKey(strRegString + "SourceFolderPath");
                rk.SetValue("SourceFolderPath", strLatestPath);
                rk.Close();

                SourceFolderPath.Text = strLatestPath;
                // Keeps the destination mirrored while the same-folder box is checked.
                if ((bool)(DestSourceChck.IsChecked))
                {
                    DestinationFolderPath.Text = strLatestPath;
                }
                // The file list is rebuilt first because it sets HasPVEliteFiles and HasTankFiles,
                // which UpdateColorsList reads to decide which color rows to build.
                UpdateListItems();
                UpdateColorsList();
            }
        }

        /// <summary>
        /// Rebuilds FilesList by scanning the source folder for five extensions in a fixed order:
        /// .pv, .pvdb, .tk, .tkdb, .tki. Each item gets IsPVElite 0 for the first two extensions
        /// and 1 for the rest, and that value is the grouping key of the list view. Every rebuild
        /// leaves all check boxes cleared.
        /// </summary>
        private void UpdateListItems()
        {
            if (SourceFolderPath.Text == "")
                return;
            if (!Directory.Exists(SourceFolderPath.Text))
                return;

            string[] strFile = Directory.GetFiles(SourceFolderPath.Text, "*.pv");
            // The .pv scan sets the flag outright and the .pvdb scan can only raise it, so either
            // extension alone is enough to mark the folder.
            if (strFile.Length > 0)
                HasPVEliteFiles = true;
            else
                HasPVEliteFiles = false;

            FilesList = new List<MyFileItem>();
            // Counts from 1 and indexes with n - 1, so every path in the array is visited exactly
            // once.
            for (int n = 1; n <= strFile.Length; n++)
            {
                FileInfo objFI = new FileInfo(strFile[n - 1]);
                string filename = Path.GetFileName(strFile[n - 1]);
                // Length is a long, so the division is integer division before the value becomes a
                // float. A 1500-byte file shows 1, and any file under 1024 bytes shows 0.
                float filesize = objFI.Length / 1024;
                MyFileItem FileData = new MyFileItem();
                FileData.FileName = filename;
                FileData.FileSize = filesize.ToString();
                FileData.IsChecked = false;
                FileData.Modified = objFI.LastWriteTime.ToString();
                // Group 0 collects the .pv and .pvdb items.
                FileData.IsPVElite = 0;
                FilesList.Add(FileData);
            }

            strFile = Directory.GetFiles(SourceFolderPath.Text, "*.pvdb");
            if (!HasPVEliteFiles && strFile.Length > 0)
                HasPVEliteFiles = true;
            for (int n = 1; n <= strFile.Length; n++)
            {
                FileInfo objFI = new FileInfo(strFile[n - 1]);
                string filename = Path.GetFileName(strFile[n - 1]);
                float filesize = objFI.Length / 1024;
                MyFileItem FileData = new MyFileItem();
                FileData.FileName = filename;
                FileData.FileSize = filesize.ToString();
                FileData.IsChecked = false;
                FileData.Modified = objFI.LastWriteTime.ToString();
                FileData.IsPVElite = 0;
                FilesList.Add(FileData);
            }

            // Same two-step flag logic as for .pv: the .tk scan sets HasTankFiles, and the .tkdb
            // and .tki scans can only raise it.
            strFile = Directory.GetFiles(SourceFolderPath.Text, "*.tk");
            if (strFile.Length > 0)
                HasTankFiles = true;
            else
                HasTankFiles = false;
            for (int n = 1; n <= strFile.Length; n++)
            {
                FileInfo objFI = new FileInfo(strFile[n - 1]);
                string filename = Path.GetFileName(strFile[n - 1]);
                float filesize = objFI.Length / 1024;
                MyFileItem FileData = new MyFileItem();
                FileData.FileName = filename;
                FileData.FileSize = filesize.ToString();
                FileData.IsChecked = false;
                FileData.Modified = objFI.LastWriteTime.ToString();
                // Group 1 collects the .tk, .tkdb and .tki items.
                FileData.IsPVElite = 1;
                FilesList.Add(FileData);
            }

            strFile = Directory.GetFiles(SourceFolderPath.Text, "*.tkdb");
            if (!HasTankFiles && strFile.Length > 0)
                HasTankFiles = true;
            for (int n = 1; n <= strFile.Length; n++)
            {
                FileInfo objFI = new FileInfo(strFile[n - 1]);
                string filename = Path.GetFileName(strFile[n - 1]);
                float filesize = objFI.Length / 1024;
                MyFileItem FileData = new MyFileItem();
                FileData.FileName = filename;
                FileData.FileSize = filesize.ToString();
                FileData.IsChecked = false;
                FileData.Modified = objFI.LastWriteTime.ToString();
                FileData.IsPVElite = 1;
                FilesList.Add(FileData);
            }

            strFile = Directory.GetFiles(SourceFolderPath.Text, "*.tki");
            if (!HasTankFiles && strFile.Length > 0)
                HasTankFiles = true;
            for (int n = 1; n <= strFile.Length; n++)
            {
                FileInfo objFI = new FileInfo(strFile[n - 1]);
                string filename = Path.GetFileName(strFile[n - 1]);
                float filesize = objFI.Length / 1024;
                MyFileItem FileData = new MyFileItem();
                FileData.FileName = filename;
                FileData.FileSize = filesize.ToString();
                FileData.IsChecked = false;
                FileData.Modified = objFI.LastWriteTime.ToString();
                FileData.IsPVElite = 1;
                FilesList.Add(FileData);
            }
            
            // Each rebuild binds a new list, whose default view starts without groups, so adding
            // the group description below does not stack up across refreshes.
            listView.ItemsSource = FilesList;
            // Clears any selection carried over from the previous list, so the next click raises
            // SelectionChanged again.
            listView.SelectedItems.Clear();

            CollectionView view = (CollectionView)CollectionViewSource.GetDefaultView(listView.ItemsSource);
            PropertyGroupDescription groupDescription = new PropertyGroupDescription("IsPVElite");
            view.GroupDescriptions.Add(groupDescription);

            // Resets check boxes and the Export button state, then reapplies the last sort; that
            // Sort call does nothing until a column has been sorted once.
            UnCheckAll();
            Sort(_lastHeaderClicked, _lastDirection);
        }

        /// <summary>
        /// Picks a new destination folder and pushes the replaced one into DestinationPlaces. The
        /// Browse button is disabled while the same-folder box is checked, so this path runs only
        /// with the box cleared.
        /// </summary>
        private void Button_Click_BrowseDestination(object sender, RoutedEventArgs e)
        {
            WF.FolderBrowserDialog folderDialog = new System.Windows.Forms.FolderBrowserDialog();

            folderDialog.Description = "Browse for Destination Folder";
            folderDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;

            WF.DialogResult result = folderDialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                UpdateList(DestinationFolderPath.Text, DestinationPlaces);

                // Store the latest folder in Registry Hive
                string strLatestPath = folderDialog.SelectedPath;
                // As for the source, the path goes to its own subkey; the Settings copy is written
                // on close by SetRegistryData.
                rk = Registry.CurrentUser.CreateSubKey(strRegString + "DestinationFolderPath");
                rk.SetValue("DestinationFolderPath", strLatestPath);
                rk.Close();

                DestinationFolderPath.Text = strLatestPath;
            }
        }

        /// <summary>
        /// Checks every visible file. SetStatus(2) runs once per item, but SetStatus removes
        /// earlier Information messages, so only one remains; an empty list adds no status at all.
        /// </summary>
        private void RibbonButton_Click_SelectAll(object sender, RoutedEventArgs e)
        {
            foreach (MyFileItem FileData in listView.Items)
            {
                FileData.IsChecked = true;
                SetStatus(2);
            }
        }

        /// <summary>
        /// Maps a status code to a message and message type: 1 success, 2 information, 3 error, 4
        /// warning, 5 pending, and any other code a default pending text. Only Information messages
        /// replace older ones of the same type; other types accumulate unless the caller removes
        /// them, as EnableExportBtn does for Pending and the export does for Error.
        /// </summary>
        private void SetStatus(int i)
        {
            string strTag="";
            UxtMessageType type;

            switch (i)
            {
                case 1:
                    strTag = "File Export Complete.";
                    type = UxtMessageType.Success;
                    break;
                case 2:
                    strTag = "Click on the Export button to export the selected files.";
                    type = UxtMessageType.Information;
                    break;
                case 3:
                    strTag = "Please uncheck the Destination Folder same as Source Folder check box and then select path from Recent Destination menu";
                    type = UxtMessageType.Error;
                    break;
                case 4:
                    strTag = "Unable to export one or more files.";
                    type = UxtMessageType.Warning;
                    break;
                case 5:
                    strTag = "Select any of the files to enable the Export button";
                    type = UxtMessageType.Pending;
                    break;
                default:
                    strTag = "Select the files to enable the Export button";
                    type = UxtMessageType.Pending;
                    break;
            }
            if (type == UxtMessageType.Information)
            {
                // The query is lazy, so Count and every ElementAt run it again against the current
                // collection. Walking from the last match down keeps lower positions valid. For
                // example, with three matches, positions 2, 1 and 0 are removed in turn as the
                // match count falls from 3 to 1.
                var items = UserMessages.OfType<UxtMessage>().Where(UserMessages => UserMessages.Type == UxtMessageType.Information);
                for (int n = items.Count() - 1; n >= 0; n--)
                {
                    UserMessages.Remove(items.ElementAt(n));
                }
            }
            UserMessages.Add(new UxtMessage()
            {
                Content = strTag,
                Type = type
            });
        }

        private void RibbonButton_Click_UnSelectAll(object sender, RoutedEventArgs e)
        {
            UnCheckAll();
        }

        /// <summary>
        /// Runs from a Recent Source menu item. The current folder is pushed into the history, then
        /// the chosen one becomes the source and the list and colors are rebuilt. The chosen entry
        /// stays in the history where it was until it is replaced in turn.
        /// </summary>
        private void RecentSourceList_SelectionChanged(string Source)
        {
            UpdateList(SourceFolderPath.Text, SourcePlaces);
            SourceFolderPath.Text = Source;
            UpdateListItems();
            if ((bool)(DestSourceChck.IsChecked))
            {
                DestinationFolderPath.Text = Source;
            }
            UpdateColorsList();
        }      

        private void RecentDestinationList_SelectionChanged(string Destn)
        {
            // While the destination mirrors the source, a recent destination cannot be chosen;
            // status 3 tells the user to clear the box first.
            if ((bool)(DestSourceChck.IsChecked))
            {
                SetStatus(3);
                return;
            }
            UpdateList(DestinationFolderPath.Text, DestinationPlaces);
            DestinationFolderPath.Text = Destn;
        }

        /// <summary>
        /// Saves settings whenever the window closes. Exit_Click and Done_Click also call
        /// SetRegistryData before Close, so on those paths the same values are written twice.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            SetRegistryData();
            base.OnClosing(e);
        }

        /// <summary>
        /// Writes both histories (top first, as File0 upward, at most ten each), the folder paths,
        /// the check box state, the swatch color, the sort state and the column widths, then the
        /// window geometry.
        /// </summary>
        private void SetRegistryData()
        {
            int i = 0;
            string regString = strRegString + "RecentSource";
            rk = Registry.CurrentUser.CreateSubKey(regString);
            // Stack enumeration starts at the top, so File0 holds the most recent folder, which is
            // the order the constructor's reverse loop expects.
            foreach (string strSrc in SourcePlaces)
            {
                rk.SetValue("File" + i.ToString(), strSrc);
                i++;
                // Only the last 10 history strings shall be written to Registry Hive
                if (i >= 10)
                    break;
            }
            i = 0;
            regString = strRegString + "RecentDestination";
            rk = Registry.CurrentUser.CreateSubKey(regString);
            foreach (string strDestn in DestinationPlaces)
            {
                rk.SetValue("File" + i.ToString(), strDestn);
                i++;
                // Only the last 10 history strings shall be written to Registry Hive
                if (i >= 10)
                    break;
            }

            rk = Registry.CurrentUser.CreateSubKey(strRegString + "Settings");
            rk.SetValue("SourceFolderPath", SourceFolderPath.Text);
            rk = Registry.CurrentUser.CreateSubKey(strRegString + "Settings");
            rk.SetValue("DestinationFolderPath", DestinationFolderPath.Text);
            rk = Registry.CurrentUser.CreateSubKey(strRegString + "Settings");
            rk.SetValue("FolderChecked", DestSourceChck.IsChecked);
            rk = Registry.CurrentUser.CreateSubKey(strRegString + "Settings");
            // A brush is stored through its text form, "#AARRGGBB" for a SolidColorBrush, which
            // UpdateColorsList parses back with ColorConverter.
            rk.SetValue("SingleColor", SingleColorFill.Fill);

            if (_lastHeaderClicked != null)
                rk.SetValue("Header", _lastHeaderClicked);
            // The enum is stored under its name, matching the constructor's comparison with
            // "Ascending".
            rk.SetValue("Direction", _lastDirection);
            // These value names match what the constructor reads into columns 1 to 5; "Type" holds
            // the width of the ProductTag column.
            rk.SetValue("StatusWidth", ExportStatus.ActualWidth);
            rk.SetValue("Type", ProductTag.ActualWidth);
            rk.SetValue("FileNameWidth", FileName.ActualWidth);
            rk.SetValue("SizeWidth", nFileSize.ActualWidth);
            rk.SetValue("ModifiedWidth", LastModified.ActualWidth);

            rk.Close();

            var userPreferences = new UserPreferences {_windowHeight = this.Height, _windowWidth = this.Width, _windowTop = this.Top, _windowLeft = this.Left, _windowState = this.WindowState};
            userPreferences.Save();
        }
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.VUEExport.Close();
        }

        /// <summary>
        /// Exports every checked file. It first makes sure a destination exists and clears earlier
        /// error messages. Then each file is resolved in the source folder, converted if needed,
        /// version-checked and written as .vue in the destination. Each item's IsFileExported gets
        /// the native result, or 0 on failure.
        /// </summary>
        private void RibbonButton_Click_Export(object sender, RoutedEventArgs e)
        {
            string strSrc, strDestn;
            int n = 0;
            // An empty destination falls back to the source folder, and the same-folder box is
            // checked so the two stay linked afterwards.
            if ((DestinationFolderPath.Text == ""))
            {
                MessageBox.Show("VUE Files will be exported to Source Folder Location"); 
                //Destination Folder is same as Source Directory path
                DestSourceChck.IsChecked = true;
                DestinationFolderPath.Text = SourceFolderPath.Text;
            }
            // CreateDirectory also creates any missing parent folders of the path.
            if (!Directory.Exists(DestinationFolderPath.Text))
            {
                //Ceate the specified foler if it does not exist
                Directory.CreateDirectory(DestinationFolderPath.Text);
            }
            this.Cursor = Cursors.Wait;

            // Removes the previous run's Error messages, using the same lazy back-to-front removal
            // as SetStatus, so only errors from this run remain.
            var items = UserMessages.OfType<UxtMessage>().Where(UserMessages => UserMessages.Type == UxtMessageType.Error);
            for (int cnt = items.Count() - 1; cnt >= 0; cnt--)
            {
                UserMessages.Remove(items.ElementAt(cnt));
            }

            foreach (MyFileItem FileData in listView.Items)
            {
                if (FileData.IsChecked == true)
                {
                    strSrc = SourceFolderPath.Text + "\\";
                    strSrc += FileData.FileName;
                    if (!File.Exists(strSrc))
                    {
                        n = 0;
                        UserMessages.Add(new UxtMessage()
                        {
                            Content = "File not found in PV Elite File Folder location.",
                            Type = UxtMessageType.Error
                        });
                    }
                    else
                    {
                        strDestn = DestinationFolderPath.Text + "\\";
                        strDestn += FileData.FileName;
                        // Keeps the file name and swaps the extension, so job.pvdb in the
                        // destination folder becomes job.vue.
                        strDestn = Path.ChangeExtension(strDestn, ".vue");
                        strSrc = SourceFolderPath.Text + "\\";
                        strSrc += FileData.FileName;
                        string filext = Path.GetExtension(strSrc);
                        string strFile = strSrc;
                        // For .pv and .tk files, CompressJob is called on the source and the
                        // export then reads the file with "db" appended: job.pv becomes job.pvdb
                        // and job.tk becomes job.tkdb. The .pvdb, .tkdb and .tki files go to the
                        // version check unchanged.
                        if (filext == ".pv" || filext == ".tk")
                        {
                            CompressJob(strSrc);
                            strFile = strSrc + "db";
                        }
                        // Only a version check result of 1 lets the file be exported; any other
                        // result adds an error message and marks the item 0.
                        if (ECheckForFileVersion(strFile) == 1)
                            n = ExportWrite(strFile, strDestn);
                        else
                        {
                            UserMessages.Add(new UxtMessage()
                            {
                                Content = "Please save " + FileData.FileName + " in PVElite 2016 or later and reattempt the export.",
                                Type = UxtMessageType.Error
                            });
                            n = 0;
                        }
                    }
                    // The Status column shows this value, and sorting by Status uses the
                    // IsFileExported property.
                    FileData.IsFileExported = n;
                }
            }
            this.Cursor = Cursors.Arrow;
            // n holds only the result of the last checked file. When nothing was checked it stays
            // 0 and no completion status is added.
            if (n == 0)
                return;
                SetStatus(1);
        }

        /// <summary>
        /// Native export entry point, called with the cdecl convention; both paths are marshalled
        /// as ANSI BSTRs. The int it returns becomes the item's IsFileExported value.
        /// </summary>
        [DllImport("VUEWrite.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern int ExportWrite([MarshalAs(UnmanagedType.AnsiBStr)] string pvFile, [MarshalAs(UnmanagedType.AnsiBStr)] string vuefile);

        /// <summary>
        /// Native version check, returning 1 for a file that may be exported.
        /// </summary>
        [DllImport("VUEWrite.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern int ECheckForFileVersion([MarshalAs(UnmanagedType.AnsiBStr)] string pvFile);

        /// <summary>
        /// Native call made on .pv and .tk sources before their "db" file is exported.
        /// </summary>
        [DllImport("PVZip.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern int CompressJob([MarshalAs(UnmanagedType.AnsiBStr)] string FileName);

        private void VUEExport_HelpClicked(object sender, EventArgs e)
        {
            DisplayHelp();
        }
        /// <summary>
        /// Opens the help file matching the HelpLanguage value in the current user's registry. The
        /// path is built by replacing the process's exe name in this assembly's full path with a
        /// relative help path. For example, C:\App\VUEExport.exe becomes
        /// C:\App\Help\1033\VUEFileExporter.chm. That replacement only works when the process name
        /// equals the assembly file name. A missing help file is silently ignored.
        /// </summary>
        private void DisplayHelp()
        {
            String strLanguage;
            RegistryKey rk;
            string strRegPath = @"Software\Intergraph CAS\PVElite\2017";
            rk = Registry.CurrentUser.CreateSubKey(strRegPath);
            String strHelpfile = "";
            strLanguage = (string)(rk.GetValue("HelpLanguage"));
            String rExePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            String rExeName = System.Diagnostics.Process.GetCurrentProcess().ProcessName + ".exe";
            if (strLanguage == "1041")
                strHelpfile = rExePath.Replace(rExeName, @"Help\1041\VUEFileExporter.chm");
            else
                strHelpfile = rExePath.Replace(rExeName, @"Help\1033\VUEFileExporter.chm");

            if (File.Exists(strHelpfile))
            {
                // Starting a .chm path opens it with the program associated with that file type.
                Process.Start(strHelpfile);
            }

        }

        private void RibbonButton_Click_Colors(object sender, RoutedEventArgs e)
        {
            UpdateColorsList();
        }

        /// <summary>
        /// Rebuilds the color rows: ElementNames rows when HasPVEliteFiles is set, then
        /// TANKInputNames rows when HasTankFiles is set. Each row uses the color stored under its
        /// name in the ElementColors key, or the default from the matching array. Afterwards it
        /// loads the single-color swatch from Settings and groups the rows by their Grouping text.
        /// </summary>
        private void UpdateColorsList()
        {
            DetailsColorList = new List<ColorItem>();
            string strPath = strRegString + "ElementColors";
            rk = Registry.CurrentUser.CreateSubKey(strPath);
            
            if (HasPVEliteFiles)
            {
                for (int i = 0; i < ElementNames.Count(); i++)
                {
                    Color strColor;
                    // Stored colors are the text form Color.ToString produces, "#AARRGGBB", which
                    // ColorConverter parses back into a Color.
                    if (rk.GetValue(ElementNames[i]) != null)
                        strColor = (Color)ColorConverter.ConvertFromString((string)rk.GetValue(ElementNames[i]));
                    else
                        strColor = ElementColors[i];

                    ColorItem ColorData = new ColorItem();
                    ColorData.Name = ElementNames[i];
                    // Display text is "R,G,B" with decimal bytes; the default Cylinders row reads
                    // "255,51,0".
                    ColorData.Color = strColor.R.ToString() + "," + strColor.G.ToString() + "," + strColor.B.ToString();
                    ColorData.ColorFill = new SolidColorBrush(strColor);
                    ColorData.Grouping = "PV Elite";
                    DetailsColorList.Add(ColorData);
                }
            }
            if (HasTankFiles)
            {
                for (int i = 0; i < TANKInputNames.Count(); i++)
                {
                    Color strColor;
                    if (rk.GetValue(TANKInputNames[i]) != null)
                        strColor = (Color)ColorConverter.ConvertFromString((string)rk.GetValue(TANKInputNames[i]));
                    else
                        strColor = TankInputColors[i];

                    ColorItem ColorData = new ColorItem();
                    ColorData.Name = TANKInputNames[i];
                    ColorData.Color = strColor.R.ToString() + "," + strColor.G.ToString() + "," + strColor.B.ToString();
                    ColorData.ColorFill = new SolidColorBrush(strColor);
                    ColorData.Grouping = "TANK";
                    DetailsColorList.Add(ColorData);
                }
            }
            // Row order is all ElementNames rows and then all TANKInputNames rows. ResetAll_Click,
            // PVElite_Colors, S3D_Colors and Apply_SingleColor find rows by this order, offsetting
            // tank rows by ElementNames.Count() when the first group is present.
            ColorlistView.ItemsSource = DetailsColorList;

            strPath = strRegString + "Settings";
            rk = Registry.CurrentUser.CreateSubKey(strPath);

             // Uses the saved swatch color if one exists, otherwise a fixed built-in color.
             if (rk.GetValue("SingleColor") != null)
                SingleColorFill.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString((string)rk.GetValue("SingleColor")));
             else
             {
                Color strColor = Color.FromRgb(122, 168, 245);
                SingleColorFill.Fill = new SolidColorBrush(strColor);
             }

            CollectionView view = (CollectionView)CollectionViewSource.GetDefaultView(ColorlistView.ItemsSource);
            PropertyGroupDescription groupDescription = new PropertyGroupDescription("Grouping");
            view.GroupDescriptions.Add(groupDescription);

            // Closes the Settings handle; the ElementColors handle opened above is replaced by
            // this one first.
            rk.Close();
        }

        /// <summary>
        /// Sets the color of the row whose button was clicked. The row is found through the
        /// button's DataContext and selected. The color comes from the editor when confirmed,
        /// otherwise from the row's current fill. The result updates the row's text and fill and is
        /// saved under the row's name in ElementColors.
        /// </summary>
        private void Browse_ColorDialog(object sender, RoutedEventArgs e)
        {
            object o = ((Button)sender).DataContext;
            int index = ColorlistView.Items.IndexOf(o);
            ColorlistView.SelectedIndex = index;
            ColorItem colorItem = (ColorItem)ColorlistView.SelectedItem;
            ColorEditor colorEditor = new ColorEditor();
            Color data;

            if ((bool)colorEditor.ShowDialog())
            {
                data = colorEditor.GetSelectedColor();
            }
            else if (colorItem != null)
            {
                Color col = colorItem.ColorFill.Color;
                // Rebuilding through FromRgb keeps red, green and blue and forces alpha to 255.
                data = Color.FromRgb(col.R, colorItem.ColorFill.Color.G, colorItem.ColorFill.Color.B);
            }
            else
            {
                if (HasPVEliteFiles && HasTankFiles)
                {
                    if (index > ElementColors.Count())
                        data = TankInputColors[index - ElementColors.Count()];
                    else 
                        data = ElementColors[index];
                }
                else if (HasPVEliteFiles)
                    data = ElementColors[index];
                else if (HasTankFiles)
                    data = TankInputColors[index];
                else 
                    return;
            }
            // Only an actual row is updated and saved; without one the chosen color is discarded.
            if (colorItem != null)
            {
                colorItem.Color = data.R.ToString() + "," + data.G.ToString() + "," + data.B.ToString();
                colorItem.ColorFill = new SolidColorBrush(data);
                // Makes the list view re-read the rows so the new text and fill appear.
                ColorlistView.Items.Refresh();

                rk = Registry.CurrentUser.CreateSubKey(strRegString + "ElementColors");
                // The Color is stored in its "#AARRGGBB" text form, the same format
                // UpdateColorsList parses.
                rk.SetValue(colorItem.Name, data);
                rk.Close();
            }         
        }
        
        /// <summary>
        /// Restores every visible row to its built-in default and saves those defaults to the
        /// ElementColors key. Each row is reached by selecting it by index, so the list's selection
        /// ends on the last row processed.
        /// </summary>
        private void ResetAll_Click(object sender, RoutedEventArgs e)
        {
            rk = Registry.CurrentUser.CreateSubKey(strRegString + "ElementColors");
            int listcount = 0;
            if (HasPVEliteFiles)
            {
                listcount = 0;
                for (; listcount < ElementNames.Count(); listcount++)
                {
                    ColorlistView.SelectedIndex = listcount;
                    ColorItem Itemnew = (ColorItem)ColorlistView.SelectedItem;
                    if (Itemnew != null)
                    {
                        Itemnew.Color = ElementColors[listcount].R.ToString() + "," + ElementColors[listcount].G.ToString() + "," + ElementColors[listcount].B.ToString();
                        Itemnew.ColorFill = new SolidColorBrush(ElementColors[listcount]);
                        rk.SetValue(Itemnew.Name, ElementColors[listcount]);
                    }
                }
            }
            if (HasTankFiles)
            {
                for (int arrayTankIndex = 0; arrayTankIndex < TANKInputNames.Count(); arrayTankIndex++)
                {
                    // listcount continues from the first loop: it is 24 after the ElementNames
                    // rows, or 0 when that group is absent, which matches the row layout
                    // UpdateColorsList builds.
                    ColorlistView.SelectedIndex = listcount++;
                    ColorItem Itemnew = (ColorItem)ColorlistView.SelectedItem;
                    if (Itemnew != null)
                    {
                        Itemnew.Color = TankInputColors[arrayTankIndex].R.ToString() + "," + TankInputColors[arrayTankIndex].G.ToString() + "," + TankInputColors[arrayTankIndex].B.ToString();
                        Itemnew.ColorFill = new SolidColorBrush(TankInputColors[arrayTankIndex]);
                        rk.SetValue(Itemnew.Name, TankInputColors[arrayTankIndex]);
                    }
                }
            }
            rk.Close();
            ColorlistView.Items.Refresh();
        }
        /// <summary>
        /// Runs from the Exit menu command: saves settings, then closes the window, which runs
        /// OnClosing.
        /// </summary>
        private void Exit_Click()
        {
            SetRegistryData();
            Close();
        }

        /// <summary>
        /// Clicking a row toggles the check box of every item with that file name, then refreshes
        /// the Export button. Clicking the already selected row raises no SelectionChanged, so it
        /// does not toggle again until another row is selected.
        /// </summary>
        private void listView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (listView.SelectedItem == null)
                return;
            
            string strLVSelection = (listView.SelectedItem as MyFileItem).FileName;
            foreach (MyFileItem FileData in listView.Items)
            {                     
                 if(FileData.FileName.Equals(strLVSelection))
                {
                    if(FileData.IsChecked)
                    {
                        FileData.IsChecked = false;
                    }
                    else
                    {
                        FileData.IsChecked = true;
                    }
                }
            }    
            EnableExportBtn();
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            EnableExportBtn();
        }

        /// <summary>
        /// Enables Export when any item is checked and shows status 2. Otherwise it adds the
        /// Pending prompt, but only when no Pending message is already present, so repeated calls
        /// do not stack prompts.
        /// </summary>
        void EnableExportBtn()
        {
            ExportBtn.IsEnabled = false;

            foreach (MyFileItem FileData in listView.Items)
            {
                if (FileData.IsChecked)
                {
                    ExportBtn.IsEnabled = true;
                    SetStatus(2);
                    break;
                }
            }

            if (!ExportBtn.IsEnabled)
            {
                var item = UserMessages.OfType<UxtMessage>().Where(UserMessages => UserMessages.Type == UxtMessageType.Pending);
                if (item.Count() <= 0)
                    SetStatus(5);
            }
        }
        /// <summary>
        /// Moves folderName to the top of a history stack and rebuilds the home menu. ToArray lists
        /// the stack top first; every copy of folderName is removed, and the rest are pushed back
        /// from the bottom up so their order is kept, skipping blank entries. For example,
        /// top-first [B, A, C] with A becomes [B, C] and then [A, B, C]. The stack has no size cap
        /// here; only ten entries are written on save.
        /// </summary>
        private void UpdateList(String folderName, Stack<string> List)
        {
            
            stringArray = List.ToArray();
            if (stringArray.Contains(folderName))
                stringArray = stringArray.Where(val => val != folderName).ToArray();
            List.Clear();
            for (int i = stringArray.Count() - 1; i >= 0; i--)
            {
                if (stringArray[i].Trim() != "")
                    List.Push(stringArray[i]);
            }

            List.Push(folderName);
            BuildHomeMenu();
        }  
        /// <summary>
        /// While the box is checked, the destination Browse button is disabled, the current
        /// destination is recorded in history, and the destination copies the source. With the box
        /// cleared, only the Browse button is re-enabled and the destination text is left as it is.
        /// </summary>
        private void DestSourceChck_Checked(object sender, RoutedEventArgs e)
        {
            if ((bool)DestSourceChck.IsChecked)
            {
                BrowseDestn.IsEnabled = false;
                UpdateList(DestinationFolderPath.Text, DestinationPlaces);
                DestinationFolderPath.Text = SourceFolderPath.Text;
                return;
            }
            BrowseDestn.IsEnabled = true;
        }
        /// <summary>
        /// Same save-then-close sequence as Exit_Click.
        /// </summary>
        private void Done_Click(object sender, RoutedEventArgs e)
        {
            SetRegistryData();
            Close();
        }
        /// <summary>
        /// Builds a new home menu collection on each call: a separator, a Recent Source submenu, a
        /// Recent Destination submenu and Exit. Assigning it to uxc replaces the previous menu. The
        /// stacks enumerate top first, so the most recent folder is listed first, and each item
        /// carries its path as CommandParameter.
        /// </summary>
        private void BuildHomeMenu()
        {
            UxtHomeMenuItems hmItems = new UxtHomeMenuItems();
            hmItems.Clear();
            // Append the Recent Source and Destination items to end of the Home Menu Button
            var htmSeparator = new UxtHomeMenuItem { IsSeparator = true };
            hmItems.Add(htmSeparator);

            var htmSource = new UxtHomeMenuItem
            {
                Text = "Recent Source",
                XamlImageTemplate = (ControlTemplate)TryFindResource("Com_Open")
            };

            foreach (string strSource in SourcePlaces)
            {
                var htmColl = new UxtHomeMenuItem
                {
                    Text = strSource,
                    CommandParameter = strSource,
                    GroupName = "Recent Source",
                    Command = UpdateSource,
                    XamlImageTemplate = (ControlTemplate)TryFindResource("Com_Open")
                };

                htmSource.Items.Add(htmColl);
            }

            hmItems.Add(htmSource);

            var htmDestination = new UxtHomeMenuItem
            {
                Text = "Recent Destination",
                XamlImageTemplate = (ControlTemplate)TryFindResource("Com_Open")
            };

            foreach (string strDestn in DestinationPlaces)
            {
                var htmColl = new UxtHomeMenuItem
                {
                    Text = strDestn,
                    CommandParameter = strDestn,
                    GroupName = "Recent Destination",
                    Command = UpdateDestination,
                    XamlImageTemplate = (ControlTemplate)TryFindResource("Com_Open")
                };

                htmDestination.Items.Add(htmColl);
            }

            hmItems.Add(htmDestination);

            // Append the Exit item to end of the Home Menu Button
            var htmExit = new UxtHomeMenuItem
            {
                Text = "Exit",
                Command = ExitApplication,
                XamlImageTemplate = (ControlTemplate)TryFindResource("Com_Exit")
            };

            hmItems.Add(htmExit);

            uxc.HomeMenuItems = hmItems;
        }
        
        /// <summary>
        /// Sorts by the clicked column. A new column always starts ascending; clicking the same
        /// column again flips the direction. For example, clicking "Size (Kb)" twice sorts
        /// ascending and then descending. Clicks whose source is not a column header are ignored.
        /// </summary>
        private void GridViewColumnHeaderClickedHandler(object sender, RoutedEventArgs e)
        {
            var headerClicked = e.OriginalSource as GridViewColumnHeader;
            if (headerClicked != null)
            {
                ListSortDirection direction;
                // ContentControl.ToString includes the header content after the type name, which
                // is why GetColumnName matches with Contains on the header text.
                string strColName = GetColumnName(headerClicked.ToString());
                if (strColName != _lastHeaderClicked)
                {
                    direction = ListSortDirection.Ascending;
                }
                else
                {
                    if (_lastDirection == ListSortDirection.Ascending)
                    {
                        direction = ListSortDirection.Descending;
                    }
                    else
                    {
                        direction = ListSortDirection.Ascending;
                    }
                }
                Sort(strColName, direction);
            }          
        }
        
        /// <summary>
        /// Sorts FilesList's default view by a MyFileItem property name and moves the arrow
        /// template to that column's header. A null name, as on startup before any sort, returns at
        /// once. The first call clears column 0's template, since GetColumnNumber maps null to 0. A
        /// name that maps to 0 gets no arrow.
        /// </summary>
        private void Sort(string sortBy, ListSortDirection direction)
        {
            if (sortBy == null)
            {
                return;
            }
            
            int intColumn = GetColumnNumber(_lastHeaderClicked);
            //Remove the template from the previously sorted column.
            ((listView.View as GridView).Columns[intColumn]).HeaderTemplate = null;
            
            intColumn = GetColumnNumber(sortBy);
            //Change the external template of the column.
            if (intColumn != 0)
            {
                if (direction == ListSortDirection.Ascending)
                {
                    ((listView.View as GridView).Columns[intColumn]).HeaderTemplate =
                        Resources["ArrowUp"] as DataTemplate;
                }
                else
                {
                    ((listView.View as GridView).Columns[intColumn]).HeaderTemplate =
                        Resources["ArrowDown"] as DataTemplate;
                }
            }
            // With no list loaded yet, GetDefaultView returns null, and the previous sort state is
            // kept because it is only updated inside this branch.
            myDataView = CollectionViewSource.GetDefaultView(FilesList);
            if (myDataView != null)
            {
                myDataView.SortDescriptions.Clear();
                myDataView.SortDescriptions.Add(new SortDescription(sortBy, direction));
                myDataView.Refresh();

                _lastDirection = direction;
                _lastHeaderClicked = sortBy;
            }
            
        }

        /// <summary>
        /// Clears every check box and lets EnableExportBtn disable Export and show the Pending
        /// prompt.
        /// </summary>
        private void UnCheckAll()
        {
            foreach (MyFileItem FileData in listView.Items)
            {
                FileData.IsChecked = false;
            }
            EnableExportBtn();
        }

        /// <summary>
        /// F1 opens help; F5 rescans the source folder and rebuilds the color rows, the same as
        /// Refresh_Click.
        /// </summary>
        private void OnButtonKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F1)
            {
                DisplayHelp();
            }
            if (e.Key == Key.F5)
            {
                UpdateListItems();
                UpdateColorsList();
            }
        }

        /// <summary>
        /// Maps header text to the property name used for sorting. The first match wins, and any
        /// unmatched text falls back to "FileName".
        /// </summary>
        private String GetColumnName(String fullheader)
        {
            string strName = "FileName";
            if (fullheader.Contains("File Name"))
                strName = "FileName";
            else if (fullheader.Contains("Size (Kb)"))
                strName = "nFileSize";
            else if (fullheader.Contains("Modified"))
                strName = "LastModified";
            else if (fullheader.Contains("Status"))
                strName = "IsFileExported";
            else if (fullheader.Contains("Type"))
                strName = "IsPVElite";
            return strName;
        }

        private void Refresh_Click(object sender, RoutedEventArgs e)
        {
            UpdateListItems();
            UpdateColorsList();
        }

        /// <summary>
        /// Maps a property name to its column index in the GridView. 0 is returned for null or an
        /// unknown name, and Sort treats 0 as "no arrow".
        /// </summary>
        private int GetColumnNumber(String sortBy)
        {
            int intColNumber = 0;
            if (sortBy == "FileName")
            {
                intColNumber = 3;
            }
            else if (sortBy == "nFileSize")
            {
                intColNumber = 4;
            }
            else if (sortBy == "LastModified")
            {
                intColNumber = 5;
            }
            else if (sortBy == "IsFileExported")
            {
                intColNumber = 1;
            }
            else if (sortBy == "IsPVElite")
            {
                intColNumber = 2;
            }
            return intColNumber;
        }
        /// <summary>
        /// Imports colors from the two Options keys into the visible rows and the ElementColors
        /// key. Row i takes the value named PVElementNames[i]. Tank rows take TKInputNames[k] at
        /// the offset after the ElementNames rows. A row whose value is missing keeps its current
        /// color.
        /// </summary>
        private void PVElite_Colors(object sender, RoutedEventArgs e)
        {
            RegistryKey rk1 = Registry.CurrentUser.CreateSubKey(strPVRegString);
            rk = Registry.CurrentUser.CreateSubKey(strRegString + "ElementColors");
            if (HasPVEliteFiles)
            {
                for (int i = 0; i < ElementNames.Count(); i++)
                {
                    ColorlistView.SelectedIndex = i;
                    ColorItem Itemnew = (ColorItem)ColorlistView.SelectedItem;
                    if (Itemnew != null && rk1.GetValue(PVElementNames[i]) != null)
                    {
                        // The stored number is a packed 0xAARRGGBB integer, so 0x00FF3300 yields R
                        // 255, G 51, B 0. Only red, green and blue are kept, and the WPF color is
                        // rebuilt with full alpha.
                        System.Drawing.Color strPVColor = System.Drawing.Color.FromArgb(Convert.ToInt32(rk1.GetValue(PVElementNames[i])));
                        Itemnew.Color = strPVColor.R.ToString() + "," + strPVColor.G.ToString() + "," + strPVColor.B.ToString();
                        Color strColNew = Color.FromRgb(strPVColor.R, strPVColor.G, strPVColor.B);
                        Itemnew.ColorFill = new SolidColorBrush(strColNew);
                        rk.SetValue(Itemnew.Name, strColNew);
                    }
                }
            }

            // The tank key is opened even without tank rows; its values are read only when
            // HasTankFiles is set.
            rk1 = Registry.CurrentUser.CreateSubKey(strTKRegString);
            // Tank rows start after the 24 ElementNames rows when that group is shown, and at row
            // 0 otherwise.
            int listcount = HasPVEliteFiles ? ElementNames.Count() : 0;
            if (HasTankFiles)
            {
                for (int arrayTKIndex = 0; arrayTKIndex < TKInputNames.Count(); arrayTKIndex++)
                {
                    ColorlistView.SelectedIndex = listcount++;
                    ColorItem Itemnew = (ColorItem)ColorlistView.SelectedItem;
                    if (Itemnew != null && rk1.GetValue(TKInputNames[arrayTKIndex]) != null)
                    {
                        System.Drawing.Color strPVColor = System.Drawing.Color.FromArgb(Convert.ToInt32(rk1.GetValue(TKInputNames[arrayTKIndex])));
                        Itemnew.Color = strPVColor.R.ToString() + "," + strPVColor.G.ToString() + "," + strPVColor.B.ToString();
                        Color strColNew = Color.FromRgb(strPVColor.R, strPVColor.G, strPVColor.B);
                        Itemnew.ColorFill = new SolidColorBrush(strColNew);
                        rk.SetValue(Itemnew.Name, strColNew);
                    }
                }
            }
            rk1.Close();
            rk.Close();
            ColorlistView.Items.Refresh();
        }

        /// <summary>
        /// Sets every visible row to one fixed color and saves it under each row's name. The
        /// display string holds the same three byte values passed to FromRgb.
        /// </summary>
        private void S3D_Colors(object sender, RoutedEventArgs e)
        {
            Color strNewColor = Color.FromRgb(122, 168, 245);
            String strS3DSting = "122,168,245";

            rk = Registry.CurrentUser.CreateSubKey(strRegString + "ElementColors");
            if (HasPVEliteFiles)
            {
                for (int i = 0; i < ElementNames.Count(); i++)
                {
                    ColorlistView.SelectedIndex = i;
                    ColorItem Itemnew = (ColorItem)ColorlistView.SelectedItem;
                    if (Itemnew != null)
                    {
                        Itemnew.Color = strS3DSting;
                        Itemnew.ColorFill = new SolidColorBrush(strNewColor);
                        rk.SetValue(Itemnew.Name, strNewColor);
                    }
                }
            }

            // Same row offset as in PVElite_Colors: tank rows follow the ElementNames rows only
            // when that group is present.
            int listcount = HasPVEliteFiles ? ElementNames.Count() : 0;
            if (HasTankFiles)
            {
                for (int arrayTKIndex = 0; arrayTKIndex < TKInputNames.Count(); arrayTKIndex++)
                {
                    ColorlistView.SelectedIndex = listcount++;
                    ColorItem Itemnew = (ColorItem)ColorlistView.SelectedItem;
                    if (Itemnew != null)
                    {
                        Itemnew.Color = strS3DSting;
                        Itemnew.ColorFill = new SolidColorBrush(strNewColor);
                        rk.SetValue(Itemnew.Name, strNewColor);
                    }
                }
            }
            ColorlistView.Items.Refresh();
            rk.Close();
        }

        /// <summary>
        /// Only updates the swatch. Nothing reaches the rows or the ElementColors key until
        /// Apply_SingleColor runs. A cancelled dialog leaves the swatch unchanged, and the swatch
        /// color is saved as "SingleColor" by SetRegistryData.
        /// </summary>
        private void Browse_SingleColorDialog(object sender, RoutedEventArgs e)
        {
            ColorEditor colorEditor = new ColorEditor();
            Color data;

            if ((bool)colorEditor.ShowDialog())
            {
                data = colorEditor.GetSelectedColor();
                SingleColorFill.Fill = new SolidColorBrush(data);
            }
        }

        /// <summary>
        /// Copies the swatch color to every visible row and to the ElementColors key. If the swatch
        /// has no fill, an error message is added once and nothing changes. Otherwise any earlier
        /// copies of that message are removed first.
        /// </summary>
        private void Apply_SingleColor(object sender, RoutedEventArgs e)
        {
            string strMsg = "Selected color was not applied to vessel";
                // ErrMore is a lazy query, so it is evaluated again for the duplicate check and
                // for each removal below.
                var ErrMore = UserMessages.OfType<UxtMessage>().Where(UserMessages => UserMessages.Content.ToString() == strMsg);
            if (SingleColorFill.Fill == null)
            {
                if (ErrMore.Count() <= 0)
                {
                    UserMessages.Add(new UxtMessage()
                    {
                        Content = strMsg,
                        Type = UxtMessageType.Error
                    });
                }
                return;
            }
            for (int iMsgCnt = ErrMore.Count() - 1; iMsgCnt >= 0; iMsgCnt--)
            {
                UserMessages.Remove(ErrMore.ElementAt(iMsgCnt));
            }
            // The cast assumes the swatch holds a SolidColorBrush, which is the only brush type
            // assigned to it in this class.
            Byte r = ((SolidColorBrush)SingleColorFill.Fill).Color.R;
            Byte g = ((SolidColorBrush)SingleColorFill.Fill).Color.G;
           
            // Rebuilding through FromRgb drops the swatch's alpha and stores an opaque color.
            Color strColNew = Color.FromRgb(r, g, ((SolidColorBrush)SingleColorFill.Fill).Color.B);
            
            String strNewColor = strColNew.R.ToString() + "," + strColNew.G.ToString() + "," + strColNew.B.ToString();

            rk = Registry.CurrentUser.CreateSubKey(strRegString + "ElementColors");
            if (HasPVEliteFiles)
            {
                for (int i = 0; i < ElementNames.Count(); i++)
                {
                    ColorlistView.SelectedIndex = i;
                    ColorItem Itemnew = (ColorItem)ColorlistView.SelectedItem;
                    if (Itemnew != null)
                    {
                        Itemnew.Color = strNewColor;
                        Itemnew.ColorFill = new SolidColorBrush(strColNew);
                        rk.SetValue(Itemnew.Name, strColNew);
                    }
                }
            }

            // Tank rows are found after the ElementNames rows when that group is present, matching
            // the order UpdateColorsList builds.
            int listcount = HasPVEliteFiles ? ElementNames.Count() : 0;
            if (HasTankFiles)
            {
                for (int arrayTKIndex = 0; arrayTKIndex < TKInputNames.Count(); arrayTKIndex++)
                {
                    ColorlistView.SelectedIndex = listcount++;
                    ColorItem Itemnew = (ColorItem)ColorlistView.SelectedItem;
                    if (Itemnew != null)
                    {
                        Itemnew.Color = strNewColor;
                        Itemnew.ColorFill = new SolidColorBrush(strColNew);
                        rk.SetValue(Itemnew.Name, strColNew);
                    }
                }
            }
            ColorlistView.Items.Refresh();
            rk.Close();
        }
    }

}
