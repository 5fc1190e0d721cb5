/*
 * Checks for a newer build when the control is shown and can run the update. OnLoad asks the
 * updater library for the latest version, shows it next to the running assembly's version, then
 * reports in a message box whether an update exists. The load path and the Update button build the
 * same parameter from UrlGetInfoUpdate, which gives the library callbacks to log into the text box
 * and to exit the application.
 */
using System;
using System.Windows.Forms;

namespace AndroidAuto.Controls.LogicControls
{
    public partial class CheckForUpdateControl : UserControl
    {

        public CheckForUpdateControl()
        {
            InitializeComponent();
        }

        public string UrlGetInfoUpdate { get; set; }

        protected override async void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Skips the update check while the control is shown in the designer.
            if (this.DesignMode)
                return;

            string version;
            var param = _getParam(out version);

            var lastest = await new UpdaterLibrary.UpdateExecuter().GetLatestVerionAsync(param);
            label_current.Text = $"Version hiện tại: {version}\nVersion mới nhất: {lastest.Version}";

            var hasNewUpdate = await new UpdaterLibrary.UpdateExecuter().CheckForUpdateAsync(param, lastest);
            MessageBox.Show(hasNewUpdate ? "Có bản cập nhật mới. " + param.CurrentVersion + " => " + lastest.Version : "Phiên bản của bạn là mới nhất!");
        }

        private UpdaterLibrary.UpdateParameter _getParam(out string version)
        {
            version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            return UpdaterLibrary.UpdateParameter.CreateForCheckUpdate(UrlGetInfoUpdate, version, Application.ExecutablePath, exitApplication, _log);
        }
        /// <summary>
        /// Passed to the updater as its exit callback; the adb server is killed before the
        /// application exits.
        /// </summary>
        private void exitApplication()
        {
            Executers.Adbs.AdbHelper.KillServer();
            _log("adb killed server");
            Application.Exit();
        }
        private void _log(string msg)
        {
            // BeginInvoke queues the append on the UI thread, so the updater can call this from
            // any thread.
            this.richTextBox1.BeginInvoke((MethodInvoker)(() => { this.richTextBox1.AppendText("\n" + msg); }));
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.FindForm()?.Close();
        }

        private async void button1_Click(object sender, EventArgs e)
        {
            string version;
            var param = _getParam(out version);
            await new UpdaterLibrary.UpdateExecuter().RunUpdateAsync(param);
        }
    }
}
