using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Garderio.Workbench
{
	/// <summary>
	/// A logo: the image stretched to its rectangle when FitToFrame, else drawn at its own size and
	/// clipped to the rectangle. Before an image is chosen only a light outline shows.
	/// </summary>
	[Serializable]
	public class DrawPicture:DrawObj
	{
		private Bitmap m_image;
		public Bitmap Image{get{return m_image;}set{m_image = value;}}
		private bool m_bFitToFrame;
		public bool FitToFrame{get{return m_bFitToFrame;}set{m_bFitToFrame = value;}}
		public DrawPicture(Rectangle position):base(position)
		{
			Name = "Picture";
		}
		public override void Draw(Graphics gr)
		{
			Matrix mat = gr.Transform.Clone();
			gr.Transform = this.GetRotatedMatrix();
			Rectangle rect = this.DrawRectNormalized;
			if(m_image == null)
			{
				Pen pen = new Pen(Color.LightGray);
				pen.DashStyle = DashStyle.Dash;
				gr.DrawRectangle(pen,rect);
				pen.Dispose();
			}
			else if(m_bFitToFrame)
			{
				gr.DrawImage(m_image,rect);
			}
			else
			{
				Region clip = gr.Clip;
				gr.SetClip(rect);
				gr.DrawImage(m_image,new Rectangle(rect.Location,m_image.Size));
				gr.Clip = clip;
			}
			gr.Transform = mat;
		}
	}
}
