using System;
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
        static void Main() { }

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
