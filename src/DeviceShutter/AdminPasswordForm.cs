/*
 * Asks for the admin password and closes with DialogResult.OK only when PasswordManager accepts
 * the entered text; a wrong entry shows an error and leaves the dialog open for another try.
 */
using System;
using System.Windows.Forms;

namespace DeviceShutter
{
    /// <summary>
    /// 管理者パスワードの確認
    /// 正しいパスワードのときだけ DialogResult.OK で閉じる
    /// </summary>
    public partial class AdminPasswordForm : Form
    {
        public AdminPasswordForm()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (PasswordManager.Instance.isAdmin(tbPassword.Text))
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                // The dialog stays open after this box; Cancel, the form's CancelButton, is the
                // way out without a result of OK.
                MessageBox.Show("管理者パスワードが違います。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
