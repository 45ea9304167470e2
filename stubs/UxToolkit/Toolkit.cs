// Compile-only stand-in for the WPF toolkit library Intergraph.UX.WPF.Toolkit: only the members
// VUEExport uses.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Intergraph.UX.WPF.Toolkit
{
    public class UxtWindow : Window
    {
    }

    public class UxtWindowContent : ContentControl
    {
        /// <summary>
        /// Handlers added here are discarded, so in this stub HelpClicked never reaches them,
        /// unlike an ordinary event, which keeps its subscribers.
        /// </summary>
        public event EventHandler HelpClicked { add { } remove { } }
        public UxtHomeMenuItems HomeMenuItems { get; set; }
    }

    public enum UxtMessageType
    {
        Information,
        Success,
        Warning,
        Error,
        Pending
    }

    public class UxtMessage
    {
        public object Content { get; set; }
        public UxtMessageType Type { get; set; }
    }

    public class UxtHomeMenuItem
    {
        public string Text { get; set; }
        public bool IsSeparator { get; set; }
        public string GroupName { get; set; }
        public ICommand Command { get; set; }
        public object CommandParameter { get; set; }
        public ControlTemplate XamlImageTemplate { get; set; }
        public UxtHomeMenuItems Items { get; } = new UxtHomeMenuItems();
    }

    public class UxtHomeMenuItems : ObservableCollection<UxtHomeMenuItem>
    {
    }

    public class RelayCommand : ICommand
    {
        private readonly Action _execute;
        public RelayCommand(Action execute) { _execute = execute; }
        public event EventHandler CanExecuteChanged { add { } remove { } }
        public bool CanExecute(object parameter) { return true; }
        public void Execute(object parameter) { _execute(); }
    }

    public class RelayCommand<T> : ICommand
    {
        private readonly Action<T> _execute;
        public RelayCommand(Action<T> execute) { _execute = execute; }
        public event EventHandler CanExecuteChanged { add { } remove { } }
        public bool CanExecute(object parameter) { return true; }
        public void Execute(object parameter) { _execute((T)parameter); }
    }
}
