/*
 * A text shape that draws its string inside the normalized rectangle, under the rotation matrix,
 * with its color and both alignments. The font is held in a CardFont, which stores a serializable
 * description and builds the Font object on demand.
 */
using System;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Garderio.Workbench
{
	[Serializable]
	public class DrawText:DrawObj
	{
		private CardFont m_font;
		/// <summary>
		/// Setting copies the Font's values into the CardFont and drops its cached Font. Getting
		/// returns the cached Font, built on first use.
		/// </summary>
		public Font Font{get{return m_font.Font;}set{m_font.Font = value;}}
		private string m_strText;
		public string Text{get{return m_strText;}set{m_strText = value;}}
		private Color m_color;
		private StringAlignment m_alignLR;
		public StringAlignment AlignLeftToRight{get{return m_alignLR;}set{m_alignLR = value;}}
		private StringAlignment m_alignTB;
		public StringAlignment AlignTopToBottom{get{return m_alignTB;}set{m_alignTB = value;}}
		public Color TextColor{get{return m_color;}set{m_color = value;}}
		public DrawText(Rectangle position):base(position)
		{
			m_font = new CardFont();
			this.m_strText = "Text Item";
			this.m_color = Color.Blue;
			this.m_alignLR = StringAlignment.Center;
			this.m_alignTB = StringAlignment.Center;
			Name = "Text";
		}
		public override void Draw(Graphics gr)
		{
			StringFormat format = new StringFormat();
			SolidBrush		fill = new SolidBrush(m_color);
			Matrix mat	= gr.Transform.Clone();
			format.Alignment = this.m_alignLR;
			format.LineAlignment = this.m_alignTB;
			gr.Transform = this.GetRotatedMatrix();
			// DrawString with a layout rectangle wraps and aligns the text within
			// DrawRectNormalized.
			gr.DrawString(this.Text,this.Font,fill,this.DrawRectNormalized,format);
			gr.Transform = mat;
			fill.Dispose();
			format.Dispose();
		}
	}
}
