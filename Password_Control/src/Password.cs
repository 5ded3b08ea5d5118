/*
 * Prompts for a printer password in a masked field and closes with OK only when the field is not
 * empty. Cancel, including Escape through CancelButton, closes without any check.
 */
namespace Garderio.Workbench
{
    using DevExpress.XtraEditors;
    using Garderio.Workbench.Properties;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Asks for the printer's password. OK closes it only when a password was typed; the caller reads txtPassword.
    /// </summary>
    public class Password : XtraForm
    {
        private LabelControl lblPassword;
        internal TextEdit txtPassword;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;

        public Password()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Password));
            this.lblPassword = new LabelControl();
            this.txtPassword = new TextEdit();
            this.btnOK = new SimpleButton();
            this.btnCancel = new SimpleButton();
            base.SuspendLayout();
            resources.ApplyResources(this.lblPassword, "lblPassword");
            resources.ApplyResources(this.txtPassword, "txtPassword");
            this.txtPassword.Properties.PasswordChar = '*';
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            resources.ApplyResources(this, "$this");
            base.AcceptButton = this.btnOK;
            base.CancelButton = this.btnCancel;
            base.Controls.Add(this.lblPassword);
            base.Controls.Add(this.txtPassword);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.btnCancel);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            base.ResumeLayout(false);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Only the exact empty string is refused: a password made of spaces passes and is
            // accepted as typed.
            if (this.txtPassword.Text == "")
            {
                XtraMessageBox.Show(Resources.strPasswordCannotbeBlank, Resources.strError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            base.DialogResult = DialogResult.OK;
        }
    }
}
