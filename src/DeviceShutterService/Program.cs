/*
 * Entry point that passes one IxlarexDRSService instance to ServiceBase.Run, which blocks while
 * the service control manager starts the service and delivers its controls.
 */
using System.ServiceProcess;
using DeviceShutterStaticLib;
using Microsoft.Win32.SafeHandles;
using Newtonsoft.Json;
using Microsoft.Win32;

namespace DeviceShutterService
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[]
            {
                new IxlarexDRSService()
            };
            ServiceBase.Run(ServicesToRun);
        }
    }
}
