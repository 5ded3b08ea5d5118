/*
 * Builds a fixed-layout message box in code and shows it modally through the static Show, which
 * disposes the form once ShowDialog returns. The icon choice maps to a system icon. The Details
 * button grows the form to reveal a read-only box holding the details, or shrinks it to hide them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Garderio.Workbench.Controls
{
    public enum DetailMessageBoxIcon
    {
        None,
        Error,
        Warning,
        Information
    }

    /// <summary>
    /// A message box with an OK button and a Details button that shows or hides the details text.
    /// </summary>
    public class DetailMessageBox : Form
    {
        private TextBox txtDetails;

        private DetailMessageBox(string text, string caption, DetailMessageBoxIcon icon, string details)
        {
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(440, 120);

            PictureBox picture = new PictureBox();
            picture.Bounds = new Rectangle(12, 12, 32, 32);
            // None, or any value outside the three named ones, leaves the picture box empty.
            Icon systemIcon = icon == DetailMessageBoxIcon.Error ? SystemIcons.Error
                : icon == DetailMessageBoxIcon.Warning ? SystemIcons.Warning
                : icon == DetailMessageBoxIcon.Information ? SystemIcons.Information : null;
            if (systemIcon != null)
                picture.Image = systemIcon.ToBitmap();

            Label label = new Label();
            label.Bounds = new Rectangle(56, 12, 372, 60);
            label.Text = text;

            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.Bounds = new Rectangle(272, 84, 75, 25);

            Button more = new Button();
            more.Text = "Details";
            more.Bounds = new Rectangle(353, 84, 75, 25);
            // This button has no DialogResult, so clicking it toggles the details without closing
            // the form.
            more.Click += new EventHandler(more_Click);

            txtDetails = new TextBox();
            txtDetails.Multiline = true;
            txtDetails.ReadOnly = true;
            txtDetails.ScrollBars = ScrollBars.Both;
            // It is placed at the collapsed client height of 120, so it sits outside the visible
            // area until the form grows.
            txtDetails.Bounds = new Rectangle(12, 120, 416, 180);
            txtDetails.Text = details;
            txtDetails.Visible = false;

            Controls.AddRange(new Control[] { picture, label, ok, more, txtDetails });
            AcceptButton = ok;
        }

        private void more_Click(object sender, EventArgs e)
        {
            txtDetails.Visible = !txtDetails.Visible;
            // 312 is the details box's top of 120, plus its height of 180, plus a 12-pixel bottom
            // margin.
            ClientSize = new Size(ClientSize.Width, txtDetails.Visible ? 312 : 120);
        }

        public static DialogResult Show(string text, string caption, DetailMessageBoxIcon icon, string details)
        {
            using (DetailMessageBox box = new DetailMessageBox(text, caption, icon, details))
            {
                // Returns OK from the OK button; closing with the title-bar button gives Cancel.
                return box.ShowDialog();
            }
        }
    }
}
