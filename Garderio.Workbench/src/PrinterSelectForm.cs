/*
 * Lists the printers installed on the machine when the form is built. After ShowDialog returns OK,
 * the caller reads the choice from the public lstPrinters. Cancel closes through btnCancel's
 * DialogResult without any check.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Garderio.Workbench
{
   /// <summary>
   /// Modal choice of the printer the Workbench works with, from the installed printers. OK only
   /// comes back with a printer selected in lstPrinters.
   /// </summary>
   public class PrinterSelectForm : XtraForm
   {
      private System.ComponentModel.IContainer components = null;
      private LabelControl lblSelect;
      public ListBoxControl lstPrinters;
      private SimpleButton btnOK;
      private SimpleButton btnCancel;

      public PrinterSelectForm()
      {
         InitializeComponent();
         foreach (string printerName in PrinterSettings.InstalledPrinters)
         {
            lstPrinters.Items.Add(printerName);
         }
      }

      private void btnOK_Click(object sender, EventArgs e)
      {
         // Enter also lands here through AcceptButton. With no printers installed nothing can be
         // selected, so OK only shows the warning and the form stays open.
         if (lstPrinters.SelectedItem == null)
         {
            XtraMessageBox.Show(Properties.Resources.SelectaPrinter, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return;
         }
         DialogResult = DialogResult.OK;
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSelectForm));
         this.lblSelect = new DevExpress.XtraEditors.LabelControl();
         this.lstPrinters = new DevExpress.XtraEditors.ListBoxControl();
         this.btnOK = new DevExpress.XtraEditors.SimpleButton();
         this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
         ((System.ComponentModel.ISupportInitialize)(this.lstPrinters)).BeginInit();
         this.SuspendLayout();
         resources.ApplyResources(this.lblSelect, "lblSelect");
         this.lblSelect.Name = "lblSelect";
         resources.ApplyResources(this.lstPrinters, "lstPrinters");
         this.lstPrinters.Name = "lstPrinters";
         resources.ApplyResources(this.btnOK, "btnOK");
         this.btnOK.Name = "btnOK";
         this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
         resources.ApplyResources(this.btnCancel, "btnCancel");
         this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.btnCancel.Name = "btnCancel";
         this.AcceptButton = this.btnOK;
         this.CancelButton = this.btnCancel;
         resources.ApplyResources(this, "$this");
         this.Controls.Add(this.lblSelect);
         this.Controls.Add(this.lstPrinters);
         this.Controls.Add(this.btnOK);
         this.Controls.Add(this.btnCancel);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.ShowInTaskbar = false;
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
         this.Name = "PrinterSelectForm";
         ((System.ComponentModel.ISupportInitialize)(this.lstPrinters)).EndInit();
         this.ResumeLayout(false);
      }
   }
}
