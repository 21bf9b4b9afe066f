/*
 * Enables or disables removable-storage devices through SetupAPI and the configuration manager,
 * using per-class registry flags and a whitelist of device instance IDs. changeDeviceStatus walks
 * four device classes. For each class, changeDeviceStatusWithGUID reads the class flag through
 * RegistryLocalMachine, builds a device information set and sends a DIF_PROPERTYCHANGE enable or
 * disable to each member it keeps; whitelisted IDs are always enabled. devices() uses the same
 * enumeration pattern to list present devices as DeviceParam entries. changeAllDeviceEnable and
 * changeAllDeviceDisable rewrite the four flags before calling changeDeviceStatus, because that
 * pass reads them back.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;

namespace DeviceShutterStaticLib
{
    class Native
    {
        #region :: Constant Values ::
        /// <summary>
        /// Comment: If the function succeeds, the return value is the handle of a device information set containing all of the requested,
        ///          installed devices. If the function fails, the return value is INVALID_HANDLE_VALUE. 
        ///          To get extended error information, call GetLastError.
        /// </summary>
        internal const int INVALID_HANDLE_VALUE = -1;

        /// <summary>
        /// Parameters for SetupDiGetClassDevs.
        /// </summary>
        internal const Int32 DIGCF_PRESENT = 0x00000002;
        internal const Int32 DIGCF_ALLCLASSES = 0x00000004;
        internal const Int32 DIGCF_PROFILE = 0x00000008;
        internal const Int32 DIGCF_DEVICEINTERFACE = 0x00000010;

        internal const Int32 DIF_PROPERTYCHANGE = 0x00000012;
        internal const Int32 DICS_ENABLE = 0x00000001;
        internal const Int32 DICS_DISABLE = 0x00000002;
        internal const Int32 DICS_PROPCHANGE = 0x00000003;
        internal const Int32 DICS_START = 0x00000004;
        internal const Int32 DICS_STOP = 0x00000005;
        internal const Int32 DICS_FLAG_GLOBAL = 0x00000001;
        internal const Int32 DICS_FLAG_CONFIGSPECIFIC = 0x00000002;
        internal const Int32 DICS_FLAG_CONFIGGENERAL = 0x00000004;

        internal const int CM_DRP_DEVICEDESC = 13;

        #endregion
        #region Constant Guid Values
        /// <summary>
        /// Class GUIDs passed to SetupDiGetClassDevs; changeDeviceStatus pairs each one with a
        /// registry flag, and devices() pairs each one with a kind label.
        /// </summary>
        public static Guid GUID_DEVCLASS_USBSTOR = new Guid("4d36e967-e325-11ce-bfc1-08002be10318");
        public static Guid GUID_DEVCLASS_CDROM = new Guid("4d36e965-e325-11ce-bfc1-08002be10318");
        public static Guid GUID_DEVCLASS_WPD = new Guid("eec5ad98-8080-425f-922a-dabf3de3f69a");

        public static Guid GUID_DEVCLASS_SD = new Guid("50dd5230-ba8a-11d1-bf5d-0000f805f530");
        #endregion

        static NLog.Logger logger = NLog.LogManager.GetLogger("Native");

        public static readonly bool ENABLE = true;
        public static readonly bool DISABLE = false;

        #region :: Structure Declarations ::
        /// <summary>
        /// cbSize must hold the marshaled size before SetupDiEnumDeviceInfo fills the struct;
        /// devInst is the device node handle that the CM_ calls below take.
        /// </summary>
        internal struct SP_DEVINFO_DATA
        {
            public Int32 cbSize;
            public Guid classGuid;
            public UInt32 devInst;
            public IntPtr reserved;
        }
        /// <summary>
        /// Declared as a class so that cbSize sets itself to the marshaled size at construction.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal class SP_DEVICE_INTERFACE_DATA
        {
            internal int cbSize = Marshal.SizeOf(typeof(SP_DEVICE_INTERFACE_DATA));
            internal Guid interfaceClassGuid = Guid.Empty;
            internal int flags = 0;
            internal int reserved = 0;
        }

        /// <summary>
        /// Receives the machine handle of a device information set; cbSize must be set before
        /// SetupDiGetDeviceInfoListDetail is called.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        internal struct SP_DEVINFO_LIST_DETAIL_DATA
        {
            public int cbSize;
            public System.Guid ClassGuid;
            public System.IntPtr RemoteMachineHandle;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 263)]
            public string RemoteMachineName;
        }
        #endregion
        #region :: Native method prototypes ::
        /// <summary>
        /// SetupDiGetClassDevs
        /// </summary>
        /// <param name="ClassGuid"></param>
        /// <param name="Enumerator"></param>
        /// <param name="hWndParent"></param>
        /// <param name="Flags"></param>
        /// <returns>handle to a device information set that contains all installed devices that matched the supplied parameters</returns>
        [DllImport(@"setupapi.dll", SetLastError = false)]
        public static extern IntPtr SetupDiGetClassDevs(
                                                                    ref System.Guid ClassGuid,
                                                                    IntPtr Enumerator,
                                                                    IntPtr hWndParent,
                                                                    Int32 Flags);
        [DllImport(@"setupapi.dll", SetLastError = false)]
        internal static extern IntPtr SetupDiGetClassDevsEx(
            IntPtr ClassGuid,
            [MarshalAs(UnmanagedType.LPStr)] String enumerator,
            IntPtr hwndParent,
            Int32 Flags,
            IntPtr DeviceInfoSet,
            [MarshalAs(UnmanagedType.LPStr)] String MachineName,
            IntPtr Reserved
            );

        [DllImport(@"setupapi.dll", SetLastError = false)]
        internal static extern Int32 SetupDiDestroyDeviceInfoList(
                                                                    IntPtr DeviceInfoSet);
        [DllImport(@"setupapi.dll", SetLastError = true, CharSet = CharSet.Auto)]
        internal static extern bool SetupDiGetDeviceInfoListDetail(
             IntPtr deviceInfoSet,
             ref SP_DEVINFO_LIST_DETAIL_DATA DeviceInfoSetDetailData
            );


        /// <summary>
        /// This function retrieves information about a device information set element
        /// and places that information in a SP_DEVINFO_DATA structure
        /// </summary>
        /// <param name="DeviceInfoSet">Long pointer to the device information set that contains the device.</param>
        /// <param name="MemberIndex">Zero-based index of the device to retrieve information about.</param>
        /// <param name="DeviceInterfaceData">Pointer to an SP_DEVINFO_DATA structure that receives information about an enumerated device information element. </param>
        /// <returns></returns>
        [DllImport(@"setupapi.dll", SetLastError = false)]
        internal static extern Int32 SetupDiEnumDeviceInfo(
                                                                    IntPtr DeviceInfoSet,
                                                                    Int32 MemberIndex,
                                                                    ref SP_DEVINFO_DATA DeviceInterfaceData);

        /// <summary>
        /// Callers treat a return of 0 as success and read the buffer only in that case.
        /// </summary>
        [DllImport(@"setupapi.dll", CharSet = CharSet.Auto)]
        private static extern int CM_Get_Device_ID_Ex(
        uint dnDevInst,
        System.Text.StringBuilder buffer,
        int bufferLen,
        int flags,
        IntPtr hMachine);

        //https://msdn.microsoft.com/en-us/library/windows/hardware/ff538475(v=vs.85).aspx
        [DllImport(@"setupapi.dll", SetLastError = true)]
        public static extern int CM_Get_DevNode_Registry_Property(
    UInt32 deviceInstance,
    UInt32 property,
    out Microsoft.Win32.RegistryValueKind pulRegDataType,
    System.Text.StringBuilder buffer,
    ref UInt32 length,
    UInt32 flags);
        


        [StructLayout(LayoutKind.Sequential)]
        private struct SP_CLASSINSTALL_HEADER
        {
            public Int32 cbSize;
            public Int32 InstallFunction;
        }




        /// <summary>
        /// Sequential layout with the header first, because SetupDiSetClassInstallParams reads
        /// cbSize and InstallFunction from the start of the buffer it is given.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct SP_PROPCHANGE_PARAMS
        {
            public SP_CLASSINSTALL_HEADER ClassInstallHeader;
            public Int32 StateChange;
            public Int32 Scope;
            public Int32 HwProfile;
        }

        [DllImport(@"setupapi.dll", SetLastError = true)]
        private static extern bool SetupDiCallClassInstaller(
                                                                             UInt32 InstallFunction,
                                                                             IntPtr DeviceInfoSet,
                                                                             ref SP_DEVINFO_DATA DeviceInfoData);

        [DllImport(@"setupapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool SetupDiSetClassInstallParams(
                                                                              IntPtr DeviceInfoSet,
                                                                             ref SP_DEVINFO_DATA DeviceInfoData,
                                                                             IntPtr ClassInstallParams,
                                                                             Int32 ClassInstallParamsSize
                                                                              );


        #endregion

        #region method
        public static void enableDevice()
        {
            devices();
        }
        public static void disableDevice()
        {

        }

        /// <summary>
        /// Concatenates the per-class lists in a fixed order (USB storage, CD-ROM, WPD, SD); each
        /// call opens and destroys its own device information set.
        /// </summary>
        public static List<DeviceParam> devices()
        {
            List<DeviceParam> list = new List<DeviceParam>();
            list.AddRange(devices("USB", GUID_DEVCLASS_USBSTOR));
            list.AddRange(devices("CDROM", GUID_DEVCLASS_CDROM));
            list.AddRange(devices("WPD", GUID_DEVCLASS_WPD));
            list.AddRange(devices("SD", GUID_DEVCLASS_SD));
            return list;
        }
        /// <summary>
        /// Lists the devices present in one class and prints timings for set creation and
        /// enumeration to the console. Each entry pairs the device description with the instance ID
        /// and is tagged with dsKind; an ID or description that cannot be read stays an empty
        /// string.
        /// </summary>
        public static List<DeviceParam> devices(string dsKind,Guid guid)
        {
            var stopWatch = new System.Diagnostics.Stopwatch();
            stopWatch.Start();
            // start enumerate
            IntPtr hDevices = SetupDiGetClassDevs(ref guid, IntPtr.Zero, IntPtr.Zero, Native.DIGCF_PRESENT);
            if(hDevices.ToInt64() == INVALID_HANDLE_VALUE)
            {
                System.Console.WriteLine("error");
            }

            stopWatch.Stop();
            System.Console.WriteLine("DevEx ms= {0}",stopWatch.ElapsedMilliseconds);
            stopWatch.Reset();

            //get machines
            stopWatch.Start();

            // The machine handle read here is passed to CM_Get_Device_ID_Ex, so each ID is read
            // from the same machine the set was built for.
            SP_DEVINFO_LIST_DETAIL_DATA detailData = new SP_DEVINFO_LIST_DETAIL_DATA();
            detailData.cbSize = Marshal.SizeOf(typeof(SP_DEVINFO_LIST_DETAIL_DATA));

            if (!SetupDiGetDeviceInfoListDetail(hDevices, ref detailData))
            {
                System.Console.WriteLine("error");
            }
            // One struct is reused for every index; SetupDiEnumDeviceInfo overwrites it on each
            // pass and returns 0 once the index passes the last member, which ends the loop.
            SP_DEVINFO_DATA deviceInfoData = new SP_DEVINFO_DATA();
            deviceInfoData.cbSize = Marshal.SizeOf(typeof(SP_DEVINFO_DATA));
            List<DeviceParam> dpList = new List<DeviceParam>();
            for (Int32 itemIndex = 0; SetupDiEnumDeviceInfo(hDevices, itemIndex, ref deviceInfoData) != 0; itemIndex++)
            {
                // A fresh buffer for each device holds the instance ID first and then, if the
                // second property call succeeds, the description.
                StringBuilder deviceIDBuf = new StringBuilder(1024);
                string deviceIDStr = string.Empty;
                string deviceDescriptionStr = string.Empty;
                int bufferLength = 200;
                //https://msdn.microsoft.com/en-us/library/windows/hardware/ff538124(v=vs.85).aspx
                if (CM_Get_Device_ID_Ex(deviceInfoData.devInst, deviceIDBuf, bufferLength, 0, detailData.RemoteMachineHandle) == 0)
                {
                    deviceIDStr = deviceIDBuf.ToString();
                }
                // != binds tighter than &, so the test reads "kind is USB and the ID does not
                // start with USBSTOR". In the USB class an ID without that prefix is logged and
                // skipped while one beginning with USBSTOR is kept; for CDROM, WPD or SD the left
                // side is false and nothing is skipped.
                if (dsKind.Equals("USB")&deviceIDStr.StartsWith("USBSTOR")!=true)
                {
                    logger.Info("NOT-USBSTOR:{0}", deviceIDStr);
                    continue;
                }

                //receive device description, friendlyname is another key that is fine for human rather than this device descriptioin
                //https://msdn.microsoft.com/en-us/library/windows/hardware/ff541336(v=vs.85).aspx

                UInt32 propertyLength = 0;
                RegistryValueKind propertyKind;
                // This first call passes a null buffer to learn the property length into
                // propertyLength; its result is only printed.
                var lengthResult = CM_Get_DevNode_Registry_Property(deviceInfoData.devInst, Native.CM_DRP_DEVICEDESC, out propertyKind, null, ref propertyLength, 0);
                Console.WriteLine("1st = {0}:{1}", lengthResult,propertyLength);
                // This second call writes the description into deviceIDBuf using that length; on
                // failure the description stays empty, while deviceIDStr already holds the ID.
                if (CM_Get_DevNode_Registry_Property(deviceInfoData.devInst, Native.CM_DRP_DEVICEDESC, out propertyKind, deviceIDBuf, ref propertyLength, 0) == 0)
                {
                    deviceDescriptionStr = deviceIDBuf.ToString();
                }
                
                Console.WriteLine("String = {0}:{1}", deviceDescriptionStr, deviceIDStr);
                DeviceParam d = new DeviceParam(deviceDescriptionStr, deviceIDStr, dsKind);
                dpList.Add(d);
            }
            stopWatch.Stop();
            Console.WriteLine("Enumurate ms= {0}",stopWatch.ElapsedMilliseconds);
            stopWatch.Reset();
            // Destroys the set only when its creation succeeded.
            if (hDevices.ToInt64() != INVALID_HANDLE_VALUE)
                SetupDiDestroyDeviceInfoList(hDevices);
            return dpList;
        }

        /// <summary>
        /// Writes true to all four class flags and then applies an empty whitelist, so every
        /// handled device is enabled through its class flag.
        /// </summary>
        public static void changeAllDeviceEnable()
        {
            List<DeviceParam> emptyList = new List<DeviceParam>();
            RegistryLocalMachine.setValue<string>(@"usbEnable", "true");
            RegistryLocalMachine.setValue<string>(@"dvdEnable", "true");
            RegistryLocalMachine.setValue<string>(@"mediaEnable", "true");
            RegistryLocalMachine.setValue<string>(@"sdcardEnable", "true");
            changeDeviceStatus(emptyList);
        }
        /// <summary>
        /// Writes false to all four flags and then applies list, so only devices whose instance ID
        /// appears in it stay enabled.
        /// </summary>
        public static void changeAllDeviceDisable(List<DeviceParam> list)
        {
            RegistryLocalMachine.setValue<string>(@"usbEnable", "false");
            RegistryLocalMachine.setValue<string>(@"dvdEnable", "false");
            RegistryLocalMachine.setValue<string>(@"mediaEnable", "false");
            RegistryLocalMachine.setValue<string>(@"sdcardEnable", "false");
            changeDeviceStatus(list);
        }

        

        /// <summary>
        /// Pairs each registry key name with its class GUID; changeDeviceStatusWithGUID applies the
        /// USBSTOR filter only when the key is usbEnable, so that name must stay tied to the USB
        /// storage class.
        /// </summary>
        public static void changeDeviceStatus(List<DeviceParam> whiteList)
        {
            changeDeviceStatusWithGUID("usbEnable", GUID_DEVCLASS_USBSTOR,whiteList);
            changeDeviceStatusWithGUID("dvdEnable", GUID_DEVCLASS_CDROM, whiteList);
            changeDeviceStatusWithGUID("mediaEnable", GUID_DEVCLASS_WPD, whiteList);
            changeDeviceStatusWithGUID("sdcardEnable", GUID_DEVCLASS_SD, whiteList);
        }
        /// <summary>
        /// Applies one class flag to each device in the class set; whitelisted IDs are enabled
        /// whatever the flag says, and every other device follows the flag.
        /// </summary>
        public static void changeDeviceStatusWithGUID(string regKey,Guid guid, List<DeviceParam> whiteList)
        {
            bool classEnabled = false;
            
            // getValue returns null when the key or value is missing or is stored as a non-string
            // type, and that case counts as enabled.
            string psValue = RegistryLocalMachine.getValue<string>(regKey);

            if (string.IsNullOrEmpty(psValue))
            {
                classEnabled = true;
            }
            else
            {
                bool enabledValue = false;
                // bool.TryParse ignores case, so "False" or "false" disables the class; text it
                // cannot parse, such as "no" or "0", leaves the class enabled.
                bool checkResult = bool.TryParse(psValue, out enabledValue);
                if (checkResult)
                {
                    classEnabled = enabledValue;
                }
                else
                {
                    classEnabled = true;
                }
            }

            // Uses DIGCF_PROFILE without DIGCF_PRESENT, so unlike devices() this set is not
            // limited to devices currently present.
            IntPtr hDevices = SetupDiGetClassDevs(ref guid, IntPtr.Zero, IntPtr.Zero, DIGCF_PROFILE);
            if (hDevices.ToInt64() == INVALID_HANDLE_VALUE)
            {
                System.Console.WriteLine("error");
            }
            SP_DEVINFO_LIST_DETAIL_DATA detailData = new SP_DEVINFO_LIST_DETAIL_DATA();
            detailData.cbSize = Marshal.SizeOf(typeof(SP_DEVINFO_LIST_DETAIL_DATA));

            if (!SetupDiGetDeviceInfoListDetail(hDevices, ref detailData))
            {
                System.Console.WriteLine("error");
            }
            SP_DEVINFO_DATA deviceInfoData = new SP_DEVINFO_DATA();
            deviceInfoData.cbSize = Marshal.SizeOf(typeof(SP_DEVINFO_DATA));
            for (Int32 itemIndex = 0; SetupDiEnumDeviceInfo(hDevices, itemIndex, ref deviceInfoData) != 0; itemIndex++)
            {
                StringBuilder deviceIDBuf = new StringBuilder(1024);
                string deviceIDStr = string.Empty;
                int bufferLength = 200;
                if (CM_Get_Device_ID_Ex(deviceInfoData.devInst, deviceIDBuf, bufferLength, 0, detailData.RemoteMachineHandle) == 0)
                {
                    deviceIDStr = deviceIDBuf.ToString();
                }
                // Only the usbEnable pass filters by ID prefix; a device in that class whose ID
                // lacks the USBSTOR prefix is skipped and its state is left untouched.
                if (regKey.Equals("usbEnable") & deviceIDStr.StartsWith("USBSTOR") != true)
                {
                    logger.Info("NOT-USBSTOR:{0}", deviceIDStr);
                    continue;
                }
                bool whiteListed = false;
                // A null whitelist is treated like an empty one.
                if (whiteList != null)
                {
                    foreach (DeviceParam d in whiteList)
                    {
                        
                        // Exact, case-sensitive match against the full instance ID; the loop
                        // continues after a hit, so a duplicated entry is logged once per copy.
                        if (d.DevconString.Equals(deviceIDStr))
                        {
                            whiteListed = true;
                            logger.Info("contain:{0}", deviceIDStr);
                        }
                    }
                }
                bool enable = false;
                if (whiteListed)
                {
                    enable = true;
                }
                else
                {
                    enable = classEnabled;
                }


                SP_PROPCHANGE_PARAMS parameter;
                parameter = new SP_PROPCHANGE_PARAMS();
                int sizeOfParam;
                IntPtr ptr;
                // Enabling sends two property changes: a global one here, applied only if
                // SetupDiSetClassInstallParams accepts it, then a config-specific one applied by
                // the shared code after the branch. Disabling sends a single global change.
                if (enable)
                {
                    parameter.ClassInstallHeader.cbSize = Marshal.SizeOf(typeof(SP_CLASSINSTALL_HEADER));
                    parameter.ClassInstallHeader.InstallFunction = DIF_PROPERTYCHANGE;
                    parameter.StateChange = DICS_ENABLE;
                    parameter.Scope = DICS_FLAG_GLOBAL;
                    parameter.HwProfile = 0;

                    sizeOfParam = Marshal.SizeOf(parameter);
                    ptr = Marshal.AllocHGlobal(sizeOfParam);
                    Marshal.StructureToPtr(parameter, ptr, true);

                    if (SetupDiSetClassInstallParams(hDevices, ref deviceInfoData, ptr, Marshal.SizeOf(typeof(SP_PROPCHANGE_PARAMS))))
                    {
                        SetupDiCallClassInstaller(DIF_PROPERTYCHANGE, hDevices, ref deviceInfoData);
                    }
                    Marshal.FreeHGlobal(ptr);


                    // Rebuilds the parameters for the config-specific scope with HwProfile 0; the
                    // call that applies them comes after the if/else.
                    parameter.ClassInstallHeader.cbSize = Marshal.SizeOf(typeof(SP_CLASSINSTALL_HEADER));
                    parameter.ClassInstallHeader.InstallFunction = DIF_PROPERTYCHANGE;
                    parameter.StateChange = DICS_ENABLE;
                    parameter.Scope = DICS_FLAG_CONFIGSPECIFIC;
                    parameter.HwProfile = 0;
                }
                else
                {
                    parameter.ClassInstallHeader.cbSize = Marshal.SizeOf(typeof(SP_CLASSINSTALL_HEADER));
                    parameter.ClassInstallHeader.InstallFunction = DIF_PROPERTYCHANGE;
                    parameter.StateChange = DICS_DISABLE;
                    parameter.Scope = DICS_FLAG_GLOBAL;
                    parameter.HwProfile = 0;
                }
                // Shared apply step for both branches; the results of these two calls are not
                // checked.
                sizeOfParam = Marshal.SizeOf(parameter);
                ptr = Marshal.AllocHGlobal(sizeOfParam);
                Marshal.StructureToPtr(parameter, ptr, true);
                SetupDiSetClassInstallParams(hDevices, ref deviceInfoData, ptr, Marshal.SizeOf(typeof(SP_PROPCHANGE_PARAMS)));
                SetupDiCallClassInstaller(DIF_PROPERTYCHANGE, hDevices, ref deviceInfoData);
                Marshal.FreeHGlobal(ptr);
            }
            if (hDevices.ToInt64() != INVALID_HANDLE_VALUE)
                SetupDiDestroyDeviceInfoList(hDevices);
        }
        #endregion

    }
}
