/*
 * A rectangle shape with border color, fill color and border width, drawn under its rotation
 * matrix. XmlSerializer cannot store Color, so the Color properties are XmlIgnore'd and mirrored
 * by ARGB integer properties written as BorderColor and FillColor.
 */
using System;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Garderio.Workbench
{
	[Serializable]
	[XmlRoot(Namespace="",IsNullable=false)]
	public class DrawRect:DrawObj
	{
		private Color m_border;
		protected Color m_fill;
		private int m_width;
		/// <summary>
		/// The positional constructor fills opaque black and sets Name to "Rect". The parameterless
		/// one fills transparent and leaves Name unset.
		/// </summary>
		public DrawRect(Rectangle position):base(position)
		{
			this.m_border = Color.Black;
			this.m_fill = Color.Black;
			this.m_width = 1;
			Name = "Rect";
		}
		public DrawRect():base()
		{
			this.m_border = Color.Black;
			this.m_fill = Color.Transparent;
			this.m_width = 1;
		}
		/// <summary>
		/// The Graphics transform is replaced rather than multiplied by the rotation. The cloned
		/// original is put back afterwards.
		/// </summary>
		public override void Draw(Graphics gr)
		{
			SolidBrush fill = new SolidBrush(m_fill);
			Pen		border = new Pen(m_border,this.m_width);
			Matrix mat = gr.Transform.Clone();
			gr.Transform = this.GetRotatedMatrix();
			gr.FillRectangle(fill,this.DrawRectNormalized);
			gr.DrawRectangle(border,this.DrawRectNormalized);
			gr.Transform = mat;
			border.Dispose();
			fill.Dispose();
		}
		/// <summary>
		/// Round-trips through ToArgb/FromArgb, which keeps alpha, so a transparent fill survives.
		/// </summary>
		[XmlElement("BorderColor")]
		public int nBorderColor{get{return m_border.ToArgb();}set{m_border = Color.FromArgb(value);}}
		[XmlIgnore]
		public Color BorderColor{get{return m_border;}set{m_border = value;}}
		[XmlIgnore]
		public Color FillColor{get{return m_fill;}set{m_fill = value;}}
		[XmlElement("FillColor")]
		public int nFillColor{get{return m_fill.ToArgb();}set{m_fill = Color.FromArgb(value);}}
		public int BorderWidth{get{return m_width;}set{m_width = value;}}
	}
}
