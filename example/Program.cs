using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using LorroTia;

namespace Example
{
    class Program
    {
        static void Main()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

            // run a program and print what it wrote
            int rc = 0;
            string stdout = "";
            ExecuteSystemCommand.Execute("/bin/echo", "hello from a child process", ref rc, ref stdout);
            Console.WriteLine("rc={0} stdout={1}", rc, stdout);

            // ask WMI for the machine's model, its OS SKU and the running processes
            Console.WriteLine("model={0} sku={1}", WMIQuery.GetBIOSID(), WMIQuery.GetOSSKU());
            Console.WriteLine("processes: {0}", string.Join(", ", WMIQuery.ExecuteShowAll("Win32_Process", "Name").ToArray()));

            // write one inventory entry as XML, print it, then read it back
            tInventory inv = new tInventory();
            inv.InventoryMethod = tInventoryMethod.kScript;
            inv.RegKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Example";
            inv.RegValue = "Version";
            inv.Filename = @"C:\tools\check.vbs";
            inv.Args = "/quiet";
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(XmlHelperMonkey.WriteInventory(doc, inv));
            Console.WriteLine(doc.OuterXml);

            XPathNavigator navigator = doc.CreateNavigator();
            XPathNodeIterator subi = navigator.Select("//" + XmlHelperMonkey.kTagInventory);
            subi.MoveNext();
            tInventory read = new tInventory();
            XmlHelperMonkey.ReadInventory(subi, navigator, ref read);
            Console.WriteLine("method={0} regKey={1} regValue={2} file={3} args={4}",
                EnumHelperMonkey.InventoryMethodToString(read.InventoryMethod), read.RegKey, read.RegValue, read.Filename, read.Args);

            // write a log header and a line, then print the log
            string log = Path.Combine(dir, "example.log");
            Logger.LogHeader(log, "Example");
            Logger.Write(log, "an example line");
            Console.Write(File.ReadAllText(log));
        }
    }
}
