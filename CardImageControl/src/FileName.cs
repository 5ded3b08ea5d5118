/*
 * Property-grid support for a file path value. FileEditor shows an OpenFileDialog as a modal
 * editor and returns a new FileName when the user presses OK; otherwise it returns the value it
 * was given. FileNameConverter turns a FileName into its path string for display and turns a
 * string back into a new FileName.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Globalization;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace Garderio.Workbench
{
	[Serializable]
	[Editor(typeof(FileEditor),typeof(UITypeEditor))]
	public class FileName
	{
		private string m_strName;
		[DefaultValue(true)]
		public string Name{get{return m_strName;}set{m_strName = value;}}

		public FileName()
		{
			// Placeholder path until a file is chosen.
			m_strName = "Temp String";
		}
	}

	public class FileEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}
		/// <summary>
		/// Only FileName values open the dialog; any other value passes back unchanged. A new
		/// FileName is returned rather than the given one being changed.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context,IServiceProvider provider,object value)
		{
			if(value is FileName)
			{
				using(OpenFileDialog dlg = new OpenFileDialog())
				{
					if(dlg.ShowDialog() == DialogResult.OK)
					{
						FileName so = new FileName();
						so.Name = dlg.FileName;
						value = so;
					}
				}
			}
			return value;
		}
	}

	public class FileNameConverter : ExpandableObjectConverter
	{
		public FileNameConverter() { }

		public override bool CanConvertTo(
			ITypeDescriptorContext context,
			Type destinationType
			)
		{
			if (destinationType == typeof(FileName))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

		// override ConvertTo from TypeConverter
		public override object ConvertTo(
			ITypeDescriptorContext context,
			CultureInfo culture,
			object value,
			Type destinationType
			)
		{
			// Only conversion to string is handled here. Any other target, including FileName,
			// goes to the base converter.
			if ((destinationType == typeof(string)) &&
				(value is FileName))
			{
				FileName so = (FileName)value;
				return so.Name;

			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override bool CanConvertFrom(
			ITypeDescriptorContext context,
			Type sourceType)
		{
			if (sourceType == typeof(string))
			{ 
				return(true); 
			}
			return (base.CanConvertFrom(context, sourceType));
		}

		/// <summary>
		/// Any string becomes a FileName with that path. The catch rethrows any failure as an
		/// ArgumentException that includes the input text.
		/// </summary>
		public override object ConvertFrom(
			ITypeDescriptorContext context,
			CultureInfo culture,
			object value
			)
		{
			if ( value is string )
			{ 
				try
				{
					FileName so = new FileName();
					so.Name = (string)value;
					return so;
				}
				catch
				{ 
					throw new ArgumentException("Can not convert '" + (string)value + "' to type SpellingOptions");
				}
			}
			return base.ConvertFrom(context, culture, value);
		}

		public override bool GetStandardValuesExclusive(
			ITypeDescriptorContext context
			)
		{
			// Marks the standard-values list as exclusive.
			return (true);
		}
	}
}
