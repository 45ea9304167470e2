// Stand-in for the CAD host's "Inventor" API: a plain replacement (not the real program).
// This file: ribbon, button definitions, dockable windows shown as plain Windows Forms windows, the
// file dialog, and the event sources, each with a public way to raise it.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Inventor
{
    public interface UserInterfaceManager
    {
        Ribbons Ribbons { get; }
        DockableWindows DockableWindows { get; }
    }

    public class HostUserInterfaceManager : UserInterfaceManager
    {
        public HostUserInterfaceManager()
        {
            HostRibbons ribbons = new HostRibbons();
            ribbons.Items.Add(new HostRibbon());
            Ribbons = ribbons;
        }

        public Ribbons Ribbons { get; private set; }
        public DockableWindows DockableWindows { get; } = new HostDockableWindows();
    }

    // ---------------------------------------------------------------- ribbon

    public interface Ribbons
    {
        Ribbon this[int Index] { get; }
    }

    public class HostRibbons : HostList<Ribbon>, Ribbons
    {
    }

    public interface Ribbon
    {
        RibbonTabs RibbonTabs { get; }
    }

    public class HostRibbon : Ribbon
    {
        public RibbonTabs RibbonTabs { get; } = new RibbonTabs();
    }

    public class RibbonTabs : HostList<RibbonTab>
    {
        /// <summary>
        /// Appends at the end and keeps only DisplayName, where Inventor also uses InternalName and
        /// places the tab next to TargetTab.
        /// </summary>
        public RibbonTab Add(string DisplayName, string InternalName, string ClientId, string TargetTab, bool InsertBeforeTargetTab, bool Contextual)
        {
            RibbonTab tab = new HostRibbonTab { DisplayName = DisplayName };
            Items.Add(tab);
            return tab;
        }
    }

    public interface RibbonTab
    {
        string DisplayName { get; }
        RibbonPanels RibbonPanels { get; }
    }

    public class HostRibbonTab : RibbonTab
    {
        public string DisplayName { get; set; }
        public RibbonPanels RibbonPanels { get; } = new RibbonPanels();
    }

    public class RibbonPanels : HostList<RibbonPanel>
    {
        /// <summary>
        /// Appends at the end and keeps only DisplayName; Inventor places the panel next to
        /// TargetPanel.
        /// </summary>
        public RibbonPanel Add(string DisplayName, string InternalName, string ClientId, string TargetPanel, bool InsertBeforeTargetPanel)
        {
            RibbonPanel panel = new HostRibbonPanel { DisplayName = DisplayName };
            Items.Add(panel);
            return panel;
        }
    }

    public interface RibbonPanel
    {
        string DisplayName { get; }
        CommandControls CommandControls { get; }
    }

    public class HostRibbonPanel : RibbonPanel
    {
        public string DisplayName { get; set; }
        public CommandControls CommandControls { get; } = new CommandControls();
    }

    public class CommandControls : HostList<CommandControl>
    {
        /// <summary>
        /// Icon size and ShowText have no effect here; the control only wraps the definition.
        /// </summary>
        public CommandControl AddButton(ButtonDefinition ButtonDefinition, bool UseLargeIcon, bool ShowText)
        {
            CommandControl control = new CommandControl { ControlDefinition = ButtonDefinition };
            Items.Add(control);
            return control;
        }
    }

    public class CommandControl
    {
        public ButtonDefinition ControlDefinition { get; set; }

        public string DisplayName
        {
            get { return ControlDefinition.DisplayName; }
        }
    }

    // ---------------------------------------------------------------- commands and buttons

    public class CommandManager
    {
        public ControlDefinitions ControlDefinitions { get; } = new ControlDefinitions();
        public UserInputEvents UserInputEvents { get; } = new HostUserInputEvents();
    }

    public class ControlDefinitions : HostList<ButtonDefinition>
    {
        /// <summary>
        /// Only DisplayName is kept; icons, tooltip, description and InternalName are dropped,
        /// while Inventor stores them on the definition.
        /// </summary>
        public ButtonDefinition AddButtonDefinition(string DisplayName, string InternalName, CommandTypesEnum Classification, string ClientId,
            string DescriptionText, string ToolTipText, object StandardIcon, object LargeIcon, ButtonDisplayEnum ButtonDisplay)
        {
            ButtonDefinition button = new HostButtonDefinition { DisplayName = DisplayName };
            Items.Add(button);
            return button;
        }
    }

    public delegate void ButtonDefinitionSink_OnExecuteEventHandler(NameValueMap Context);

    public interface ButtonDefinition
    {
        string DisplayName { get; }
        event ButtonDefinitionSink_OnExecuteEventHandler OnExecute;

        /// <summary>
        /// What clicking the button does: raises OnExecute with an empty NameValueMap.
        /// </summary>
        void Execute();
    }

    public class HostButtonDefinition : ButtonDefinition
    {
        public string DisplayName { get; set; }
        public event ButtonDefinitionSink_OnExecuteEventHandler OnExecute;

        public void Execute()
        {
            if (OnExecute != null)
                OnExecute(new HostNameValueMap());
        }
    }

    public interface IPictureDisp
    {
    }

    /// <summary>
    /// A picture handed to the host.
    /// </summary>
    public class PictureDisp : IPictureDisp
    {
        public PictureDisp(Image image)
        {
        }
    }

    // ---------------------------------------------------------------- dockable windows

    public interface DockableWindows
    {
        DockableWindow Add(string ClientId, string InternalName, string Title);
        DockableWindowsEvents Events { get; }
    }

    public class HostDockableWindows : HostList<DockableWindow>, DockableWindows
    {
        public DockableWindowsEvents Events { get; } = new HostDockableWindowsEvents();

        public DockableWindow Add(string ClientId, string InternalName, string Title)
        {
            DockableWindow window = new HostDockableWindow(this, Title);
            Items.Add(window);
            return window;
        }
    }

    public interface DockableWindow
    {
        void AddChild(object HWND);
        string Caption { get; set; }
        DockingStateEnum DockingState { get; set; }
        DockingStateEnum DisabledDockingStates { get; set; }
        bool Visible { get; set; }
        bool ShowTitleBar { get; set; }
        void SetMinimumSize(int Height, int Width);
        void Delete();
    }

    /// <summary>
    /// Shows its child window, filling a plain window of its own, while Visible.
    /// </summary>
    public class HostDockableWindow : DockableWindow
    {
        private readonly HostDockableWindows m_windows;
        private readonly Form m_form = new Form();

        internal HostDockableWindow(HostDockableWindows windows, string title)
        {
            m_windows = windows;
            Caption = title;
        }

        /// <summary>
        /// These three are only stored: the plain window never docks or hides its title bar as
        /// Inventor's dockable window does.
        /// </summary>
        public DockingStateEnum DockingState { get; set; }
        public DockingStateEnum DisabledDockingStates { get; set; }
        public bool ShowTitleBar { get; set; }

        public string Caption
        {
            get { return m_form.Text; }
            set { m_form.Text = value; }
        }

        public bool Visible
        {
            get { return m_form.Visible; }
            set { m_form.Visible = value; }
        }

        public void AddChild(object HWND)
        {
            // Control.FromHandle finds only a Windows Forms control of this process, so the handle
            // must come from one, whereas Inventor takes any window handle.
            Control child = Control.FromHandle((IntPtr)HWND);
            Form childForm = child as Form;
            if (childForm != null)
            {
                childForm.TopLevel = false;
                childForm.FormBorderStyle = FormBorderStyle.None;
            }
            m_form.ClientSize = child.Size;
            child.Dock = DockStyle.Fill;
            m_form.Controls.Add(child);
        }

        public void SetMinimumSize(int Height, int Width)
        {
            m_form.MinimumSize = new Size(Width, Height);
        }

        public void Delete()
        {
            m_form.Close();
            m_windows.Items.Remove(this);
        }

        /// <summary>
        /// What the window's help button does: raises the help event.
        /// </summary>
        public HandlingCodeEnum Help()
        {
            return ((HostDockableWindowsEvents)m_windows.Events).Raise(this);
        }
    }

    // ---------------------------------------------------------------- file dialog

    public interface FileDialog
    {
        string Filter { get; set; }
        int FilterIndex { get; set; }
        string DialogTitle { get; set; }
        string InitialDirectory { get; set; }
        bool CancelError { get; set; }
        string FileName { get; }
        void ShowOpen();
    }

    /// <summary>
    /// Answers with the application's FileDialogAnswer.
    /// </summary>
    public class HostFileDialog : FileDialog
    {
        private readonly HostApplication m_application;

        internal HostFileDialog(HostApplication application)
        {
            m_application = application;
        }

        public string Filter { get; set; }
        public int FilterIndex { get; set; }
        public string DialogTitle { get; set; }
        public string InitialDirectory { get; set; }
        public bool CancelError { get; set; }
        public string FileName { get; private set; } = "";

        /// <summary>
        /// Shows nothing and ignores Filter, InitialDirectory and CancelError: the answer is set
        /// beforehand through FileDialogAnswer, whereas Inventor waits for the user and, with
        /// CancelError set, throws on cancel.
        /// </summary>
        public void ShowOpen()
        {
            FileName = m_application.FileDialogAnswer ?? "";
        }
    }

    // ---------------------------------------------------------------- events

    public delegate void DockableWindowsEventsSink_OnHelpEventHandler(DockableWindow DockableWindow, NameValueMap Context, out HandlingCodeEnum HandlingCode);

    public interface DockableWindowsEvents
    {
        event DockableWindowsEventsSink_OnHelpEventHandler OnHelp;
    }

    public class HostDockableWindowsEvents : DockableWindowsEvents
    {
        public event DockableWindowsEventsSink_OnHelpEventHandler OnHelp;

        internal HandlingCodeEnum Raise(DockableWindow window)
        {
            HandlingCodeEnum code = HandlingCodeEnum.kEventNotHandled;
            if (OnHelp != null)
                OnHelp(window, new HostNameValueMap(), out code);
            return code;
        }
    }

    public delegate void RepresentationEventsSink_OnActivateLevelOfDetailRepresentationEventHandler(_Document DocumentObject,
        LevelOfDetailRepresentation Representation, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);

    public interface RepresentationEvents
    {
        event RepresentationEventsSink_OnActivateLevelOfDetailRepresentationEventHandler OnActivateLevelOfDetailRepresentation;
    }

    /// <summary>
    /// Raised by LevelOfDetailRepresentation.Activate, before and after.
    /// </summary>
    public class HostRepresentationEvents : RepresentationEvents
    {
        public event RepresentationEventsSink_OnActivateLevelOfDetailRepresentationEventHandler OnActivateLevelOfDetailRepresentation;

        internal void Raise(_Document document, LevelOfDetailRepresentation representation, EventTimingEnum timing)
        {
            HandlingCodeEnum code;
            // The handling code the handler gives back is dropped, so unlike Inventor a
            // before-handler here cannot stop the activation.
            if (OnActivateLevelOfDetailRepresentation != null)
                OnActivateLevelOfDetailRepresentation(document, representation, timing, new HostNameValueMap(), out code);
        }
    }

    public delegate void DocumentEventsSink_OnCloseEventHandler(EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);

    public interface DocumentEvents
    {
        event DocumentEventsSink_OnCloseEventHandler OnClose;
    }

    /// <summary>
    /// Raised by Document.Close, once, before the document closes.
    /// </summary>
    public class HostDocumentEvents : DocumentEvents
    {
        public event DocumentEventsSink_OnCloseEventHandler OnClose;

        internal void Raise(EventTimingEnum timing)
        {
            HandlingCodeEnum code;
            if (OnClose != null)
                OnClose(timing, new HostNameValueMap(), out code);
        }
    }

    public delegate void UserInputEventsSink_OnSelectEventHandler(ObjectCollection JustSelectedEntities, NameValueMap Context);

    public interface UserInputEvents
    {
        event UserInputEventsSink_OnSelectEventHandler OnSelect;

        /// <summary>
        /// What the user selecting an entity in the model does: raises OnSelect with it.
        /// </summary>
        void Select(object Entity);
    }

    public class HostUserInputEvents : UserInputEvents
    {
        public event UserInputEventsSink_OnSelectEventHandler OnSelect;

        public void Select(object Entity)
        {
            HostObjectCollection selected = new HostObjectCollection();
            selected.Add(Entity);
            if (OnSelect != null)
                OnSelect(selected, new HostNameValueMap());
        }
    }
}
