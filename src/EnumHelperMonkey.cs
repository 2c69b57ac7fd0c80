/*
 * Converts inventory methods to and from the lowercase words used for the XML method attribute.
 * Each of the five enum values pairs with one word in both directions, so a value written by
 * InventoryMethodToString reads back unchanged through InventoryMethodFromString; kDll pairs with
 * the word file.
 */
using System;

namespace LorroTia
{
    public class EnumHelperMonkey
    {
        /// <summary>
        /// These words are shared by both conversion methods, so changing one changes both the
        /// written form and the accepted form.
        /// </summary>
        private const string kInventoryMethodFile = @"file";
        private const string kInventoryMethodScript = @"script";
        private const string kInventoryMethodDriver = @"driver";
        private const string kInventoryMethodRegistry = @"registry";
        private const string kInventoryMethodBIOS = @"bios";

        public static string InventoryMethodToString(tInventoryMethod inventoryMethod)
        {
            switch (inventoryMethod)
            {
                case tInventoryMethod.kScript:
                    return kInventoryMethodScript;
                case tInventoryMethod.kDll:
                    return kInventoryMethodFile;
                case tInventoryMethod.kDriver:
                    return kInventoryMethodDriver;
                case tInventoryMethod.kRegistry:
                    return kInventoryMethodRegistry;
                case tInventoryMethod.kBIOS:
                    return kInventoryMethodBIOS;
                default:
                    // Reached only for a value outside the five named members, for example
                    // (tInventoryMethod)7.
                    throw new Exception();
            }           
        }


        /// <summary>
        /// Comparisons ignore case, so "File" or "FILE" both give kDll. A null argument throws
        /// NullReferenceException at the first Equals, and any other word falls through to the
        /// plain Exception at the end.
        /// </summary>
        public static tInventoryMethod InventoryMethodFromString(string method)
        {
            // be very strict with these strings. As they are written by the writer, you are not expected to miss-type

            if (method.Equals(kInventoryMethodRegistry, StringComparison.OrdinalIgnoreCase))
            {
                return tInventoryMethod.kRegistry;
            }
            else if (method.Equals(kInventoryMethodFile, StringComparison.OrdinalIgnoreCase))
            {
                return tInventoryMethod.kDll;
            }
            else if (method.Equals(kInventoryMethodScript, StringComparison.OrdinalIgnoreCase))
            {
                return tInventoryMethod.kScript;
            }
            else if (method.Equals(kInventoryMethodDriver, StringComparison.OrdinalIgnoreCase))
            {
                return tInventoryMethod.kDriver;
            }
            else if (method.Equals(kInventoryMethodBIOS, StringComparison.OrdinalIgnoreCase))
            {
                return tInventoryMethod.kBIOS;
            }

            throw new Exception();
        }
    }
}
