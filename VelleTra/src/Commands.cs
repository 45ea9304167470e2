using System.Drawing;
using System.Windows.Forms;
using Inventor;

namespace VelleTra
{
    /// <summary>
    /// Opens the colour and visibility panel for the model the load command built last; before
    /// any model is built it does nothing.
    /// </summary>
    internal class LoadColorSettings : Command
    {
        protected override void ButtonDefinition_OnExecute(NameValueMap context)
        {
            if (LoadCmd.m_lastModel != null)
                PVEColorSetting.GetInstance(LoadCmd.m_lastModel);
        }
    }

    /// <summary>
    /// Hands a bitmap to the host as the picture of a button.
    /// </summary>
    internal static class PictureDispConverter
    {
        public static IPictureDisp ToIPictureDisp(Image image)
        {
            return new PictureDisp(image);
        }
    }
}

namespace PV_Elite
{
    /// <summary>
    /// Hands the help file beside the add-in to the help viewer.
    /// </summary>
    internal class LoadHelp : VelleTra.Command
    {
        protected override void ButtonDefinition_OnExecute(Inventor.NameValueMap context)
        {
            VelleTra.PVEAboutUs pveaboutUs = new VelleTra.PVEAboutUs();
            string helpFile = System.Reflection.Assembly.GetExecutingAssembly().Location + "\\..\\res\\PV Elite Data Import.chm";
            Help.ShowHelp(pveaboutUs, helpFile);
        }
    }

    /// <summary>
    /// Shows the options dialog.
    /// </summary>
    internal class LoadOptions : VelleTra.Command
    {
        protected override void ButtonDefinition_OnExecute(Inventor.NameValueMap context)
        {
            Options options = new Options();
            options.ShowDialog();
        }
    }
}
