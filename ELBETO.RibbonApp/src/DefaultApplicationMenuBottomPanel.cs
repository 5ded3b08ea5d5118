/*
 * Implements a user control holding an options button and an exit button inside a borderless,
 * transparent popup container, with text and layout taken from the resource file. The buttons and
 * the container are exposed read-only, and the panel attaches no click handlers of its own.
 * Whenever the exit button's text changes, that button is resized to fit its text and both buttons
 * are right-aligned in the container, separated by a fixed gap.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;

namespace ELBETO.RibbonApp
{
    public class DefaultApplicationMenuBottomPanel : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SimpleButton optionsButton;
        private DevExpress.XtraEditors.SimpleButton exitButton;
        private DevExpress.XtraBars.PopupControlContainer popupControlContainer1;
        /// <summary>
        /// Gap in pixels kept between the exit button and the container's right edge, and between
        /// the two buttons.
        /// </summary>
        private static int BUTTON_BUFFER = 5;
        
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

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DefaultApplicationMenuBottomPanel));
            this.popupControlContainer1 = new DevExpress.XtraBars.PopupControlContainer(this.components);
            this.optionsButton = new DevExpress.XtraEditors.SimpleButton();
            this.exitButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.popupControlContainer1)).BeginInit();
            this.popupControlContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // popupControlContainer1
            // 
            this.popupControlContainer1.AccessibleDescription = null;
            this.popupControlContainer1.AccessibleName = null;
            resources.ApplyResources(this.popupControlContainer1, "popupControlContainer1");
            this.popupControlContainer1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.popupControlContainer1.Appearance.Options.UseBackColor = true;
            this.popupControlContainer1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.popupControlContainer1.Controls.Add(this.optionsButton);
            this.popupControlContainer1.Controls.Add(this.exitButton);
            this.popupControlContainer1.Name = "popupControlContainer1";
            // 
            // optionsButton
            // 
            this.optionsButton.AccessibleDescription = null;
            this.optionsButton.AccessibleName = null;
            resources.ApplyResources(this.optionsButton, "optionsButton");
            this.optionsButton.BackgroundImage = null;
            this.optionsButton.MinimumSize = new System.Drawing.Size(75, 0);
            this.optionsButton.Name = "optionsButton";
            // 
            // exitButton
            // 
            this.exitButton.AccessibleDescription = null;
            this.exitButton.AccessibleName = null;
            resources.ApplyResources(this.exitButton, "exitButton");
            this.exitButton.BackgroundImage = null;
            this.exitButton.MinimumSize = new System.Drawing.Size(75, 0);
            this.exitButton.Name = "exitButton";
            this.exitButton.TextChanged += new System.EventHandler(this.exitButton_TextChanged);
            // 
            // DefaultApplicationMenuBottomPanel
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.popupControlContainer1);
            this.Font = null;
            this.MinimumSize = new System.Drawing.Size(75, 0);
            this.Name = "DefaultApplicationMenuBottomPanel";
            ((System.ComponentModel.ISupportInitialize)(this.popupControlContainer1)).EndInit();
            this.popupControlContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        public DefaultApplicationMenuBottomPanel()
        {
            InitializeComponent();
        }

        public SimpleButton OptionsButton
        {
            get { return this.optionsButton; }
        }

        public SimpleButton ExitButton
        {
            get { return this.exitButton; }
        }

        public PopupControlContainer TheControlContainer
        {
            get { return this.popupControlContainer1; }
        }

        /// <summary>
        /// Example: container client width 300 and best exit width 80 put exit at Left 215, and a
        /// 75-wide options button at Left 135.
        /// </summary>
        private void exitButton_TextChanged(object sender, EventArgs e)
        {
            // resize and reposition buttons
            this.exitButton.Width = this.exitButton.CalcBestSize().Width;
            this.exitButton.Left = this.popupControlContainer1.ClientSize.Width - this.exitButton.Width - BUTTON_BUFFER;
            // The options button keeps its width and is placed relative to the exit button, so it
            // follows whenever the exit text grows or shrinks.
            this.optionsButton.Left = this.exitButton.Left - this.optionsButton.Width - BUTTON_BUFFER;
        }
    }
}
