/*
 * Checks RegistryHelperMonkey against a scratch key under HKEY_LOCAL_MACHINE, which Dispose
 * removes with its whole tree after each test. Reads and writes take the full path with its hive
 * prefix. The contains checks take the path relative to HKEY_LOCAL_MACHINE.
 */
using System;
using Microsoft.Win32;
using LorroTia;
using Xunit;

namespace LorroTia.Tests
{
    public class RegistryHelperMonkeyTests : IDisposable
    {
        const string kRelative = @"SOFTWARE\LorroTiaTests";
        const string kFull = @"HKEY_LOCAL_MACHINE\" + kRelative;

        public void Dispose()
        {
            // false keeps the delete from throwing when the key is already absent.
            Registry.LocalMachine.DeleteSubKeyTree(kRelative, false);
        }

        [Fact]
        public void SetValuesReadBackAndMissingOnesGiveTheDefault()
        {
            RegistryHelperMonkey.SetValue(kFull, "Name", "lorro");
            RegistryHelperMonkey.SetValue(kFull, "Count", 42);

            Assert.Equal("lorro", RegistryHelperMonkey.GetValue(kFull, "Name", "def"));
            Assert.Equal(42, RegistryHelperMonkey.GetValue(kFull, "Count", -1));
            Assert.True(RegistryHelperMonkey.RegistryContainsSubkey(kRelative));
            Assert.True(RegistryHelperMonkey.RegistryContainsValue(kRelative, "Name"));

            Assert.Equal("def", RegistryHelperMonkey.GetValue(kFull, "Missing", "def"));
            // A missing key gives the default, just as a missing value does.
            Assert.Equal(-1, RegistryHelperMonkey.GetValue(kFull + @"\Missing", "Count", -1));
            Assert.False(RegistryHelperMonkey.RegistryContainsSubkey(kRelative + @"\Missing"));
            Assert.False(RegistryHelperMonkey.RegistryContainsValue(kRelative, "Missing"));
            Assert.False(RegistryHelperMonkey.RegistryContainsValue(kRelative + @"\Missing", "Name"));
        }

        [Fact]
        public void SubkeySearchPrefersTheKeysOwnValue()
        {
            RegistryHelperMonkey.SetValue(kFull, "Level", "5");
            RegistryHelperMonkey.SetValue(kFull + @"\a", "Level", "9");

            // A value on the key itself wins even though a subkey holds a larger one.
            Assert.Equal("5", RegistryHelperMonkey.GetValueWithSubkeySearch(kFull, "Level"));
        }

        [Fact]
        public void SubkeySearchFindsTheHighestSubkeyValueWithOrWithoutPrefix()
        {
            RegistryHelperMonkey.SetValue(kFull + @"\a", "Level", "2");
            RegistryHelperMonkey.SetValue(kFull + @"\b", "Level", "7");
            RegistryHelperMonkey.SetValue(kFull + @"\a\deep", "Level", "4");
            RegistryHelperMonkey.SetValue(kFull + @"\c", "Level", 99);

            // Under a, b, a\deep and c the values are 2, 7, 4 and the integer 99. The expected "7"
            // means the integer under c is not returned. A path without the hive prefix must give
            // the same result.
            Assert.Equal("7", RegistryHelperMonkey.GetValueWithSubkeySearch(kFull, "Level"));
            Assert.Equal("7", RegistryHelperMonkey.GetValueWithSubkeySearch(kRelative, "Level"));
        }
    }
}
