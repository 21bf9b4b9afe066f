/*
 * Runs as a Windows service that applies the device whitelist when it starts and again whenever a
 * device arrives. OnStart reads the whitelist JSON and passes it to Native.changeDeviceStatus. It
 * then registers ServiceControlHandler and subscribes the service handle to device-interface
 * notifications, keeping the returned handle in deviceEventHandle. ServiceControlHandler uses that
 * handle to unsubscribe on stop or shutdown. On DBT_DEVICEARRIVAL it rereads the file and
 * reapplies the status to all four device classes, so edits to the whitelist take effect at the
 * next insertion.
 */
using System;
using System.Collections.Generic;
using DeviceShutterStaticLib;
using System.ServiceProcess;
using System.IO;
using Newtonsoft.Json;
using System.Runtime.InteropServices;
namespace DeviceShutterService
{
    public partial class IxlarexDRSService : ServiceBase
    {
        /// <summary>
        /// Holds the delegate handed to native code, so the garbage collector cannot reclaim it
        /// while the service control manager still calls through its function pointer.
        /// </summary>
        private DeviceShutterStaticLib.Win32.ServiceControlHandlerEx myCallback;
        /// <summary>
        /// Notification handle returned by RegisterDeviceNotification in OnStart and released in
        /// ServiceControlHandler on stop or shutdown.
        /// </summary>
        private IntPtr deviceEventHandle;
        static NLog.Logger logger = NLog.LogManager.GetLogger("Service");
        public IxlarexDRSService()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            base.OnStart(args);

            // Starts empty, so a missing, unreadable or malformed file leaves no device
            // whitelisted; the empty catch keeps that list and lets startup continue. A file
            // holding JSON null yields a null list, which changeDeviceStatus also accepts.
            List<DeviceParam> whiteList = new List<DeviceParam>();
            try
            {
                using (StreamReader r = new StreamReader(Utils.WhiteListFullPath))
                {
                    whiteList = JsonConvert.DeserializeObject<List<DeviceParam>>(r.ReadToEnd());
                }
            }
            catch
            {

            }

            // Runs before any handler is registered, so device state matches the registry flags
            // and the whitelist as soon as the service starts.
            Native.changeDeviceStatus(whiteList);
            logger.Info("DeviceShutterService OnStart");
            Console.WriteLine("DeviceShutterService OnStart");

            this.myCallback = new DeviceShutterStaticLib.Win32.ServiceControlHandlerEx(ServiceControlHandler);
 
            // Registers the extended handler under this service's name so that
            // SERVICE_CONTROL_DEVICEEVENT codes reach ServiceControlHandler.
            DeviceShutterStaticLib.Win32.RegisterServiceCtrlHandlerEx(
                this.ServiceName,
                this.myCallback,
                IntPtr.Zero);

            // Only the size and the device type are filled in and no class GUID is set, because
            // the registration flags below ask for every interface class.
            DeviceShutterStaticLib.Win32.DEV_BROADCAST_DEVICEINTERFACE
                devBroadcastDeviceInterface =
                new DeviceShutterStaticLib.Win32.DEV_BROADCAST_DEVICEINTERFACE();
            int devBroadcastDeviceInterfaceSize =
                Marshal.SizeOf(devBroadcastDeviceInterface);

            // Fill in the size of the structure.
            devBroadcastDeviceInterface.dbcc_size =
                devBroadcastDeviceInterfaceSize;
            // Specify that we want to register for device interface
            // events. (Use DBT_DEVTYP_HANDLE for handle events.)
            devBroadcastDeviceInterface.dbcc_devicetype =
                DeviceShutterStaticLib.Win32.DBT_DEVTYP_DEVICEINTERFACE;

            // Allocate memory for the structure.
            IntPtr devBroadcastDeviceInterfaceBuffer =
                Marshal.AllocHGlobal(devBroadcastDeviceInterfaceSize);

            // Copy the DEV_BROADCAST_DEVICEINTERFACE structure to
            // the buffer we've allocated.
            Marshal.StructureToPtr(devBroadcastDeviceInterface,
                devBroadcastDeviceInterfaceBuffer, true);

            // DEVICE_NOTIFY_SERVICE_HANDLE | DEVICE_NOTIFY_ALL_INTERFACE_CLASSES
            this.deviceEventHandle =
                DeviceShutterStaticLib.Win32.RegisterDeviceNotification(
                this.ServiceHandle,
                devBroadcastDeviceInterfaceBuffer,
                5);
            Marshal.FreeHGlobal(devBroadcastDeviceInterfaceBuffer);
        }

        /// <summary>
        /// Only logs; device notifications are unregistered in ServiceControlHandler before it
        /// calls Stop.
        /// </summary>
        protected override void OnStop()
        {
            Console.WriteLine("IxlarexDRSService OnStop");
            base.OnStop();
        }

        protected override void OnPause()
        {
            Console.WriteLine("IxlarexDRSService OnPause");
            base.OnPause();
        }
        /// <summary>
        /// Stop and shutdown unsubscribe from device notifications before stopping the service.
        /// Among device events only DBT_DEVICEARRIVAL is acted on; removal and other event types
        /// are ignored.
        /// </summary>
        private int ServiceControlHandler(int control, int eventType, IntPtr eventData, IntPtr context)
        {
            if (control == DeviceShutterStaticLib.Win32.SERVICE_CONTROL_STOP || control == DeviceShutterStaticLib.Win32.SERVICE_CONTROL_SHUTDOWN)
            {
                DeviceShutterStaticLib.Win32.UnregisterDeviceNotification(this.deviceEventHandle);

                // Stop the service.
                this.Stop();
            }
            else if (control == DeviceShutterStaticLib.Win32.SERVICE_CONTROL_DEVICEEVENT)
            {
                switch (eventType)
                {
                    // A device was inserted.
                    case DeviceShutterStaticLib.Win32.DBT_DEVICEARRIVAL:
                        System.Console.WriteLine("DEVICE ARRIVAL");
                        {
                            // Repeats the OnStart read-and-apply sequence on every arrival; if the
                            // read fails the list stays empty and every device is judged by its
                            // class flag alone.
                            List<DeviceParam> whiteList = new List<DeviceParam>();
                            try
                            {
                                using (StreamReader r = new StreamReader(Utils.WhiteListFullPath))
                                {
                                    whiteList = JsonConvert.DeserializeObject<List<DeviceParam>>(r.ReadToEnd());
                                }
                            }
                            catch
                            {

                            }

                                Native.changeDeviceStatus(whiteList);
                        }
                        break;
                }
            }
            // Just return no error.
            return 0;
        }
    }
}
