/*
 * Holds one device entry, as read from the whitelist JSON or built by Native.devices: a
 * description, the device instance ID that whitelist matching compares, and a class label such as
 * USB or CDROM.
 */
using System;

namespace DeviceShutterStaticLib
{
    class DeviceParam
    {
        public DeviceParam(string friendlyName,string devconString,string kind)
        {
            this.friendlyName = friendlyName;
            this.DevconString = devconString;
            this.Kind = kind;
        }
        /// <summary>
        /// Splits the devcon string at each '&amp;'.
        /// </summary>
        public string[] devided()
        {
            return DevconString.Split(new char[] { '&' });
        }
        
        public string DevconString { get; set; }
        public string friendlyName { get; set; }

        public string Kind{get;set;}
    }
           
}
