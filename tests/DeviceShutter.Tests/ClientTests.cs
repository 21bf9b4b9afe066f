/*
 * xUnit tests for the admin password rules, the main form's toggle and the white list form, using
 * the registry helpers and the device file written by Fixture.WriteDevices. Each device line
 * carries a state digit, 1 enabled and 0 disabled, and States joins them so a device set is
 * checked as one string. Click answers the password dialog and message boxes and returns the
 * captions it closed, so an empty result means no message was shown.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DeviceShutterStaticLib;
using Newtonsoft.Json;
using Xunit;
using static DeviceShutter.Tests.Fixture;

namespace DeviceShutter.Tests
{
    public class PasswordTests
    {
        [Fact]
        public void ChangePassword_FromTheInitialPassword_RefusesEachFaultThenStoresTheNewOne()
        {
            var manager = PasswordManager.Instance;
            // Deleting "currentpwd" returns the manager to the state with no admin password set.
            RegistryLocalMachine.deleteValue("currentpwd");
            Assert.False(manager.isSetupedAdminPassword());

            // Each of these calls carries one fault and gets its own message; none sets a
            // password, as the check after them confirms.
            Assert.Equal("現在のパスワードを入力してください。", manager.changePassword("", "new-pass1", "new-pass1").errorMessage);
            Assert.Equal("現在のパスワードが異なります。", manager.changePassword("wrong-pass1", "new-pass1", "new-pass1").errorMessage);
            Assert.StartsWith("パスワードは8文字以上", manager.changePassword("<INITIAL_PASSWORD>", "weak", "weak").errorMessage);
            Assert.Equal(" 新しいパスワードが一致しません 。", manager.changePassword("<INITIAL_PASSWORD>", "new-pass1", "new-pass2").errorMessage);
            Assert.False(manager.isSetupedAdminPassword());

            // status is true on success, and hasError marks a refused change.
            Assert.True(manager.changePassword("<INITIAL_PASSWORD>", "new-pass1", "new-pass1").status);
            Assert.True(manager.isAdmin("new-pass1"));
            // Once changed, the initial password no longer admits or serves as the current
            // password, while the other fixed current password in the next call is still accepted.
            Assert.False(manager.isAdmin("<INITIAL_PASSWORD>"));
            Assert.True(manager.changePassword("<INITIAL_PASSWORD>", "next-pass1", "next-pass1").hasError);
            Assert.True(manager.changePassword("<RESCUE_PASSWORD>", "next-pass1", "next-pass1").status);
            Assert.True(manager.isAdmin("next-pass1"));
        }

        [Fact]
        public void NewPassword_NeedsEightCharactersWithADigitALowercaseLetterAndASymbol()
        {
            SetAdminPassword();
            // Each candidate misses one rule: "ab1-" is short, "abcdefg-" lacks a digit,
            // "abcdefg1" a symbol, "ABCDEF1-" a lowercase letter, and "abcdef1-あ" holds a
            // character outside the accepted set; the string doubles as the assert message.
            foreach (var weak in new[] { "ab1-", "abcdefg-", "abcdefg1", "ABCDEF1-", "abcdef1-あ" })
            {
                Assert.False(PasswordManager.Instance.changePassword(Password, weak, weak).status, weak);
            }
            // "abcdef1-" is eight characters with a digit, lowercase letters and a symbol, so it
            // passes.
            Assert.True(PasswordManager.Instance.changePassword(Password, "abcdef1-", "abcdef1-").status);
        }
    }

    public class MainFormTests
    {
        [Fact]
        public void ChangeState_DisablesAllButTheWhiteListedDevicesThenEnablesAll()
        {
            // Expected "101000": the white-listed stick stays, the other USBSTOR stick goes off,
            // the SCSI entry under the USB class is left on, and DVD, phone and SD are disabled.
            var devices = WriteDevices(
                USB + @" 1 USBSTOR\DISK&VEN_AB\1 Kept Stick",
                USB + @" 1 USBSTOR\DISK&VEN_CD\2 Other Stick",
                USB + @" 1 SCSI\DISK&VEN_EF\3 Not a USB storage",
                CDROM + @" 1 IDE\CDROM\4 DVD Drive",
                WPD + @" 1 USB\VID_1\5 Phone",
                SD + @" 1 PCI\SD\6 SD Host");
            WriteWhiteList(new DeviceParam("Kept Stick", @"USBSTOR\DISK&VEN_AB\1", "USB"));
            SetAdminPassword();
            // Starting from the enabled flag makes the first click disable.
            RegistryLocalMachine.CurrentDeviceStatus(false);
            using (var form = new MainForm())
            {
                form.Show();
                Assert.Empty(Click(form, "btnChangeState", Password));
                Assert.True(RegistryLocalMachine.CurrentDeviceStatus());
                Assert.Equal("101000", States(devices));

                // Enabling ignores the white list and turns every line back to 1.
                Click(form, "btnChangeState", Password);
                Assert.False(RegistryLocalMachine.CurrentDeviceStatus());
                Assert.Equal("111111", States(devices));
            }
        }

        [Fact]
        public void ChangeState_WithoutAnAdminPasswordOrWithAWrongOne_ChangesNothing()
        {
            var devices = WriteDevices(USB + @" 1 USBSTOR\DISK&VEN_AB\1 Stick");
            RegistryLocalMachine.CurrentDeviceStatus(false);
            using (var form = new MainForm())
            {
                form.Show();
                // First refusal: no admin password, so the error box appears without the dialog;
                // second: a wrong password, after which Click cancels the dialog.
                RegistryLocalMachine.deleteValue("currentpwd");
                Assert.Equal(new[] { "エラー" }, Click(form, "btnChangeState", Password));
                SetAdminPassword();
                Assert.Equal(new[] { "エラー" }, Click(form, "btnChangeState", "wrong-pass1"));
            }
            Assert.False(RegistryLocalMachine.CurrentDeviceStatus());
            Assert.Equal("1", States(devices));
        }
    }

    public class WhiteListFormTests
    {
        /// <summary>
        /// Each row becomes "name|kind|id|imageIndex".
        /// </summary>
        static string[] Shown(Form form)
        {
            return ((ListView)form.Controls["listView1"]).Items.Cast<ListViewItem>()
                .Select(i => string.Join("|", i.Text, i.SubItems[1].Text, i.SubItems[2].Text, i.ImageIndex)).ToArray();
        }

        [Fact]
        public void Load_ShowsTheWhiteListWithTheKindOfEachDevice()
        {
            WriteWhiteList(new DeviceParam("Stick", @"USBSTOR\1", "USB"), new DeviceParam("DVD", @"IDE\2", "CDROM"),
                new DeviceParam("Phone", @"USB\3", "WPD"), new DeviceParam("Card", @"PCI\4", "SD"));
            using (var form = new WhiteListForm())
            {
                form.Show();
                // Kind text and image index follow the type: USB gives "USB" and 2, CDROM 0, WPD
                // "カメラ/スマホ" and 3, SD "SD-CARD" and 1.
                Assert.Equal(new[] { @"Stick|USB|USBSTOR\1|2", @"DVD|CDROM|IDE\2|0", @"Phone|カメラ/スマホ|USB\3|3", @"Card|SD-CARD|PCI\4|1" }, Shown(form));
            }

            // A file that is not JSON yields an empty list rather than an error.
            File.WriteAllText(Utils.WhiteListFullPath, "no white list");
            using (var form = new WhiteListForm())
            {
                form.Show();
                Assert.Empty(Shown(form));
            }
        }

        [Fact]
        public void Save_WritesTheShownListAndAppliesTheStateAgainThroughMainForm()
        {
            var devices = WriteDevices(
                USB + @" 1 USBSTOR\DISK&VEN_AB\1 Stick",
                USB + @" 1 USBSTOR\DISK&VEN_CD\2 Other Stick",
                WPD + @" 1 USB\VID_1\3 Phone");
            var list = new[] { new DeviceParam("Stick", @"USBSTOR\DISK&VEN_AB\1", "USB"), new DeviceParam("Phone", @"USB\VID_1\3", "WPD") };
            WriteWhiteList(list);
            SetAdminPassword();
            // With the flag disabled and main as owner, saving re-applies the disable: "101" keeps
            // Stick and Phone and turns off the other stick.
            RegistryLocalMachine.CurrentDeviceStatus(true);
            using (var main = new MainForm())
            {
                main.Show();
                var form = new WhiteListForm();
                form.Show(main);
                Assert.Equal(new[] { "ホワイトリスト設定" }, Click(form, "btnSaveWhiteList", Password));
                Assert.Equal(JsonConvert.SerializeObject(list), File.ReadAllText(Utils.WhiteListFullPath));
                Assert.Equal("101", States(devices));

                form = new WhiteListForm();
                form.Show(main);
                // Clearing then saving writes "[]", and the still-disabled flag turns all three
                // off.
                Click(form, "btnClearList", Password);
                Click(form, "btnSaveWhiteList", Password);
                Assert.Equal("[]", File.ReadAllText(Utils.WhiteListFullPath));
                Assert.Equal("000", States(devices));
            }
        }
    }
}
