using AndroidAuto.Controls.AutoActionControls;
using AndroidAuto.Controls.LogicControls;
using AndroidAuto.Executers.Mails;
using AndroidAuto.Models.Implements;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace AndroidAuto.Tests
{
    /// <summary>
    /// Shares the UI collection so that these windows never run beside the ScriptTests windows.
    /// </summary>
    [Collection("UI")]
    public class ProgramTests
    {
        /// <summary>
        /// A script with a single create-email step, saved to a temp file in the exported format.
        /// </summary>
        static string ScriptFile()
        {
            var script = new ScriptAuto();
            script.AddAutoAction(new CreateEmailAutoAction { MailHelperType = typeof(LocalMailHelper), PropertyName = "Email" });
            string file = Path.GetTempFileName();
            File.WriteAllText(file, script.ExportData());
            return file;
        }

        [Fact]
        public void CreateEmailEditor_ListsTheMailHelpers_OkNeedsOne()
        {
            var editor = new CreateEmailAutoActionControl();
            var step = new CreateEmailAutoAction();
            editor.SetAutoAction(step);

            Assert.Contains(editor.comboBox_serverMail.Items.Cast<IMailHelper>(), q => q is LocalMailHelper);
            // Ok refuses until a mail helper is chosen.
            Assert.False(editor.Ok());

            editor.MailHelperSelected = editor.comboBox_serverMail.Items.Cast<IMailHelper>().First(q => q is LocalMailHelper);
            Assert.True(editor.Ok());
            Assert.Equal(typeof(LocalMailHelper), step.MailHelperType);
            Assert.Equal("Email", step.PropertyName);

            // Loading the same step again selects the helper type it holds.
            editor.SetAutoAction(step);
            Assert.IsType<LocalMailHelper>(editor.MailHelperSelected);
        }

        [Fact]
        public async Task ScriptAutoViewer_LoopsUntilUnticked()
        {
            var script = new ScriptAuto();
            Assert.True(script.ImportData(File.ReadAllText(ScriptFile())));
            var viewer = new ScriptAutoViewer { ScriptAuto = script };
            int addresses = 0;
            viewer.OnLogData += (s, data) => addresses++;

            await viewer.RunAsync(CancellationToken.None);
            // With CheckRun not set, the run logs no address.
            Assert.Equal(0, addresses);

            viewer.CheckRun = true;
            var run = viewer.RunAsync(CancellationToken.None);
            // The script has one step, so two addresses means the loop has gone round at least
            // twice.
            Assert.True(await Phone.WaitUntil(() => addresses >= 2));
            // Unticked and ticked again within the pause: the first loop ends and one loop goes on.
            viewer.CheckRun = false;
            viewer.CheckRun = true;
            // The first run task completes, yet addresses keep coming from the loop that goes on.
            Assert.True(await Phone.WaitUntil(() => run.IsCompleted));
            int count = addresses;
            Assert.True(await Phone.WaitUntil(() => addresses > count));

            viewer.CheckRun = false;
            Assert.True(await Phone.WaitUntil(() => viewer.LastMessage == "Run done!"));
            count = addresses;
            // A pause of 1.5 s with no new address shows that no loop is left running after "Run
            // done!".
            await Task.Delay(1500);
            Assert.Equal(count, addresses);
        }

        public class SettingHelperTestSetting
        {
            public string Value { get; set; }
        }

        [Fact]
        public void SettingHelper_SavesAndLoads()
        {
            // The file is removed first, so Load starts from no file and must return false.
            File.Delete(SettingHelper<SettingHelperTestSetting>.GetFileName(true));
            Assert.False(SettingHelper<SettingHelperTestSetting>.Load(out _));

            SettingHelper<SettingHelperTestSetting>.Save(new SettingHelperTestSetting { Value = "kept" });

            Assert.True(SettingHelper<SettingHelperTestSetting>.Load(out var setting));
            Assert.Equal("kept", setting.Value);
        }

        [Fact]
        public async Task Updater_ChecksTheVersionInTheFile_TheWindowTellsOfANewOne()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "{\"Version\": \"1.2.0.0\", \"Url\": \"package.zip\"}");
            var updater = new UpdaterLibrary.UpdateExecuter();
            var param = UpdaterLibrary.UpdateParameter.CreateForCheckUpdate(new Uri(file).AbsoluteUri, "1.1.9.9", "AndroidAuto.exe", null, null);

            var latest = await updater.GetLatestVerionAsync(param);

            Assert.Equal("1.2.0.0", latest.Version);
            Assert.True(await updater.CheckForUpdateAsync(param, latest));
            param.CurrentVersion = "1.2.0.0";
            Assert.False(await updater.CheckForUpdateAsync(param, latest));

            // The program is at 1.0.0.0.
            Ui.Run(() => new CheckForUpdateControl { UrlGetInfoUpdate = param.UrlGetInfoUpdate }, async control =>
                Assert.Equal("Có bản cập nhật mới. 1.0.0.0 => 1.2.0.0", await Ui.Answer(DialogResult.OK)));
        }

        [Fact]
        public void MainForm_HoldsTheEditorTheRunnerAndTheUpdateEntry()
        {
            // Reading Phone.Root runs Phone's static constructor, which sets the current directory
            // and ADB_STUB_HOME before the form is built.
            Assert.NotNull(Phone.Root); // the runner tab lists the stand-in phones
            Ui.Run(() => new MainForm(), form =>
            {
                Assert.NotNull(Ui.Find<ScriptCreator.AutoActionControl.ListAutoActionControl>(form));
                Assert.NotNull(Ui.Find<AutoScriptControl>(form));
                Assert.Contains(Ui.Find<ToolStrip>(form).Items.Cast<ToolStripItem>(), q => q.Text == "Check for update");
                return Task.CompletedTask;
            });
        }

        [Fact]
        public void Runner_ListsThePhone_AndRunsTheScriptFileOnIt()
        {
            var phone = new Phone();
            // Saved before the runner is built, so that it loads this script file.
            SettingHelper<AutoScriptControlSetting>.Save(new AutoScriptControlSetting { ScriptFilePath = ScriptFile() });

            Ui.Run(() => new AutoScriptControl(), async runner =>
            {
                // The runner lists every folder under Root, including those left by other tests,
                // so this phone is picked out by its Id.
                var viewer = ((BindingList<ScriptAutoViewer>)Ui.Find<DataGridView>(runner).DataSource).Single(q => q.AdbIdDevice == phone.Id);
                int addresses = 0;
                viewer.OnLogData += (s, data) => addresses++;

                var run = runner.Run();
                Assert.True(await Phone.WaitUntil(() => addresses >= 2));
                runner.Stop();
                await run;
                // Relative to the current directory, which is the output folder set by Phone's
                // static constructor.
                Assert.True(Directory.Exists(Path.Combine("CopyAdb", phone.Id)));
            });
        }
    }
}
