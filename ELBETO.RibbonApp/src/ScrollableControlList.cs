using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using DevExpress.XtraEditors;

namespace ELBETO.RibbonApp
{
	/// <summary>
	/// Panel that places its child controls left to right in rows. It wraps to a new row when the
	/// next control would pass the panel's Width.
	/// </summary>
	public class ScrollableControlList : XtraScrollableControl
	{
		private IContainer components;

		public ScrollableControlList()
		{
			InitializeComponent();
			// Every add, remove or resize repositions all children, so any Location set on a child
			// is overwritten.
			this.ControlAdded += new ControlEventHandler(ScrollableControlList_ControlAdded);
			this.ControlRemoved += new ControlEventHandler(ScrollableControlList_ControlRemoved);
			this.Resize += new EventHandler(ScrollableControlList_Resize);
		}

		public ScrollableControlList(IContainer container)
			: this()
		{
			container.Add(this);
		}

		#region Event handlers

		private void ScrollableControlList_ControlAdded(object sender, ControlEventArgs e)
		{
			UpdateControlPositions();
		}

		private void ScrollableControlList_ControlRemoved(object sender, ControlEventArgs e)
		{
			UpdateControlPositions();
		}

		private void ScrollableControlList_Resize(object sender, EventArgs e)
		{
			UpdateControlPositions();
		}

		#endregion
		#region Instance Helper Methods

		private void UpdateControlPositions()
		{
			int x = DisplayRectangle.Left;
			int y = DisplayRectangle.Top;

			foreach (Control ctrl in this.Controls)
			{
				// A control wraps only if the row already holds something. A control wider than
				// the panel therefore sits alone at the left and never leaves an empty row.
				if ((x > DisplayRectangle.Left) && (x + ctrl.Width > this.Width))
				{
					x = DisplayRectangle.Left;
					// The row advances by the height of the control that starts it, so rows line
					// up only when children share one height. With the display rectangle at 0,0, a
					// width of 250 and children 100×30, the children land at x 0 and 100. The
					// third (200+100 > 250) goes to (0, 30).
					y += ctrl.Height;
				}

				ctrl.Location = new Point(x, y);
				x += ctrl.Width;
			}
		}

		#endregion
		#region Component Designer generated code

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
			components = new Container();
		}

		#endregion

	}

	#region ScrollableControlListDesigner

	public class ScrollableControlListDesigner : IDesigner
	{
		#region Public API

		public IComponent Component
		{
			get { return m_component; }
		}
		#endregion

		#region IDesigner interface

		/// <summary>
		/// The default verb will be invoked when the user double-clicks the
		/// control on the designer surface. We yield control to the verb handler.
		/// </summary>
		public void DoDefaultAction()
		{
			AddButtonToImageList(this, EventArgs.Empty);
		}

		/// <summary>
		/// This method is called when the designer object is created.
		/// Store an internal reference to your custom Windows control.
		/// </summary>
		/// <param name="component">The component to associate with the designer.</param>
		public void Initialize(IComponent component)
		{
			m_component = component;
		}

		/// <summary>
		/// The verb collection allows us to add additional descriptive commands to the
		/// right-click context menu within the VS.NET designer. We can use this menu to
		/// add or modify the contents of the control.
		/// </summary>
		public DesignerVerbCollection Verbs
		{
			get
			{
				DesignerVerbCollection verbs = new DesignerVerbCollection();
				// This verb will allow the designer to add a new button to the image list
				DesignerVerb addButton = new DesignerVerb("Add a button", new EventHandler(AddButtonToImageList));
				verbs.Add(addButton);

				return verbs;
			}
		}

		/// <summary>
		/// Implementation of IDisposable to clean up anything left over after the designer's use.
		/// </summary>
		public void Dispose()
		{
			Component.Dispose();
		}

		#endregion
		#region Verbs

		private void AddButtonToImageList(object sender, EventArgs e)
		{
			System.Windows.Forms.MessageBox.Show("Not yet implemented.");
		}

		#endregion
		#region Instance Data

		private IComponent m_component;

		List<Control> controls = new List<Control>(0);

		#endregion

	}

	#endregion
}
