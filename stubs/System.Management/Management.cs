// Stand-in (see README): the WMI classes the Workbench queries, answered from the simulated host's description:
// Win32_Printer (one object per described printer: Name, DriverName) and Win32_PrintJob (the jobs a printer has not
// taken yet: Document, Name). Only "SELECT * FROM <class> [WHERE <property> = '<value>']" is understood.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using SimulatedHost;

[assembly: AssemblyVersion("4.0.0.0")]

namespace System.Management
{
    public class ObjectQuery
    {
        public ObjectQuery(string queryString) { QueryString = queryString; }

        public string QueryString { get; set; }
    }

    public class PropertyData
    {
        internal PropertyData(string name, object value) { Name = name; Value = value; }

        public string Name { get; private set; }

        public object Value { get; private set; }
    }

    public class PropertyDataCollection : IEnumerable
    {
        readonly Dictionary<string, PropertyData> properties = new Dictionary<string, PropertyData>(StringComparer.OrdinalIgnoreCase);

        internal void Add(string name, object value) { properties[name] = new PropertyData(name, value); }

        public PropertyData this[string propertyName]
        {
            get
            {
                PropertyData p;
                if (!properties.TryGetValue(propertyName, out p))
                    throw new ManagementException("Not found");
                return p;
            }
        }

        public IEnumerator GetEnumerator() { return properties.Values.GetEnumerator(); }
    }

    public class ManagementException : SystemException
    {
        public ManagementException(string message) : base(message) { }
    }

    public class ManagementObject : IDisposable
    {
        internal ManagementObject() { Properties = new PropertyDataCollection(); }

        public PropertyDataCollection Properties { get; private set; }

        public void Dispose() { }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects) { this.objects = objects; }

        public int Count { get { return objects.Count; } }

        public IEnumerator GetEnumerator() { return objects.GetEnumerator(); }

        public void Dispose() { }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        public ManagementObjectSearcher(string queryString) : this(new ObjectQuery(queryString)) { }

        public ManagementObjectSearcher(ObjectQuery query) { Query = query; }

        public ObjectQuery Query { get; set; }

        public ManagementObjectCollection Get()
        {
            // Only SELECT * FROM one class with at most one equality test against a quoted string
            // is parsed; real WQL also takes property lists, AND/OR and other operators, which
            // this stub rejects as an invalid query.
            Match m = Regex.Match(Query.QueryString,
                @"^\s*SELECT\s+\*\s+FROM\s+(\w+)(?:\s+WHERE\s+(\w+)\s*=\s*'((?:[^'\\]|\\.)*)')?\s*$", RegexOptions.IgnoreCase);
            if (!m.Success)
                throw new ManagementException("Invalid query");
            List<ManagementObject> all = Instances(m.Groups[1].Value);
            if (m.Groups[2].Success)
            {
                string property = m.Groups[2].Value;
                string value = Regex.Replace(m.Groups[3].Value, @"\\(.)", "$1");
                all = all.Where(o => string.Equals(Convert.ToString(o.Properties[property].Value), value, StringComparison.OrdinalIgnoreCase)).ToList();
            }
            return new ManagementObjectCollection(all);
        }

        static List<ManagementObject> Instances(string wmiClass)
        {
            List<ManagementObject> list = new List<ManagementObject>();
            lock (HostDescription.SyncRoot)
            {
                foreach (XElement p in HostDescription.Document.Root.Elements("printer"))
                {
                    string name = (string)p.Attribute("name");
                    if (string.Equals(wmiClass, "Win32_Printer", StringComparison.OrdinalIgnoreCase))
                    {
                        // Objects carry only Name, DriverName and WorkOffline, so reading any
                        // other Win32_Printer property, which real WMI supplies, throws
                        // ManagementException here.
                        ManagementObject o = new ManagementObject();
                        o.Properties.Add("Name", name);
                        o.Properties.Add("DriverName", (string)p.Attribute("driver") ?? "");
                        o.Properties.Add("WorkOffline", (string)p.Attribute("present") == "false");
                        list.Add(o);
                    }
                    else if (string.Equals(wmiClass, "Win32_PrintJob", StringComparison.OrdinalIgnoreCase))
                    {
                        int id = 0;
                        foreach (XElement job in p.Elements("job"))
                        {
                            id++;
                            if ((long?)job.Attribute("due") <= DateTime.UtcNow.Ticks)
                                continue;
                            // Jobs carry only Document and Name; other real Win32_PrintJob
                            // properties throw on access here.
                            ManagementObject o = new ManagementObject();
                            o.Properties.Add("Document", (string)job.Attribute("document") ?? "");
                            o.Properties.Add("Name", name + ", " + id);
                            list.Add(o);
                        }
                    }
                    else
                        throw new ManagementException("Invalid class");
                }
            }
            return list;
        }

        public void Dispose() { }
    }
}
