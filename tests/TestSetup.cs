using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Xunit;

// Windows Forms under Mono: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Workbench.Tests
{
    // xunit runs the tests in an AppDomain of their own (base directory bin/), which has no entry assembly, while the
    // program always has one (ribbon forms read it, e.g. SingletonApp). Running this assembly's empty Main there once,
    // when the assembly loads, makes it the domain's entry assembly. An exception in a window's message handling is
    // thrown on to the test that caused it (by default Windows Forms shows a modal error dialog, and the run hangs).
    static class TestSetup
    {
        // With a type and a static method of this assembly as arguments, runs that method: a test can so start the
        // program its own way in a process of its own (`mono bin/Workbench.Tests.exe <type> <method>`, program folder bin/).
        static void Main(string[] args)
        {
            if (args.Length == 2)
                typeof(TestSetup).Assembly.GetType(args[0]).GetMethod(args[1]).Invoke(null, null);
        }

        // Runs type.method in `mono bin/Workbench.Tests.exe` (see Main) and returns the lines it wrote; the test fails
        // unless the process ends with 0.
        internal static List<string> RunInAProcessOfItsOwn(Type type, string method)
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", string.Format("\"{0}\" {1} {2}", type.Assembly.Location, type.FullName, method))
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            };
            string output, error = null;
            int exit;
            using (Process p = Process.Start(start))
            {
                p.ErrorDataReceived += (s, e) => error += e.Data + "\n";
                p.BeginErrorReadLine();
                output = p.StandardOutput.ReadToEnd();
                exit = p.WaitForExit(120000) ? p.ExitCode : -1;
            }
            Assert.True(exit == 0, output + error);
            return output.Split('\n').Select(l => l.TrimEnd('\r')).ToList();
        }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void SetEntryAssembly()
        {
            if (Assembly.GetEntryAssembly() == null)
                AppDomain.CurrentDomain.ExecuteAssembly(typeof(TestSetup).Assembly.Location);
            Application.ThreadException += (sender, e) => ExceptionDispatchInfo.Capture(e.Exception).Throw();
        }
    }
}

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    sealed class ModuleInitializerAttribute : Attribute { }
}
