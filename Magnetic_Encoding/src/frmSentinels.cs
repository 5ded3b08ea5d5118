/*
 * A dialog that edits six strings held in sentinalData, a start and an end value for each of three
 * tracks. On load it copies the six values into text boxes. It writes them back only when OK is
 * pressed. Cancel closes the dialog through its DialogResult without writing anything, so the
 * stored values stay as they were.
 */
namespace Garderio.Workbench
{
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.DXErrorProvider;
    using DevExpress.XtraEditors.Repository;
    using Garderio.Workbench.Printer;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class frmSentinels : XtraForm
    {
        private IContainer components;
        private SimpleButton btnCancel;
        private SimpleButton btnOK;
        private GroupControl grpTrack1;
        private GroupControl grpTrack2;
        private GroupControl grpTrack3;
        private LabelControl lblTrack1Start;
        private LabelControl lblTrack1Stop;
        private LabelControl lblTrack2Start;
        private LabelControl lblTrack2Stop;
        private LabelControl lblTrack3Start;
        private LabelControl lblTrack3Stop;
        private TextEdit txtTrack1Start;
        private TextEdit txtTrack1Stop;
        private TextEdit txtTrack2Start;
        private TextEdit txtTrack2Stop;
        private TextEdit txtTrack3Start;
        private TextEdit txtTrack3Stop;

        public frmSentinels()
        {
            this.InitializeComponent();
        }

        private void frmSentinels_Load(object sender, EventArgs e)
        {
            this.LoadValues();
        }

        /// <summary>
        /// SaveChanges runs before DialogResult is set, because setting it closes a modal dialog.
        /// Text is stored as typed, without checks, so an empty box stores an empty string.
        /// </summary>
        private void frmSentinels_OKButtonClick(object sender, EventArgs e)
        {
            this.SaveChanges();
            base.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Text, sizes and positions come from the form's resource file through ApplyResources.
        /// Code sets only names, event wiring, the accept and cancel buttons and the border style.
        /// With ControlBox off, the dialog closes only through OK or Cancel, or Enter and Escape.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(frmSentinels));
            this.grpTrack1 = new GroupControl();
            this.txtTrack1Stop = new TextEdit();
            this.lblTrack1Stop = new LabelControl();
            this.txtTrack1Start = new TextEdit();
            this.lblTrack1Start = new LabelControl();
            this.grpTrack2 = new GroupControl();
            this.txtTrack2Stop = new TextEdit();
            this.lblTrack2Stop = new LabelControl();
            this.txtTrack2Start = new TextEdit();
            this.lblTrack2Start = new LabelControl();
            this.grpTrack3 = new GroupControl();
            this.txtTrack3Stop = new TextEdit();
            this.lblTrack3Stop = new LabelControl();
            this.txtTrack3Start = new TextEdit();
            this.lblTrack3Start = new LabelControl();
            this.btnCancel = new SimpleButton();
            this.btnOK = new SimpleButton();
            this.grpTrack1.BeginInit();
            this.grpTrack1.SuspendLayout();
            this.txtTrack1Stop.Properties.BeginInit();
            this.txtTrack1Start.Properties.BeginInit();
            this.grpTrack2.BeginInit();
            this.grpTrack2.SuspendLayout();
            this.txtTrack2Stop.Properties.BeginInit();
            this.txtTrack2Start.Properties.BeginInit();
            this.grpTrack3.BeginInit();
            this.grpTrack3.SuspendLayout();
            this.txtTrack3Stop.Properties.BeginInit();
            this.txtTrack3Start.Properties.BeginInit();
            base.SuspendLayout();
            this.grpTrack1.Controls.Add(this.txtTrack1Stop);
            this.grpTrack1.Controls.Add(this.lblTrack1Stop);
            this.grpTrack1.Controls.Add(this.txtTrack1Start);
            this.grpTrack1.Controls.Add(this.lblTrack1Start);
            manager.ApplyResources(this.grpTrack1, "grpTrack1");
            this.grpTrack1.Name = "grpTrack1";
            manager.ApplyResources(this.txtTrack1Stop, "txtTrack1Stop");
            this.txtTrack1Stop.Name = "txtTrack1Stop";
            manager.ApplyResources(this.lblTrack1Stop, "lblTrack1Stop");
            this.lblTrack1Stop.Name = "lblTrack1Stop";
            manager.ApplyResources(this.txtTrack1Start, "txtTrack1Start");
            this.txtTrack1Start.Name = "txtTrack1Start";
            manager.ApplyResources(this.lblTrack1Start, "lblTrack1Start");
            this.lblTrack1Start.Name = "lblTrack1Start";
            this.grpTrack2.Controls.Add(this.txtTrack2Stop);
            this.grpTrack2.Controls.Add(this.lblTrack2Stop);
            this.grpTrack2.Controls.Add(this.txtTrack2Start);
            this.grpTrack2.Controls.Add(this.lblTrack2Start);
            manager.ApplyResources(this.grpTrack2, "grpTrack2");
            this.grpTrack2.Name = "grpTrack2";
            manager.ApplyResources(this.txtTrack2Stop, "txtTrack2Stop");
            this.txtTrack2Stop.Name = "txtTrack2Stop";
            manager.ApplyResources(this.lblTrack2Stop, "lblTrack2Stop");
            this.lblTrack2Stop.Name = "lblTrack2Stop";
            manager.ApplyResources(this.txtTrack2Start, "txtTrack2Start");
            this.txtTrack2Start.Name = "txtTrack2Start";
            manager.ApplyResources(this.lblTrack2Start, "lblTrack2Start");
            this.lblTrack2Start.Name = "lblTrack2Start";
            this.grpTrack3.Controls.Add(this.txtTrack3Stop);
            this.grpTrack3.Controls.Add(this.lblTrack3Stop);
            this.grpTrack3.Controls.Add(this.txtTrack3Start);
            this.grpTrack3.Controls.Add(this.lblTrack3Start);
            manager.ApplyResources(this.grpTrack3, "grpTrack3");
            this.grpTrack3.Name = "grpTrack3";
            manager.ApplyResources(this.txtTrack3Stop, "txtTrack3Stop");
            this.txtTrack3Stop.Name = "txtTrack3Stop";
            manager.ApplyResources(this.lblTrack3Stop, "lblTrack3Stop");
            this.lblTrack3Stop.Name = "lblTrack3Stop";
            manager.ApplyResources(this.txtTrack3Start, "txtTrack3Start");
            this.txtTrack3Start.Name = "txtTrack3Start";
            manager.ApplyResources(this.lblTrack3Start, "lblTrack3Start");
            this.lblTrack3Start.Name = "lblTrack3Start";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            manager.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            manager.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new EventHandler(this.frmSentinels_OKButtonClick);
            base.AcceptButton = this.btnOK;
            manager.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.btnCancel;
            base.ControlBox = false;
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.grpTrack3);
            base.Controls.Add(this.grpTrack1);
            base.Controls.Add(this.grpTrack2);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Name = "frmSentinels";
            this.Load += new EventHandler(this.frmSentinels_Load);
            this.grpTrack1.EndInit();
            this.grpTrack1.ResumeLayout(false);
            this.grpTrack1.PerformLayout();
            this.txtTrack1Stop.Properties.EndInit();
            this.txtTrack1Start.Properties.EndInit();
            this.grpTrack2.EndInit();
            this.grpTrack2.ResumeLayout(false);
            this.grpTrack2.PerformLayout();
            this.txtTrack2Stop.Properties.EndInit();
            this.txtTrack2Start.Properties.EndInit();
            this.grpTrack3.EndInit();
            this.grpTrack3.ResumeLayout(false);
            this.grpTrack3.PerformLayout();
            this.txtTrack3Stop.Properties.EndInit();
            this.txtTrack3Start.Properties.EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Each Stop box maps to a trackNEnd field. This pairing must match SaveChanges so that
        /// values round-trip unchanged.
        /// </summary>
        private void LoadValues()
        {
            this.txtTrack1Start.Text = sentinalData.track1Start;
            this.txtTrack1Stop.Text = sentinalData.track1End;
            this.txtTrack2Start.Text = sentinalData.track2Start;
            this.txtTrack2Stop.Text = sentinalData.track2End;
            this.txtTrack3Start.Text = sentinalData.track3Start;
            this.txtTrack3Stop.Text = sentinalData.track3End;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void SaveChanges()
        {
            sentinalData.track1Start = this.txtTrack1Start.Text;
            sentinalData.track1End = this.txtTrack1Stop.Text;
            sentinalData.track2Start = this.txtTrack2Start.Text;
            sentinalData.track2End = this.txtTrack2Stop.Text;
            sentinalData.track3Start = this.txtTrack3Start.Text;
            sentinalData.track3End = this.txtTrack3Stop.Text;
        }
    }
}
