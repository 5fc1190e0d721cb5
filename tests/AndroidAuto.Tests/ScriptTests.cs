using AndroidAuto.Executers.Mails;
using AndroidAuto.Models.Implements;
using AndroidAuto.Models.Interfaces;
using AndroidAuto.ScriptCreator.AutoActionControl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace AndroidAuto.Tests
{
    /// <summary>
    /// A mail helper whose box never gets an address.
    /// </summary>
    public class NoMailHelper : IMailHelper
    {
        public string ServerName => "None";
        /// <summary>
        /// A completed task holding no account, so the step finds no address.
        /// </summary>
        public Task<IMailAccount> BeginEmailAsync(CancellationToken cancellationToken, string username = null) => Task.FromResult<IMailAccount>(null);
        public Task<IMailMessage> WaitNewMailAsync(Func<IMailMessage, IMailMessage> onCheckMessage, CancellationToken cancellationToken) => null;
        public IMailMessage GetOtpFb(IMailMessage mail) => null;
        public void Dispose() { }
    }

    /// <summary>
    /// A mail helper whose box never comes: it waits until the run is cancelled.
    /// </summary>
    public class WaitMailHelper : NoMailHelper, IMailHelper
    {
        /// <summary>
        /// The class implements IMailHelper again, so calls through the interface reach this method
        /// and not the hidden base one.
        /// </summary>
        public new async Task<IMailAccount> BeginEmailAsync(CancellationToken cancellationToken, string username = null)
        {
            // This ends only on cancellation, which throws; the return is never reached.
            await Task.Delay(Timeout.Infinite, cancellationToken);
            return null;
        }
    }

    [Collection("UI")]
    public class ScriptTests
    {
        /// <summary>
        /// Defaults to LocalMailHelper, with a missing address counted as an error.
        /// </summary>
        static CreateEmailAutoAction Step(Type mailHelperType = null, EnumNotFound notFound = EnumNotFound.Error)
        {
            return new CreateEmailAutoAction { MailHelperType = mailHelperType ?? typeof(LocalMailHelper), PropertyName = "Email", NotFound = notFound };
        }

        static void RunList(Func<ListAutoActionControl, Task> test, params IAutoAction[] steps)
        {
            Ui.Run(() => new ListAutoActionControl(), async list =>
            {
                list.Config(null, null, typeof(AutoResult));
                foreach (var step in steps)
                    Assert.True(list.AddAutoAction(step));
                await test(list);
            });
        }

        /// <summary>
        /// The log lines are the items of the ListBox inside the list's ViewLogger.
        /// </summary>
        static string[] Log(Control list) => Ui.Find<ListBox>(Ui.Find<ViewLogger>(list)).Items.Cast<string>().ToArray();
        static string[] States(ListAutoActionControl list) => list.Scripter.AutoActions.Select(q => q.State.ToString()).ToArray();

        [Fact]
        public void RunAll_RunsEachStepInTurn_AndLogsTheAddress()
        {
            RunList(async list =>
            {
                // One grid row per step.
                Assert.Equal(2, Ui.Find<DataGridView>(list).RowCount);
                var changes = new List<string>();
                list.Scripter.OnActionUpdated += (s, step) => changes.Add(list.Scripter.AutoActions.IndexOf(step) + step.State.ToString());

                await list.Run();

                // Every step is set to Waiting before the first one starts. After that, each step
                // goes Running, then Success, in turn. The leading digit is the step's index.
                Assert.Equal(new[] { "0Waiting", "1Waiting", "0Running", "0Success", "1Running", "1Success" }, changes);
                // Each step logs one address at the LocalMailHelper domain.
                Assert.Equal(2, Log(list).Count(q => q.Contains("Email: user") && q.EndsWith("@" + LocalMailHelper.Domain)));
                Assert.False(list.Scripter.State.IsRunning);
            }, Step(), Step());
        }

        [Fact]
        public void RunOneStep_AndRunFromAStep()
        {
            RunList(async list =>
            {
                var grid = Ui.Find<DataGridView>(list);
                // Under a filter that shows the third step alone, a click on its Run button.
                list.Scripter.AutoActions[2].NameAction = "Last";
                Ui.Find<TextBox>(list).Text = "Last";
                // OnCellClick is protected, so it is called through reflection. Row 0 is the
                // filtered view's first row, which is the third step.
                typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, 0) });
                Assert.True(await Phone.WaitUntil(() => States(list).SequenceEqual(new[] { "None", "None", "Success" })));
                // With the filter cleared, Rows[1] is the second step again.
                Ui.Find<TextBox>(list).Text = "";

                grid.ClearSelection();
                grid.Rows[1].Selected = true;
                // Running from the second step runs it and every step after it, so the first stays
                // None.
                grid.ContextMenuStrip.Items.Cast<ToolStripItem>().First(q => q.Text == "Run At here").PerformClick();
                Assert.True(await Phone.WaitUntil(() => States(list).SequenceEqual(new[] { "None", "Success", "Success" })));
                // Three addresses: one from the single-step run and two from this run.
                Assert.Equal(3, Log(list).Length);
            }, Step(), Step(), Step());
        }

        [Fact]
        public void RunAtHere_WhileRunning_CancelLeavesTheRunAlone()
        {
            RunList(async list =>
            {
                var grid = Ui.Find<DataGridView>(list);
                var run = list.Run();
                grid.ClearSelection();
                grid.Rows[1].Selected = true;
                // Polling starts before the click, because the click shows a modal box and returns
                // only once that box is closed.
                var answer = Ui.Answer(DialogResult.Cancel);
                grid.ContextMenuStrip.Items.Cast<ToolStripItem>().First(q => q.Text == "Run At here").PerformClick();

                Assert.Equal("Đang chạy, bạn muốn dừng?", await answer);
                await Task.Delay(500);
                // After Cancel, the first step is still waiting on WaitMailHelper and the second
                // is untouched, so the run was not restarted.
                Assert.Equal(new[] { "Running", "Waiting" }, States(list));
                // Stopping cancels the token that WaitMailHelper waits on, which lets the run end.
                await list.Stop(true);
                Assert.True(await Phone.WaitUntil(() => run.IsCompleted));
            }, Step(typeof(WaitMailHelper)), Step());
        }

        [Fact]
        public void FailingStep_StopsTheRun_AndIsLogged_SkipGoesOn()
        {
            RunList(async list =>
            {
                await list.Run();

                // Skip lets the run go on past the first step. The Error on the second step stops
                // the run, so the third is never started.
                Assert.Equal(new[] { "Success", "Error", "Waiting" }, States(list));
                Assert.Contains(Log(list), q => q.EndsWith("No email from None"));
                // "None" is NoMailHelper's ServerName. Only the failing step's line carries
                // "Error: ".
                Assert.Contains(Log(list), q => q.EndsWith("Error: No email from None"));
                Assert.DoesNotContain(Log(list), q => q.Contains("Email: "));
            }, Step(typeof(NoMailHelper), EnumNotFound.Skip), Step(typeof(NoMailHelper)), Step());
        }

        [Fact]
        public void ExportThenImport_KeepsEachStep_RefusesOtherText_PasteMakesACopy()
        {
            string json = null;
            // The first list only exports. The second RunList builds a fresh list to import into.
            RunList(list =>
            {
                json = list.ExportJson();
                return Task.CompletedTask;
            }, Step(), Step(typeof(NoMailHelper), EnumNotFound.Skip));

            RunList(list =>
            {
                Assert.False(list.ImportJson("not a script"));
                // The fresh list starts empty, so the import alone gives the two rows.
                Assert.True(list.ImportJson(json));

                var steps = list.Scripter.AutoActions.Cast<CreateEmailAutoAction>().ToArray();
                Assert.Equal(new[] { typeof(LocalMailHelper), typeof(NoMailHelper) }, steps.Select(q => q.MailHelperType));
                Assert.Equal(new[] { "Error", "Skip" }, steps.Select(q => q.NotFound.ToString()));
                Assert.All(steps, q => Assert.Equal("Email", q.PropertyName));
                var grid = Ui.Find<DataGridView>(list);
                Assert.Equal(2, grid.RowCount);

                // Copy the first row, paste it before itself, then delete the pasted row.
                foreach (var item in new[] { "Copy", "Paste", "Delete" })
                {
                    grid.ClearSelection();
                    grid.Rows[0].Selected = true;
                    grid.ContextMenuStrip.Items.Cast<ToolStripItem>().First(q => q.Text == item).PerformClick();
                    if (item == "Paste")
                    {
                        // A pasted step is a new object with a new Id but the same settings.
                        var pasted = (CreateEmailAutoAction)list.Scripter.AutoActions[0];
                        Assert.NotSame(steps[0], pasted);
                        Assert.NotEqual(steps[0].Id, pasted.Id);
                        Assert.Equal(typeof(LocalMailHelper), pasted.MailHelperType);
                    }
                }
                // Once the pasted row is deleted, the list holds the imported steps, in their
                // order.
                Assert.Equal<IAutoAction>(steps, list.Scripter.AutoActions);
                return Task.CompletedTask;
            });
        }
    }
}
