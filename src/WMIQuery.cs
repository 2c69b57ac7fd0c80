using System;
using System.Management;
using Microsoft.Win32;
using System.Collections;


namespace LorroTia
{
    /// <summary>
    /// Reads system information locally, with registry values able to override the real answers.
    /// </summary>
    public class WMIQuery
    {
        const string kRoot = @"HKEY_LOCAL_MACHINE\SOFTWARE\Torritix\PowerVault\Appliances\NAS\Torritix PowerVault Utils";
        const string kImpersonateBIOS = @"ImpersonateBIOS";
        const string kImpersonateOS = @"ImpersonateOS";


        /// <summary>
        /// A non-empty ImpersonateOS registry value replaces the real SKU; the registry text must
        /// parse as an integer.
        /// </summary>
        public static int GetOSSKU()
        {
            string r = "";
            try
            {
                string def = RegistryHelperMonkey.GetValue(kRoot, kImpersonateOS, "");
                if (def.Length > 0)
                {
                    r = def;
                }
                else {
                    r = Execute("Win32_OperatingSystem", "OperatingSystemSKU");
                }
            }
            catch (Exception)
            {
                // Failures while reading become -1; a non-numeric override still throws, because
                // parsing happens outside the try.
                r = "-1";
            }

            return Int32.Parse(r);
        }


        /// <summary>
        /// A non-empty ImpersonateBIOS value replaces the model name read through WMI; errors here
        /// are not caught.
        /// </summary>
        public static string GetBIOSID()
        {
            string def = RegistryHelperMonkey.GetValue(kRoot, kImpersonateBIOS, "");
            if (def.Length > 0)
            {
                return def;
            }
            else {
                return Execute("Win32_ComputerSystem", "Model");
            }
        }
        

        /// <summary>
        /// The first argument is a WMI class name; the query runs on the local machine.
        /// </summary>
        public static string Execute(string wmiClass, string property)
        {
            // use the raw model number to search for the correct BIOS name
            // e.g. Get-Wmiobject -query "select * from Win32_ComputerSystem" -NameSpace "Root\CIMV2" | Select Model      
            // *query* to wmi and see if we get any results back, WHERE WE EXPECT RESULTS back
            // that is WHERE we are going to find the properties we are desperately looking for!
            // NOTE, only ONE result will ever be returned. 

            try
            {
                using (ManagementObjectSearcher mos = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM " + wmiClass))
                using (ManagementObjectCollection moc = mos.Get())
                {
                    // Returns the property of the first instance only; a null property value throws
                    // NullReferenceException.
                    foreach (ManagementObject m in moc)
                    {
                        // actually this loop is more than is necessary; the WMI query returns only the results we "expect" - this would mean only One result past eh foreach
                        return m[property].ToString().Trim();
                    }
                }

            }
            catch (ManagementException)
            {
                throw;
            }

            // Reached only when the class has no instances.
            return ""; // error

        }


        public static System.Collections.ArrayList ExecuteShowAll(string wmiClass, string property)
        {
            ArrayList r = new ArrayList();

            try
            {
                using (ManagementObjectSearcher mos = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM " + wmiClass))
                using (ManagementObjectCollection moc = mos.Get())
                {
                    // multiple 
                    foreach (ManagementObject m in moc)
                    {
                        // Values are added raw and may be null; one entry per instance.
                        r.Add(m[property]);
                    }
                }

            }
            catch (ManagementException)
            {
                throw;
            }

            return r;
        }



    }
}
