/*
 * Loads an applet assembly from the application's startup folder and creates an instance of the
 * first type in it that implements IRibbonApplet. CreateApplet loads the file, stores it in
 * AppletAssembly, and only then calls GetAppletTypeFromAssembly, which reads that property, so the
 * order matters. A missing file, a non-.NET file, or types that cannot be enumerated are reported
 * as AppletLoadException.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.IO;

namespace ELBETO.RibbonApp
{
    public class RibbonAppletHelper
    {
        private string m_assemblyName = null;
        private Assembly m_assembly = null;

        public string AssemblyName
        {
            get { return m_assemblyName; }
            set { m_assemblyName = value; }
        }

        public Assembly AppletAssembly
        {
            get { return m_assembly; }
            set { m_assembly = value; }
        }

        private string AssemblyFilePath
        {
            // Joined with a backslash, so AssemblyName is a file name relative to the executable's
            // folder, for example "Sales.dll".
            get { return Application.StartupPath + "\\" + this.AssemblyName; }
        }

        public RibbonAppletHelper(string assemblyName)
        {
            this.m_assemblyName = assemblyName;
        }

        /// <summary>
        /// With reflectionOnlyContext true the assembly is loaded for metadata inspection only and
        /// its types cannot be instantiated; CreateApplet passes false.
        /// </summary>
        private Assembly Load(bool reflectionOnlyContext)
        {
            try
            {
                if (reflectionOnlyContext)
                {
                    return Assembly.ReflectionOnlyLoadFrom(AssemblyFilePath);
                }
                else
                {
                    return Assembly.LoadFrom(AssemblyFilePath);
                }
            }
            catch (BadImageFormatException)
            {
                string fileName = Path.GetFileName(AssemblyFilePath);
                throw new AppletLoadException(string.Format("The applet file '{0}' is not a .NET assembly.", fileName));
            }
            catch (FileNotFoundException)
            {
                string fileName = Path.GetFileName(AssemblyFilePath);
                string errorMessage = string.Format("The applet assembly '{0}' could not be found in the application directory.", fileName);
                throw new AppletLoadException(errorMessage);
            }
        }

        public IRibbonApplet CreateApplet()
        {
            Assembly assembly = this.Load(false);            

            AppletAssembly = assembly;

            Type type = GetAppletTypeFromAssembly();

            try
            {
                return (IRibbonApplet)Activator.CreateInstance(type);
            }
            catch (System.Reflection.TargetInvocationException ex)
            {
                RibbonApp.RethrowReflectionException(ex);
            }

            // Not reached, because RethrowReflectionException always ends by throwing.
            return null;
        }

        internal Type GetAppletTypeFromAssembly()
        {
            Type[] types;
            try
            {
                types = AppletAssembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                // Only the first entry of LoaderExceptions becomes the InnerException; any further
                // loader errors are not carried along.
                throw new AppletLoadException(string.Format("{0}: The assembly's types could not be enumerated.  Check the InnerException for the first LoaderException.", AssemblyName), ex.LoaderExceptions[0]);
            }
            foreach (Type type in types)
            {
                // Matches by interface name alone. Types are scanned in the order GetTypes returns
                // them, and the first match wins even if several types qualify.
                if (type.GetInterface(typeof(IRibbonApplet).Name) != null)
                {
                    return type;
                }
            }
            throw new AppletLoadException(string.Format("{0}: No applet found in assembly.  An applet must implement the IApplet interface.", this.AssemblyName));
        }
    }
}
