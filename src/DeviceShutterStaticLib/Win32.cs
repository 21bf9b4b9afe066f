/*
 * Declares the Win32 constants, the device-interface broadcast layout and the P/Invoke entry
 * points for a service control handler and device notifications. The class has no access modifier,
 * so only code in DeviceShutterStaticLib can use it.
 */
using System;
using System.Runtime.InteropServices;

namespace DeviceShutterStaticLib
{
    class Win32
    {
        #region :: Constant Values ::
        /// <summary>
        /// 1 and 11 are the control codes in decimal, as a handler receives them in its control
        /// argument.
        /// </summary>
        public const int SERVICE_CONTROL_STOP = 0x00000001;
        public const int SERVICE_CONTROL_SHUTDOWN = 0x00000005;
        public const int SERVICE_CONTROL_DEVICEEVENT = 0x0000000B;

        /// <summary>
        /// 0x8000 is 32768, the event type that accompanies SERVICE_CONTROL_DEVICEEVENT for a newly
        /// arrived device.
        /// </summary>
        public const int DBT_DEVICEARRIVAL = 0x8000;
        public const int DBT_DEVTYP_DEVICEINTERFACE = 0x00000005;
        #endregion

        #region :: Structure Declarations ::
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct DEV_BROADCAST_DEVICEINTERFACE
        {
            public int dbcc_size;
            public int dbcc_devicetype;
            public int dbcc_reserved;
            public Guid dbcc_classguid;
            /// <summary>
            /// Only the first character of the name is declared; CharSet.Unicode makes it a
            /// two-byte UTF-16 char, and the rest of the name follows it in memory.
            /// </summary>
            public char dbcc_name;
        }
        #endregion

        #region :: Native method prototypes ::
        /// <summary>
        /// The delegate passed to RegisterServiceCtrlHandlerEx must stay referenced while native
        /// code may call it, or the garbage collector can free it.
        /// </summary>
        public delegate int ServiceControlHandlerEx(int control, int eventType, IntPtr eventData, IntPtr context);

        [DllImport(@"advapi32.dll", SetLastError = true)]
        public static extern IntPtr RegisterServiceCtrlHandlerEx(
                                                                    string lpServiceName,
                                                                    ServiceControlHandlerEx lpHandlerProc,
                                                                    IntPtr lpContext);

        /// <summary>
        /// The filter is an IntPtr, so the caller marshals the struct to unmanaged memory;
        /// SetLastError lets Marshal.GetLastWin32Error report failures.
        /// </summary>
        [DllImport(@"user32.dll", SetLastError = true)]
        public static extern IntPtr RegisterDeviceNotification(
                                                                    IntPtr hRecipient,
                                                                    IntPtr NotificationFilter,
                                                                    int Flags);

        [DllImport(@"user32.dll", SetLastError = true)]
        public static extern bool UnregisterDeviceNotification(
                                                                    IntPtr Handle);
        #endregion
    }
}
