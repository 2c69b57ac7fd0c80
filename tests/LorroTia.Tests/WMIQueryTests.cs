/*
 * Tests WMIQuery and the WMI paths of ExecuteSystemCommand against System.Management types that
 * read instances from the XML file named by WMI_REPOSITORY and start programs only on this
 * machine. Each test writes its own repository. Dispose clears the variable and both impersonation
 * values, so later tests see plain WMI results.
 */
using System;
using System.IO;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32;
using LorroTia;
using Xunit;

namespace LorroTia.Tests
{
    /// <summary>
    /// One class, since these share the WMI_REPOSITORY variable and WMIQuery's registry values.
    /// </summary>
    public class WMIQueryTests : IDisposable
    {
        readonly string _dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        /// <summary>
        /// Reads WMIQuery's private static kRoot by reflection, so renaming that field or making it
        /// non-static breaks every test here. It holds the full registry path, hive prefix
        /// included, where the override values live.
        /// </summary>
        readonly string _root = (string)typeof(WMIQuery).GetField("kRoot", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        public WMIQueryTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("WMI_REPOSITORY", null);
            // OpenSubKey needs a path relative to LocalMachine, so the prefix is stripped. true
            // opens the key writable for DeleteValue.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(_root.Replace(@"HKEY_LOCAL_MACHINE\", ""), true))
            {
                if (key != null)
                {
                    key.DeleteValue("ImpersonateBIOS", false);
                    key.DeleteValue("ImpersonateOS", false);
                }
            }
            Directory.Delete(_dir, true);
        }

        void UseRepository(string instances)
        {
            string path = Path.Combine(_dir, "repository.xml");
            File.WriteAllText(path, "<Repository>" + instances + "</Repository>");
            Environment.SetEnvironmentVariable("WMI_REPOSITORY", path);
        }

        internal static bool WaitForFile(string path)
        {
            // Polls at most 100 times with 100 ms sleeps, about ten seconds in total, because the
            // programs under test are started without waiting.
            for (int i = 0; i < 100 && !File.Exists(path); i++)
            {
                Thread.Sleep(100);
            }
            return File.Exists(path);
        }

        [Fact]
        public void ExecuteReadsTheFirstInstanceAndShowAllReadsEvery()
        {
            UseRepository("<Win32_Process Name=' first ' /><Win32_Service Name='spooler' /><Win32_Process Name='second' />");

            Assert.Equal("first", WMIQuery.Execute("Win32_Process", "Name"));
            // Execute trims the first instance's value from " first " to "first". ExecuteShowAll
            // returns every value of the class untrimmed, in file order, and skips the
            // Win32_Service element.
            Assert.Equal(new object[] { " first ", "second" }, WMIQuery.ExecuteShowAll("Win32_Process", "Name").ToArray());
            Assert.Throws<ManagementException>(() => WMIQuery.Execute("Win32_NoSuchClass", "Name"));
            Assert.Throws<ManagementException>(() => WMIQuery.ExecuteShowAll("Win32_NoSuchClass", "Name"));
        }

        [Fact]
        public void RegistryOverridesWinOverWmi()
        {
            UseRepository("<Win32_ComputerSystem Model='NX-740' /><Win32_OperatingSystem OperatingSystemSKU='7' />");
            Assert.Equal("NX-740", WMIQuery.GetBIOSID());
            Assert.Equal(7, WMIQuery.GetOSSKU());

            // The registry values take precedence over WMI. The OS value is stored as a string and
            // read back as a number.
            RegistryHelperMonkey.SetValue(_root, "ImpersonateBIOS", "NX-940");
            RegistryHelperMonkey.SetValue(_root, "ImpersonateOS", "42");
            Assert.Equal("NX-940", WMIQuery.GetBIOSID());
            Assert.Equal(42, WMIQuery.GetOSSKU());
        }

        [Fact]
        public void GetOSSKUIsMinusOneWhenWmiFails()
        {
            // With no Win32_OperatingSystem in the repository the searcher throws, and GetOSSKU is
            // expected to return -1 instead of throwing.
            UseRepository("<Win32_ComputerSystem Model='NX-740' />");
            Assert.Equal(-1, WMIQuery.GetOSSKU());
        }

        [Fact]
        public void ExecuteThroughWMIStartsTheProgramOnThisMachine()
        {
            string marker = Path.Combine(_dir, "wmi");
            string async = Path.Combine(_dir, "async");
            int rc = -1;

            ExecuteSystemCommand.ExecuteThroughWMI("localhost", "/bin/touch", marker, ref rc);
            Assert.Equal(0, rc);
            Assert.True(WaitForFile(marker));

            ExecuteSystemCommand.ExecuteThroughWMI(".", "/no/such/program", "", ref rc);
            // The missing program makes Create report 9 instead of throwing.
            Assert.Equal(9, rc);

            ExecuteSystemCommand.ExecuteThroughWMIAsyncNoWait(Environment.MachineName.ToLower(), "/bin/touch", async);
            Assert.True(WaitForFile(async));

            // Connect accepts only ".", localhost or this machine's name in any case. Any other
            // name throws COMException.
            Assert.Throws<COMException>(() => ExecuteSystemCommand.ExecuteThroughWMI("lorro-unreachable", "/bin/touch", marker, ref rc));
        }
    }
}
