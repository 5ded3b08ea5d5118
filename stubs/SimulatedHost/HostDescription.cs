// Stand-in (see README): part of the simulated card-printer host. It loads the one editable description file
// of the simulated printers (printers.xml, copied beside the program) and keeps in it the changes the program makes.
// WORKBENCH_PRINTERS may name another copy of the file (tests use a fresh copy).
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace SimulatedHost
{
    public static class HostDescription
    {
        static readonly object sync = new object();
        static XDocument document;
        static string loadedFrom;

        public static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("WORKBENCH_PRINTERS");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Path.GetDirectoryName(typeof(HostDescription).Assembly.Location), "printers.xml");
                return path;
            }
        }

        // The whole description; loaded again when the file path has changed.
        public static XDocument Document
        {
            get
            {
                lock (sync)
                {
                    string path = FilePath;
                    if (document == null || loadedFrom != path)
                    {
                        document = XDocument.Load(path);
                        loadedFrom = path;
                    }
                    return document;
                }
            }
        }

        public static object SyncRoot { get { return sync; } }

        // The <printer name="..."> element of that printer, or null when no such printer is described.
        public static XElement Printer(string name)
        {
            return Document.Root.Elements("printer").FirstOrDefault(p => (string)p.Attribute("name") == name);
        }

        // Writes the changes back into the description file.
        public static void Save()
        {
            lock (sync)
            {
                if (document != null)
                    document.Save(loadedFrom);
            }
        }

        // Forgets what was loaded, so the next read takes the file as it is now.
        public static void Reload()
        {
            lock (sync) document = null;
        }
    }
}
