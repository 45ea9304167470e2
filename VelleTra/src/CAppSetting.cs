/*
 * Keeps settings for an application under a registry area of the current user, and reads and
 * writes values there. The constructor stores the application name, version and sub-name and then
 * calls the virtual Setup. Setup opens or creates Software under the current user and then the
 * sub-key built from the names. The UpdateKey and GetKey helpers work on whatever key the caller
 * passes, and they refuse a null or empty value name.
 */
using Microsoft.Win32;

namespace VelleTra
{
    public class CAppSetting
    {
        // member variables
        protected string appName;
        protected float appVersion;
        protected string subAppName;

        protected RegistryKey _software;
        protected RegistryKey _pelrenor;
        protected RegistryKey _inventorPluginKey;
        protected RegistryKey _appKey;
        protected RegistryKey _settings;
        protected string _appRoot;

        public string ApplicationRoot
        {
            get { return _appRoot; }
        }

        public RegistryKey RegistryRoot
        {
            get { return _appKey; }
        }

        public CAppSetting(string appName, float appVersion, string subAppName)
        {
            this.appName = appName;
            this.appVersion = appVersion;
            this.subAppName = subAppName;

            // Setup runs inside the constructor, so an override in a subclass runs before that
            // subclass's own constructor body; the three names are assigned first so Setup can
            // read them.
            Setup();
        }

        protected virtual void Setup()
        {
             // Main application registry location
             RegistryKey software = Registry.CurrentUser;

              // CreateSubKey opens the key when it already exists and creates it otherwise, so
              // running Setup again is harmless.
              _software = software.CreateSubKey("Software");

            // Gives "Pelrenor CAS\<appName>\<subAppName>"; a null subAppName formats as empty and
            // leaves a trailing separator.
            _appRoot = string.Format("Pelrenor CAS\\{0}\\{1}", appName,subAppName);
            _inventorPluginKey = _software.CreateSubKey(_appRoot);
        }

        public RegistryKey GetInventorPluginKey()
        {
            return _inventorPluginKey;
        }

        /// <summary>
        /// Returns false and writes nothing when the value name is null or empty; otherwise
        /// SetValue picks the registry kind from the type of data.
        /// </summary>
        public bool UpdateKey(RegistryKey regKey, string key, object data)
        {

            if (key == null || key.Length == 0) return false;
            regKey.SetValue(key, data);
            return true;
        }

        /// <summary>
        /// Same as the overload above, but the caller fixes the registry kind instead of letting it
        /// follow the type of data.
        /// </summary>
        public bool UpdateKey(RegistryKey regKey, string key, object data, RegistryValueKind kind)
        {

            if (key == null || key.Length == 0) return false;
            regKey.SetValue(key, data, kind);
            return true;
        }


        /// <summary>
        /// A null or empty name gives null rather than defData; an absent value gives defData.
        /// </summary>
        public object GetKey(RegistryKey regKey, string key, object defData)
        {

            if (key == null || key.Length == 0) return null;
            return regKey.GetValue(key,defData);
        }

    
    }
}
