using System;

namespace ELBETO.RibbonApp
{
	/// <summary>
	/// This class is an ordered list of applets to appear on the Ribbon control.
	/// The applets should appear in order in the list passed to the constructor.
	/// The Name should be the text you want added to the Ribbon control's
	/// PageGroup.
	/// </summary>
	public class RibbonAppletGroup
	{
		#region Fields

		private string m_name;
		private IRibbonApplet[] m_applets; 
		private int m_index;

		#endregion

		#region Instance Constructors

		/// <summary>
		/// Construct the list and initialize the member fields with the
		/// parameters. This constructor accepts an already-populated list of
		/// applets.
		/// </summary>
		/// <param name="name">The Name to be displayed in the Ribbon's page
		/// group</param>
		/// <param name="applets">An array of IRibbonApplets</param>
		public RibbonAppletGroup(string name, IRibbonApplet[] applets)
		{
			m_name = name;
			// The array is kept as passed, not copied, so the caller's later changes to it show
			// through Applets until the first Add, which appends after the passed applets.
			m_applets = applets;
			m_index = applets.Length;
		}

		/// <summary>
		/// Construct the list and initialize the member fields with the
		/// parameters. This constructor will allow you to add applets incrementally.
		/// Each subsequent applet will appear sequentially to the right of the
		/// previous one when added to the application's Ribbon.
		/// </summary>
		public RibbonAppletGroup(string name)
		{
			m_name = name;
			m_applets = new IRibbonApplet[10];
			m_index = 0;
		}

		#endregion
		#region Public API

		/// <summary>
		/// Adds a new applet to the end of the applet list.
		/// </summary>
		public void Add(IRibbonApplet applet)
		{
			// Each call resizes the array to exactly the applets added so far. After three Adds,
			// Applets has length 3.
			Array.Resize<IRibbonApplet>(ref m_applets, m_index+1);
			m_applets[m_index] = applet;
			m_index++;
		}

		#endregion
		#region Public Properties

		public string Name
		{
			get { return m_name; }
		}

		/// <summary>
		/// Returns the internal array itself, so writing to its slots changes the group.
		/// </summary>
		public IRibbonApplet[] Applets
		{
			get { return m_applets; }
		} 

		#endregion
	}
}
