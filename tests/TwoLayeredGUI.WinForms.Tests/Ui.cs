using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TwoLayeredGUI.WinForms;

namespace TwoLayeredGUI.WinForms.Tests
{
    /// <summary>
    /// Acts on dialogs as a user would: every test body runs on one GUI thread, and an action
    /// scheduled with <see cref="OnNextForm"/> runs inside the message loop of the next form that
    /// opens.
    /// </summary>
    internal static class Ui
    {
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        private static readonly System.Collections.Generic.List<System.Windows.Forms.Timer> timers = new System.Collections.Generic.List<System.Windows.Forms.Timer>();

        static Ui()
        {
            var thread = new Thread(() => { foreach (var action in work.GetConsumingEnumerable()) action(); }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action body)
        {
            Exception failure = null;
            using (var done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try { body(); }
                    catch (Exception e) { failure = e; }
                    finally
                    {
                        // Nothing that one test left behind may act in the next.
                        timers.ForEach(timer => timer.Dispose());
                        timers.Clear();
                        foreach (var form in Application.OpenForms.Cast<Form>().ToArray())
                            form.Dispose();
                        done.Set();
                    }
                });
                if (!done.Wait(TimeSpan.FromSeconds(60)))
                    throw new TimeoutException("The dialog did not close.");
            }
            if (failure != null)
                throw new Exception("The test failed on the GUI thread.", failure);
        }

        public static void OnNextForm(Action<Form> action)
        {
            var known = Application.OpenForms.Cast<Form>().ToArray();
            Form form = null;
            When(() => (form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && !known.Contains(f))) != null, () => action(form));
        }

        /// <summary>
        /// Runs the action in the message loop as soon as the condition holds.
        /// </summary>
        public static void When(Func<bool> condition, Action action)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timers.Add(timer);
            timer.Tick += (sender, e) =>
            {
                if (!condition())
                    return;
                timer.Dispose();
                action();
            };
            timer.Start();
        }

        public static T Find<T>(Control root, Func<T, bool> predicate) where T : Control
        {
            return root.GetAllChildren().OfType<T>().First(predicate);
        }

        public static ButtonBase Button(Control root, string text)
        {
            return Find<ButtonBase>(root, button => button.Text.Replace("&", "") == text);
        }

        /// <summary>
        /// Clicks a control as the mouse would.
        /// </summary>
        public static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }
    }
}
