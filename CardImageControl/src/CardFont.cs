using System;
using System.Drawing;
using System.Drawing.Text;
using System.Xml.Serialization;

namespace Garderio.Workbench
{
	/// <summary>
	/// Holds a font as its constructor arguments so it can be serialized. The Font object is not
	/// serialized and is rebuilt lazily.
	/// </summary>
	[Serializable]
	public class CardFont
	{
		private string m_familyName;
		private float m_emSize;
		private FontStyle m_style;
		private GraphicsUnit m_unit;
		private byte m_gdiCharSet;
		private bool m_gdiVerticalFont;
		public CardFont()
		{
			FontFamily defaultFamily = new FontFamily(GenericFontFamilies.SansSerif);
			m_familyName = defaultFamily.Name;
			defaultFamily.Dispose();
			m_emSize = 12;
			m_style = FontStyle.Regular;
			m_unit = GraphicsUnit.Point;
			m_gdiCharSet = 0;
			m_gdiVerticalFont = false;

			m_font = null;
		}
		[NonSerialized]
		Font m_font;
		/// <summary>
		/// The same cached instance is returned on every get, so callers must not dispose it.
		/// </summary>
		public Font Font
		{
			get
			{
				if(m_font == null)
				{
					m_font = new Font(m_familyName,m_emSize,m_style,m_unit,m_gdiCharSet,m_gdiVerticalFont);
				}
				return m_font;
			}
			set
			{
				m_familyName = value.Name;
				m_emSize = value.Size;
				m_style = value.Style;
				m_unit = value.Unit;
				m_gdiCharSet = value.GdiCharSet;
				m_gdiVerticalFont = value.GdiVerticalFont;

				// Drops the cached Font so the next get builds one from the new values. The Font
				// passed in is never kept; the dropped one is not disposed, as a control may still use it.
				if(m_font !=null)
				{
					m_font = null;
				}
			}
		}
	}
}
