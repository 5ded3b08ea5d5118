using System.Windows.Forms;

namespace Garderio.Common
{
    /// <summary>
    /// Base form of a Garderio application's main window (SuiteMainForm derives from it).
    /// </summary>
    public class MainForm : Form
    {
    }
}
