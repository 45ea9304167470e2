using System;
using System.Windows;
using Microsoft.Win32;

namespace VUEExport
{
    /// <summary>
    /// The main window's size, position and state, kept in the registry under the same key as the
    /// window's other settings. A new instance holds the saved values, or the window defaults when
    /// none were saved.
    /// </summary>
    public class UserPreferences
    {
        private string strRegString = @"Software\Intergraph CAS\PVElite\2017\VUEExport\";

        public double _windowHeight;
        public double _windowWidth;
        public double _windowTop;
        public double _windowLeft;
        public WindowState _windowState;

        public UserPreferences()
        {
            RegistryKey rk = Registry.CurrentUser.CreateSubKey(strRegString);
            _windowHeight = Convert.ToDouble(rk.GetValue("WindowHeight", double.NaN));
            _windowWidth = Convert.ToDouble(rk.GetValue("WindowWidth", double.NaN));
            _windowTop = Convert.ToDouble(rk.GetValue("WindowTop", double.NaN));
            _windowLeft = Convert.ToDouble(rk.GetValue("WindowLeft", double.NaN));
            _windowState = (WindowState)Enum.Parse(typeof(WindowState), (string)rk.GetValue("WindowState", "Normal"));
            rk.Close();
        }

        public void Save()
        {
            RegistryKey rk = Registry.CurrentUser.CreateSubKey(strRegString);
            rk.SetValue("WindowHeight", _windowHeight);
            rk.SetValue("WindowWidth", _windowWidth);
            rk.SetValue("WindowTop", _windowTop);
            rk.SetValue("WindowLeft", _windowLeft);
            rk.SetValue("WindowState", _windowState);
            rk.Close();
        }
    }
}
