using System.Windows.Forms;

namespace Garderio.Workbench
{
	/// <summary>
	/// Edits a shape's properties (SetBackground uses it for the background picture); each change
	/// repaints the parent control.
	/// </summary>
	public class PropGrid : Form
	{
		private PropertyGrid m_grid;
		public Control ParentControl{get;set;}
		public object SelectedObject{get{return m_grid.SelectedObject;}set{m_grid.SelectedObject = value;}}
		public PropGrid()
		{
			m_grid = new PropertyGrid();
			m_grid.Dock = DockStyle.Fill;
			m_grid.PropertyValueChanged += delegate { if(ParentControl != null) ParentControl.Invalidate(); };
			Controls.Add(m_grid);
			Size = new System.Drawing.Size(300,400);
			StartPosition = FormStartPosition.CenterParent;
		}
	}
}
