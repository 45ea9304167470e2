using System.Windows.Forms;
using Inventor;
using PV_Elite.Properties;
using GalveVio;

namespace VelleTra
{
    internal class LoadCmd : Command
    {
        public Inventor.Application m_oApp;
        // The model built last, for the colour settings command.
        internal static HMyModel m_lastModel;

        public LoadCmd()
        {
        }

        protected override void ButtonDefinition_OnExecute(NameValueMap context)
		{
            // Execute command logic here. 
            m_oApp = m_application;


            Inventor.FileDialog oFileDlg;
            m_oApp.CreateFileDialog(out oFileDlg);
            //Assign required arguments
            oFileDlg.Filter = "PV Elite Files (*.pvdb;)|*.pvdb;";
            oFileDlg.FilterIndex = 1;
            oFileDlg.DialogTitle = Resources.FileLoadDialogTitle;

            // The default folder shown in the dialog is read from the registry settings for this
            // application key.
            CAppSetting appSetting = new CAppSetting("PVElite", 2017f, "Inventor");

            RegistrySetting regSetting = new RegistrySetting();
            regSetting.GetDefaultDirectoryPath(appSetting);
            oFileDlg.InitialDirectory = regSetting.DefaultDirectory;

            // With CancelError off, cancelling raises nothing and leaves FileName empty. The check
            // below catches that case and returns.
            oFileDlg.CancelError = false;

            //Pick a file for attach
            oFileDlg.ShowOpen();

            string fileName = oFileDlg.FileName;
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }

            //Read model data from the selected PVDB file and build model.
            try
            {
                ReadData(fileName);
            }
            catch
            {
                // A read or build failure of any kind ends in the same generic message, and the
                // exception details are discarded.
                MessageBox.Show(Resources.UnknowError, Resources.PVEliteErrorDlgTitle);               
            }
        }

        public void ReadData(string filename)
        {            
            // reader data from file
            CInput inp = new CInput();
            inp.Read(filename);

            // build model
            HMyModel oMyModel = new HMyModel(inp);

            oMyModel.SetElementList(inp);
            oMyModel.BuildModel();
            m_lastModel = oMyModel;
        }
    }
}
