using System;
using Microsoft.Win32;


namespace LorroTia
{
    /// <summary>
    /// Helpers for registry access, mostly under HKEY_LOCAL_MACHINE.
    /// </summary>
    public class RegistryHelperMonkey 
    {
        const string kHKLM = @"HKEY_LOCAL_MACHINE\";


        /// <summary>
        /// Gets the highest Value at a regKey, and it searches through all the subkeys for the highest value
        /// </summary>
        public static string GetValueWithSubkeySearch(string regKey, string regValue)
        {
            // search the main key. if not found then search the first sub key. if not then all the sub keys, etc
            string result = GetValue(regKey, regValue, "");

            // The direct read needs a full path with a hive prefix, while OpenSubKey below needs a
            // path relative to HKEY_LOCAL_MACHINE.
            if (result.Equals(""))
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(regKey);

                // if null that is because the regKey starts with 'Hkey_Local_Machine\'
                // we must remove this
                if (key == null)
                {
                    // The prefix match is case-sensitive; a prefix written in another case falls
                    // through to the throw.
                    if (regKey.Contains(kHKLM))
                    {
                        string relativeKey = regKey.Replace(kHKLM, "");
                        key = Registry.LocalMachine.OpenSubKey(relativeKey);
                    }
                    else
                    {
                        throw new Exception();
                    }
                }

                // we didnt find this key directly - search its subkeys
                result = searchSubKeysAndGetHighest(key, regValue);
            }

            return result;
        }


        public static string GetValue(string regKey, string regValue, string defValue)
        {
            string result = defValue;
            
            try
            {
                // Appending "" turns a null result, such as a missing key, into an empty string; a
                // non-string value fails the cast and the default is kept.
                result = (string)Microsoft.Win32.Registry.GetValue(regKey, regValue, defValue) + "";
            }
            catch (Exception)
            {
            }

            return result;
        }

        public static int GetValue(string regKey, string regValue, int defValue)
        {
            int result = defValue;

            try
            {
                // A missing key returns null, which fails the unboxing, so the default is kept;
                // only DWORD values unbox to int.
                result = (int)Microsoft.Win32.Registry.GetValue(regKey, regValue, defValue);
            }
            catch (Exception)
            {
            }

            return result;
        }

        public static void SetValue(string key, string name, string value)
        {
            Microsoft.Win32.Registry.SetValue(key, name, value, RegistryValueKind.String);
            return;
        }


        public static void SetValue(string key, string name, int value)
        {
            Microsoft.Win32.Registry.SetValue(key, name, value, RegistryValueKind.DWord);
            return;
        }


        /// <summary>
        /// Recursive depth-first search; it returns empty for a null key, and closes the key it is given.
        /// </summary>
        private static string searchSubKeysAndGetHighest(RegistryKey key, string regValue)
        {
            string result = "";

            if (key == null)
            {
                // should quit here. the zero sub key of a supposedly existing subkey does not exist - error has occurred
                return result;
            }

            // get a list of all subkeys in the current key object
            string []list = key.GetSubKeyNames();
            foreach (string subkeyName in list)
            {
                string step = searchSubKeysAndGetHighest(key.OpenSubKey(subkeyName), regValue);
                // Comparison is culture-sensitive string order, not numeric, so "9" beats "10".
                if(step.CompareTo(result) >= 0)
                {
                    result = step;
                }
            }

            // this is reached when we run out of subkeys for the current key

            // test this key
            // A value that is not a string counts as missing, as in GetValue.
            string step2 = key.GetValue(regValue, "") as string ?? "";
            if (step2.CompareTo(result) >= 0)
            {
                result = step2;
            }

            key.Close();

            // return whichever is the highest
            return result;

        }


        public static bool RegistryContainsSubkey(string regkey)
        {
            // The path is relative to HKEY_LOCAL_MACHINE, with no hive prefix.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(regkey))
            {
                if (null != key)
                {
                    return true;
                }
            }

            return false;
        }


        public static bool RegistryContainsValue(string regKey, string valueName)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(regKey))
            {
                if (key == null) return false;

                // Reports presence only; an empty string value still counts as present.
                return null != key.GetValue(valueName);
            }
        }


    }
}
