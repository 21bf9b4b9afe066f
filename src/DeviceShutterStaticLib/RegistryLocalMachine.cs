/*
 * Reads and writes named values under one fixed subkey of HKEY_LOCAL_MACHINE. Native's class flags
 * pass through getValue and setValue, and the other helpers here build on the same two.
 */
using System;
using Microsoft.Win32;
namespace DeviceShutterStaticLib
{
    class RegistryLocalMachine
    {
        public static readonly string key = "SOFTWARE\\MIRITRA\\DeviceShutter";

        public static string CurrentPassword()
        {
            return getValue<string>(@"currentpwd");
        }
        public static bool CurrentPassword(string newPassword)
        {
            return setValue<string>(@"currentpwd", newPassword);
        }

        /// <summary>
        /// Missing or unparsable text gives false; the "True" and "False" strings written by the
        /// setter below parse back to their values.
        /// </summary>
        public static bool CurrentDeviceStatus()
        {
            string psValue = getValue<string>(@"currentDeviceStatus");
            bool disableCheck = false;
            bool checkResult = bool.TryParse(psValue, out disableCheck);
            if (checkResult)
            {
                return disableCheck;
            }
            else
            {
                return false;
            }
        }
        public static bool CurrentDeviceStatus(bool currentDeviceStatus)
        {
            string bString = "";
            if(currentDeviceStatus)
            {
                bString = "True";
            }
            else
            {
                bString = "False";
            }
            return setValue<string>(@"currentDeviceStatus", bString);
        }
        /// <summary>
        /// Opens the key read-only; a missing key, a missing value or a value of another type all
        /// give default(T), so a DWORD read as string returns null.
        /// </summary>
        public static T getValue<T>(string name)
        {
            using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(key,false))
            {
                if (regKey != null)
                {
                    var v = regKey.GetValue(name);

                    return (v is T) ? (T)v : default(T);
                }
                return default(T);
            }
        }
        /// <summary>
        /// CreateSubKey opens the key or creates it if missing, which needs write access to
        /// HKEY_LOCAL_MACHINE; true means the value was written.
        /// </summary>
        public static bool setValue<T>(string name, T value)
        {
            using (RegistryKey regKey = Registry.LocalMachine.CreateSubKey(key))
            {
                if (regKey != null)
                {

                    regKey.SetValue(name, value);
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Returns true even when the value did not exist, because the exception from DeleteValue
        /// is caught and only logged.
        /// </summary>
        public static bool deleteValue(string name)
        {
            using (RegistryKey regKey = Registry.LocalMachine.CreateSubKey(key))
            {
                if (regKey != null)
                {
                    try
                    {
                        regKey.DeleteValue(name);
                    }
                    catch
                    {
                        Console.WriteLine("key not found:" + name);
                    }

                    return true;
                }
                return false;
            }
        }
    }
}
