/*
 * Defines the library's exception types. VelriTixException derives from ApplicationException, and
 * the four specific types derive from it, so one catch of the base handles any of them. Each type
 * is marked Serializable and has a protected SerializationInfo constructor that chains up to
 * ApplicationException, which lets instances be serialized and deserialized.
 */
using System;
using System.Windows.Forms;
using System.Runtime.Serialization;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using ELBETO.RibbonApp.Properties;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace ELBETO.RibbonApp
{
	#region Exceptions

	[Serializable]
	public class VelriTixException : ApplicationException
	{
		/// <summary>
		/// These constructors are internal, so code outside this assembly can't create the base
		/// type directly and must throw one of the public derived types, whose constructors chain
		/// here.
		/// </summary>
		internal VelriTixException() :
			base()
		{ }

		internal VelriTixException(string message) :
			base(message)
		{ }

		internal VelriTixException(string message, Exception inner) :
			base(message, inner)
		{ }

		/// <summary>
		/// This is the deserialization path; each derived type's serialization constructor passes
		/// its data up through this one.
		/// </summary>
		protected VelriTixException(SerializationInfo info, StreamingContext context) :
			base(info, context)
		{ }
	}

	[Serializable]
	public class AppletLoadException: VelriTixException
	{
		public AppletLoadException() :
			base()
		{ }

		public AppletLoadException(string message) :
			base(message)
		{ }

		public AppletLoadException(string message, Exception inner) :
			base(message, inner)
		{ }

		protected AppletLoadException(SerializationInfo info, StreamingContext context) :
			base(info, context)
		{ }
	}

	[Serializable]
	public class AppletPropertyException : VelriTixException
	{
		public AppletPropertyException() :
			base()
		{ }

		public AppletPropertyException(string message) :
			base(message)
		{ }

		public AppletPropertyException(string message, Exception inner) :
			base(message, inner)
		{ }

		protected AppletPropertyException(SerializationInfo info, StreamingContext context) :
			base(info, context)
		{ }
	}

	[Serializable]
	public class MissingAppletListException : VelriTixException
	{

		public MissingAppletListException()
			: base()
		{ }

		protected MissingAppletListException(SerializationInfo info, StreamingContext context) :
			base(info, context)
		{ }

		/// <summary>
		/// The text is fixed: every instance reports it, including a deserialized one, whatever the
		/// base stored, and no constructor takes a message.
		/// </summary>
		public override string Message
		{
			get
			{
				return "You must override the GetAppletGroups() method in your " +
					"application's startup form to provide the list of included applets.";
			}
		}
	}

	[Serializable]
	public class StartupFormTypeException : VelriTixException
	{
		public StartupFormTypeException() :
			base()
		{ }

		public StartupFormTypeException(string message) :
			base(message)
		{ }

		public StartupFormTypeException(string message, Exception inner) :
			base(message, inner)
		{ }

		protected StartupFormTypeException(SerializationInfo info, StreamingContext context) :
			base(info, context)
		{ }
	}

	#endregion
}
