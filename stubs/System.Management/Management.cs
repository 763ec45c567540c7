// Stand-in for WMI (System.Management), which Mono does not implement. It stands for the
// machine's device list: devices.txt in the program's folder, one device instance id a line.
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ManagementException : SystemException
    {
        public ManagementException(string message) : base(message)
        {
        }
    }

    public class ManagementObject
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public object this[string propertyName]
        {
            get { return properties[propertyName]; }
            internal set { properties[propertyName] = value; }
        }
    }

    public class ManagementObjectSearcher
    {
        public ManagementObjectSearcher(string scope, string queryString)
        {
        }

        // Each device, as Win32_SystemDevices gives it: PartComponent is the device's object path.
        public List<ManagementObject> Get()
        {
            string file = AppDomain.CurrentDomain.BaseDirectory + "devices.txt";
            if (!File.Exists(file))
            {
                throw new ManagementException("No device list: " + file);
            }
            List<ManagementObject> devices = new List<ManagementObject>();
            foreach (string line in File.ReadAllLines(file))
            {
                string id = line.Trim();
                if (id == "")
                {
                    continue;
                }
                ManagementObject device = new ManagementObject();
                device["PartComponent"] = "\\\\" + Environment.MachineName + "\\root\\cimv2:Win32_PnPEntity.DeviceID=\"" + id.Replace("\\", "\\\\") + "\"";
                devices.Add(device);
            }
            return devices;
        }
    }
}
