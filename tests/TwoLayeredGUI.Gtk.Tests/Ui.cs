using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Gtk;
using TwoLayeredGUI.Gtk;

namespace TwoLayeredGUI.Gtk.Tests
{
    /// <summary>
    /// Acts on windows as a user would: every test body runs on one Gtk# thread, and an action
    /// scheduled with <see cref="OnNextWindow"/> runs inside the main loop of the next window that
    /// opens.
    /// </summary>
    internal static class Ui
    {
        private static readonly BlockingCollection<System.Action> work = new BlockingCollection<System.Action>();
        private static readonly List<uint> timeouts = new List<uint>();

        static Ui()
        {
            var thread = new Thread(() =>
            {
                Application.Init();
                foreach (var action in work.GetConsumingEnumerable())
                    action();
            }) { IsBackground = true };
            thread.Start();
        }

        public static void Run(System.Action body)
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
                        timeouts.ForEach(id => GLib.Source.Remove(id));
                        timeouts.Clear();
                        foreach (var window in Window.ListToplevels().Where(w => w.Visible))
                            window.Hide();
                        done.Set();
                    }
                });
                if (!done.Wait(TimeSpan.FromSeconds(60)))
                    throw new TimeoutException("The window did not close.");
            }
            if (failure != null)
                throw new Exception("The test failed on the Gtk# thread.", failure);
        }

        public static void OnNextWindow(Action<Window> action)
        {
            var known = Window.ListToplevels().Where(w => w.Visible).ToArray();
            Window window = null;
            When(() => (window = Window.ListToplevels().FirstOrDefault(w => w.Visible && !known.Contains(w) && w.Type == WindowType.Toplevel)) != null,
                () => action(window));
        }

        /// <summary>
        /// Runs the action in the main loop as soon as the condition holds.
        /// </summary>
        public static void When(Func<bool> condition, System.Action action)
        {
            uint id = 0;
            id = GLib.Timeout.Add(50, () =>
            {
                if (!condition())
                    return true;
                timeouts.Remove(id);
                action();
                return false;
            });
            timeouts.Add(id);
        }

        public static IEnumerable<Widget> All(Widget root)
        {
            return root.AllTypedChildren(true);
        }

        /// <summary>
        /// The widgets of a type from top to bottom as they are shown; containers such as tables
        /// list their children in another order.
        /// </summary>
        public static T[] TopDown<T>(Widget root) where T : Widget
        {
            // Widgets that were just created get their places in the pending layout pass.
            while (Application.EventsPending())
                Application.RunIteration();
            return All(root).OfType<T>().OrderBy(widget => widget.Allocation.Y).ToArray();
        }

        [DllImport("libgtk-x11-2.0.so.0")]
        private static extern bool gtk_test_widget_send_key(IntPtr widget, uint keyval, Gdk.ModifierType modifiers);

        /// <summary>
        /// Presses and releases a key in the widget's window as the keyboard would, and handles
        /// the events.
        /// </summary>
        public static void PressKey(Widget widget, Gdk.Key key)
        {
            gtk_test_widget_send_key(widget.Handle, (uint)key, 0);
            while (Application.EventsPending())
                Application.RunIteration();
        }

        public static T Find<T>(Widget root, Func<T, bool> predicate) where T : Widget
        {
            return All(root).OfType<T>().First(predicate);
        }

        public static Button Button(Widget root, string text)
        {
            return Find<Button>(root, button => (button.Label ?? "").Replace("_", "") == text);
        }
    }
}
