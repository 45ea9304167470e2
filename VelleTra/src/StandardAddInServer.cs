using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Inventor;

namespace VelleTra
{
	/// <summary>
	/// Inventor finds and loads this add-in by this GUID, so it must stay the same as the one the
	/// add-in is registered under.
	/// </summary>
	[GuidAttribute("93e2482f-6946-4f83-b68d-90ffae342ca1")]
    public class StandardAddInServer : Inventor.ApplicationAddInServer
	{
		// Inventor application object.
		private Inventor.Application m_inventorApplication;
        public CAppSetting appSetting;
        LoadCmd m_loadcmd;
        LoadColorSettings m_loadColorSettings;
        PV_Elite.LoadHelp m_loadHelp;
		
		/// <summary>
		/// The command objects are built in Activate, not here.
		/// </summary>
		public StandardAddInServer()
		{
            m_loadcmd = null;
            m_loadColorSettings = null;
            m_loadHelp = null;
        }

		#region ApplicationAddInServer Members

		/// <summary>
		/// Creates the command buttons and the ribbon tab and panel, then installs the symbol
		/// library file. The same CommandClientID is passed to every button and to the tab.
		/// </summary>
		public void Activate(Inventor.ApplicationAddInSite addInSiteObject, bool firstTime)
		{
			// This method is called by Inventor when it loads the addin.
			// The AddInSiteObject provides access to the Inventor Application object.
			// The FirstTime flag indicates if the addin is loaded for the first time.

			// Initialize AddIn members.
			m_inventorApplication = addInSiteObject.Application;
            IGlobalRenderer.m_application = m_inventorApplication;

			#region Create a button command on a new ribbon tab.

			// This identifies the command in Inventor and is used when macros are recorded.
			const string CommandClientID = "{06522786-038f-494f-9555-2d17a0302529}";

            //Whenever we are dealing with an icon we are actually getting the underlying Windows Bitmap
            //object when using the Icon member.
            //To use that as an Inventor IPictureDisp we would need to do a conversion
            IPictureDisp pictureDispIcon = PictureDispConverter.ToIPictureDisp(PV_Elite.Properties.Resources.open);

            // The command object has to be created and its button defined before its
            // ButtonDefinition is added to the panel below.
            m_loadcmd = new LoadCmd();
            m_loadcmd.CreateButton(m_inventorApplication, PV_Elite.Properties.Resources.LoadFile, PV_Elite.Properties.Resources.LoadFile, CommandTypesEnum.kShapeEditCmdType, CommandClientID, "Loads PV Elite Files", "Loads PV Elite Files", " ", pictureDispIcon, ButtonDisplayEnum.kDisplayTextInLearningMode, false);


            //Create a new Inventor.IPictureDisp object from the Icon.
            //from System.Drawing
            IPictureDisp pictureDispIcon1 = PictureDispConverter.ToIPictureDisp(PV_Elite.Properties.Resources.palette);

            m_loadColorSettings = new LoadColorSettings();
            m_loadColorSettings.CreateButton(m_inventorApplication, PV_Elite.Properties.Resources.ColorSettings, PV_Elite.Properties.Resources.ColorSettings, CommandTypesEnum.kShapeEditCmdType, 
                CommandClientID, "Loads PV Elite Color settings", "Loads PV Elite Color settings", " ", pictureDispIcon1, ButtonDisplayEnum.kDisplayTextInLearningMode, false);

            //Create a new Inventor.IPictureDisp object from the Icon.
            //from System.Drawing
            IPictureDisp pictureDispIcon2 = PictureDispConverter.ToIPictureDisp(PV_Elite.Properties.Resources.help);

            m_loadHelp = new PV_Elite.LoadHelp();
            m_loadHelp.CreateButton(m_inventorApplication, PV_Elite.Properties.Resources.PVEHelp, PV_Elite.Properties.Resources.PVEHelp, CommandTypesEnum.kShapeEditCmdType,
                CommandClientID, "PV Elite Help", "PV Elite Help", " ", pictureDispIcon2, ButtonDisplayEnum.kDisplayTextInLearningMode, false);


            //Create a new Inventor.IPictureDisp object from the Icon.
            //from System.Drawing
            IPictureDisp pictureDispIcon3 = PictureDispConverter.ToIPictureDisp(PV_Elite.Properties.Resources.options);

            PV_Elite.LoadOptions m_loadOptions = new PV_Elite.LoadOptions();
            m_loadOptions.CreateButton(m_inventorApplication, PV_Elite.Properties.Resources.PVEOption, PV_Elite.Properties.Resources.PVEOption, CommandTypesEnum.kShapeEditCmdType,
                CommandClientID, "PV Elite Options", "PV Elite Options", " ", pictureDispIcon3, ButtonDisplayEnum.kDisplayTextInLearningMode, false);

            UserInterfaceManager uiMan = m_inventorApplication.UserInterfaceManager;
            //We use the ribbons collection to get the first ribbon within the UI.
            Inventor.Ribbons ribbonCol = uiMan.Ribbons;
            // Inventor collections are 1-based, so index 1 is the first ribbon.
            Inventor.Ribbon ribb = ribbonCol[1];
            //We have the ribbon, we now will add a new ribbon tab to the ribbon.
            RibbonTab rt = ribb.RibbonTabs.Add(PV_Elite.Properties.Resources.PVELiteDataImport, PV_Elite.Properties.Resources.PVELiteDataImport, CommandClientID, "", false, false);

            //We have the ribbon tab, we now will add a panel on that tab and add the buttons to it.
            RibbonPanel rp1 = rt.RibbonPanels.Add(PV_Elite.Properties.Resources.PVELiteOptions, PV_Elite.Properties.Resources.PVELiteOptions, "A1234568-B124-C124-D124-EF0123456789", "", false);
            // Only the load, help and options buttons are placed on this panel.
            rp1.CommandControls.AddButton(m_loadcmd.ButtonDefinition, true, true);
            rp1.CommandControls.AddButton(m_loadHelp.ButtonDefinition, true, true);
            rp1.CommandControls.AddButton(m_loadOptions.ButtonDefinition, true, true);
            #endregion
            // This runs after the UI is built, so a failure to copy the file cannot stop the
            // buttons from being created.
            CopySketchSymbolFile();
		}

        /// <summary>
        /// Copies the bundled PV Elite.idw into each Inventor 2017 or 2018 Symbol Library folder
        /// under Public Documents. It only acts for versions whose folder already exists.
        /// </summary>
        private void CopySketchSymbolFile()
        {
            string strDocPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);

            // Any error is discarded, so a missing source file or denied access does not stop
            // Activate.
            try
            {
                System.IO.DirectoryInfo folder = new System.IO.DirectoryInfo(strDocPath);
                // Only these two version folders are checked.
                List<string> strVer = new List<string> { "Inventor 2017", "Inventor 2018" };
                string strAutodesk = folder + "\\Autodesk";
                foreach (string ver in strVer)
                {
                    string strInventor = strAutodesk + "\\" + ver;
                    // Skipping versions that are not installed avoids creating Autodesk folders
                    // for them.
                    if (System.IO.Directory.Exists(strInventor))
                    {
                        string strDesignData = strInventor + "\\Design Data";
                        if (!System.IO.Directory.Exists(strDesignData))
                            System.IO.Directory.CreateDirectory(strDesignData);

                        strDesignData = strDesignData + "\\Symbol Library";
                        if (!System.IO.Directory.Exists(strDesignData))
                            System.IO.Directory.CreateDirectory(strDesignData);

                        string str = strDesignData + "\\PV Elite.idw";
                        // An existing file is left untouched, so a user's edited copy is not
                        // overwritten.
                        if (!System.IO.File.Exists(str))
                        {
                            // Location is the assembly file path, so "\\.." steps up to its folder
                            // and the file is taken from the res folder next to the DLL.
                            string srcFile = System.Reflection.Assembly.GetExecutingAssembly().Location + "\\..\\res\\PV Elite.idw";
                            System.IO.File.Copy(srcFile, str);
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Inventor calls this on unload. Only the application reference is released here.
        /// </summary>
        public void Deactivate()
		{
			// This method is called by Inventor when the AddIn is unloaded.
			// The AddIn will be unloaded either manually by the user or
			// when the Inventor session is terminated.

			// Release objects.
			m_inventorApplication = null;
            IGlobalRenderer.m_application = null;

			// This addin is done.
			GC.Collect();
			// Lets finalizers run so that COM references held through the application object are
			// released before unload.
			GC.WaitForPendingFinalizers();
		}

		public void ExecuteCommand(int commandID)
		{
			// Note:this method is now obsolete, you should use the 
			// ControlDefinition functionality for implementing commands.
		}

		public object Automation
		{
			// This property is provided to allow the AddIn to expose an API 
			// of its own to other programs. Typically, this  would be done by
			// implementing the AddIn's API interface in a class and returning 
			// that class object through this property.

            get 
            {
                // No automation API is exposed, so callers always get null.
                return null; 
            }
		}

        #endregion
	}
}
