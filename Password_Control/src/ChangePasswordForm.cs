/*
 * Collects the current, new and confirmed passwords for the printer named at construction and
 * checks them in a fixed order before any printer call. Only when all local checks pass is an
 * SDK_Password for that printer asked to make the change. Any failure shows an error and keeps the
 * form open for another try. Success shows a confirmation and closes with OK.
 */
namespace Garderio.Workbench
{
    using DevExpress.XtraEditors;
    using Garderio.Workbench.Printer;
    using Garderio.Workbench.Properties;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Changes the printer's password: the current one, the new one (at most 16 characters) and its confirmation
    /// are checked, then the printer is asked to change it, and the result is shown.
    /// </summary>
    public class ChangePasswordForm : XtraForm
    {
        private string m_strPrinterName;
        private LabelControl lblCurrentPassword;
        private LabelControl lblNewPassword;
        private LabelControl lblConfirmPassword;
        private TextEdit txtCurrentPassword;
        private TextEdit txtNewPassword;
        private TextEdit txtConfirmPassword;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;

        public ChangePasswordForm(string printerName)
        {
            this.m_strPrinterName = printerName;
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ChangePasswordForm));
            this.lblCurrentPassword = new LabelControl();
            this.lblNewPassword = new LabelControl();
            this.lblConfirmPassword = new LabelControl();
            this.txtCurrentPassword = new TextEdit();
            this.txtNewPassword = new TextEdit();
            this.txtConfirmPassword = new TextEdit();
            this.btnOK = new SimpleButton();
            this.btnCancel = new SimpleButton();
            base.SuspendLayout();
            resources.ApplyResources(this.lblCurrentPassword, "lblCurrentPassword");
            resources.ApplyResources(this.lblNewPassword, "lblNewPassword");
            resources.ApplyResources(this.lblConfirmPassword, "lblConfirmPassword");
            resources.ApplyResources(this.txtCurrentPassword, "txtCurrentPassword");
            this.txtCurrentPassword.Properties.PasswordChar = '*';
            resources.ApplyResources(this.txtNewPassword, "txtNewPassword");
            this.txtNewPassword.Properties.PasswordChar = '*';
            resources.ApplyResources(this.txtConfirmPassword, "txtConfirmPassword");
            this.txtConfirmPassword.Properties.PasswordChar = '*';
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            resources.ApplyResources(this, "$this");
            base.AcceptButton = this.btnOK;
            base.CancelButton = this.btnCancel;
            base.Controls.Add(this.lblCurrentPassword);
            base.Controls.Add(this.txtCurrentPassword);
            base.Controls.Add(this.lblNewPassword);
            base.Controls.Add(this.txtNewPassword);
            base.Controls.Add(this.lblConfirmPassword);
            base.Controls.Add(this.txtConfirmPassword);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.btnCancel);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            base.ResumeLayout(false);
        }

        /// <summary>
        /// The first failed check is shown and the form stays open; a refused change too.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string error = null;
            // Checks stop at the first failure, so a 17-character new password reports the length
            // error even if the confirmation differs. The printer is contacted only after every
            // check here has passed.
            if (this.txtCurrentPassword.Text == "")
                error = Resources.strCurrentPasswordRequired;
            else if (this.txtNewPassword.Text == "")
                error = Resources.strNewPasswordRequired;
            else if (this.txtNewPassword.Text.Length > 16)
                error = Resources.strNewPassword16Char;
            else if (this.txtNewPassword.Text != this.txtConfirmPassword.Text)
                error = Resources.strPasswordsDoNotMatch;
            else if (!new SDK_Password(this.m_strPrinterName).ChangePassword(this.txtCurrentPassword.Text, this.txtNewPassword.Text))
                error = Resources.strErrorChangingPassword;
            if (error != null)
            {
                XtraMessageBox.Show(error, Resources.strError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            XtraMessageBox.Show(Resources.strPasswordSuccessfullyChanged, Resources.strPasswordChanged, MessageBoxButtons.OK, MessageBoxIcon.Information);
            base.DialogResult = DialogResult.OK;
        }
    }
}
