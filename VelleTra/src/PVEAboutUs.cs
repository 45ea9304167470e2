using System.Windows.Forms;

namespace VelleTra
{
    /// <summary>
    /// Owner window of the help viewer.
    /// </summary>
    public class PVEAboutUs : Form
    {
    }
}
