using System;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

namespace ComPortLister
{
    partial class ComPortLister
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only objects in the components container are released here. The group box and combo
            // box are disposed by the base class through the Controls collection.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ComPortLister));
            this.grpCommPort = new System.Windows.Forms.GroupBox();
            this.cboComPort = new System.Windows.Forms.ComboBox();
            this.grpCommPort.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this.grpCommPort, "grpCommPort");
            this.grpCommPort.Controls.Add(this.cboComPort);
            this.grpCommPort.Name = "grpCommPort";
            this.grpCommPort.TabStop = false;
            resources.ApplyResources(this.cboComPort, "cboComPort");
            this.cboComPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboComPort.FormattingEnabled = true;
            this.cboComPort.Name = "cboComPort";
            this.cboComPort.Sorted = true;
            this.cboComPort.SelectedIndexChanged += new System.EventHandler(this.cboComPort_SelectedIndexChanged);
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpCommPort);
            this.Name = "ComPortLister";
            this.Load += new System.EventHandler(this.ComPortLister_Load);
            this.grpCommPort.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox grpCommPort;
        /// <summary>
        /// Set to DropDownList, so only listed ports can be chosen.
        /// </summary>
        private System.Windows.Forms.ComboBox cboComPort;
    }

}
