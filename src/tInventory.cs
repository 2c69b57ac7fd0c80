/*
 * Defines the inventory methods and the record of fields that XmlHelperMonkey writes and reads;
 * which fields are used depends on the method.
 */
namespace LorroTia
{
    public enum tInventoryMethod
    {
        kRegistry = 0,
        kDll = 1,           // same thing
        kScript = 2,
        kDriver = 3,
        kBIOS = 4,
    }

    public struct tInventory
    {
        public tInventoryMethod InventoryMethod;
        public string RegKey;
        public string RegValue;
        public string Filename;
        public string Args;
        public string DriverName;
    }
}
