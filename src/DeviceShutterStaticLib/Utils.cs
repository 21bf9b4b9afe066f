/*
 * Builds the whitelist file path by joining a fixed subfolder of the machine-wide common
 * application data folder with the file name. Each property recomputes its string on every read.
 */
using System;

namespace DeviceShutterStaticLib
{
    class Utils
    {
        public static string ApplicationDataFolder
        {
            get
            {
                return string.Format(@"{0}\D.O.S\DeviceShutter", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
            }
        }
        public static string WhiteListFullPath
        {
            get
            {
                return string.Format(@"{0}\{1}", ApplicationDataFolder, WhiteListFileName);
            }
        }
        public static string WhiteListFileName
        {
            get
            {
                return @"whitelist.json";
            }
        }
    }
}
