/*
 * Modal color picker: OK copies the picker control's color and closes with DialogResult true,
 * while Close closes with false. After ShowDialog returns, callers read the color through
 * GetSelectedColor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace VUEExport
{
    /// <summary>
    /// Interaction logic for ColorEditor.xaml
    /// </summary>
    public partial class ColorEditor : Window
    {
        private Color _selectedColor { get; set; }

        public ColorEditor()
        {
            InitializeComponent();
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            _selectedColor = this.colorEditor.SelectedColor;
            DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// Returns the default Color unless OK was clicked.
        /// </summary>
        public Color GetSelectedColor()
        { return _selectedColor; }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            this.Close();
        }

    }
}
