using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Threading;

using Garderio.PrinterSDK;
using MatrixLib;

namespace Garderio.Common.RemotePrinterPanel
{
	[DefaultProperty("AutoRefresh"), DefaultEvent("ButtonPressed")]
	public sealed class RemotePrinterPanel : System.Windows.Forms.UserControl
	{
		private PictureBox btnDown;
		private PictureBox btnUp;
		private PictureBox btnMiddle;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;


		private PrinterProxy _printerProxy;
		private int _leftMargin = 8;
		private int _topMargin = 8;
		private Color _lcdForeColor = Color.FromArgb(150, 217, 0);
		private Color _lcdBackColor = Color.FromArgb(0, 34, 0);
		private Color _lcdBehindColor = Color.Black;

		private int _refreshRate = 250;
		private PanelStyle _panelStyle = PanelStyle.FourLine;
		private bool _showButtons = true;
		private bool _autoRefresh = true;

		private PictureBox btnLeft;
		private PictureBox btnRight;
		private PictureBox btnPower;
		private PictureBox btnPause;
		private MatrixLib.MatrixControl matrix1;

		private string _panelText;
		private PanelPollState _panelPollStatus;
		private bool _wasButtonPushed;
		private SimulateButtonPress _buttonPushed;
		private bool _singlePanelUpdate;
		private bool _restartWorkerThread;

		private Size[] _controlSizes;
		private Size[] _matrixCells;
		private Size[,] _matrixSizes;
		private decimal[] _buttonSizeFactors;
		private Hashtable _buttonInfo;

		private TextSize _textSize;
		#region Construction

		public RemotePrinterPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Specify the correct colors for the user
			// control drawing.
			matrix1.OnColor = _lcdForeColor;
			matrix1.OffColor = _lcdBackColor;
			matrix1.BkColor = _lcdBehindColor;

			InitLookupArrays();
			ResizeControls();

			// Start the user control off with no panel
			// text, so the user doesn't see the design
			// time dummy text.
			matrix1.SetText(string.Empty);
		}

		/// <summary>
		/// Must run after InitializeComponent, because _buttonInfo is keyed by the PictureBox
		/// instances created there. Must also run before ResizeControls, which reads every table.
		/// The tables are indexed by the PanelStyle and TextSize values.
		/// </summary>
		private void InitLookupArrays()
		{
			// Initialize the _controlSizes lookup table.
			_controlSizes = new Size[2];
			_controlSizes[(int)PanelStyle.TwoLine] = new Size(368, 152);
			_controlSizes[(int)PanelStyle.FourLine] = new Size(520, 224);

			// Initialize the _matrixCells lookup table.
			_matrixCells = new Size[2];
			_matrixCells[(int)PanelStyle.TwoLine] = new Size(16, 2);
			_matrixCells[(int)PanelStyle.FourLine] = new Size(20, 4);

			// Initialize the _matrixSizes lookup table.
			_matrixSizes = new Size[2, 3];
			_matrixSizes[(int)PanelStyle.TwoLine, (int)TextSize.Small] = new Size(256, 44);
			_matrixSizes[(int)PanelStyle.TwoLine, (int)TextSize.Medium] = new Size(352, 60);
			_matrixSizes[(int)PanelStyle.TwoLine, (int)TextSize.Large] = new Size(176, 30);
			_matrixSizes[(int)PanelStyle.FourLine, (int)TextSize.Small] = new Size(320, 88);
			_matrixSizes[(int)PanelStyle.FourLine, (int)TextSize.Medium] = new Size(440, 120);
			_matrixSizes[(int)PanelStyle.FourLine, (int)TextSize.Large] = new Size(220, 60);

			// Initialize the _buttonSizeFactors lookup table.
			_buttonSizeFactors = new decimal[] { 0.75m, 1.0m, 0.5m };

			// Initialize the hash table
			_buttonInfo = new Hashtable();
			_buttonInfo.Add(btnLeft, new ButtonInfo(new Point(32, 136), SimulateButtonPress.eButtonLeft, PanelStyle.FourLine));
			_buttonInfo.Add(btnMiddle, new ButtonInfo(new Point(200, 144), SimulateButtonPress.eButtonMiddle, PanelStyle.FourLine));
			_buttonInfo.Add(btnRight, new ButtonInfo(new Point(344, 136), SimulateButtonPress.eButtonRight, PanelStyle.FourLine));
			_buttonInfo.Add(btnUp, new ButtonInfo(new Point(456, 0), SimulateButtonPress.eButtonUp, PanelStyle.FourLine));
			_buttonInfo.Add(btnDown, new ButtonInfo(new Point(456, 72), SimulateButtonPress.eButtonDown, PanelStyle.FourLine));
			// On the two-line panel, Power and Pause send the same codes as Left and Right.
			_buttonInfo.Add(btnPower, new ButtonInfo(new Point(16, 80), SimulateButtonPress.eButtonLeft, PanelStyle.TwoLine));
			_buttonInfo.Add(btnPause, new ButtonInfo(new Point(288, 80), SimulateButtonPress.eButtonRight, PanelStyle.TwoLine));
		}
		#endregion

		#region Cleanup
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemotePrinterPanel));
			this.btnDown = new System.Windows.Forms.PictureBox();
			this.btnUp = new System.Windows.Forms.PictureBox();
			this.btnMiddle = new System.Windows.Forms.PictureBox();
			this.matrix1 = new MatrixLib.MatrixControl();
			this.btnLeft = new System.Windows.Forms.PictureBox();
			this.btnRight = new System.Windows.Forms.PictureBox();
			this.btnPower = new System.Windows.Forms.PictureBox();
			this.btnPause = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.btnDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnUp)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnMiddle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnLeft)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnRight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnPower)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnPause)).BeginInit();
			this.SuspendLayout();
			// 
			// btnDown
			// 
			this.btnDown.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.btnDown, "btnDown");
			this.btnDown.Name = "btnDown";
			this.btnDown.TabStop = false;
			this.btnDown.Click += new System.EventHandler(this.Button_Click);
			// 
			// btnUp
			// 
			this.btnUp.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.btnUp, "btnUp");
			this.btnUp.Name = "btnUp";
			this.btnUp.TabStop = false;
			this.btnUp.Click += new System.EventHandler(this.Button_Click);
			// 
			// btnMiddle
			// 
			this.btnMiddle.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.btnMiddle, "btnMiddle");
			this.btnMiddle.Name = "btnMiddle";
			this.btnMiddle.TabStop = false;
			this.btnMiddle.Click += new System.EventHandler(this.Button_Click);
			// 
			// matrix1
			// 
			this.matrix1.BkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(50)));
			this.matrix1.Direction = MatrixLib.ScrollDirection.Left;
			resources.ApplyResources(this.matrix1, "matrix1");
			this.matrix1.Name = "matrix1";
			this.matrix1.OffColor = System.Drawing.Color.FromArgb(((System.Byte)(23)), ((System.Byte)(64)), ((System.Byte)(103)));
			this.matrix1.OnColor = System.Drawing.Color.FromArgb(((System.Byte)(63)), ((System.Byte)(181)), ((System.Byte)(255)));
			this.matrix1.TextSize = MatrixLib.MatrixControl.MatrixSize.Large;
			// 
			// btnLeft
			// 
			this.btnLeft.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.btnLeft, "btnLeft");
			this.btnLeft.Name = "btnLeft";
			this.btnLeft.TabStop = false;
			this.btnLeft.Click += new System.EventHandler(this.Button_Click);
			// 
			// btnRight
			// 
			this.btnRight.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.btnRight, "btnRight");
			this.btnRight.Name = "btnRight";
			this.btnRight.TabStop = false;
			this.btnRight.Click += new System.EventHandler(this.Button_Click);
			// 
			// btnPower
			// 
			this.btnPower.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.btnPower, "btnPower");
			this.btnPower.Name = "btnPower";
			this.btnPower.TabStop = false;
			this.btnPower.Click += new System.EventHandler(this.Button_Click);
			// 
			// btnPause
			// 
			this.btnPause.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.btnPause, "btnPause");
			this.btnPause.Name = "btnPause";
			this.btnPause.TabStop = false;
			this.btnPause.Click += new System.EventHandler(this.Button_Click);
			// 
			// RemotePrinterPanel
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.btnPause);
			this.Controls.Add(this.btnPower);
			this.Controls.Add(this.btnRight);
			this.Controls.Add(this.btnLeft);
			this.Controls.Add(this.matrix1);
			this.Controls.Add(this.btnDown);
			this.Controls.Add(this.btnUp);
			this.Controls.Add(this.btnMiddle);
			this.Name = "RemotePrinterPanel";
			resources.ApplyResources(this, "$this");
			this.Load += new System.EventHandler(this.RemotePrinterPanel_Load);
			this.HandleDestroyed += new System.EventHandler(this.RemotePrinterPanel_HandleDestroyed);
			((System.ComponentModel.ISupportInitialize)(this.btnDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnUp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnMiddle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnLeft)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnRight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnPower)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnPause)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Properties

		public PrinterProxy PrinterProxy
		{
			get { return _printerProxy; }
			set 
			{ 
				// Set-once: while unset, null is ignored. Assigning a proxy adopts its PanelStyle
				// and resizes, but does not start polling. Polling starts on Load or on an
				// AutoRefresh or Enabled change.
				if(_printerProxy == null)
				{
					if(value != null)
					{
						_printerProxy = value;
						// Attempt to auto-select the proper panel style
						// based on the driver assigned to the proxy.
						this.PanelStyle = _printerProxy.PanelStyle;
					}
				}
				else
					throw new InvalidOperationException("The PrinterProxy property can only be set once.");
			}
		}

		[Description("The foreground color used for the LCD text.")]
		[DefaultValue(typeof(Color), "150, 217, 0")]
		public Color LcdForeColor 
		{ 
			get { return _lcdForeColor; }
			set { matrix1.OnColor = _lcdForeColor = value;}
		}
		
		[Description("The background color of the LCD.")]
		[DefaultValue(typeof(Color), "0, 34, 0")]
		public Color LcdBackColor 
		{ 
			get { return _lcdBackColor; }
			set { matrix1.OffColor = _lcdBackColor = value; }
		}

		[Description("The color of the space behind the LCD.")]
		[DefaultValue(typeof(Color), "Black")]
		public Color LcdBehindColor 
		{ 
			get { return _lcdBehindColor; }
			set { matrix1.BkColor = _lcdBehindColor = value; }
		}

		[DefaultValue(250), 
		Description("The refresh rate of the panel, in milliseconds.")]
		public int RefreshRate
		{ 
			get { return _refreshRate; }
			// Read by the worker only at its next sync. Thread.Sleep throws for negative values
			// other than -1 and never returns for -1, so a negative rate is refused here rather
			// than ending or stopping the worker.
			set
			{
				if(value < 0)
					throw new ArgumentOutOfRangeException("value", value, "The refresh rate cannot be negative.");
				_refreshRate = value;
			}
		}

		[DefaultValue(TextSize.Medium),
		Description("Controls the size of the text displayed in the LCD.")]
		public TextSize TextSize
		{
			get { return _textSize;}
			set 
			{
				_textSize = value;
				ResizeControls();
			}
		}


		[Description("Controls the dimensions of the LCD screen.")]
		[DefaultValue(PanelStyle.FourLine)]
		public PanelStyle PanelStyle 
		{ 
			get { return _panelStyle; }
			set 
			{ 
				_panelStyle = value; 
				ResizeControls();
			}
		}
		
		[Description("Indicates whether the panel buttons are visible.")]
		[DefaultValue(true)]
		public bool ShowButtons 
		{ 
			get { return _showButtons; }
			set 
			{ 
				_showButtons = value;
				ResizeControls();
			}
		}

		[Description("Controls whether the panel text should be automatically updated.")]
		[DefaultValue(true)]
		public bool AutoRefresh 
		{ 
			get { return _autoRefresh; }
			set 
			{ 
				_autoRefresh = value;
				// Work around issue in design mode. Threads don't work
				// in design mode, avoid starting the thread for UI design purposes.
				if(this.DesignMode)
					return;
				StartOrStopWatchingPanel();
			}
		}
		private void StartOrStopWatchingPanel()
		{
			if(AutoRefresh && this.Enabled && _printerProxy != null)
			{
				// Starts only from Idle. While a stop is pending (Cancelled), a start request here
				// does nothing.
				if(_panelPollStatus == PanelPollState.Idle)
				{
					_singlePanelUpdate = false;
					StartWatchingPanel();
				}
			}
			else
			{
				if(_panelPollStatus == PanelPollState.Watching)
					StopWatchingPanel();
			}
		}

		/// <summary>
		/// If the worker thread is running, stop it and queue work item to restart it.
		/// </summary>
		private void RestartWatchingPanel()
		{
			// Sets the flag before requesting the stop. OnPanelUpdatingStopped then starts a fresh
			// worker once the current one acknowledges the cancel.
			if(_panelPollStatus == PanelPollState.Watching)
			{
				_restartWorkerThread = true;
				StopWatchingPanel();
			}
		}

		[Browsable(false)]
		public string PanelText
		{
			get { return _panelText; }
		}

		#endregion	

		#region Methods

		/// <summary>
		/// With AutoRefresh, the press is only queued for the worker's next pass. A second press
		/// before then replaces the first. ButtonPressed fires at once either way, before the
		/// printer has received the press. Without AutoRefresh, PrinterProxy must already be set.
		/// </summary>
		public void PressButton(SimulateButtonPress button)
		{
			if(AutoRefresh)
			{
				_wasButtonPushed = true;
				_buttonPushed = button;
			}
			else
				_printerProxy.PressButton(button);
			OnButtonPressed(new ButtonPressedEventArgs(button));	
		}

		public void RefreshText()
		{
			if(AutoRefresh == false)
			{
				// The worker started here cancels itself after one pass. The flag is cleared again
				// the next time automatic watching starts.
				_singlePanelUpdate = true;
				StartWatchingPanel();
			}
		}
		#endregion

		#region Events


		// Define the panel updated event handler type.
        public delegate void PanelUpdatedEventHandler(Object sender, PanelUpdatedEventArgs e);

		[Description("Occurs when the text in the LCD panel is updated.")]
		public event PanelUpdatedEventHandler PanelUpdated;

		// Define the button pressed event handler
		public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

		[Description("Occurs when a panel button is pressed.")]
		public event ButtonPressedEventHandler ButtonPressed;

		// Raising events
		private void OnPanelUpdated(PanelUpdatedEventArgs e)
		{
			if (PanelUpdated != null)
				PanelUpdated(this, e);
		}

		private void OnButtonPressed(ButtonPressedEventArgs e)
		{
			if (ButtonPressed != null)
				ButtonPressed(this, e);
		}

		#endregion

		#region Implementation
		
		// This delegate allows the worker thread to send a new
		// value to update the LCD control
		private delegate void UpdateTextDelegate(string panelText);

		private delegate void MonitorLcdTextDelegate(string printerName);

		private enum PanelPollState
		{
			Idle = 0,
			Watching = 1,
			Cancelled = 2
		}

		private void SetPanelText(string newPanelText)
		{
			// Take null strings out of the equation.
			if(newPanelText == null)
				newPanelText = string.Empty;

			// Did the text really change?
			if(newPanelText != _panelText)
			{
				// Update the LCD control and the DisplayText
				// property. Fire a PanelUpdated event.
				matrix1.SetText(newPanelText);
				// The event fires before _panelText is assigned, so handlers reading PanelText
				// still see the old value; e.PanelText holds the new one. _panelText starts as
				// null, so the first poll always raises the event, even for empty text.
				OnPanelUpdated(new PanelUpdatedEventArgs(newPanelText));	
				_panelText = newPanelText;
			}
		}

		private void ResizeControls()
		{
			// Set the basic properties of the Matrix Control.
			matrix1.SetMatrixSize((MatrixControl.MatrixSize)_textSize);
			matrix1.SetNumberOfLines(_matrixCells[(int)_panelStyle].Height);
			matrix1.SetXCharsPerLine(_matrixCells[(int)_panelStyle].Width);
			matrix1.Size = _matrixSizes[(int)_panelStyle,(int)_textSize];
			matrix1.Top = ScaleToTextSize(_topMargin);
			matrix1.Left = ScaleToTextSize(_leftMargin);

			// Set button properties.
			PictureBox[] buttons = new PictureBox[]
				{
					btnLeft,
					btnMiddle,
					btnRight,
					btnUp,
					btnDown,
					btnPower,
					btnPause
				};

			foreach (PictureBox button in buttons)
			{
				ButtonInfo buttonInfo = (ButtonInfo)_buttonInfo[button];
				button.Visible = _showButtons && buttonInfo.PanelStyle == _panelStyle;
				// Each button needs an Image from resources, and an entry in _buttonInfo.
				button.Width = ScaleToTextSize(button.Image.Width);
				button.Height = ScaleToTextSize(button.Image.Height);
				button.Top = ScaleToTextSize(buttonInfo.Location.Y);
				button.Left = ScaleToTextSize(buttonInfo.Location.X);
			}

			// Set control properties
			if(_showButtons)
			{
				this.Width = ScaleToTextSize(_controlSizes[(int)_panelStyle].Width);
				this.Height = ScaleToTextSize(_controlSizes[(int)_panelStyle].Height);
			}
			else
			{
				// The near margin is scaled but the far margin is added unscaled. For FourLine at
				// factor 1.0, the width is 8 + 440 + 8 = 456.
				this.Width = matrix1.Left + matrix1.Width + _leftMargin;
				this.Height = matrix1.Top + matrix1.Height + _topMargin;
			}

			return;
		}



		/// <summary>
		/// Scales by the factor for the current TextSize and truncates toward zero. At 0.75,
		/// FourLine width 520 becomes 390 and the margin 8 becomes 6. At 0.5, the button at (456,
		/// 72) moves to (228, 36).
		/// </summary>
		private int ScaleToTextSize(int largeTextValue)
		{
			decimal factor = _buttonSizeFactors[(int)_textSize];
			return (int)(largeTextValue*factor);
		}

		#region Delegates and callbacks

		private void StartWatchingPanel()
		{
			// Set before the worker is queued, so a second start request sees Watching and does
			// not launch a second worker.
			_panelPollStatus = PanelPollState.Watching;
			// Run the worker as a thread pool thread, so 
			// that the thread will automatically be ended when
			// the form is closed.
			WatchForPanelUpdatesDelegate watchForPanelUpdates =
				new WatchForPanelUpdatesDelegate(WatchForPanelUpdates);
			watchForPanelUpdates.BeginInvoke(null, null);
		}

		private void StopWatchingPanel()
		{
			_panelPollStatus = PanelPollState.Cancelled;
		}


		// Delegate to kick off the call.
		private delegate void WatchForPanelUpdatesDelegate();
		
		private delegate void UpdatePanelDelegate(int tickCount, out bool cancel);

		/// <summary>
		/// Worker loop on a thread-pool thread. Within each pass it sends any queued press, then
		/// reads the text, then sleeps, then syncs with the UI thread. Sending the press first
		/// means the text read afterwards can already show its effect. The first pass uses the
		/// UpdatePanelArgs defaults (250 ms, no press), not RefreshRate.
		/// </summary>
		private void WatchForPanelUpdates()
		{
			object currentThread = Thread.CurrentThread;
			UpdatePanelArgs args = new UpdatePanelArgs();

			// A stop takes effect only after a full pass, up to one proxy read plus one sleep
			// after it is requested. A single RefreshText update still makes that one read.
			while (args.Cancel == false)
			{
				try
				{
					if(args.ButtonPushed)
						_printerProxy.PressButton(_buttonPushed);
					args.PanelText = _printerProxy.PanelText;
				}
				catch(Exception)
				{
					// A printer that does not answer shows ERROR, as DirectProxy shows its own
					// read failures, and the worker goes on polling until it is stopped.
					args.PanelText = "ERROR";
				}
				Thread.Sleep(args.RefreshRate);
				UpdatePanel(currentThread, args);
			}
		}
		

		// This is used by the worker thread to keep
		// the UI thread in sync with user updates about
		// whether the control should stop scrolling text.
		// As such, a lock statement is not necessary on the
		// cancel variable.
		private delegate void UpdatePanelHandler(object sender, UpdatePanelArgs e);
		private class UpdatePanelArgs : EventArgs
		{
			public bool Cancel = false;
			public bool ButtonPushed = false;
			public string PanelText = string.Empty;
			public int RefreshRate = 250;
		}

		/// <summary>
		/// Runs the UI-side half of each worker pass. The worker blocks in Invoke until this
		/// returns, and every UpdatePanelArgs field is written only here, so the worker reads
		/// Cancel, ButtonPushed and RefreshRate after they are final.
		/// </summary>
		private void UpdatePanel(object sender, UpdatePanelArgs e)
		{
			// Have to use the Control.Invoke because
			// the necessary control changes can only happen on the
			// UI thread, where the control was created.
			if(InvokeRequired == false)
			{
				// If the panel text has changed, fires an event
				// if there are any subscribers, and signals the
				// worker to resume looping.
				SetPanelText(e.PanelText);
				// Cancelled means a stop was requested but the worker had not yet seen it.
				// Resetting to Idle here is what allows StartOrStopWatchingPanel to start a new
				// worker.
				e.Cancel = _panelPollStatus == PanelPollState.Cancelled ||
					_singlePanelUpdate == true;
				e.ButtonPushed = _wasButtonPushed;
				e.RefreshRate = _refreshRate;
				_wasButtonPushed = false;

				// Check all exit cases - if the worker thread
				// is supposed to be cancelled, inform the watcher.
				if(e.Cancel)
				{
					_panelPollStatus = PanelPollState.Idle;
					OnPanelUpdatingStopped();
				}
			}
			else
			{
				UpdatePanelHandler update = new UpdatePanelHandler(UpdatePanel);
				Invoke(update, new object[] {sender, e});
			}
		}

		private void OnPanelUpdatingStopped()
		{
			// If the user or developer has changed panel style
			// and needs the polling thread to be restarted with
			// additional knowledge about what to poll for.
			if(_restartWorkerThread)
			{
				_restartWorkerThread = false;
				StartWatchingPanel();
			}
		}

		#endregion	

		#endregion	

		#region Event handlers

		private void RemotePrinterPanel_Load(object sender, System.EventArgs e)
		{
			// In design mode, only sample text is shown and no worker is started.
			if(this.DesignMode)
			{
				matrix1.SetText("  Sample Text  ");
				return;
			}
			StartOrStopWatchingPanel();
		}

		private void RemotePrinterPanel_HandleDestroyed(object sender, System.EventArgs e)
		{
			StopWatchingPanel();
		}

		#endregion

		#region Button_Click event handler

		private void Button_Click(object sender, System.EventArgs e)
		{
			if(Enabled)
				PressButton(((ButtonInfo)_buttonInfo[sender]).Button);
		}

		#endregion

		#region Enable related overrides
		/// <summary>
		/// Starts or stops the worker before the base handler raises EnabledChanged.
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e)
		{
			// Either kick off or cancel the worker thread,
			// according to the enabled state of the control.
			StartOrStopWatchingPanel();
			PictureBox[] buttons = new PictureBox[]
				{
					btnLeft,
					btnMiddle,
					btnRight,
					btnUp,
					btnDown,
					btnPower,
					btnPause
				};
			foreach (PictureBox button in buttons)
				button.Cursor = Enabled ? Cursors.Hand : Cursors.Default;
			base.OnEnabledChanged (e);
		}
		#endregion


	}

	internal struct ButtonInfo
	{
		public Point Location;
		public SimulateButtonPress Button;
		public PanelStyle PanelStyle;

		public ButtonInfo(Point location, SimulateButtonPress button, PanelStyle panelStyle)
		{
			Location = location;
			Button = button;
			PanelStyle = panelStyle;
		}

	} // ButtonInfo



	public class PanelUpdatedEventArgs : EventArgs
	{
		string _panelText;
		
		public PanelUpdatedEventArgs(string panelText)
		{
			_panelText = panelText;
		}

		public string PanelText
		{
			get{return (_panelText) ;}
		}
	}


	
	public class ButtonPressedEventArgs : EventArgs
	{
		SimulateButtonPress _button;
		
		public ButtonPressedEventArgs(SimulateButtonPress button)
		{
			_button = button;
		}

		public SimulateButtonPress Button
		{
			get{return (_button) ;}
		}
	}

	#region Printer Proxy Classes

	public class PrinterProxy
	{
		protected string _driverName;
		protected PanelStyle _panelStyle;

		public string _panelCharNewLine;
		protected char _panelCharUp;
		protected char _panelCharDown;
		protected char _panelCharUpDown;
		protected char _panelCharBlock;	

		protected PrinterProxy() { }

		internal PanelStyle PanelStyle
		{
			get { return _panelStyle; }
		}

		public virtual string PanelText
		{
			get { throw new System.NotImplementedException(); }
		}

		public virtual void PressButton(SimulateButtonPress button)
		{
			throw new System.NotImplementedException();
		}

		/// <summary>
		/// Removes newline (\n) and carriage return (\r)
		/// characters from the LCD string. Replaces line
		/// separator characters so that the panel displays
		/// the expected control characters.
		/// </summary>
		/// <param name="panelText">The text to correct.</param>
		/// <returns>Corrected string.</returns>
		protected string FixPanelText(string panelText)
		{
			string fixText = string.Empty;
			try
			{
				// Null input returns "ERROR": the exception thrown here is caught below and
				// fixText is returned.
				if (panelText == null)
				{
					fixText = "ERROR";
					throw new ArgumentNullException("panelText");
				}
					

				// Backward compatibility: strip the newline character out
				// only when they do in fact mean to replace newline sequences.
				fixText = panelText.Replace("\n\r", string.Empty);

				// Get rid of any \r\n sequences as well - the following seldom-run
				// bit of code makes sure the extra \n character that would encoded
				// by string is removed before the remaining lone \r char is handled.
				fixText = fixText.Replace("\r\n", string.Empty);

				// Convert the "new line" character into the correct number of spaces.
				// Add additional conditionals to represent new line characters for
				// other panels/displays.
				int newLinePaddingSize = _panelStyle == PanelStyle.FourLine ? 20 : 16;
				fixText = fixText.Replace("\r", new string(' ', newLinePaddingSize));

				// Correct problems with control characters overlapping one another or
				// themselves or not lining up properly by replacing them with new
				// characters specifically created for this purpose.
				fixText = fixText.Replace(_panelCharUp, '^');
				fixText = fixText.Replace(_panelCharDown, '~');
				fixText = fixText.Replace(_panelCharUpDown, '`');
				fixText = fixText.Replace(_panelCharBlock, (char)0x7F);

			}
			catch(ArgumentNullException)
			{}
			// Everything else uses the default value specified above.
			return fixText;
		}

		/// <summary>
		/// Selects the appropriate PanelStyle based upon the
		/// driver name specified in the constructor.
		/// </summary>
		protected void AutoSelectPanelStyle ()
		{
			// Throws for any driver name not listed here.
			switch (_driverName)
			{
				case "HDP600 Card Printer":
				case "HDP600 CR100 Card Printer":
				case "DTC550 Card Printer":
				case "Millenium 700 Series":
					_panelStyle = PanelStyle.FourLine;
					break;
				case "DTC300 Card Printer":
				case "DTC400 Card Printer":
				case "C30 Card Printer":
				case "M30 Card Printer":
				case "K3 Card Printer":
                case "HDP5000 Card Printer":
					_panelStyle = PanelStyle.TwoLine;
					break;
				default:
					throw new ArgumentOutOfRangeException("driverName", _driverName,
						"The driverName should be a valid driver name for one of the following "
						+ "printers: HDP600, DTC300, DTC400, or DTC550");
			}
		}
	}

	/// <summary>
	/// DirectProxy allows the user to interact directly with
	/// a card printer, getting PanelText and sending simulated
	/// button presses as needed in different scenarios.
	/// </summary>
	public class DirectProxy : PrinterProxy
	{
		string _printerName;

		/// <summary>
		/// Creates a new instance of DirectProxy and sets up
		/// communication between the printer and the proxy.
		/// </summary>
		/// <param name="printerName"></param>
		public DirectProxy(string printerName)
		{
			_printerName = printerName;
		}

		public override string PanelText
		{
			get
			{
				try
				{
					// A new PrinterInfo is created on every poll. Only the two exceptions caught
					// below become "ERROR"; any other exception reaches the worker thread.
					PrinterInfo proxyPrinter = new PrinterInfo(_printerName);
					Console.WriteLine("LCD Output: {0}", proxyPrinter.LCDInfo);
					proxyPrinter.LCDInfo.ToCharArray();
					return FixPanelText(proxyPrinter.LCDInfo);
				}
				catch (ArgumentNullException)
				{
					return "ERROR";
				}
				catch (NullReferenceException)
				{
					return "ERROR";
				}
			}
		}

		public override void PressButton(SimulateButtonPress button)
		{
			PrinterInfo proxyPrinter = new PrinterInfo(_printerName);
			proxyPrinter.SimulateButtonPress(button);
		}

		private string GetDriverName(string printerName)
		{
			string driverName = null;

			// WMI uses a single "\" char as an escape character
			printerName = printerName.Replace(@"\", @"\\");

			if (printerName.Contains(@"'"))
				printerName = printerName.Replace("'", @"\'");

			System.Management.ManagementObjectSearcher searcher =
				new System.Management.ManagementObjectSearcher
				("SELECT * FROM Win32_Printer WHERE Name='" + printerName + "'");

			System.Management.ManagementObjectCollection objCol = searcher.Get();
			// Only the first matching printer is used. The method returns null when nothing
			// matches.
			foreach (System.Management.ManagementObject printer in objCol)
			{
				driverName = printer.Properties["DriverName"].Value.ToString();
				break;
			}
			return driverName;
		}

	}
	#endregion
}
