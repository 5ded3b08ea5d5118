/*
 * Implements a dialog that hosts option pages supplied through IOptionsDialogControl. Each call to
 * Add creates a button in the left-hand list and puts the page in a scrollable area where only the
 * active page is visible. Pressing a button unpresses the others and swaps the visible page,
 * notifying the old page before the new one. The dialog grows to fit larger pages. When the dialog
 * closes, every added page receives the DialogResult.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;
   
namespace ELBETO.RibbonApp
{
    /// <summary>
    /// A form that will display various options control for users to configure application settings.
    /// </summary>
    public class OptionsDialog : XtraForm
    {
        /// <summary>
        /// Pages in the order they were added; the closing notification walks this list.
        /// </summary>
        List<IOptionsDialogControl> m_optionsControls = new List<IOptionsDialogControl>();
        /// <summary>
        /// The page currently shown; it is null until the first Add.
        /// </summary>
        private IOptionsDialogControl m_activeOptionControl;

        public OptionsDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Add a new option control that uses the IOptionsDialogControl interface
        /// </summary>
        /// <param name="optionControl"></param>
        public void Add(IOptionsDialogControl optionControl)
        {
            // A null page is ignored without any error.
            if (optionControl != null)
            {
                m_optionsControls.Add(optionControl);

                TwoStateButton optionButton = new TwoStateButton();
                optionButton.AllowAllUnpressed = false;
                optionButton.GroupIndex = 1;
                optionButton.Text = optionControl.OptionName;
                optionButton.Width = optionButtonControlList.ClientSize.Width;
                // Tag links the button back to its page, and the check-state handler reads it from
                // there.
                optionButton.Tag = optionControl;
                optionButton.CheckStateChanged += new EventHandler(this.optionButton_CheckStateChanged);

                optionControl.OptionControl.Dock = System.Windows.Forms.DockStyle.Top;
                // The first page is made active and its button pressed directly, without calling
                // SelectActiveControl; every later page starts hidden.
                if (m_optionsControls.Count == 1)
                {
                    // always show first control first
                    m_activeOptionControl = optionControl;
                    optionButton.Pressed = true;
                }
                else
                {
                    optionControl.OptionControl.Visible = false;
                }

                optionButtonControlList.Controls.Add(optionButton);
                optionControlArea.Controls.Add(optionControl.OptionControl);
                
                // add any excess sizes made for form
                if (optionControl.OptionControl.Width > optionControlArea.Width)
                    this.Width += optionControl.OptionControl.Width - optionControlArea.Width;

                if (optionControl.OptionControl.Height > optionControlArea.Height)
                    this.Height += optionControl.OptionControl.Height - optionControlArea.Height;
            }
        }

        /// <summary>
        /// This method assumes that every control in the button list is a TwoStateButton, since
        /// each one is cast in the loop.
        /// </summary>
        private void SetOptionButtonStates(TwoStateButton activeButton)
        {
            foreach (TwoStateButton optionButton in optionButtonControlList.Controls)
            {
                if (optionButton != activeButton)
                    optionButton.Pressed = false;
            }
        }

        /// <summary>
        /// The old page is told false and hidden before the new page is told true and shown.
        /// </summary>
        private void SelectActiveControl(IOptionsDialogControl activeOptionControl)
        {
            if (m_activeOptionControl != null)
            {
                m_activeOptionControl.OnOptionControlSelected(false);
                m_activeOptionControl.OptionControl.Visible = false;
            }

            if (activeOptionControl != null)
            {
                activeOptionControl.OnOptionControlSelected(true);
                activeOptionControl.OptionControl.Visible = true;
                m_activeOptionControl = activeOptionControl;
            }
        }

        private void optionButton_CheckStateChanged(object sender, EventArgs e)
        {
            TwoStateButton activeOptionButton = sender as TwoStateButton;
            // Only the button that became pressed selects its page; the one it unpressed does not.
            if (!activeOptionButton.Pressed)
                return;
            
            // Unpressing the other buttons may raise their CheckStateChanged events, which return
            // at the Pressed check above.
            SetOptionButtonStates(activeOptionButton);
            SelectActiveControl(activeOptionButton.Tag as IOptionsDialogControl);
        }

        /// <summary>
        /// Each page is notified in the order it was added and receives the same DialogResult.
        /// </summary>
        private void OptionsDialog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            foreach (IOptionsDialogControl optionControl in m_optionsControls)
            {
                optionControl.OnOptionsDialogClosing(this.DialogResult);
            }
        }

        private void OptionsDialog_Load(object sender, EventArgs e)
        {
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// simpleButton1 carries DialogResult.OK and simpleButton2 carries DialogResult.Cancel, so
        /// either one closes the modal dialog with the result that the pages later receive.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private ScrollableControlList optionButtonControlList;
        private DevExpress.XtraEditors.PanelControl optionButtonPanel;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.XtraScrollableControl optionControlArea;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsDialog));
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.optionButtonPanel = new DevExpress.XtraEditors.PanelControl();
            this.optionButtonControlList = new ScrollableControlList(this.components);
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.optionControlArea = new DevExpress.XtraEditors.XtraScrollableControl();
            ((System.ComponentModel.ISupportInitialize)(this.optionButtonPanel)).BeginInit();
            this.optionButtonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // simpleButton1
            // 
            this.simpleButton1.AccessibleDescription = null;
            this.simpleButton1.AccessibleName = null;
            resources.ApplyResources(this.simpleButton1, "simpleButton1");
            this.simpleButton1.BackgroundImage = null;
            this.simpleButton1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.simpleButton1.Name = "simpleButton1";
            // 
            // simpleButton2
            // 
            this.simpleButton2.AccessibleDescription = null;
            this.simpleButton2.AccessibleName = null;
            resources.ApplyResources(this.simpleButton2, "simpleButton2");
            this.simpleButton2.BackgroundImage = null;
            this.simpleButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButton2.Name = "simpleButton2";
            // 
            // optionButtonPanel
            // 
            this.optionButtonPanel.AccessibleDescription = null;
            this.optionButtonPanel.AccessibleName = null;
            resources.ApplyResources(this.optionButtonPanel, "optionButtonPanel");
            this.optionButtonPanel.Controls.Add(this.optionButtonControlList);
            this.optionButtonPanel.Name = "optionButtonPanel";
            // 
            // optionButtonControlList
            // 
            this.optionButtonControlList.AccessibleDescription = null;
            this.optionButtonControlList.AccessibleName = null;
            resources.ApplyResources(this.optionButtonControlList, "optionButtonControlList");
            this.optionButtonControlList.BackgroundImage = null;
            this.optionButtonControlList.Font = null;
            this.optionButtonControlList.Name = "optionButtonControlList";
            // 
            // panelControl1
            // 
            this.panelControl1.AccessibleDescription = null;
            this.panelControl1.AccessibleName = null;
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Controls.Add(this.optionControlArea);
            this.panelControl1.Controls.Add(this.optionButtonPanel);
            this.panelControl1.Name = "panelControl1";
            // 
            // optionControlArea
            // 
            this.optionControlArea.AccessibleDescription = null;
            this.optionControlArea.AccessibleName = null;
            resources.ApplyResources(this.optionControlArea, "optionControlArea");
            this.optionControlArea.BackgroundImage = null;
            this.optionControlArea.Font = null;
            this.optionControlArea.Name = "optionControlArea";
            // 
            // OptionsDialog
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.simpleButton2);
            this.Controls.Add(this.simpleButton1);
            this.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::ELBETO.RibbonApp.Properties.Settings.Default, "OptionsDialogText", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.OptionsDialog_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OptionsDialog_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.optionButtonPanel)).EndInit();
            this.optionButtonPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
