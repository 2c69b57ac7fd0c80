/*
 * Round-trips tInventory through XmlHelperMonkey's writer and reader, and checks how the reader
 * fails on tags and methods it does not know.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using LorroTia;
using Xunit;

namespace LorroTia.Tests
{
    public class XmlHelperMonkeyTests
    {
        /// <summary>
        /// Selects the first inventory element anywhere in the document and fills a fresh
        /// tInventory from it.
        /// </summary>
        static tInventory ReadBack(XmlDocument doc)
        {
            XPathNavigator navigator = doc.CreateNavigator();
            XPathNodeIterator subi = navigator.Select("//" + XmlHelperMonkey.kTagInventory);
            subi.MoveNext();
            tInventory read = new tInventory();
            XmlHelperMonkey.ReadInventory(subi, navigator, ref read);
            return read;
        }

        [Fact]
        public void InventoryRoundTripKeepsEveryField()
        {
            tInventory inv = new tInventory();
            inv.InventoryMethod = tInventoryMethod.kScript;
            inv.RegKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Lorro";
            inv.RegValue = "Version";
            inv.Filename = @"C:\tools\check.vbs";
            inv.Args = "/quiet";
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(XmlHelperMonkey.WriteInventory(doc, inv));

            tInventory read = ReadBack(doc);

            // kScript is written as the method attribute "script".
            Assert.Equal("script", doc.DocumentElement.GetAttribute("method"));
            Assert.Equal(inv.InventoryMethod, read.InventoryMethod);
            Assert.Equal(inv.RegKey, read.RegKey);
            Assert.Equal(inv.RegValue, read.RegValue);
            Assert.Equal(inv.Filename, read.Filename);
            Assert.Equal(inv.Args, read.Args);

            // Only the driver method carries DriverName, so that field is checked in a second
            // document.
            inv.InventoryMethod = tInventoryMethod.kDriver;
            inv.DriverName = "lorrodisk";
            doc = new XmlDocument();
            doc.AppendChild(XmlHelperMonkey.WriteInventory(doc, inv));
            Assert.Equal(inv.DriverName, ReadBack(doc).DriverName);
        }

        [Fact]
        public void UnknownChildTagAndUnknownMethodThrow()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement node = doc.CreateElement(XmlHelperMonkey.kTagInventory);
            XmlHelperMonkey.AddAttribute(doc, ref node, "method", "bios");
            // A driver child under the bios method is expected to be rejected, so which child tags
            // the reader accepts depends on the method.
            XmlHelperMonkey.AddElement(doc, ref node, "driver", "x");
            doc.AppendChild(node);

            Assert.Throws<UnknownXMLTagException>(() => ReadBack(doc));

            // Sets the method to an unknown name. Assert.Throws matches the exact type, so the
            // reader must throw plain Exception, not a subclass.
            XmlHelperMonkey.AddAttribute(doc, ref node, "method", "floppy");
            Assert.Throws<Exception>(() => ReadBack(doc));
        }
    }
}
