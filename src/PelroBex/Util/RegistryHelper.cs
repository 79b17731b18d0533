/*
 * Wraps one registry key under HKEY_CURRENT_USER\Software, chosen at construction, and offers
 * read, write and delete of its named values. Every failure is absorbed: Read answers null and
 * Write and Delete do nothing. Read looks up the value under the reversed name, while Write and
 * Delete use the name exactly as given.
 */
using System;
using System.Linq;
using Microsoft.Win32;

namespace PelroBex.Util
{
    public class RegistryHelper
    {
        protected string mSubKey;
        protected RegistryKey mBaseRegistryKey;

        public RegistryHelper(string subKey)
        {
            mBaseRegistryKey = Registry.CurrentUser;
            // For example, subKey "App" gives the path "Software\App" beneath
            // Registry.CurrentUser.
            mSubKey = "Software\\" + subKey;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string Read(string key)
        {
            char[] chars = key.ToCharArray();

            // The characters of the name are reversed before lookup, so Read("abc") reads the
            // value named "cba".
            Array.Reverse(chars);
            key = new string(chars);

            string result = null;
            try
            {
                RegistryKey rk = mBaseRegistryKey.OpenSubKey(mSubKey);
                // If the subkey is missing, rk is null and the call throws. A non-string value
                // fails the cast. Both cases fall into the catch and yield null.
                result = (string)rk.GetValue(key);
            }
            catch (Exception)
            {
                result = null;
            }            
            return result;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Write(string key, object Value)
        {
            // CreateSubKey opens the key for writing and creates it if needed. It sits outside the
            // try, so errors opening the key reach the caller.
            RegistryKey rk = mBaseRegistryKey.CreateSubKey(mSubKey);
            try
            {
                rk.SetValue(key, Value);
            }
            catch (Exception)
            {
            }
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Delete(string key)
        {
            // Deleting a value may therefore create an empty subkey when none existed.
            RegistryKey rk = mBaseRegistryKey.CreateSubKey(mSubKey);

            if (rk != null)
            {
                // Checking first avoids the exception DeleteValue raises for a missing name. Any
                // other failure is swallowed.
                if (rk.GetValue(key) != null)
                {
                    try
                    {
                        rk.DeleteValue(key);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
    }
}
