namespace Garderio.Workbench
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Collections.Generic;
    using System.Windows.Forms;
	using System.Globalization;
    using DevExpress.XtraEditors;
    using ELBETO.RibbonApp;
	using Garderio.Workbench.Properties;

	/// <summary>
	/// IOptionsDialogControl for the workbench language selection
	/// </summary>
	public class OptionsLanguageControl : DevExpress.XtraEditors.XtraUserControl, IOptionsDialogControl
	{
		/// <summary>
		/// Set only by user changes to the selection, because the handler is attached after the
		/// constructor's preselection.
		/// </summary>
		private bool m_languageChanged;
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.GroupControl groupControl1;
		private DevExpress.XtraEditors.ListBoxControl languageListBox;
		private List<CultureInfo> cInfoList = new List<CultureInfo>();
		/// <summary>
		/// Maps list text to culture name. The capacity of 3 is only an initial size.
		/// </summary>
		private Dictionary<string, string> m_languageXRref = new Dictionary<string, string>(3);

		#region Language options and control events

		/// <summary>
		/// Contructor.
		/// </summary>
		public OptionsLanguageControl() : base() 
		{
			InitializeComponent();
			GetAvailableLanguages();

			// Select the current language by default.
			string currentLanguage = string.Format("{0}{1}",
											System.Globalization.CultureInfo.CurrentCulture.NativeName[0].ToString().ToUpper(),
											System.Globalization.CultureInfo.CurrentCulture.NativeName.Substring(1));

			// Matches only if built the same way as the items, with the native name's first
			// character upper-cased.
			languageListBox.SelectedItem = currentLanguage;
			// Attached after the preselection so that the programmatic selection does not count as
			// a change.
			languageListBox.SelectedIndexChanged += new System.EventHandler(this.languageListBox_SelectedIndexChanged);
		}

		/// <summary>
		/// IOptionsDialogControl interface for getting the display name of a given option (such as Languages).
		/// </summary>
		public string OptionName { get { return Garderio.Workbench.Properties.Resources.OptionsNameLanguage; } }

		/// <summary>
		/// IOptionsDialogControl interface for getting the control shown for this option.
		/// </summary>
		public Control OptionControl { get { return this; } }

		/// <summary>
		/// IOptionsDialogControl interface for notifying the option control when it is selected.
		/// Cancel and OK are handled with the OnOptionsDialogClosing event.
		/// </summary>
		/// <param name="selected"></param>
		public void OnOptionControlSelected(bool selected)
		{
		}

		/// <summary>
		/// IOptionsDialogControl interface for notifying the option control that the options dialog is closing.
		/// </summary>
		/// <param name="dialogResult">True if the dialog closed with DialogResult.OK. False if the dialog closed with DialogResult.Cancel.</param>
		public void OnOptionsDialogClosing(System.Windows.Forms.DialogResult dialogResult)
		{
			if (dialogResult == DialogResult.OK)
			{
				// Notify the user that the language will change next time the app is opened.
				if (m_languageChanged)
				{
					// Shown whenever the selection moved, even if it moved back to the starting
					// language.
					XtraMessageBox.Show(Garderio.Workbench.Properties.Resources.LanguageChangedRestart, Garderio.Workbench.Properties.Resources.InformationCaption);
				}
			}
			else
				return;
			string selectedLanguage = languageListBox.SelectedItem as string;
			// Text that is not a key in the map (or no selection) leaves the stored setting
			// untouched.
			if (selectedLanguage != null && m_languageXRref.ContainsKey(selectedLanguage))
			{
				Settings.UpdateSetting(Settings.LanguageSetting, System.Globalization.CultureInfo.GetCultureInfo(m_languageXRref[selectedLanguage]).Name);
			}
		}

		/// <summary>
		/// Listens for a change to the selected index of the language XtraListBox.
		/// </summary>
		private void languageListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			m_languageChanged = true;
		}

		/// <summary>
		/// Add all available languages to the languageListBox by checking the 
		/// sub directories in the application directory for cultureInfo strings 
		/// that CultureInfo will accept and then adding a native name to the 
		/// listBox.
		/// </summary>
		private void GetAvailableLanguages()
		{
			// Add English. (Default)
			CultureInfo cInfo = new CultureInfo(Garderio.Workbench.Properties.Resources.LanguageOptionsEnglish);
			// Example: a native name "français (France)" is listed as "Français (France)".
			string itemString = string.Format("{0}{1}",
											cInfo.NativeName[0].ToString().ToUpper(),
											cInfo.NativeName.Substring(1));

			languageListBox.Items.Add(itemString);
			// Display text is the key, so two cultures with the same text cannot both be added.
			m_languageXRref.Add(itemString, cInfo.TextInfo.CultureName);

			// Satellite resource folders sit beside the program and are named after their culture.
			DirectoryInfo baseDirectory = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);

			// Add all other available native language names.
			foreach (System.IO.DirectoryInfo directory in baseDirectory.GetDirectories())
            {
                try
                {
					// A folder whose name is not a culture name throws here and is skipped by the
					// empty catch.
					cInfo = new CultureInfo(directory.Name);
					// It may be valid that there are multiple cultures for the same language.
					// Convert suggested cultures to a real culture that is associated with the 
					// language (String). This allows English to be found from the basic culture 
					// suggested.
					cInfo = CultureInfo.GetCultureInfo(cInfo.TextInfo.CultureName);

					itemString = string.Format("{0}{1}",
											cInfo.NativeName[0].ToString().ToUpper(),
											cInfo.NativeName.Substring(1));

					// Add the languages that new sub directories exist for.
					languageListBox.Items.Add(itemString);
					m_languageXRref.Add(itemString, cInfo.TextInfo.CultureName);
                }
                catch
                {
                    // If the directory does not apply to a language, it will throw an exception.
                }
            }
        }
		#endregion // Options and language control events

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsLanguageControl));
			this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
			this.languageListBox = new DevExpress.XtraEditors.ListBoxControl();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.languageListBox)).BeginInit();
			this.SuspendLayout();
			// 
			// groupControl1
			// 
			this.groupControl1.Controls.Add(this.languageListBox);
			resources.ApplyResources(this.groupControl1, "groupControl1");
			this.groupControl1.Name = "groupControl1";
			// 
			// languageListBox
			// 
			resources.ApplyResources(this.languageListBox, "languageListBox");
			this.languageListBox.Name = "languageListBox";
			// 
			// OptionsLanguageControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupControl1);
			this.Name = "OptionsLanguageControl";
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.languageListBox)).EndInit();
			this.ResumeLayout(false);
		}
    }
}
