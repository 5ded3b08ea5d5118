/*
 * Starts a Windows Forms ribbon application and defines the contracts that pluggable applets and
 * their option pages implement. The shorter Run overloads fill in default multiple-instance
 * options or a null splash screen and then call the four-argument Run. That Run installs global
 * exception handlers unless a debugger is attached, and lets SingletonApp decide whether this
 * process continues. It then checks that the startup form derives from BaseRibbonForm, optionally
 * shows the splash, and creates and runs the form. RethrowReflectionException unwraps errors from
 * reflected constructors and is shared with the applet helper; Misc holds design-mode detection
 * and a deep copy.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ELBETO.RibbonApp
{
    public enum AppletAvailability
    {
        Available,
        NoUserPermission,
        NoLicensePermission
    }

    public enum MultipleInstanceAction : int
    {
        Allow,
        ActivateFirstInstance,
        DisplayError,
        Shutdown
    }

    public interface IRibbonApplet : IDisposable
    {
        string AppletName { get; set; }
        Image AppletIconImage { get; set; }
        Control AppletControl { get; }
        Form AppletForm { get; }
        Version AppletVersion { get; set; }
        SuiteRibbonForm AppletParentForm { get; set; }
        DevExpress.XtraBars.Ribbon.RibbonControl AppletRibbon { get; }
        DevExpress.XtraBars.Ribbon.RibbonStatusBar AppletStatusBar { get; }
        DevExpress.XtraBars.Ribbon.ApplicationMenu AppletApplicationMenu { get; }
        Keys AppletApplicationShortcut { get; }
        string AssemblyName { get; }
        bool AppletModified { get; }
        IOptionsDialogControl AppletGenerateOptionsDialogControl();
        void AppletSelectionNotification(bool selected);
        void AppletLoad();
        bool AppletKeyUp(KeyEventArgs e);
        void AppletBroadcastMessage(string messageName, params object[] messageInfo);
        void AppletProcessMessage(string messageName, params object[] messageInfo);
    }

    public interface IOptionsDialogControl
    {
        string OptionName { get; }
        Control OptionControl { get; }
        void OnOptionControlSelected(bool selected);
        void OnOptionsDialogClosing(DialogResult dialogResult);
    }

    public delegate void NextInstanceStartupHandler(object sender, NextInstanceStartupEventArgs e);

    public static class RibbonApp
    {
        public static event NextInstanceStartupHandler NextInstanceStartup = null;
        /// <summary>
        /// Raises NextInstanceStartup with typeof(RibbonApp) as sender, since the class is static
        /// and has no instance; when nothing is subscribed the call does nothing.
        /// </summary>
        public static void OnNextInstanceStartupHandler(NextInstanceStartupEventArgs e)
        {
            if (NextInstanceStartup != null)
            {
                NextInstanceStartup(typeof(RibbonApp), e);
            }
        }

        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            ShowUnexpectedException(e.Exception);
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            ShowUnexpectedException((Exception)e.ExceptionObject);
        }

        /// <summary>
        /// Shows only the exception message, then ends the message loop; the exception is not
        /// rethrown or logged here.
        /// </summary>
        private static void ShowUnexpectedException(Exception ex)
        {
            XtraMessageBox.Show(ex.Message);
            Application.Exit();
        }

        public static void RethrowReflectionException(System.Reflection.TargetInvocationException ex)
        {
            // Storing the inner exception's current stack trace in this private field makes the
            // runtime prepend it when the exception is thrown again, so the frames from inside the
            // reflected call survive the rethrow below.
            System.Reflection.FieldInfo fieldInfo = typeof(Exception).GetField("_remoteStackTraceString", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            fieldInfo.SetValue(ex.InnerException, ex.InnerException.StackTrace + Environment.NewLine);

            throw ex.InnerException;
        }
        
        public static void Run(Type startupFormType, object[] args)
        {
            Run(startupFormType, args, new MultipleInstanceOptions());
        }

        public static void Run(Type startupFormType, object[] args, MultipleInstanceOptions multipleInstanceOptions )
        {
            Run(startupFormType, args, multipleInstanceOptions, null);
        }

        public static void Run(Type startupFormType, object[] args, SplashScreenOptions splashScreenOptions)
        {
            Run(startupFormType, args, new MultipleInstanceOptions(), splashScreenOptions);
        }

        public static void Run(Type startupFormType, object[] args, MultipleInstanceOptions multipleInstanceOptions, SplashScreenOptions splashScreenOptions)
        {
            // Handlers are installed only outside the debugger, so that while debugging an
            // unhandled exception breaks into the debugger instead of showing a message box and
            // exiting.
            if (!Debugger.IsAttached)
            {
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
            }

            // A false result ends Run before the form type is validated or any form or splash
            // screen is created.
            if (!SingletonApp.CheckIfMultipleInstance(multipleInstanceOptions.Action)) return;

            // IsAssignableFrom accepts BaseRibbonForm itself as well as any type derived from it.
            if (!typeof(BaseRibbonForm).IsAssignableFrom(startupFormType))
                throw new StartupFormTypeException(string.Format("The application startup form ({0}) must derive from Garderio.Common.MainForm or Garderio.Common.SuiteMainForm.", startupFormType.Name));
           
            // The splash screen should be displayed after all command line argument processing. The command line
            // may include switches that prevent the application from loading, but the check for multiple instance
            // may use the splash screen and then shutdown.
            if (splashScreenOptions != null)
                SplashForm.ShowSplashScreen(splashScreenOptions);

            // The whole args array is passed as a single constructor argument, so the form type
            // needs a constructor taking object[]. Exceptions thrown inside that constructor
            // arrive wrapped in TargetInvocationException and are unwrapped below. Application.Run
            // blocks until the form closes.
            try
            {
                // Create a new MainForm instance
                object obj = Activator.CreateInstance(startupFormType, new object[] { args });

                // Run the application
                Application.Run((Form)obj);
            }
            catch (System.Reflection.TargetInvocationException ex)
            {
                RethrowReflectionException(ex);
            }
        }        
    }

    public static class Misc
    {
        [DebuggerHidden]
        public static Boolean DesignMode
        {
            get
            {
                // GetEntryAssembly returns null when the code is hosted without a managed entry
                // point, as in a forms designer, so that case is treated as design mode.
                return (System.Reflection.Assembly.GetEntryAssembly() == null);
            }
        }

        [DebuggerHidden]
        public static Boolean RuntimeMode
        {
            get
            {
                return (!DesignMode);
            }
        }

        /// <summary>
        /// Makes a deep copy by serializing obj into memory and deserializing it back, so obj and
        /// everything it references must be serializable or Serialize throws. The 1000 is only the
        /// stream's starting capacity; it grows as needed.
        /// </summary>
        public static T Clone<T>(T obj)
        {
            MemoryStream memStream = new MemoryStream(1000);
            BinaryFormatter binForm = new BinaryFormatter();
            binForm.Serialize(memStream, obj);
            memStream.Seek(0, SeekOrigin.Begin);
            Object newObj = binForm.Deserialize(memStream);
            memStream.Close();
            return (T)newObj;
        }
    }
}
