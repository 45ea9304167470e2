// Compile-only stand-in for the Telerik WPF controls (XAML namespace
// http://schemas.telerik.com/2008/xaml/presentation): only the members VUEExport uses.
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using Telerik.Windows.Controls.Docking;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.Docking")]

namespace Telerik.Windows.Controls
{
    public class RadButton : Button
    {
    }

    public class RadColorEditor : Control
    {
        public Color SelectedColor { get; set; }
    }

    public class RadDocking : ItemsControl
    {
        public object DocumentHost { get; set; }
    }

    public class RadSplitContainer : ItemsControl
    {
        public DockState InitialPosition { get; set; }
    }

    public class RadPaneGroup : ItemsControl
    {
    }

    public class RadPane : HeaderedContentControl
    {
        public bool CanUserClose { get; set; }
    }
}

namespace Telerik.Windows.Controls.Docking
{
    /// <summary>
    /// Only DockedRight is declared in this stub, while the Telerik enum also has the other docking
    /// states, such as DockedLeft and FloatingOnly.
    /// </summary>
    public enum DockState
    {
        DockedRight
    }
}
