/*
 * Converts inventory records to and from XML. WriteInventory builds one Inventory element from a
 * tInventory, using EnumHelperMonkey for the method attribute and adding registry or file children
 * depending on the fields and the method. ReadInventory reverses this for the element under an
 * XPath iterator, filling a tInventory passed by reference. Both share the tag constants, so
 * renaming a tag changes both what is written and what is read.
 */
using System;
using System.Xml;
using System.Xml.XPath;   

namespace LorroTia
{
	/// <summary>
	/// Writes and reads inventory entries as XML.
	/// </summary>
	public class XmlHelperMonkey
	{
		public XmlHelperMonkey()
		{
		}

        /// <summary>
        /// Element name for each record; public, unlike the other tags.
        /// </summary>
        public const string kTagInventory	 = "Inventory";


        const string _tagMethod = "method";
        const string _tagRegistry = "registry";
        const string _tagRegKey = "regKey";
        const string _tagRegValue = "regValue";
        const string _tagFile = "file";
        const string _tagArgs = "args";
        const string _tagPath = "path";
        const string _tagDriverName = "driverName";


        /// <summary>
        /// SetAttributeNode replaces any attribute with the same name, so calling twice with one
        /// tag keeps the last value.
        /// </summary>
        public static void AddAttribute(XmlDocument doc, ref XmlElement parent, string tag, string value){
            

            XmlAttribute attributeTemp = doc.CreateAttribute(tag);
            attributeTemp.Value = value;
            parent.SetAttributeNode(attributeTemp);
        }

        /// <summary>
        /// InnerText escapes characters such as &lt; and &amp;, so value is stored as text, not
        /// parsed as markup.
        /// </summary>
        public static void AddElement(XmlDocument doc, ref XmlElement parent, string tag, string value)
        {


            XmlElement tempNode = doc.CreateElement(tag);
            tempNode.InnerText = value; 
            parent.AppendChild(tempNode);
        }

        /// <summary>
        /// Builds one Inventory element; the method attribute is always written, and the driver name
        /// for the driver method; children depend on the fields set.
        /// </summary>
        public static XmlElement WriteInventory(XmlDocument doc, tInventory inv)
        {
            XmlElement tempNode = doc.CreateElement(kTagInventory);
            // Throws for a method outside the five known values before any child is built.
            AddAttribute(doc, ref tempNode, _tagMethod, EnumHelperMonkey.InventoryMethodToString(inv.InventoryMethod));
            if (tInventoryMethod.kDriver == inv.InventoryMethod)
            {
                AddAttribute(doc, ref tempNode, _tagDriverName, inv.DriverName);
            }

            // registry
            if (0 != inv.RegValue.Length)
            {
                XmlElement temp2 = doc.CreateElement(_tagRegistry);
                AddAttribute(doc, ref temp2, _tagRegValue, inv.RegValue);
                AddAttribute(doc, ref temp2, _tagRegKey, inv.RegKey);


                tempNode.AppendChild(temp2);
            }

            // file
            if ((tInventoryMethod.kDll == inv.InventoryMethod)
                || (tInventoryMethod.kScript == inv.InventoryMethod))
            {
                XmlElement temp2 = doc.CreateElement(_tagFile);
                AddAttribute(doc, ref temp2, _tagPath, inv.Filename);

                if (tInventoryMethod.kScript == inv.InventoryMethod)
                {
                    if (0 != inv.Args.Length)
                    {
                        AddAttribute(doc, ref temp2, _tagArgs, inv.Args);
                    }
                }

                tempNode.AppendChild(temp2);
            }


            return tempNode;
        }

        /// <summary>
        /// Reads the Inventory element at subi.Current; every field is reset first so absent
        /// children and attributes leave empty strings, not old values.
        /// </summary>
        public static void ReadInventory(XPathNodeIterator subi, XPathNavigator navigator, ref tInventory inv)
        {
            // GetAttribute returns an empty string for a missing attribute, so an element without
            // a method throws here, before any other field is changed.
            inv.InventoryMethod = EnumHelperMonkey.InventoryMethodFromString(subi.Current.GetAttribute(_tagMethod, navigator.NamespaceURI));

            inv.Args = "";
            // Read for every method, not only kDriver; it is empty when the attribute is absent.
            inv.DriverName = subi.Current.GetAttribute(_tagDriverName, navigator.NamespaceURI);
            inv.Filename = "";
            inv.RegKey = "";
            inv.RegValue = "";

            // Only element children are visited, so text and comments between them are ignored.
            XPathNodeIterator d = subi.Current.SelectChildren(XPathNodeType.Element);
            while (d.MoveNext())
            {
                if (d.Current.Name.Equals(_tagRegistry, StringComparison.OrdinalIgnoreCase)) // method attribute (strict)
                {
                    // A second registry child overwrites the values from the first, so the last
                    // one wins.
                    inv.RegValue = d.Current.GetAttribute(_tagRegValue, navigator.NamespaceURI);
    	            inv.RegKey = d.Current.GetAttribute(_tagRegKey, navigator.NamespaceURI);
                }
                else if (d.Current.Name.Equals(_tagFile, StringComparison.OrdinalIgnoreCase)) // method attribute(sort of strict)
                {
                    inv.Filename = d.Current.GetAttribute(_tagPath, navigator.NamespaceURI);
    	            inv.Args =     d.Current.GetAttribute(_tagArgs, navigator.NamespaceURI);
                }
                else
                {
                    // Earlier children may already have been copied into inv, which is passed by
                    // reference, so the caller is left with a partly filled record.
                    throw new UnknownXMLTagException(d.Current.Name);
                }
            }
        }
	}
}
