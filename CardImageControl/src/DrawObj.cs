/*
 * Abstract base for shapes on a card image. Each shape stores an unrotated rectangle plus a
 * rotation angle and a pivot point, and uses one GDI+ rotation matrix to map between rectangle
 * space and screen space. Subclasses supply Draw and apply the same matrix there. The base class
 * provides eight grab handles, hit testing, cursor choice, moving and handle resizing. Rotate
 * takes the pivot from the current rectangle before it stores the angle; setting RotateAngle alone
 * keeps the old pivot, which starts at (0,0).
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Garderio.Workbench
{
	[Serializable]
	public abstract class DrawObj
	{
		/// <summary>
		/// Selection is display state only: binary serialization skips this field, and IsSelected
		/// is XmlIgnore'd.
		/// </summary>
		[NonSerialized]
		protected bool m_bSelected;
		private Rectangle m_drawRect;
		public Rectangle DrawRect{get{return m_drawRect;}set{m_drawRect = value;}}
		/// <summary>
		/// DrawRect can have a negative width or height after MoveHandleTo drags an edge past its
		/// opposite edge. This version always has positive size: with Left 50 and Right 20 it spans
		/// 20 to 50.
		/// </summary>
		public Rectangle DrawRectNormalized{get{return Rectangle.FromLTRB(
												   Math.Min(this.DrawRect.Left,this.DrawRect.Right),
												   Math.Min(this.DrawRect.Top,this.DrawRect.Bottom),
												   Math.Max(this.DrawRect.Left,this.DrawRect.Right),
												   Math.Max(this.DrawRect.Top,this.DrawRect.Bottom));}}
		/// <summary>
		/// Screen bounds of the rotated rectangle at right angles. The corner that lands top-left
		/// becomes the location, and the size is swapped for 90 and 270. Example: rect (0,0,40,20)
		/// pivoting at (20,10) by 90 puts bottom-left (0,20) at (10,-10), giving location (10,-10)
		/// and size 20x40.
		/// </summary>
		public Rectangle DrawRectRotated
		{
			get
			{
				Point[] ptArray = new Point[]{new Point(DrawRect.Left,DrawRect.Top),
											  new Point(DrawRect.Right,DrawRect.Top),
											  new Point(DrawRect.Right,DrawRect.Bottom),
											  new Point(DrawRect.Left,DrawRect.Bottom)};
				RotatePoints(ptArray);
				Point ptLoc;
				Size ptWH;
				// Any angle other than exactly 90, 180 or 270 takes the default branch: the
				// rotated first corner with the unrotated size.
				switch(RotateAngle)
				{
					case 90:
						ptLoc = ptArray[3];
						ptWH = new Size(DrawRect.Height,DrawRect.Width);
						break;
					case 180:
						ptLoc = ptArray[2];
						ptWH = new Size(DrawRect.Width,DrawRect.Height);
						break;
					case 270:
						ptLoc = ptArray[1];
						ptWH = new Size(DrawRect.Height,DrawRect.Width);
						break;
					default:
						ptLoc = ptArray[0];
						ptWH = new Size(DrawRect.Width,DrawRect.Height);
						break;
				}
				return new Rectangle(ptLoc,ptWH);
			}
		}
		private int m_rotateAngle;
		private Point m_centerPt;
		/// <summary>
		/// Angle in degrees. It is passed straight to Matrix.RotateAt and matched exactly by the
		/// switches in DrawRectRotated and GetHandleCursor.
		/// </summary>
		public int RotateAngle{get{return m_rotateAngle;}set{m_rotateAngle = value;}}
		public Point CenterPoint{get{return m_centerPt;}set{m_centerPt = value;}}
		/// <summary>
		/// Screen position of the normalized top-left corner after rotation.
		/// </summary>
		public Point TopLeft{get{Point[] ptArray = new Point[]{new Point(DrawRectNormalized.Left,DrawRectNormalized.Top)};
								 RotatePoints(ptArray);
								 return ptArray[0];}}
		private string m_strName;
		public string Name{get{return m_strName;}set{m_strName = value;}}
		public abstract void Draw(Graphics gr);
		[XmlIgnore]
		public bool IsSelected{get{return m_bSelected;}	set{m_bSelected = value;}}
		public DrawObj(Rectangle position)
		{
			m_drawRect = position;
			m_centerPt = new Point();
			m_bSelected = false;
			m_rotateAngle = 0;
		}
		/// <summary>
		/// A 10x10 rectangle at (10,10) with no rotation, used by the subclasses' parameterless
		/// constructors.
		/// </summary>
		public DrawObj()
		{
			m_drawRect = new Rectangle(10,10,10,10);
			m_centerPt = new Point();
			m_bSelected = false;
			m_rotateAngle = 0;
		}
		/// <summary>
		/// Handles are numbered 1 to 8 and drawn at their rotated positions.
		/// </summary>
		public void DrawHandles(Graphics graphics)
		{
			int nHndCount = this.GetHandleCount();
			for(int i=1;i<=nHndCount;i++)
			{
				Rectangle rect = this.GetHandleRect(i);
				ControlPaint.DrawContainerGrabHandle(graphics,rect);
			}
		}
		/// <summary>
		/// The angle is absolute, not added to the previous one. The pivot is the rectangle's
		/// midpoint using integer division: rect (10,10,41,21) gives (30,20).
		/// </summary>
		public void Rotate(int nAngle)
		{
			CenterPoint = new Point(DrawRect.Left+DrawRect.Width/2,DrawRect.Top+DrawRect.Height/2);
			RotateAngle = nAngle;
		}
		protected Matrix GetRotatedMatrix()
		{
			Matrix matrix = new Matrix();
			matrix.RotateAt(RotateAngle,CenterPoint,MatrixOrder.Append);
			return matrix;
		}
		protected void RotatePoints(Point[] ptArray)
		{
			Matrix matrix = GetRotatedMatrix();
			matrix.TransformPoints(ptArray);
			matrix.Dispose();
		}
		/// <summary>
		/// Rotates by 360 minus the angle about the same pivot. This inverts RotatePoints, turning
		/// a screen point back into rectangle space.
		/// </summary>
		protected void UnRotatePoints(Point[] ptArray)
		{
			Matrix matrix = new Matrix();
			matrix.RotateAt(360-RotateAngle,CenterPoint,MatrixOrder.Append);
			matrix.TransformPoints(ptArray);
			matrix.Dispose();
		}
		/// <summary>
		/// Returns a handle number 1 to 8 when the shape is selected and the point is on that
		/// handle, otherwise 0 inside the rotated body, otherwise -1. Handles are checked after the
		/// body, so a handle wins where both overlap. The repeated first point closes the polygon.
		/// </summary>
		public int HitTest(Point point)
		{
			int nRetVal = -1;
			Point[] ptArray = new Point[]{new Point(DrawRect.Left,DrawRect.Top),
										 new Point(DrawRect.Right,DrawRect.Top),
										 new Point(DrawRect.Right,DrawRect.Bottom),
										 new Point(DrawRect.Left,DrawRect.Bottom),
										 new Point(DrawRect.Left,DrawRect.Top)};
			RotatePoints(ptArray);
			GraphicsPath path = new GraphicsPath();
			path.AddPolygon(ptArray);
			if(path.IsVisible(point))
			{
				nRetVal = 0;
			}

			if(m_bSelected)
			{
				int nHndCount = GetHandleCount();
				for(int i=1;i<=nHndCount;i++)
				{
					// GetHandleRect is already in screen space, so these corners are not rotated
					// again.
					Rectangle rect = GetHandleRect(i);
					ptArray = new Point[]{				new Point(rect.Left,rect.Top),
											 new Point(rect.Right,rect.Top),
											 new Point(rect.Right,rect.Bottom),
											 new Point(rect.Left,rect.Bottom),
											 new Point(rect.Left,rect.Top)};
					path.Reset();
					path.AddPolygon(ptArray);
					if(path.IsVisible(point))
					{
						path.Dispose();
						return i;
					}
				}
			}
			path.Dispose();
			return nRetVal;
		}
		private bool Intersects(Rectangle rect)
		{
			return rect.IntersectsWith(this.DrawRect);
		}

		/// <summary>
		/// Each 90-degree step moves the handle number on by 2, one place clockwise around the
		/// eight handles, then wraps back into 1 to 8. The cursor then follows where the handle
		/// faces on screen. Example: top-middle handle 2 at 90 degrees becomes 4, which gives
		/// SizeWE.
		/// </summary>
		public Cursor GetHandleCursor(int nHandle)
		{
			if(nHandle != 0)
			{
				if(RotateAngle >= 90)
				{
					nHandle += 2;
				}
				if(RotateAngle >= 180)
				{
					nHandle += 2;
				}
				if(RotateAngle >= 270)
				{
					nHandle += 2;
				}
				if(RotateAngle >= 360)
				{
					nHandle += 2;
				}
				if(nHandle > 8)
				{
					nHandle -= 8;
				}
			}
			Cursor cursor;
			switch(nHandle)
			{
				case 0:
				{
					cursor = Cursors.SizeAll;
					break;
				}
				case 1:
				case 3:
				case 5:
				case 7:
				{
					// The shifted number is located on the unrotated rectangle and compared with
					// the normalized bounds. For a positive-size rect, 1 and 5 give NWSE, and 3
					// and 7 give NESW. A flipped rect swaps the diagonal.
					Point ptHandle = GetHandle(nHandle);
					int nTop,nLeft,nRight,nBottom;
					nTop = DrawRectNormalized.Top;
					nLeft = DrawRectNormalized.Left;
					nBottom = DrawRectNormalized.Bottom;
					nRight = DrawRectNormalized.Right;
					if((ptHandle.X < nRight && ptHandle.Y > nTop) ||
						(ptHandle.Y < nBottom && ptHandle.X > nLeft))
					{
						cursor = Cursors.SizeNESW;
					}
					else
					{
						cursor = Cursors.SizeNWSE;
					}
					break;
				}
				case 2:
				case 6:
				{
					cursor = Cursors.SizeNS;
					break;
				}
				case 4:
				case 8:
				{
					cursor = Cursors.SizeWE;
					break;
				}
				default:
				{
					cursor = Cursors.Default;
					break;
				}

			}
			return cursor;
		}

		private int GetHandleCount()
		{
			return 8;
		}

		/// <summary>
		/// Handles run clockwise from top-left: 1 top-left, 2 top-middle, 3 top-right, 4
		/// right-middle, 5 bottom-right, 6 bottom-middle, 7 bottom-left, 8 left-middle. Coordinates
		/// are unrotated and come from the raw DrawRect. Any other number gives (0,0).
		/// </summary>
		private Point GetHandle(int nHandle)
		{
			int x,y,xCenter,yCenter;
			xCenter = this.DrawRect.Left+this.DrawRect.Width/ 2;
			yCenter = this.DrawRect.Top+this.DrawRect.Height/2;

			switch (nHandle)
			{
				case 1:
					x = this.DrawRect.Left;
					y = this.DrawRect.Top;
					break;
				case 2:
					x = xCenter;
					y = this.DrawRect.Top;
					break;
				case 3:
					x = this.DrawRect.Right;
					y = this.DrawRect.Top;
					break;
				case 4:
					x = this.DrawRect.Right;
					y = yCenter;
					break;
				case 5:
					x = this.DrawRect.Right;
					y = this.DrawRect.Bottom;
					break;
				case 6:
					x = xCenter;
					y = this.DrawRect.Bottom;
					break;
				case 7:
					x = this.DrawRect.Left;
					y = this.DrawRect.Bottom;
					break;
				case 8:
					x = this.DrawRect.Left;
					y = yCenter;
					break;
				default:
					x = 0;
					y = 0;
					break;
			}
			return new Point(x,y);
		}

		/// <summary>
		/// Inflating a zero-size rectangle by 4 gives an 8x8 square centered on the rotated handle
		/// point: (x-4,y-4,8,8).
		/// </summary>
		private Rectangle GetHandleRect(int nHandleID)
		{
			int nHandleSize = 4;
			GetHandle(nHandleID);
			Point[] ptArray = new Point[]{this.GetHandle(nHandleID)};
			RotatePoints(ptArray);

			Rectangle rect = new Rectangle(ptArray[0],new Size(0,0));
			rect.Inflate(nHandleSize,nHandleSize);
			
			return rect;
		}

		/// <summary>
		/// The pivot moves with the rectangle. Otherwise a rotated shape would swing around its old
		/// center when dragged.
		/// </summary>
		public void Offset(Point offset)
		{
			Rectangle rect = this.DrawRect;
			rect.Offset(offset);
			this.DrawRect = rect;
			Point centerPt = this.CenterPoint;
			centerPt.Offset(offset.X,offset.Y);
			CenterPoint = centerPt;
		}
		/// <summary>
		/// The screen point is unrotated first, so the offset is measured along the shape's own
		/// axes. Edges on the handle's side move and the opposite edges stay put. Example:
		/// unrotated rect (10,10,40,20), handle 5 at (50,30) dragged to (60,35) gives offset
		/// (10,5), width 50 and height 25. For left or top handles, X grows as Width shrinks, which
		/// keeps the right edge fixed. The pivot is not updated here.
		/// </summary>
		public void MoveHandleTo(int nHandle,Point point)
		{
			Rectangle rect = DrawRect;
			Point pointTemp = GetHandle(nHandle);
			Point[] ptArray = new Point[1]{point};
			UnRotatePoints(ptArray);
			Point pointOffset = new Point(ptArray[0].X-pointTemp.X,ptArray[0].Y-pointTemp.Y);
			switch(nHandle)
			{
				case 1:
				{
					rect.Width -= pointOffset.X;
					rect.X += pointOffset.X;
					rect.Height -= pointOffset.Y;
					rect.Y += pointOffset.Y;
					break;
				}
				case 2:
				{
					rect.Height -= pointOffset.Y;
					rect.Y += pointOffset.Y;
					break;
				}
				case 3:
				{
					rect.Width += pointOffset.X;
					rect.Height -= pointOffset.Y;
					rect.Y += pointOffset.Y;
					break;
				}
				case 4:
				{
					rect.Width += pointOffset.X;
					break;
				}
				case 5:
				{
					rect.Width += pointOffset.X;
					rect.Height += pointOffset.Y;
					break;
				}
				case 6:
				{
					rect.Height += pointOffset.Y;
					break;
				}
				case 7:
				{
					rect.Width -= pointOffset.X;
					rect.X += pointOffset.X;
					rect.Height += pointOffset.Y;
					break;
				}
				case 8:
				{
					rect.Width -= pointOffset.X;
					rect.X += pointOffset.X;
					break;
				}
			}
			DrawRect = rect;
		}

	}
}
