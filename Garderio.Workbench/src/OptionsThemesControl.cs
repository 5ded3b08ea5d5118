/*
 * Lets the user pick a DevExpress skin on an options dialog page, previewing it live and then
 * keeping or reverting it when the dialog closes. The constructor fills the radio group from a
 * label-to-skin-name table and preselects the current skin, and each selection change applies that
 * skin at once. On close, OK stores the selected skin in m_activeSkinName and the settings store,
 * while any other result restores the skin held in m_activeSkinName.
 */
using System;
using System.Collections.Generic;

using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using ELBETO.RibbonApp;

namespace Garderio.Workbench
{
    public partial class OptionsThemesControl : XtraUserControl, IOptionsDialogControl
    {
        /// <summary>
        /// Keys are the localized labels shown to the user and values are the skin names passed to
        /// UserLookAndFeel; SortedList orders entries by key, so the radio items appear in label
        /// order rather than in the order they are added.
        /// </summary>
        private SortedList<string, string> m_skinNameDescriptionXRef;
        public SortedList<string, string> SkinNameDescriptionXRef
        {
            get
            {
                // Built once on first access; SortedList.Add throws ArgumentException if two
                // resource labels are equal.
                if (m_skinNameDescriptionXRef == null)
                {
                    m_skinNameDescriptionXRef = new SortedList<string, string>();
                    m_skinNameDescriptionXRef.Add(Properties.Resources.SkinLabelMoneyTwins, "Money Twins");
                    m_skinNameDescriptionXRef.Add(Properties.Resources.SkinLabelBlue, "Blue");
                    m_skinNameDescriptionXRef.Add(Properties.Resources.SkinLabelBlack, "Black");
                    m_skinNameDescriptionXRef.Add(Properties.Resources.SkinLabelImaginary, "iMaginary");
                    m_skinNameDescriptionXRef.Add(Properties.Resources.SkinLabelAsphaltWorld, "The Asphalt World");
                    m_skinNameDescriptionXRef.Add(Properties.Resources.SkinLabelCaramel, "Caramel");
                    m_skinNameDescriptionXRef.Add(Properties.Resources.SkinLabelLillian, "Lilian");
                }
                return m_skinNameDescriptionXRef;
            }
        }

        /// <summary>
        /// Skin to fall back to when the dialog is not confirmed; it starts as the skin active when
        /// the control is created and changes only on OK.
        /// </summary>
        private string m_activeSkinName = UserLookAndFeel.Default.SkinName;

        public OptionsThemesControl()
        {
            InitializeComponent();

            radioGroup1.Properties.Items.Clear();
            for (int i = 0; i < SkinNameDescriptionXRef.Count; i++)
            {
                // Values[i] and Keys[i] come from the same position, so each item pairs a skin
                // name as its value with its label as its description.
                string skinName = SkinNameDescriptionXRef.Values[i];

                radioGroup1.Properties.Items.Add(new RadioGroupItem(skinName, SkinNameDescriptionXRef.Keys[i]));
                // Preselects the item whose skin is current; if none matches, nothing is selected
                // and m_activeSkinName keeps the current skin's name.
                if (skinName.Equals(UserLookAndFeel.Default.SkinName))
                {
                    m_activeSkinName = String.Copy(skinName);
                    radioGroup1.SelectedIndex = i;
                }
            }
        }

        /// <summary>
        /// Changes the application-wide default look and feel, so every control following
        /// UserLookAndFeel.Default repaints with the new skin.
        /// </summary>
        public static void SetDevExpressSkinTheme(string themeName)
        {
            UserLookAndFeel.Default.SkinName = themeName;
        }

        #region IOptionsDialogControl Members

        public string OptionName
        {
            get { return Properties.Resources.OptionsNameThemes; }
        }

        public System.Windows.Forms.Control OptionControl
        {
            get { return this; }
        }

        public void OnOptionControlSelected(bool selected)
        {
        }

        public void OnOptionsDialogClosing(
            System.Windows.Forms.DialogResult dialogResult)
        {
            // Any result other than OK reselects the skin that was active at open or at the last
            // OK and applies it again, which reverts the live preview even when it is not listed.
            if (dialogResult != System.Windows.Forms.DialogResult.OK)
            {
                string skinName;
                for (int i = 0; i < radioGroup1.Properties.Items.Count; i++)
                {
                    skinName = radioGroup1.Properties.Items[i].Value as string;
                    if (skinName.Equals(m_activeSkinName))
                    {
                        radioGroup1.SelectedIndex = i;
                        break;
                    }
                }
                SetDevExpressSkinTheme(m_activeSkinName);
                return;
            }

            // SelectedIndex is -1 when no item was chosen, and then neither the remembered skin
            // nor the stored setting changes.
            if (radioGroup1.SelectedIndex >= 0)
            {
                m_activeSkinName = radioGroup1.Properties.Items[radioGroup1.SelectedIndex].Value as string;
                Settings.UpdateSetting(Settings.SkinSetting, m_activeSkinName);

            }
        }
        #endregion

        private void radioGroup1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Applies each pick immediately as a preview; OnOptionsDialogClosing decides whether
            // it is kept.
            SetDevExpressSkinTheme(radioGroup1.Properties.Items[radioGroup1.SelectedIndex].Value as string);
        }
    }
}
