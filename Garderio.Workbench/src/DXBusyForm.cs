using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Garderio.Workbench
{
   /// <summary>
   /// Modal "please wait" box shown with ShowDialog while the caller's BackgroundWorker runs; only
   /// the caller's Close() ends it (the user cannot close it). Close() ends ShowDialog through
   /// DialogResult: Mono drops a form's close message while another modal form is the active one.
   /// </summary>
   public class DXBusyForm : XtraForm
   {
      private bool closing;

      public DXBusyForm(string message)
      {
         Label label = new Label();
         label.Text = message;
         label.Dock = DockStyle.Fill;
         label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         ProgressBar bar = new ProgressBar();
         bar.Style = ProgressBarStyle.Marquee;
         bar.Dock = DockStyle.Bottom;
         Controls.Add(label);
         Controls.Add(bar);
         ClientSize = new System.Drawing.Size(320, 90);
         FormBorderStyle = FormBorderStyle.FixedDialog;
         ControlBox = false;
         ShowInTaskbar = false;
         StartPosition = FormStartPosition.CenterParent;
      }

      public new void Close()
      {
         closing = true;
         if (Modal)
            DialogResult = DialogResult.OK;
         else
            base.Close();
      }

      protected override void OnFormClosing(FormClosingEventArgs e)
      {
         if (!closing && e.CloseReason == CloseReason.UserClosing)
            e.Cancel = true;
         base.OnFormClosing(e);
      }
   }
}
