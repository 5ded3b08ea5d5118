// Stand-in (see README): DevExpress members the password dialogs of Password_Control use.
namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemTextEdit
    {
        private char passwordChar;

        /// <summary>The character the editor shows in place of each typed one ('\0': the text itself).</summary>
        public char PasswordChar
        {
            get { return passwordChar; }
            set
            {
                passwordChar = value;
                System.Windows.Forms.TextBox owner = ApplyToOwner == null ? null : ApplyToOwner.Target as System.Windows.Forms.TextBox;
                if (owner != null)
                    owner.PasswordChar = value;
            }
        }
    }
}
