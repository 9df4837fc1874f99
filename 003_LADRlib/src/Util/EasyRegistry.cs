/*
 * Reads one value from the Windows registry given a full key path and value name, and returns null
 * instead of throwing when it cannot be read. Paths under HKEY_LOCAL_MACHINE go to GetLocalKey,
 * which strips the hive prefix and opens the machine hive in the view that matches the operating
 * system's bitness. Every other path goes through Registry.GetValue.
 */
using System;
using System.Linq;
using Microsoft.Win32;


namespace LADRlib.Util
{
    public static class EasyRegistry
    {
        /// <summary>
        /// Gets a key from the registry.
        /// </summary>
        public static object GetKey(string KeyPath, string KeyName)
        {
            if (KeyPath.StartsWith("HKEY_LOCAL_MACHINE\\"))
            {
                return GetLocalKey(KeyPath, KeyName);
            }
            try
            {
                return Registry.GetValue(KeyPath, KeyName, null);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Gets a key from the machine registry.
        /// May require admin permissions.
        /// </summary>
        public static object GetLocalKey(string KeyPath, string KeyName)
        {
            if (KeyPath.StartsWith("HKEY_LOCAL_MACHINE\\"))
            {
                KeyPath = KeyPath.Substring("HKEY_LOCAL_MACHINE\\".Length);
            }

            try
            {
                RegistryKey baseKey;
                if (Environment.Is64BitOperatingSystem)
                {
                    baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64); //always open 64 bit since this is a 64 bit App
                }
                else
                {
                    baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                }

                // If the subkey does not exist, OpenSubKey returns null and the chained GetValue
                // throws; the catch below turns that into a null result, as it does for access
                // errors.
                var Result = baseKey.OpenSubKey(KeyPath).GetValue(KeyName);
                return  Result;
            }
            catch
            {
                return null;
            }
        }
    }
}
