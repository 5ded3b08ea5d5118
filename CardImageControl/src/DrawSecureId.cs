/*
 * A text item preset to "Secure ID" with near/near alignment and two panel flags, F on and K off.
 * Drawing is inherited from DrawText.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;

namespace Garderio.Workbench
{
	[Serializable]
	public class DrawSecureId:DrawText
	{
		private bool m_bKPanel;
		public bool KPanel{get{return m_bKPanel;}set{m_bKPanel = value;}}
		private bool m_bFPanel;
		public bool FPanel{get{return m_bFPanel;}set{m_bFPanel = value;}}
		public DrawSecureId(Rectangle position):base(position)
		{
			Text = "Secure ID";
			Name = "SecureId";
			m_bFPanel = true;
			m_bKPanel = false;
			this.TextColor = Color.Blue;
			this.AlignLeftToRight = StringAlignment.Near;
			this.AlignTopToBottom = StringAlignment.Near;
		}
	}
}
