/*
 * Shows a dockable grid panel in Inventor where the user sets the colour and visibility of each
 * vessel component type and sees those changes applied to the open assembly. GetInstance creates
 * one shared form, docks it in a new dockable window and hooks the help event; CloseForm tears all
 * of that down. The grid is built from colours loaded through RegistrySetting. A colour or reset
 * change is saved back through it and then pushed onto the matching part documents as an override
 * render style. A part is matched to a grid row by the name of the folder that holds its file, and
 * for single-row actions also by its display name in the model's occurrence dictionary.
 */
using System;
using System.Windows.Forms;
using PV_Elite;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using VelleTra;

namespace VelleTra
{
    public partial class PVEColorSetting : Form
    {
        /// <summary>
        /// Single shared instance handed out by GetInstance. It is set back to null in CloseForm so
        /// the next call builds a fresh form and dockable window.
        /// </summary>
        private static PVEColorSetting pVEColorSetting = null;
        /// <summary>
        /// Model shared by every handler. Its assembly document and active input are read each time
        /// colours or visibility are applied.
        /// </summary>
        private static HMyModel m_Mymodel = null;
        /// <summary>
        /// Replaced with a new dialog on each swatch double-click, so the dialog never opens preset
        /// to the cell's current colour.
        /// </summary>
        private ColorDialog colorDialog1;
        /// <summary>
        /// Holds one colour per component type. The grid reads these values, and the handlers write
        /// them and persist them with appSetting.
        /// </summary>
        private RegistrySetting registrySetting;
        /// <summary>
        /// Passed to every registry load, save and reset call, so all of them use the same settings
        /// location.
        /// </summary>
        private CAppSetting appSetting;
        /// <summary>
        /// Kept so CloseForm can unsubscribe the help handler that GetInstance attached.
        /// </summary>
        private static Inventor.DockableWindowsEvents dockableWindowEvents = null;
        /// <summary>
        /// Created once per form instance and deleted in CloseForm.
        /// </summary>
        private static Inventor.DockableWindow myDockableWindow = null;

        /// <summary>
        /// Returns the shared form and creates it with its dockable window on first use. Later
        /// calls only swap in the given model, so the existing panel then acts on that model.
        /// </summary>
        public static PVEColorSetting GetInstance(HMyModel mymodel)
        {
            // Done before the null check, so even an existing instance switches to the latest
            // model.
            m_Mymodel = mymodel;
            if (null == pVEColorSetting)
            {
                pVEColorSetting = new PVEColorSetting();
                // The application the add-in was activated with.
                Inventor.Application m_InventorApplication = IGlobalRenderer.GetApplication();
                Inventor.UserInterfaceManager UIManager = m_InventorApplication.UserInterfaceManager;
                Inventor.DockableWindows dockableWindows = UIManager.DockableWindows;

                // A dockable window is created only when a new form is built. Calling this again
                // without CloseForm having cleared the instance is avoided by the null check
                // above.
                myDockableWindow = dockableWindows.Add("Element", "Element", "PV Elite Color-Visibility Options");

                // Reading Handle forces the form's window handle to exist so it can be parented
                // inside the Inventor dockable window.
                myDockableWindow.AddChild(pVEColorSetting.Handle);

                myDockableWindow.Caption = "PV Elite Color-Visibility Options";
                pVEColorSetting.Visible = true;

                myDockableWindow.DockingState = Inventor.DockingStateEnum.kDockTop;
                myDockableWindow.Visible = true;
                myDockableWindow.ShowTitleBar = true;
                myDockableWindow.DisabledDockingStates = Inventor.DockingStateEnum.kFloat;
                myDockableWindow.DisabledDockingStates = Inventor.DockingStateEnum.kDockLeft;

                //Events
                dockableWindowEvents = dockableWindows.Events;
                // The handler is attached to the collection-level events object, which CloseForm
                // uses again to detach it.
                dockableWindowEvents.OnHelp += pVEColorSetting.OnDockWindwowOnHelp;

            }

            return pVEColorSetting;
        }

        private System.ComponentModel.IContainer components = null;
        private DataGridView dataGridView;
        private Button resetColorButton;
        private Button resetVisibilitybutton;
        private Button openLogButton;

        /// <summary>
        /// Order matters: the controls must exist before UpdateUISettings configures them. The
        /// registry must be read before UpdateGrid, because each row's swatch comes from
        /// registrySetting.
        /// </summary>
        public PVEColorSetting()
        {
            InitializeComponent();
            UpdateUISettings();
            // All later registry reads and writes go through this setting.
            appSetting = new CAppSetting("PVElite", 2017, "Inventor");
            registrySetting = new RegistrySetting();
            registrySetting.GetFromRegistry(appSetting);
            UpdateGrid();
            // The panel is sized from the grid's content. With the fixed widths 120 + 25 + 80 + 50
            // = 275, Width becomes 275 + 147 = 422. Height grows in the same way with the total of
            // the visible row heights. The widths are summed here because Mono's GetColumnsWidth
            // gives 0.
            var widthAll = dataGridView.Columns.Cast<DataGridViewColumn>().Sum(column => column.Width);
            // Only rows in the Visible state are counted, so with 25 rows the height tracks their
            // auto-sized heights.
            var heightAll = dataGridView.Rows.GetRowsHeight(DataGridViewElementStates.Visible);
            Width = widthAll + 147;
            Height = heightAll + 147;
            dataGridView.Refresh();
        }


        /// <summary>
        /// Rebuilds the grid with 25 rows in a fixed order. Each label must equal a case in the
        /// double-click and ResetGridColor switches and the component folder name on disk, because
        /// those labels are the keys for lookups and saving.
        /// </summary>
        private void UpdateGrid()
        {
            dataGridView.Rows.Clear();

            AddToDataGrid("Cylinder", registrySetting.CylinderColor);
            AddToDataGrid("Ellipse", registrySetting.EllipseColor);
            AddToDataGrid("Torisphere", registrySetting.TorisphereColor);
            AddToDataGrid("Sphere", registrySetting.SphereColor);
            AddToDataGrid("Cone", registrySetting.ConeColor);
            AddToDataGrid("Welded Flat", registrySetting.WeldedFlatColor);
            AddToDataGrid("Body Flange", registrySetting.BodyFlangeColor);
            AddToDataGrid("Skirt", registrySetting.SkirtColor);
            AddToDataGrid("Insulation", registrySetting.InsulationColor);
            AddToDataGrid("Nozzle", registrySetting.NozzleColor);
            AddToDataGrid("Lining", registrySetting.LiningColor);
            AddToDataGrid("Platform", registrySetting.PlatformColor);
            AddToDataGrid("Saddle", registrySetting.SaddleColor);
            AddToDataGrid("Tray", registrySetting.TrayColor);
            AddToDataGrid("Tubesheet Assembly", registrySetting.TubeSheetColor);
            AddToDataGrid("Bar BS Ring", registrySetting.BarBSRingColor); ;
            AddToDataGrid("Bar Ring", registrySetting.BarRingColor);
            AddToDataGrid("Structural Rings", registrySetting.StructuralRingsColor);
            AddToDataGrid("Structural Leg", registrySetting.StructuralLegColor);
            AddToDataGrid("Pipe Leg", registrySetting.PipeLegColor);
            AddToDataGrid("Lifting Lug", registrySetting.LiftingLugColor);
            AddToDataGrid("Lug", registrySetting.LugColor);
            AddToDataGrid("Appendix 9 Jacket", registrySetting.Appendix9JacketColor);
            AddToDataGrid("Half Pipe Jacket", registrySetting.HalfPipeJacketColor);
            AddToDataGrid("Clip", registrySetting.ClipColor);

            dataGridView.Refresh();
        }


        /// <summary>
        /// Appends one row: the label in column 0, an empty swatch cell whose back colour shows the
        /// value, and the colour as text. For example, Color.FromArgb(0, 128, 255) becomes
        /// "0;128;255". Alpha is dropped.
        /// </summary>
        private void AddToDataGrid(string name, Color value)
        {
            string colorString = value.R.ToString()
                                + ";" + value.G.ToString()
                                + ";" + value.B.ToString();

            // Only three values are given, so the Visibility checkbox cell keeps its default until
            // ResetForm ticks it.
            string[] row = new String[] { name, "", colorString };
            int rowindex = dataGridView.Rows.Add(row);

            // Cell 1 has no text; the colour is carried only by its style.
            dataGridView.Rows[rowindex].Cells[1].Style.BackColor = value;
        }

        /// <summary>
        /// Shuts the panel in order: close the form, remove the dockable window, detach the help
        /// handler, then clear the shared instance so GetInstance rebuilds everything next time.
        /// </summary>
        public void CloseForm()
        {
            Close();
            myDockableWindow.Delete();
            dockableWindowEvents.OnHelp -= OnDockWindwowOnHelp;
            // Without this, GetInstance would return the closed form instead of creating a new
            // one.
            pVEColorSetting = null;
        }


        /// <summary>
        /// Lays out the grid as label, swatch, colour text and a Visibility checkbox. It fixes
        /// sizes, turns off sorting and resizing, and replaces designer texts with resource
        /// strings.
        /// </summary>
        private void UpdateUISettings()
        {
            // The three text columns get indices 0 to 2, so the checkbox column added next becomes
            // index 3, which is the index CellContentClick and ResetForm test for.
            dataGridView.ColumnCount = 3;
            DataGridViewCheckBoxColumn checkboxColumn = new DataGridViewCheckBoxColumn();
            checkboxColumn.Width = 50;
            dataGridView.Columns.Add(checkboxColumn);
            checkboxColumn.HeaderText = "Visibility";
            checkboxColumn.Name = "Visibility";

            // CellContentClick reads the label cell by this resource name, so it must stay the
            // name of column 0.
            dataGridView.Columns[0].Name = PV_Elite.Properties.Resources.ColorPaletteCol0;
            dataGridView.Columns[1].Name = "";
            dataGridView.Columns[2].Name = PV_Elite.Properties.Resources.ColorPaletteCol2;

            dataGridView.Columns[0].Width = 120;
            dataGridView.Columns[1].Width = 25;
            dataGridView.Columns[2].Width = 80;

            dataGridView.Columns[0].ReadOnly = true;
            dataGridView.Columns[1].ReadOnly = true;
            dataGridView.Columns[2].ReadOnly = true;

            dataGridView.MultiSelect = false;
            // Row heights follow their content, which the constructor's height calculation relies
            // on.
            dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dataGridView.AllowUserToResizeColumns = false;
            dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridView.AllowUserToResizeRows = false;
            dataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridView.RowHeadersVisible = false;

            Text = PV_Elite.Properties.Resources.ColorPaletteDialogTitle;

            FormBorderStyle = FormBorderStyle.FixedSingle;


            // No data rows exist yet; at this point the grid can hold only its new-row
            // placeholder, as AllowUserToAddRows is still on by default.
            dataGridView.Rows[0].Selected = false;

            // Turned off so the user cannot append rows that have no matching component type.
            dataGridView.AllowUserToAddRows = false;

            resetColorButton.Text = PV_Elite.Properties.Resources.ColorPaletteResetColor;
            resetVisibilitybutton.Text = PV_Elite.Properties.Resources.ColorPaletteResetVisibility;

            // Sorting is disabled on every column, including the checkbox column, so the row order
            // set in UpdateGrid stays fixed.
            foreach (DataGridViewColumn column in dataGridView.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        /// <summary>
        /// Handles a double-click on a swatch: it lets the user pick a colour, then updates the
        /// grid, the stored setting, the registry and the matching parts in the assembly. A
        /// cancelled dialog changes nothing.
        /// </summary>
        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            int r = e.RowIndex;
            int c = e.ColumnIndex;
            // Only the swatch column reacts. A header click reports row -1 and is ignored.
            if (c != 1 || r < 0)
                return;
            colorDialog1 = new ColorDialog();

            // Update the cell color if the user clicks OK 
            DialogResult result = colorDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                dataGridView.Rows[r].Cells[c].Style.BackColor = colorDialog1.Color;
                // The text cell sits right after the swatch and uses the same "R;G;B" format as
                // AddToDataGrid.
                dataGridView.Rows[r].Cells[c + 1].Value = colorDialog1.Color.R.ToString()
                                                        + ";" + colorDialog1.Color.G.ToString()
                                                        + ";" + colorDialog1.Color.B.ToString();
                // The row label is the key for the colour property, for the registry save and for
                // matching folders and occurrences.
                string key = dataGridView.Rows[r].Cells[0].Value.ToString();
                // A label with no case here leaves every stored colour unchanged, but the grid
                // cells and the save below still run.
                switch (key)
                {
                    case "Expansion Joint":
                        {
                            registrySetting.expJointColor = colorDialog1.Color;
                            break;
                        }
                    case "Cylinder":
                        {
                            registrySetting.CylinderColor = colorDialog1.Color;
                            break;
                        }
                    case "Ellipse":
                        {
                            registrySetting.EllipseColor = colorDialog1.Color;
                            break;
                        }
                    case "Torisphere":
                        {
                            registrySetting.TorisphereColor = colorDialog1.Color;
                            break;
                        }
                    case "Sphere":
                        {
                            registrySetting.SphereColor = colorDialog1.Color;
                            break;
                        }
                    case "Cone":
                        {
                            registrySetting.ConeColor = colorDialog1.Color;
                            break;
                        }
                    case "Welded Flat":
                        {
                            registrySetting.WeldedFlatColor = colorDialog1.Color;
                            break;
                        }
                    case "Body Flange":
                        {
                            registrySetting.BodyFlangeColor = colorDialog1.Color;
                            break;
                        }
                    case "Skirt":
                        {
                            registrySetting.SkirtColor = colorDialog1.Color;
                            break;
                        }
                    case "Insulation":
                        {
                            registrySetting.InsulationColor = colorDialog1.Color;
                            break;
                        }
                    case "Nozzle":
                        {
                            registrySetting.NozzleColor = colorDialog1.Color;
                            break;
                        }
                    case "Lining":
                        {
                            registrySetting.LiningColor = colorDialog1.Color;
                            break;
                        }
                    case "Base Ring":
                        {
                            registrySetting.BaseRingColor = colorDialog1.Color;
                            break;
                        }
                    case "Platform":
                        {
                            registrySetting.PlatformColor = colorDialog1.Color;
                            break;
                        }
                    case "Saddle":
                        {
                            registrySetting.SaddleColor = colorDialog1.Color;
                            break;
                        }
                    case "Tray":
                        {
                            registrySetting.TrayColor = colorDialog1.Color;
                            break;
                        }
                    case "Tubesheet Assembly":
                        {
                            registrySetting.TubeSheetColor = colorDialog1.Color;
                            break;
                        }
                    case "Bar BS Ring":
                    case "Bar Ring":
                        {
                            registrySetting.BarRingColor = colorDialog1.Color;
                            break;
                        }
                    case "Structural Rings":
                        {
                            registrySetting.StructuralRingsColor = colorDialog1.Color;
                            break;
                        }
                    case "Structural Leg":
                        {
                            registrySetting.StructuralLegColor = colorDialog1.Color;
                            break;
                        }
                    case "Pipe Leg":
                        {
                            registrySetting.PipeLegColor = colorDialog1.Color;
                            break;
                        }
                    case "Lifting Lug":
                        {
                            registrySetting.LiftingLugColor = colorDialog1.Color;
                            break;
                        }
                    case "Lug":
                        {
                            registrySetting.LugColor = colorDialog1.Color;
                            break;
                        }
                    case "Appendix 9 Jacket":
                        {
                            registrySetting.Appendix9JacketColor = colorDialog1.Color;
                            break;
                        }
                    case "Half Pipe Jacket":
                        {
                            registrySetting.HalfPipeJacketColor = colorDialog1.Color;
                            break;
                        }
                    case "Clip":
                        {
                            registrySetting.ClipColor = colorDialog1.Color;
                            break;
                        }
                }
                dataGridView.Rows[r].Cells[c].Selected = false;
                // Only the entry for this key is written, unlike the reset that saves all entries.
                registrySetting.SaveToRegistry(appSetting, key);

                var occurrences = m_Mymodel.GetAssemblyDocument().ComponentDefinition.Occurrences;
                var occurrenceData = m_Mymodel.m_activeInput.GetOccurrenceDictionary();
                // Collects the occurrence names that the active input lists under this component
                // label.
                var occurrenceNames = occurrenceData.Where(kvp => kvp.Key == key)
                    .Select(kvp => kvp.Value).ToList();
                foreach (Inventor.ComponentOccurrence occ in occurrences)
                {
                    // Only part documents are recolored. An occurrence of a sub-assembly is
                    // skipped.
                    Inventor.PartDocument doc = occ.Definition.Document as Inventor.PartDocument;
                    if (doc == null)
                        continue;
                    // The parent folder's name is compared with the label. For example, a part at
                    // ...\Nozzle\N2.ipt gives folder "Nozzle".
                    var groupName = Path.GetDirectoryName(doc.File.FullFileName);
                    string folderName = new DirectoryInfo(groupName).Name;
                    // Both tests must pass. A part whose display name is listed but sits in
                    // another folder, or one in the right folder but not listed, keeps its colour.
                    if (occurrenceNames.Contains(doc.DisplayName) && folderName.CompareTo(key) == 0)
                    {
                        // One render style is built for the picked RGB values and tagged with the
                        // key, then shared by all features of the part.
                        Inventor.RenderStyle colorStyle = IGlobalRenderer.GetRenderStyle(doc, colorDialog1.Color.R, colorDialog1.Color.G, colorDialog1.Color.B, key);
                        // Inventor collections are indexed from 1, so the loop runs from 1 up to
                        // and including Count.
                        for (int numFeature = 1; numFeature <= doc.ComponentDefinition.Features.Count; numFeature++)
                        {
                            Inventor.PartFeature feature = doc.ComponentDefinition.Features[numFeature];
                            feature.SetRenderStyle(Inventor.StyleSourceTypeEnum.kOverrideRenderStyle, colorStyle);
                        }
                        // Each recoloured part document is saved, so the override is kept in its
                        // file and not only in memory.
                        doc.Save();
                    }
                }
                // The assembly is updated once after all parts so the new colours show in the
                // view.
                m_Mymodel.GetAssemblyDocument().Update();
            }
        }

        /// <summary>
        /// Makes a selected swatch show its own colour instead of the grid's selection highlight.
        /// </summary>
        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            int r = e.RowIndex;
            int c = e.ColumnIndex;

            if (e.ColumnIndex == 1 && r >= 0)
            {
                // If the cell is selected remove the blue highlight
                dataGridView.Rows[r].Cells[c].Style.SelectionBackColor = Color.Transparent;
            }
        }

        /// <summary>
        /// Handles a click on a Visibility checkbox. Every matching occurrence has its visibility
        /// flipped from its current state, without reading the checkbox's value.
        /// </summary>
        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Column 3 is the checkbox column added in UpdateUISettings. Header clicks give row -1
            // and are skipped.
            if (e.ColumnIndex == 3 && e.RowIndex >= 0)
            {
                DataGridViewRow row = dataGridView.Rows[e.RowIndex];

                // This reads column 0 by the resource name set in UpdateUISettings, so it returns
                // the same label as Cells[0].
                string key = Convert.ToString(row.Cells[PV_Elite.Properties.Resources.ColorPaletteCol0].Value);

                var occurrences = m_Mymodel.GetAssemblyDocument().ComponentDefinition.Occurrences;
                var occurrenceData = m_Mymodel.m_activeInput.GetOccurrenceDictionary();
                var occurrenceNames = occurrenceData.Where(kvp => kvp.Key == key)
                    .Select(kvp => kvp.Value).ToList();
                foreach (Inventor.ComponentOccurrence occ in occurrences)
                {
                    Inventor.PartDocument doc = occ.Definition.Document as Inventor.PartDocument;
                    if (doc == null)
                        continue;
                    var groupName = Path.GetDirectoryName(doc.File.FullFileName);
                    string folderName = new DirectoryInfo(groupName).Name;
                    // Uses the same two-part match as the colour change: listed display name and
                    // exact folder name.
                    if (occurrenceNames.Contains(doc.DisplayName) && folderName.CompareTo(key) == 0)
                    {
                        // A hidden match becomes visible and a visible one becomes hidden.
                        if (!occ.Visible)
                            occ.Visible = true;
                        else
                            occ.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Restores the colour table through ResetAll and saves every entry. It then refreshes the
        /// grid and recolours every part occurrence from the name of its parent folder.
        /// </summary>
        private void OnResetColor(object sender, EventArgs e)
        {
            // The reset has to happen before the save and grid refresh, since both read the values
            // it sets.
            registrySetting.ResetAll(appSetting);
            registrySetting.SaveAllToRegistry(appSetting);
            ResetGridColor();
            var occurrences = m_Mymodel.GetAssemblyDocument().ComponentDefinition.Occurrences;
            var occurrenceData = m_Mymodel.m_activeInput.GetOccurrenceDictionary();
            // Starting value only; the switch below sets color on every pass.
            Color color = registrySetting.CylinderColor;
            foreach (Inventor.ComponentOccurrence occ in occurrences)
            {
                Inventor.PartDocument doc = occ.Definition.Document as Inventor.PartDocument;
                if (doc == null)
                    continue;
                var groupname = Path.GetDirectoryName(doc.File.FullFileName);
                var foldername = new DirectoryInfo(groupname).Name;
                // Unlike the double-click path, there is no occurrence-name check here. Any part
                // whose folder name is not a listed case, for example one in "Parts", gets the
                // Cylinder colour.
                switch (foldername)
                {
                    case "Expansion Joint":
                        color = registrySetting.expJointColor;
                        break;
                    case "Nozzle":
                        color = registrySetting.NozzleColor;
                        break;
                    case "Cylinder":
                        color = registrySetting.CylinderColor;
                        break;
                    case "Ellipse":
                        color = registrySetting.EllipseColor;
                        break;
                    case "Torisphere":
                        color = registrySetting.TorisphereColor;
                        break;
                    case "Sphere":
                        color = registrySetting.SphereColor;
                        break;
                    case "Insulation":
                        color = registrySetting.InsulationColor;
                        break;
                    case "Lining":
                        color = registrySetting.LiningColor;
                        break;
                    case "Base Ring":
                        color = registrySetting.BaseRingColor;
                        break;
                    case "Platform":
                        color = registrySetting.PlatformColor;
                        break;
                    case "Saddle":
                        color = registrySetting.SaddleColor;
                        break;
                    case "Tray":
                        color = registrySetting.TrayColor;
                        break;
                    case "Cone":
                        color = registrySetting.ConeColor;
                        break;
                    case "Welded Flat":
                        color = registrySetting.WeldedFlatColor;
                        break;
                    case "Body Flange":
                        color = registrySetting.BodyFlangeColor;
                        break;
                    case "Skirt":
                        color = registrySetting.SkirtColor;
                        break;
                    case "Tubesheet Assembly":
                        color = registrySetting.TubeSheetColor;
                        break;
                    case "Bar Ring":
                    case "Bar BS Ring":
                        color = registrySetting.BarRingColor;
                        break;
                    case "Structural Rings":
                        color = registrySetting.StructuralRingsColor;
                        break;
                    case "Structural Leg":
                        color = registrySetting.StructuralLegColor;
                        break;
                    case "Pipe Leg":
                        color = registrySetting.PipeLegColor;
                        break;
                    case "Lifting Lug":
                        color = registrySetting.LiftingLugColor;
                        break;
                    case "Lug":
                        color = registrySetting.LugColor;
                        break;
                    case "Appendix 9 Jacket":
                        color = registrySetting.Appendix9JacketColor;
                        break;
                    case "Half Pipe Jacket":
                        color = registrySetting.HalfPipeJacketColor;
                        break;
                    case "Clip":
                        color = registrySetting.ClipColor;
                        break;
                    default:
                        color = registrySetting.CylinderColor;
                        break;
                }
                // The folder name tags the style, matching how the double-click path passes the
                // row key.
                Inventor.RenderStyle colorStyle = IGlobalRenderer.GetRenderStyle(doc, color.R, color.G, color.B, foldername);
                for (int numFeature = 1; numFeature <= doc.ComponentDefinition.Features.Count; numFeature++)
                {
                    Inventor.PartFeature feature = doc.ComponentDefinition.Features[numFeature];
                    feature.SetRenderStyle(Inventor.StyleSourceTypeEnum.kOverrideRenderStyle, colorStyle);
                }
                // Every part document in the assembly is saved, including ones whose folder fell
                // to the default case.
                doc.Save();
            }
            m_Mymodel.GetAssemblyDocument().Update();
        }


        /// <summary>
        /// Writes the current stored colours into every row's swatch and text cells, choosing each
        /// colour by the row label. It does not touch the model.
        /// </summary>
        private void ResetGridColor()
        {
            string colorString = "";
            Color color = registrySetting.CylinderColor;
            foreach (DataGridViewRow row in dataGridView.Rows)
            {
                // An unknown label falls to the default and shows the Cylinder colour.
                switch (row.Cells[0].Value.ToString())
                {
                    case "Nozzle":
                        color = registrySetting.NozzleColor;
                        break;
                    case "Cylinder":
                        color = registrySetting.CylinderColor;
                        break;
                    case "Ellipse":
                        color = registrySetting.EllipseColor;
                        break;
                    case "Torisphere":
                        color = registrySetting.TorisphereColor;
                        break;
                    case "Sphere":
                        color = registrySetting.SphereColor;
                        break;
                    case "Insulation":
                        color = registrySetting.InsulationColor;
                        break;
                    case "Lining":
                        color = registrySetting.LiningColor;
                        break;
                    case "Base Ring":
                        color = registrySetting.BaseRingColor;
                        break;
                    case "Platform":
                        color = registrySetting.PlatformColor;
                        break;
                    case "Saddle":
                        color = registrySetting.SaddleColor;
                        break;
                    case "Tray":
                        color = registrySetting.TrayColor;
                        break;
                    case "Cone":
                        color = registrySetting.ConeColor;
                        break;
                    case "Welded Flat":
                        color = registrySetting.WeldedFlatColor;
                        break;
                    case "Body Flange":
                        color = registrySetting.BodyFlangeColor;
                        break;
                    case "Skirt":
                        color = registrySetting.SkirtColor;
                        break;
                    case "Tubesheet Assembly":
                        color = registrySetting.TubeSheetColor;
                        break;
                    case "Bar Ring":
                    case "Bar BS Ring":
                        color = registrySetting.BarRingColor;
                        break;
                    case "Structural Rings":
                        color = registrySetting.StructuralRingsColor;
                        break;
                    case "Structural Leg":
                        color = registrySetting.StructuralLegColor;
                        break;
                    case "Pipe Leg":
                        color = registrySetting.PipeLegColor;
                        break;
                    case "Lifting Lug":
                        color = registrySetting.LiftingLugColor;
                        break;
                    case "Lug":
                        color = registrySetting.LugColor;
                        break;
                    case "Appendix 9 Jacket":
                        color = registrySetting.Appendix9JacketColor;
                        break;
                    case "Half Pipe Jacket":
                        color = registrySetting.HalfPipeJacketColor;
                        break;
                    case "Clip":
                        color = registrySetting.ClipColor;
                        break;
                    default:
                        color = registrySetting.CylinderColor;
                        break;
                }
                // Same "R;G;B" format as AddToDataGrid, so a value like (255, 0, 0) shows as
                // "255;0;0".
                colorString = color.R.ToString()
                                + ";" + color.G.ToString()
                                + ";" + color.B.ToString();
                row.Cells[1].Style.BackColor = color;
                row.Cells[2].Value = colorString;
            }
            dataGridView.Refresh();
        }

        /// <summary>
        /// Reloads the colours from the registry, ticks every visibility box and refreshes the
        /// grid.
        /// </summary>
        public void ResetForm()
        {
            // GetFromRegistry reads back the saved values. Colours the user changed this session
            // stay as saved, unlike OnResetColor, which resets them first.
            registrySetting.GetFromRegistry(appSetting);
            ResetGridColor();
            // Runs after ResetGridColor, so each row's colour is refreshed before its Visibility
            // box is set to true.
            foreach (DataGridViewRow row in dataGridView.Rows)
                row.Cells[3].Value = true;
            dataGridView.Refresh();
        }

        /// <summary>
        /// Resets the panel's colours and checkboxes, then makes every occurrence in the assembly
        /// visible, whatever its folder or name. Parts are not recoloured here.
        /// </summary>
        private void OnResetVisibility(object sender, EventArgs e)
        {
            ResetForm();
            var occurrences = m_Mymodel.GetAssemblyDocument().ComponentDefinition.Occurrences;
            var occurrenceData = m_Mymodel.m_activeInput.GetOccurrenceDictionary();
            Color color = registrySetting.CylinderColor;
            foreach (Inventor.ComponentOccurrence occ in occurrences)
            {
                // Every occurrence is shown, matching the ticked boxes that ResetForm just set.
                occ.Visible=true;
            }
            m_Mymodel.GetAssemblyDocument().Update();
        }

        /// <summary>
        /// Opens the compiled help file when Inventor raises a help request on the dockable
        /// windows.
        /// </summary>
        private void OnDockWindwowOnHelp(Inventor.DockableWindow DockableWindow, Inventor.NameValueMap Context, out Inventor.HandlingCodeEnum HandlingCode)
        {
            // The out parameter must be set on every path; this value leaves the event to
            // Inventor's other handlers too.
            HandlingCode = Inventor.HandlingCodeEnum.kEventNotHandled;
            PVEAboutUs pveaboutUs = new PVEAboutUs();
            // The ".." step after the assembly's file path cancels the file name, so the help file
            // is looked up in a res folder next to the assembly.
            string helpFile = System.Reflection.Assembly.GetExecutingAssembly().Location + "\\..\\res\\PV Elite Data Import.chm";
            Help.ShowHelp(pveaboutUs, helpFile);
        }

        /// <summary>
        /// Asks the model to open the log file whose path comes from the active input's log
        /// handler.
        /// </summary>
        private void OnOpenLogFile(object sender, EventArgs e)
        {
            m_Mymodel.OpenLogFile(m_Mymodel.m_activeInput.GetLogHandler().GetLogFilePath());
        }

        /// <summary>
        /// Standard form disposal: owned components are released only on an explicit dispose, then
        /// the base class cleans up the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires their handlers. The three buttons sit in a row at the top,
        /// 88 pixels wide and 7 apart, above the grid. The title and two button captions set here
        /// are later replaced from resources in UpdateUISettings, and the constructor resizes the
        /// form from the grid's content.
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.resetColorButton = new System.Windows.Forms.Button();
            this.resetVisibilitybutton = new System.Windows.Forms.Button();
            this.openLogButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView
            // 
            this.dataGridView.AlternatingRowsDefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle()
            {
                SelectionBackColor = System.Drawing.Color.DodgerBlue,
                SelectionForeColor = System.Drawing.Color.White
            };
            this.dataGridView.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView.ColumnHeadersDefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle
            {
                Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft,
                BackColor = System.Drawing.SystemColors.Control,
                Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))),
                ForeColor = System.Drawing.SystemColors.WindowText,
                SelectionBackColor = System.Drawing.SystemColors.HighlightText,
                SelectionForeColor = System.Drawing.Color.White,
                WrapMode = System.Windows.Forms.DataGridViewTriState.True
            };
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Location = new System.Drawing.Point(12, 44);
            this.dataGridView.Margin = new System.Windows.Forms.Padding(100);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.Size = new System.Drawing.Size(660, 592);
            this.dataGridView.TabIndex = 2;
            this.dataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellClick);
            this.dataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            this.dataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
            // 
            // resetColorButton
            // 
            this.resetColorButton.Location = new System.Drawing.Point(12, 12);
            this.resetColorButton.Name = "resetColorButton";
            this.resetColorButton.Size = new System.Drawing.Size(88, 23);
            this.resetColorButton.TabIndex = 5;
            this.resetColorButton.Text = "Reset Color";
            this.resetColorButton.UseVisualStyleBackColor = true;
            this.resetColorButton.Click += new System.EventHandler(this.OnResetColor);
            // 
            // resetVisibilitybutton
            // 
            this.resetVisibilitybutton.Location = new System.Drawing.Point(107, 12);
            this.resetVisibilitybutton.Name = "resetVisibilitybutton";
            this.resetVisibilitybutton.Size = new System.Drawing.Size(88, 23);
            this.resetVisibilitybutton.TabIndex = 6;
            this.resetVisibilitybutton.Text = "Reset Visibility";
            this.resetVisibilitybutton.UseVisualStyleBackColor = true;
            this.resetVisibilitybutton.Click += new System.EventHandler(this.OnResetVisibility);
            // 
            // openLogButton
            // 
            this.openLogButton.Location = new System.Drawing.Point(202, 12);
            this.openLogButton.Name = "openLogButton";
            this.openLogButton.Size = new System.Drawing.Size(88, 23);
            this.openLogButton.TabIndex = 7;
            this.openLogButton.Text = "Open Log";
            this.openLogButton.UseVisualStyleBackColor = true;
            this.openLogButton.Click += new System.EventHandler(this.OnOpenLogFile);
            // 
            // PVEColorSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 601);
            this.Controls.Add(this.openLogButton);
            this.Controls.Add(this.resetVisibilitybutton);
            this.Controls.Add(this.resetColorButton);
            this.Controls.Add(this.dataGridView);
            this.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.Name = "PVEColorSetting";
            this.ShowIcon = false;
            this.Text = "Form1";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
