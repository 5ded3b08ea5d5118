using System;
using System.IO;
using SimulatedHost;

namespace Workbench.Tests
{
    // A fresh copy of the shipped description of the simulated printers (not the copy in bin/, which the program
    // changes) for one test, dropped again on Dispose.
    public sealed class FreshPrinters : IDisposable
    {
        public readonly string File = Path.GetTempFileName();

        public FreshPrinters()
        {
            System.IO.File.Copy(Path.Combine(Path.GetDirectoryName(typeof(HostDescription).Assembly.Location), "..", "stubs", "SimulatedHost", "printers.xml"), File, true);
            Environment.SetEnvironmentVariable("WORKBENCH_PRINTERS", File);
            HostDescription.Reload();
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("WORKBENCH_PRINTERS", null);
            HostDescription.Reload();
            System.IO.File.Delete(File);
        }
    }
}
