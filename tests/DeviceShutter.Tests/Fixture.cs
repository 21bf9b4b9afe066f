using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DeviceShutterStaticLib;
using Newtonsoft.Json;
using Xunit;

namespace DeviceShutter.Tests
{
    /// <summary>
    /// The device file of the SetupAPI stand-in, the white list and the admin password that the tests start from.
    /// </summary>
    static class Fixture
    {
        public const string USB = "4d36e967-e325-11ce-bfc1-08002be10318";
        public const string CDROM = "4d36e965-e325-11ce-bfc1-08002be10318";
        public const string WPD = "eec5ad98-8080-425f-922a-dabf3de3f69a";
        public const string SD = "50dd5230-ba8a-11d1-bf5d-0000f805f530";
        public const string Password = "test-pass1";

        /// <summary>Writes "CLASS-GUID STATE DEVICE-ID DESCRIPTION" lines and points DEVICESHUTTER_DEVICES at them.</summary>
        public static string WriteDevices(params string[] lines)
        {
            var path = Path.GetTempFileName();
            File.WriteAllLines(path, lines);
            Environment.SetEnvironmentVariable("DEVICESHUTTER_DEVICES", path);
            return path;
        }

        /// <summary>The STATE of each line of the device file, in order.</summary>
        public static string States(string path)
        {
            return string.Concat(File.ReadAllLines(path).Select(l => l.Split(' ')[1]));
        }

        public static void WriteWhiteList(params DeviceParam[] list)
        {
            Directory.CreateDirectory(Utils.ApplicationDataFolder);
            File.WriteAllText(Utils.WhiteListFullPath, JsonConvert.SerializeObject(list));
        }

        public static void SetAdminPassword()
        {
            RegistryLocalMachine.deleteValue("currentpwd");
            Assert.True(PasswordManager.Instance.changePassword("<INITIAL_PASSWORD>", Password, Password).status);
        }

        /// <summary>
        /// Clicks button and answers the modal dialogs it opens: the admin password dialog with password,
        /// cancelled when a message box refused it, each message box with OK. Returns the message boxes' captions.
        /// </summary>
        public static List<string> Click(Control form, string button, string password)
        {
            var captions = new List<string>();
            AdminPasswordForm answered = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var open = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray();
                var messageBox = open.FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                var adminForm = open.OfType<AdminPasswordForm>().FirstOrDefault();
                if (messageBox != null)
                {
                    captions.Add(messageBox.Text);
                    messageBox.Close();
                }
                else if (adminForm != null && adminForm != answered)
                {
                    answered = adminForm;
                    adminForm.Controls["tbPassword"].Text = password;
                    adminForm.BeginInvoke((Action)((Button)adminForm.Controls["btnOK"]).PerformClick);
                }
                else if (adminForm != null && captions.Count > 0)
                {
                    ((Button)adminForm.Controls["btnCancel"]).PerformClick();
                }
            };
            timer.Start();
            ((Button)form.Controls.Find(button, true)[0]).PerformClick();
            timer.Stop();
            timer.Dispose();
            return captions;
        }
    }
}
