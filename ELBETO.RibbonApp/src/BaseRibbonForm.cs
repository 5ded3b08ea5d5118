using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraBars.Ribbon;

namespace ELBETO.RibbonApp
{
	/// <summary>
	/// The RibbonApp class provides all of the behind-the-scenes functionality
	/// for our generic Ribbon application. The BaseRibbonForm class thus just
	/// contains Designer stuff.
	/// 
	/// For more info, and the rationale behind splitting some functionality into
	/// multiple classes, see the RibbonApp class.
	/// </summary>
	public partial class BaseRibbonForm : RibbonForm {

		public BaseRibbonForm () {
			InitializeComponent();
		}

		[ DebuggerStepThrough ()]
		private void MainForm_Shown(object sender, EventArgs e)
		{
			this.Activate();
		}

		[DebuggerStepThrough()]
		protected override void WndProc(ref Message m)
		{
			// The wake-up message is handled only when Misc.RuntimeMode holds. It still reaches
			// base.WndProc below, so default processing is kept.
			if (Misc.RuntimeMode && m.Msg == SingletonApp.WakeupMessage)
			{
				// A minimized form is restored first, because Activate alone would not bring it
				// back on screen.
				if (WindowState == FormWindowState.Minimized)
				{
					Visible = true;
					WindowState = FormWindowState.Normal;
				}
				Activate();
				RibbonApp.OnNextInstanceStartupHandler(new NextInstanceStartupEventArgs());
			}
			base.WndProc(ref m);
		}

	}

}
