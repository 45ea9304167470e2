using System.IO;
using System.Windows.Forms;

namespace VelleTra
{
    /// <summary>
    /// Owner window of the help viewer.
    /// </summary>
    public class PVEAboutUs : Form
    {
        /// <summary>
        /// Opens the help file from the res folder beside the add-in assembly, where it exists.
        /// For example, C:\x\a.dll\..\res\PV Elite Data Import.chm resolves to C:\x\res\PV Elite
        /// Data Import.chm.
        /// </summary>
        public static void ShowHelpFile()
        {
            string helpFile = System.Reflection.Assembly.GetExecutingAssembly().Location + "\\..\\res\\PV Elite Data Import.chm";
            if (File.Exists(helpFile))
                Help.ShowHelp(new PVEAboutUs(), helpFile);
        }
    }
}
