namespace Garderio.Common
{
    partial class OutlookBarEx
    {
        /// <summary>Required designer variable.</summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TableLayoutPanel outlookBarPanel;

        /// <summary>Clean up any resources being used.</summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.outlookBarPanel = new System.Windows.Forms.TableLayoutPanel();
            this.SuspendLayout();
            // 
            // outlookBarPanel
            // 
            this.outlookBarPanel.BackColor = System.Drawing.SystemColors.Window;
            this.outlookBarPanel.ColumnCount = 1;
            this.outlookBarPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.outlookBarPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.outlookBarPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.outlookBarPanel.Location = new System.Drawing.Point(0, 0);
            this.outlookBarPanel.Margin = new System.Windows.Forms.Padding(0);
            this.outlookBarPanel.MinimumSize = new System.Drawing.Size(50, 0);
            this.outlookBarPanel.Name = "outlookBarPanel";
            this.outlookBarPanel.RowCount = 1;
            this.outlookBarPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.outlookBarPanel.Size = new System.Drawing.Size(164, 263);
            this.outlookBarPanel.TabIndex = 5;
            // 
            // OutlookBarEx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.outlookBarPanel);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(50, 0);
            this.Name = "OutlookBarEx";
            this.Size = new System.Drawing.Size(164, 263);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
