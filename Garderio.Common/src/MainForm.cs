using System;
using System.Windows.Forms;

namespace Garderio.Common
{
    /// <summary>
    /// Base form of a Garderio application's main window (SuiteMainForm derives from it).
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Mono stacks the window of an MDI client above the form's other controls. Restacking
        /// them once their windows exist keeps the MDI area behind them, as their order says.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            Control[] controls = new Control[Controls.Count];
            Controls.CopyTo(controls, 0);
            for (int i = controls.Length - 1; i >= 0; i--)
            {
                if (controls[i] is MdiClient)
                    continue;
                Controls.SetChildIndex(controls[i], Controls.Count - 1);
                Controls.SetChildIndex(controls[i], 0);
            }
            base.OnLoad(e);
        }
    }
}
