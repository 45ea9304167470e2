/*
 * Holds the data items behind the WPF views: an empty application class, a file row that notifies
 * bound views when it changes, and a plain color entry with a brush. MyFileItem keeps its size and
 * modified time as strings and converts them when they are read or written. Its check, export and
 * product fields are stored as ints and raise one change event only when a new value differs.
 * Checking or unchecking a row also resets its export status to 2.
 */
using System;
using System.Windows;

namespace VUEExport
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }

    public class MyFileItem : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Holds 0 or 1, and IsChecked converts it to and from bool.
        /// </summary>
        int IsChk = 0;
        private int status = 2;
        public string FileName { get; set; }
        public string FileSize { get; set; }
        /// <summary>
        /// Convert.ToInt32 throws on non-numeric FileSize text and returns 0 when it is null.
        /// </summary>
        public int nFileSize { get { return Convert.ToInt32(FileSize); } set { FileSize = value.ToString(); } }

        public bool IsChecked {
            get { return Convert.ToBoolean(IsChk); }


            set
            {
                if (value != Convert.ToBoolean(IsChk))
                {
                    IsChk =  Convert.ToInt32(value);
                    // The single notification raised next covers both IsChecked and
                    // IsFileExported, because it uses an empty property name.
                    status = 2;
                    this.OnPropertyChanged();
                }
        }
        }



        public string Modified { get; set; }
        public DateTime LastModified
        {
            get
            {
                // Parsed with the current culture, and a null Modified yields DateTime.MinValue.
                return Convert.ToDateTime(Modified);
            }

            set
            {
                // Stored through ToString, so fractional seconds are lost when the value is read
                // back.
                Modified = value.ToString();
            }
        }

        protected void OnPropertyChanged()
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(string.Empty));
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public int IsFileExported {
            get { return status; }
            set
            {
                if (value != status)
                {
                    status = value;
                    this.OnPropertyChanged();
                }
            } }

        public int IsPVElite
        {
            get { return ProductImage; }
            set
            {
                if (value != ProductImage)
                {
                    ProductImage = value;
                    this.OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Starts at 2, the same value as status.
        /// </summary>
        private int ProductImage = 2;
        public string Grouping { get; set; }
    }

    public class ColorItem 
    {
        public string Name { get; set; }
        public string Color { get; set; }
        public System.Windows.Media.SolidColorBrush ColorFill { get; set; }
        public string Grouping { get; set; }

    }
}
