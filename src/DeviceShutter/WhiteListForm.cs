/*
 * Lets the user view, import, clear and save the device whitelist, kept as a JSON list of
 * DeviceParam at Utils.WhiteListFullPath. On load and on file import each entry becomes a ListView
 * row whose icon and type label come from detectUIKind, with the raw Kind kept as a fourth,
 * column-less subitem. Saving rebuilds DeviceParam objects from those rows, so the rows are the
 * only state between reading and writing. Saving needs an administrator password to exist and be
 * confirmed in AdminPasswordForm, then tells the owning MainForm to change state and closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DeviceShutterStaticLib;
using Newtonsoft.Json;



namespace DeviceShutter
{
    /// <summary>
    /// Pairs the type label shown in the second column with an index into imageList1, whose images
    /// are in the order CD-R, SD card, USB, phone/camera.
    /// </summary>
    public struct DeviceTypeUI
    {
        public string dsKind;
        public int imageIndex;

        public DeviceTypeUI(string dsKind, int imageIndex)
        {
            this.dsKind = dsKind;
            this.imageIndex = imageIndex;
        }
    }

    public partial class WhiteListForm : Form
    {
        public WhiteListForm()
        {
            InitializeComponent();



            // Only three columns are added; each row also carries a fourth subitem with the raw
            // Kind, which is not displayed but is read back when saving.
            listView1.Columns.Add("名称", 200);
            listView1.Columns.Add("種類", 80);
            listView1.Columns.Add("ID", 200);

        }

        private void btnReadFromFile_Click(object sender, EventArgs e)
        {
            var dia = new OpenFileDialog();
            dia.Filter = "White List (*.json)|*.json";
            dia.FileName = "whitelist.json";
            if (dia.ShowDialog() == DialogResult.OK)
            {
                StreamReader sr = null;
                try
                {
                    var ms = dia.OpenFile();
                    if (ms != null)
                    {
                        sr = new StreamReader(ms);

                        // Any failure here, including JSON that is null so that w is null and the
                        // loop throws, lands in the catch, which empties the list rather than
                        // leaving a partial import.
                        var w = JsonConvert.DeserializeObject<List<DeviceParam>>(sr.ReadToEnd());
                        // The file's entries replace the current rows; nothing is merged.
                        listView1.Items.Clear();
                        foreach (var a in w)
                        {
                            var ui = detectUIKind(a.Kind);
                            // SubItems[0] is the item text itself, so the added subitems become
                            // indexes 1 (type label), 2 (ID) and 3 (raw kind), the indexes the
                            // save path reads.
                            var lvi = new ListViewItem(a.friendlyName, ui.imageIndex);
                            lvi.SubItems.Add(ui.dsKind);
                            lvi.SubItems.Add(a.DevconString);
                            lvi.SubItems.Add(a.Kind);
                            listView1.Items.Add(lvi);
                        }

                        System.Console.WriteLine(w);


                        sr.Close();
                        ms.Close();

                    }
                }
                catch
                {
                    if (sr != null) sr.Close();
                    listView1.Items.Clear();
                    MessageBox.Show("ファイルがホワイトリストの形式ではありません", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
        }

        private void btnSaveWhiteList_Click(object sender, EventArgs e)
        {
            // Without a stored admin password there is nothing to confirm against, so saving is
            // refused outright.
            if (PasswordManager.Instance.isSetupedAdminPassword())
            {
                DialogResult result;
                var adminform = new AdminPasswordForm();
                result = adminform.ShowDialog();
                adminform.Dispose();
                // Any result other than OK, such as closing the dialog, leaves the list unsaved
                // and the form open.
                if (result == DialogResult.OK)
                {
                    //書き込み処理
                    System.Console.WriteLine(Utils.ApplicationDataFolder);
                    // Creates the data folder when absent and does nothing when it already exists.
                    System.IO.Directory.CreateDirectory(Utils.ApplicationDataFolder);
                    List<DeviceParam> whiteList = new List<DeviceParam> { };
                    foreach (ListViewItem lvi in listView1.Items)
                    {
                        // Passes the name, the ID subitem and the hidden raw kind, the same three
                        // fields that fill a row on load, so the type label in column two is not
                        // saved.
                        DeviceParam item = new DeviceParam(lvi.Text, lvi.SubItems[2].Text, lvi.SubItems[3].Text);
                        whiteList.Add(item);
                    }
                    // A StreamWriter opened on a path overwrites any existing whitelist file.
                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(Utils.WhiteListFullPath))
                    {
                        var json = JsonConvert.SerializeObject(whiteList);
                        sw.Write(json);
                    }
                    //ボタンの無効化
                    btnSaveWhiteList.Enabled = false;
                    // Owner must be a MainForm, so this form has to be shown with a MainForm as
                    // its owner before saving.
                    var parent = (MainForm)Owner;
                    parent.changeStateWithoutAuthentificate();
                    lbMessage.Text = "ホワイトリストを設定しました。";
                    MessageBox.Show("ホワイトリストを設定しました。", "ホワイトリスト設定", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.Close();
                }
            }
            else
            {
                MessageBox.Show("管理者パスワードの設定が必要です。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// リストビュークリア
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClearList_Click(object sender, EventArgs e)
        {
            listView1.Items.Clear();
        }

        /// <summary>
        /// デバイス種類の判別
        /// </summary>
        /// <param name="kind"></param>
        /// <returns></returns>
        private static DeviceTypeUI detectUIKind(string kind)
        {
            // A null kind gets an empty label and image 0.
            if (kind is null)
            {
                return new DeviceTypeUI("", 0);
            }
            else
            {
                DeviceTypeUI result;


                // Prefixes are tested in order and the first match wins; for example "USBSTOR"
                // gives ("USB", 2), and anything unmatched gets image 0.
                if (kind.StartsWith("USB"))
                {
                    result = new DeviceTypeUI("USB", 2);
                }
                else if (kind.StartsWith("WPD"))
                {
                    return new DeviceTypeUI("カメラ/スマホ", 3);

                }
                else if (kind.StartsWith("CDROM"))
                {
                    return new DeviceTypeUI("CDROM", 0);

                }
                else if (kind.StartsWith("SD"))
                {
                    result = new DeviceTypeUI("SD-CARD", 1);
                }
                else
                {
                    result = new DeviceTypeUI("Ohter", 0);
                }
                return result;
            }
        }

        /// <summary>
        /// ロードされたら現在のホワイトリストも設定する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WhiteListForm_Load(object sender, EventArgs e)
        {

            listView1.View = View.Details;

            //現在のホワイトリスト読み込み


            System.Console.WriteLine(Utils.WhiteListFullPath);
            List<DeviceParam> whiteList = new List<DeviceParam> { };

            try
            {

                // A missing, unreadable or malformed file throws and the catch leaves the list
                // empty, so a first run with no saved whitelist shows no entries.
                using (StreamReader sr = new StreamReader(Utils.WhiteListFullPath))
                {
                    whiteList = JsonConvert.DeserializeObject<List<DeviceParam>>(sr.ReadToEnd());
                    listView1.Items.Clear();
                    foreach (var w in whiteList)
                    {
                        var ui = detectUIKind(w.Kind);

                        var lvi = new ListViewItem(w.friendlyName, ui.imageIndex);
                        lvi.SubItems.Add(ui.dsKind);
                        lvi.SubItems.Add(w.DevconString);
                        lvi.SubItems.Add(w.Kind);
                        listView1.Items.Add(lvi);

                    }
                    
                }
            }
            catch
            {
                listView1.Items.Clear();
            }
        }

        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {

        }
    }
}
