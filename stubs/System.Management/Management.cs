// A stand-in for WMI, which Mono does not implement: Mono's System.Management only throws.
// Queries read the instances from the XML file named by the environment variable WMI_REPOSITORY
// (one element per instance, the element's name its class, its attributes the properties), and
// Win32_Process.Create starts the program on this machine. Only the members LorroTia calls exist.
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

namespace System.Management
{
    public enum ImpersonationLevel
    {
        Impersonate,
    }

    public class ConnectionOptions
    {
        public ImpersonationLevel Impersonation { get; set; }
        public bool EnablePrivileges { get; set; }
    }

    public class ObjectGetOptions
    {
    }

    public class ManagementOperationObserver
    {
    }

    public class ManagementException : Exception
    {
        public ManagementException(string message) : base(message) { }
    }

    public class ManagementScope
    {
        private string _path;

        public ManagementScope(string path, ConnectionOptions options)
        {
            _path = path;
        }

        /// <summary>
        /// Only this machine answers; any other is treated as one that cannot be reached.
        /// </summary>
        public void Connect()
        {
            string machine = _path.TrimStart('\\').Split('\\')[0];
            if (!machine.Equals(".") && !machine.Equals("localhost", StringComparison.OrdinalIgnoreCase)
                && !machine.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase))
            {
                throw new COMException("The RPC server is unavailable: " + machine);
            }
        }
    }

    public class ManagementPath
    {
        public ManagementPath(string path)
        {
        }
    }

    public class ManagementBaseObject
    {
        private Dictionary<string, object> _properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public object this[string propertyName]
        {
            get
            {
                if (!_properties.ContainsKey(propertyName))
                {
                    throw new ManagementException("Not found: " + propertyName);
                }
                return _properties[propertyName];
            }
            set { _properties[propertyName] = value; }
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
    }

    public class ManagementObjectCollection : List<ManagementObject>, IDisposable
    {
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Stands for Win32_Process, the one class whose method LorroTia invokes: Create.
    /// </summary>
    public class ManagementClass
    {
        public ManagementClass(ManagementScope scope, ManagementPath path, ObjectGetOptions options)
        {
        }

        public ManagementBaseObject GetMethodParameters(string methodName)
        {
            return new ManagementBaseObject();
        }

        /// <summary>
        /// Splits CommandLine at the first space into program and arguments and starts it without
        /// waiting; returnValue is 0 when it started, 9 (path not found) when it does not exist.
        /// </summary>
        public ManagementBaseObject InvokeMethod(string methodName, ManagementBaseObject inParameters, object options)
        {
            string commandLine = (string)inParameters["CommandLine"];
            int space = commandLine.IndexOf(' ');
            ProcessStartInfo info = new ProcessStartInfo(space < 0 ? commandLine : commandLine.Substring(0, space));
            info.Arguments = space < 0 ? "" : commandLine.Substring(space + 1);
            info.UseShellExecute = false;

            ManagementBaseObject outParameters = new ManagementBaseObject();
            try
            {
                Process.Start(info).Dispose();
                outParameters["returnValue"] = 0u;
            }
            catch (Win32Exception)
            {
                outParameters["returnValue"] = 9u;
            }
            return outParameters;
        }

        public void InvokeMethod(ManagementOperationObserver watcher, string methodName, ManagementBaseObject inParameters, object options)
        {
            InvokeMethod(methodName, inParameters, options);
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private string _className;

        /// <summary>
        /// Only queries of the form "SELECT * FROM class" are understood.
        /// </summary>
        public ManagementObjectSearcher(string scope, string queryString)
        {
            _className = queryString.Substring(queryString.IndexOf(" FROM ", StringComparison.OrdinalIgnoreCase) + 6).Trim();
        }

        /// <summary>
        /// The instances of the class in the repository, in file order; a class it does not hold,
        /// or no repository, throws as WMI does for an invalid class.
        /// </summary>
        public ManagementObjectCollection Get()
        {
            string repository = Environment.GetEnvironmentVariable("WMI_REPOSITORY");
            ManagementObjectCollection instances = new ManagementObjectCollection();
            if (!string.IsNullOrEmpty(repository) && File.Exists(repository))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(repository);
                foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                {
                    if (node.NodeType == XmlNodeType.Element && node.Name.Equals(_className, StringComparison.OrdinalIgnoreCase))
                    {
                        ManagementObject instance = new ManagementObject();
                        foreach (XmlAttribute attribute in node.Attributes)
                        {
                            instance[attribute.Name] = attribute.Value;
                        }
                        instances.Add(instance);
                    }
                }
            }

            if (instances.Count == 0)
            {
                throw new ManagementException("Invalid class: " + _className);
            }
            return instances;
        }

        public void Dispose()
        {
        }
    }
}
