using System.Drawing;
using System.Windows.Forms;

namespace Garderio.Workbench
{
	/// <summary>
	/// Drags one shape while the left button is down: handle 0 moves it, handles 1 to 8 resize it.
	/// </summary>
	public class Tracker
	{
		private DrawObj m_obj;
		private int m_handle;
		private Point m_lastPt;
		private bool m_bStarted;

		public Tracker(DrawObj obj, int handle)
		{
			m_obj = obj;
			m_handle = handle;
		}

		public void OnMouseMove(Point point, Control control)
		{
			if (m_handle == 0)
			{
				// The first move only records where the drag starts.
				if (m_bStarted)
					m_obj.Offset(new Point(point.X - m_lastPt.X, point.Y - m_lastPt.Y));
				m_lastPt = point;
				m_bStarted = true;
			}
			else
			{
				m_obj.MoveHandleTo(m_handle, point);
			}
			control.Invalidate();
		}
	}
}
