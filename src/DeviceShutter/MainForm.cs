/*
 * Shows whether devices are disabled and toggles that state behind the admin password dialog. The
 * flag read and written through RegistryLocalMachine.CurrentDeviceStatus is the shared state: true
 * means disabled, and the label and button text are rebuilt from it after each change. Disabling
 * reads the white list JSON and hands it to Native so listed devices are spared, while enabling
 * turns every device back on. The password group passes its three fields to PasswordManager and
 * shows the error message of a failed change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DeviceShutterStaticLib;
using Newtonsoft.Json;

namespace DeviceShutter
{
    public partial class MainForm : Form
    {
        public MainForm()
        {
            InitializeComponent();
            showDeviceStatus();
        }

        /// <summary>
        /// 現在の状態の表示
        /// </summary>
        private void showDeviceStatus()
        {
            // A true flag means disabled, so the button offers the opposite action.
            if (RegistryLocalMachine.CurrentDeviceStatus())
            {
                lbStatus.Text = "現在、デバイスは無効です。";
                btnChangeState.Text = "デバイスを有効にする";
            }
            else
            {
                lbStatus.Text = "現在、デバイスは有効です。";
                btnChangeState.Text = "デバイスを無効にする";
            }
        }

        /// <summary>
        /// デバイスの有効/無効を設定して保存する
        /// </summary>
        /// <param name="disabled">true : 無効</param>
        private void applyDeviceStatus(bool disabled)
        {
            if (disabled)
            {
                //現在のホワイトリスト読み込み
                List<DeviceParam> whiteList = new List<DeviceParam>();
                // A missing or unparsable white list file is swallowed and leaves the empty list,
                // so every device is then disabled.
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
                Native.changeAllDeviceDisable(whiteList);
            }
            else
            {
                Native.changeAllDeviceEnable();
            }
            // The flag is saved after Native has changed the devices, and showDeviceStatus reads
            // it back, so the text reflects what was stored.
            RegistryLocalMachine.CurrentDeviceStatus(disabled);
            showDeviceStatus();
        }

        /// <summary>
        /// ホワイトリストの変更後、認証なしで現在の状態を設定し直す
        /// </summary>
        public void changeStateWithoutAuthentificate()
        {
            // Re-applies the saved state instead of toggling: with the flag true, devices are
            // disabled again using the freshly saved white list.
            applyDeviceStatus(RegistryLocalMachine.CurrentDeviceStatus());
        }

        private void btnChangeState_Click(object sender, EventArgs e)
        {
            // Without an admin password set, the toggle is refused before any dialog opens.
            if (PasswordManager.Instance.isSetupedAdminPassword())
            {
                DialogResult result;
                var adminform = new AdminPasswordForm();
                result = adminform.ShowDialog();
                // The result is captured before disposing, and the devices change only after the
                // dialog is gone.
                adminform.Dispose();
                if (result == DialogResult.OK)
                {
                    // Negates the stored flag, e.g. false (enabled) becomes
                    // applyDeviceStatus(true), which disables.
                    applyDeviceStatus(!RegistryLocalMachine.CurrentDeviceStatus());
                }
            }
            else
            {
                MessageBox.Show("管理者パスワードの設定が必要です。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnWhiteList_Click(object sender, EventArgs e)
        {
            using (var whiteListForm = new WhiteListForm())
            {
                whiteListForm.ShowDialog(this);
            }
        }

        private void btnChangePassword_Click(object sender, EventArgs e)
        {
            var status = PasswordManager.Instance.changePassword(tbCurrentPassword.Text, tbNewPassword.Text, tbNewPasswordRE.Text);
            if (status.hasError)
            {
                MessageBox.Show(status.errorMessage, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // Fields are cleared only on success; after an error the typed text stays for
                // correction.
                tbCurrentPassword.Text = "";
                tbNewPassword.Text = "";
                tbNewPasswordRE.Text = "";
                MessageBox.Show("管理者パスワードを変更しました。", "管理者パスワード設定", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
