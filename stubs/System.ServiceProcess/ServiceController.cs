// Stand-in (see README): the status of a Windows service, read from the <service name= status=> elements of the
// simulated host's description. A service that is not described does not exist (InvalidOperationException).
using System;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using SimulatedHost;

[assembly: AssemblyVersion("4.0.0.0")]

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus { Stopped = 1, StartPending, StopPending, Running, ContinuePending, PausePending, Paused }

    public class ServiceController : IDisposable
    {
        public ServiceController(string name) { ServiceName = name; }

        private string ServiceName { get; set; }

        public ServiceControllerStatus Status
        {
            get
            {
                XElement service;
                lock (HostDescription.SyncRoot)
                    service = HostDescription.Document.Root.Elements("service")
                        .FirstOrDefault(s => string.Equals((string)s.Attribute("name"), ServiceName, StringComparison.OrdinalIgnoreCase));
                if (service == null)
                    throw new InvalidOperationException("Service " + ServiceName + " was not found on computer '.'.");
                return (ServiceControllerStatus)Enum.Parse(typeof(ServiceControllerStatus), (string)service.Attribute("status") ?? "Stopped");
            }
        }

        public void Dispose() { }
    }
}
