/*
 * Two small XmlSerializer classes. Test2 adds an int and an XmlIgnore'd Font to Test1's public
 * int.
 */
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Design;

namespace Garderio.Workbench	
{
	[XmlRoot]
	public class Test1
	{
		public int int1;
	}

	public class Test2:Test1
	{
		public int int2;
		[XmlIgnore]
		public Font font;
	}
}
