using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace AndroidAuto.Tests
{
    /// <summary>
    /// The Windows Forms tests share one collection, so that one window runs at a time.
    /// </summary>
    [CollectionDefinition("UI", DisableParallelization = true)]
    public class UiCollection
    {
    }

    public static class Ui
    {
        // One UI thread for every window: Mono's Windows Forms keeps to the first thread that
        // runs a message loop.
        static readonly Lazy<Control> _uiThread = new Lazy<Control>(() =>
        {
            Control marshal = null;
            var ready = new ManualResetEventSlim();
            // A background thread, so its endless message loop does not keep the test process
            // alive.
            var thread = new Thread(() =>
            {
                marshal = new Control();
                // The handle must exist before BeginInvoke can post to this thread, hence the wait
                // on ready.
                marshal.CreateControl();
                ready.Set();
                Application.Run();
            }) { IsBackground = true };
            // Windows Forms needs a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.Wait();
            return marshal;
        });

        /// <summary>
        /// Shows the control in a window on the UI thread and runs the test there.
        /// </summary>
        public static void Run<T>(Func<T> create, Func<T, Task> test) where T : Control
        {
            var done = new TaskCompletionSource<bool>();
            // The body runs on the UI thread while the calling thread blocks on done. Awaits
            // inside the body resume on the UI thread.
            _uiThread.Value.BeginInvoke((MethodInvoker)(async () =>
            {
                Form form = null;
                try
                {
                    var control = create();
                    form = control as Form ?? new Form { ClientSize = new Size(900, 600) };
                    if (form != control)
                    {
                        control.Dock = DockStyle.Fill;
                        form.Controls.Add(control);
                    }
                    form.Show();
                    // A short pause lets the form show and lay out before the test touches it.
                    await Task.Delay(100);
                    await test(control);
                    done.SetResult(true);
                }
                catch (Exception ex)
                {
                    done.SetException(ex);
                }
                // The form is closed whether the test passes or fails. It stays null if create
                // throws.
                form?.Close();
            }));
            done.Task.GetAwaiter().GetResult();
        }

        /// <summary>
        /// Waits for a message box, closes it with the answer given and returns its text.
        /// </summary>
        public static async Task<string> Answer(DialogResult answer)
        {
            for (int i = 0; i < 100; i++, await Task.Delay(100))
            {
                // Matches Mono's message box by type name and reads its private text field. Both
                // are internals of that implementation.
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(q => q.GetType().Name == "MessageBoxForm");
                if (box != null)
                {
                    box.DialogResult = answer;
                    return (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                }
            }
            return null;
        }

        public static T Find<T>(Control root) where T : Control
        {
            // Depth first: a child and everything under it come before the next sibling. Returns
            // null when nothing matches.
            return root.Controls.Cast<Control>().Select(q => q as T ?? Find<T>(q)).FirstOrDefault(q => q != null);
        }
    }
}
