/*
 * These tests drive the Gtk# front end through the sample's examples much as a user would. Most
 * test bodies run inside Ui.Run on the one Gtk thread. Before a modal call that blocks until its
 * window closes, a test registers an action with Ui.OnNextWindow, and the main loop runs it once a
 * new toplevel window is visible. That action clicks, types or reads widgets and often records
 * what it saw. After the modal call returns, the test asserts on the result and on those records.
 * The order matters: OnNextWindow notes the windows already visible when it is called, so it must
 * come before the call that opens the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Gtk;
using TwoLayeredGUI.FlowView;
using TwoLayeredGUI.GUIProviderExtension;
using TwoLayeredGUI.Gtk;
using TwoLayeredGUI.Gtk.FileSystem;
using TwoLayeredGUI.Gtk.FlowView;
using TwoLayeredGUI.Gtk.Wizard;
using TwoLayeredGUI.Samples.SampleCore;
using TwoLayeredGUI.Wizard;
using Xunit;
using MessageBox = TwoLayeredGUI.Gtk.MessageBox;

namespace TwoLayeredGUI.Gtk.Tests
{
    /// <summary>
    /// One test a job of the sample's tabs, through the Gtk# front end.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void MessageBoxReturnsTheClickedButtonAndTheRememberedChoice()
        {
            // Ui.Run queues the body on the Gtk thread and waits up to sixty seconds, rethrowing
            // any exception wrapped, so a dialog nobody closes fails as a timeout.
            Ui.Run(() =>
            {
                // The action is registered first because MessageBox.Show blocks, and only a window
                // that opens after this call matches.
                Ui.OnNextWindow(window =>
                {
                    // A predicate that accepts anything returns the first CheckButton in the
                    // window; clicking it checks it, so remember must come back true.
                    Ui.Find<CheckButton>(window, box => true).Click();
                    Ui.Button(window, "No").Click();
                });
                bool remember;
                var result = MessageBox.Show(Example.GetConfirmationMessage(), null, out remember);
                Assert.Same(ButtonDef.NoButton, result);
                Assert.True(remember);
            });
        }

        [Fact]
        public void DetailsButtonShowsAndHidesTheExceptionDetails()
        {
            Ui.Run(() =>
            {
                // The three visibility states are recorded inside the window and compared after
                // Show returns; the expected order is hidden, shown with the exception text,
                // hidden again.
                var seen = new List<bool>();
                Ui.OnNextWindow(window =>
                {
                    var buttonWindow = (ButtonWindow)window;
                    var details = Ui.Button(window, "Details");
                    seen.Add(buttonWindow.DetailsVisible);
                    // A mouse click ends with the release, on which the toggle acts.
                    details.Click();
                    details.Release();
                    // The second entry is true only if details are visible and the window's single
                    // TextView holds the DivideByZeroException text.
                    seen.Add(buttonWindow.DetailsVisible && Ui.All(window).OfType<TextView>().Single().Buffer.Text.Contains("DivideByZeroException"));
                    details.Click();
                    details.Release();
                    seen.Add(buttonWindow.DetailsVisible);
                    Ui.Button(window, "Close").Click();
                });
                // Show returns only after the callback clicks Close, and it must return the Close
                // button definition.
                Assert.Same(ButtonDef.CloseButton, MessageBox.Show(Example.GetExceptionMessage()));
                Assert.Equal(new[] { false, true, false }, seen);
            });
        }

        [Fact]
        public void InvalidInputKeepsOkDisabledUntilItIsMended()
        {
            Ui.Run(() =>
            {
                // The expected record is false, true, true: OK starts insensitive, Return leaves
                // the window open, and OK becomes sensitive once both fields are mended.
                var okStates = new List<bool>();
                Ui.OnNextWindow(window =>
                {
                    var ok = Ui.Button(window, "OK");
                    okStates.Add(ok.Sensitive);
                    // Return must not confirm the invalid values either.
                    Ui.PressKey(ok, Gdk.Key.Return);
                    okStates.Add(window.Visible);
                    // SpinButton derives from Entry in Gtk#, so it is excluded to reach the text
                    // field.
                    Ui.Find<Entry>(window, entry => !(entry is SpinButton)).Text = "Fine";
                    Ui.Find<SpinButton>(window, spin => true).Value = 4;
                    okStates.Add(ok.Sensitive);
                    ok.Click();
                });
                object[] values;
                Assert.True(InputBox.Show(Example.GetValidatedInput(), out values));
                Assert.Equal(new[] { false, true, true }, okStates);
                Assert.Equal(new object[] { "Fine", 4 }, values);
            });
        }

        [Fact]
        public void EditCommandWritesItsResultIntoTheField()
        {
            Ui.Run(() =>
            {
                Ui.OnNextWindow(window =>
                {
                    // The class name's single command sits in a button beside its field.
                    Ui.TopDown<Button>(window).First(button => button.Child is Label && ((Label)button.Child).Text == "···").Click();
                    Ui.Button(window, "OK").Click();
                });
                object[] values;
                Assert.True(InputBox.Show(Example.GetEditCommandsInput(new GUIProvider()), out values));
                // The second value is the class name field, which the command filled before OK was
                // clicked.
                Assert.Equal("DefaultClass", values[1]);
            });
        }

        [Fact]
        public void ProgressDialogReportsCompletedWork()
        {
            Ui.Run(() =>
            {
                // Null means the closed event has not fired; Assert.True fails on null, so a
                // missing event is told apart from a completion.
                bool? completed = null;
                var controller = ProgressDialog.Create(Example.GetProgressWithDetails());
                controller.ProgressDialogClosed += (sender, e) => completed = e.Completed;
                // The work delegate reports a detail, reaches 100 and closes the dialog itself, so
                // no window action is needed.
                controller.ShowDialog<object>((c, info) =>
                {
                    c.AddDetail("step");
                    c.Progress = 100;
                    c.Close();
                }, null);
                Assert.True(completed);
            });
        }

        [Fact]
        public void ProgressDialogButtonCancelsTheWork()
        {
            Ui.Run(() =>
            {
                bool? completed = null;
                var controller = ProgressDialog.Create(Example.GetProgressWithButton());
                controller.ProgressDialogClosed += (sender, e) => completed = e.Completed;
                Ui.OnNextWindow(window => Ui.Button(window, "Cancel").Click());
                controller.ShowDialog<object>((c, info) =>
                {
                    // This loop ends only when the Cancel click from the window action sets
                    // IsCanceled; otherwise Ui.Run times out.
                    while (!c.IsCanceled)
                        Thread.Sleep(20);
                }, null);
                Assert.False(completed);
            });
        }

        [Fact]
        public void NonModalProgressDialogReturnsAtOnce()
        {
            Ui.Run(() =>
            {
                bool? completed = null;
                var controller = ProgressDialog.Create(Example.GetProgressWithoutDetails());
                controller.ProgressDialogClosed += (sender, e) => completed = e.Completed;
                // Show returns before the work's 200 ms sleep ends, so the closed event cannot
                // have fired yet.
                controller.Show<object>((c, info) => { Thread.Sleep(200); c.Close(); }, null);
                Assert.Null(completed);
                // The test body holds the Gtk thread, so it pumps pending events itself between 20
                // ms sleeps, for at least about four seconds in all before giving up.
                for (int i = 0; i < 200 && completed == null; i++)
                {
                    while (Application.EventsPending())
                        Application.RunIteration();
                    Thread.Sleep(20);
                }
                Assert.True(completed);
            });
        }

        [Fact]
        public void FlowItemsKeepTheirPlaceAsRectangles()
        {
            // Items are placed in a width of 300 with every item sized 40 by 10.
            var placed = new FlowManager<Example.FlowItem>().PlaceItems(300, new UniformFlowSizeProvider<Example.FlowItem>(40, 10), Example.CreateRandomFlowItems());
            var rectangle = placed[1].GetRectangle();
            // The rectangle is the item's X and Y truncated to integers with the uniform 40 by 10
            // size.
            Assert.Equal(new Gdk.Rectangle((int)placed[1].X, (int)placed[1].Y, 40, 10), rectangle);
            Assert.True(placed[1].GetCompleteRectangle().Contains(rectangle.X, rectangle.Y));
        }

        [Fact]
        public void PersonListWizardRunsThroughChoiceSubWizardAndSummary()
        {
            Ui.Run(() =>
            {
                var persons = new List<Example.Person>();
                string summary = null;
                Ui.OnNextWindow(window =>
                {
                    // Buttons are looked up again on each call because every page changes the
                    // window's widgets.
                    Func<string, Button> button = text => Ui.Button(window, text);
                    button("Next >").Click();
                    // Next stays insensitive on the name page until a given name is typed.
                    Assert.False(button("Next >").Sensitive);
                    Ui.TopDown<Entry>(window).First().Text = "Ann";
                    button("Next >").Click();
                    // The page after the name page has exactly one Entry, which takes the mail
                    // address.
                    Ui.All(window).OfType<Entry>().Single().Text = "ann@example.org";
                    button("Next >").Click();
                    // The choice page offers another person; no is preselected.
                    Assert.True(Ui.TopDown<RadioButton>(window).Last().Active);
                    button("Next >").Click();
                    // The summary text is read before moving on, because the page is left
                    // afterwards.
                    summary = Ui.All(window).OfType<TextView>().Single().Buffer.Text;
                    button("Next >").Click();
                    button("Finish").Click();
                });
                // The dialog is disposed once LaunchWizard returns.
                using (var dialog = new WizardDialog<IList<Example.Person>>())
                    Assert.True(dialog.LaunchWizard(Example.GetPersonListWizard(), persons));
                Assert.Equal("Ann", persons.Single().GivenName);
                Assert.Contains("1 person(s) described.", summary);
            });
        }

        [Fact]
        public void LeavingARunningProgressPageWaitsForTheWorkToStop()
        {
            Ui.Run(() =>
            {
                Ui.OnNextWindow(window =>
                {
                    Ui.Button(window, "Next >").Click();
                    // The work runs for seconds; asking for the next page stops it first.
                    Ui.Button(window, "Next >").Click();
                    // When polls every 50 ms, so Finish is clicked only once it turns sensitive
                    // after the work has stopped.
                    Ui.When(() => Ui.Button(window, "Finish").Sensitive, () => Ui.Button(window, "Finish").Click());
                });
                using (var dialog = new WizardDialog<object>())
                    Assert.True(dialog.LaunchWizard(Example.GetWorkingWizard(), new object()));
            });
        }

        [Fact]
        public void SaveFilesDialogReturnsTheListedNames()
        {
            Ui.Run(() =>
            {
                var settings = Example.GetSaveFileDialog();
                // The name put in the initial selection must come back unchanged when OK is
                // clicked.
                settings.InitialSelection.Add("a.txt");
                Ui.OnNextWindow(window => Ui.Button(window, "OK").Click());
                Assert.Equal(new[] { "a.txt" }, FileDialog.SelectFiles(settings));
            });
        }

        [Fact]
        public void DialogElementsUpdateEachOtherWhileShown()
        {
            Ui.Run(() =>
            {
                string selectedIndices = null;
                Ui.OnNextWindow(window =>
                {
                    // Selecting index 1 in the topmost combo box must update, while the dialog is
                    // shown, the label that contains a slash.
                    Ui.TopDown<ComboBox>(window).First().Active = 1;
                    selectedIndices = Ui.Find<Label>(window, label => label.Text.Contains("/")).Text;
                    Ui.Button(window, "Close").Click();
                });
                Example.ShowPersonDialog(new GUIProvider());
                Assert.Equal("1 / -1", selectedIndices);
            });
        }

        [Fact]
        public void PictureElementShowsTheChosenEmbeddedIcon()
        {
            Ui.Run(() =>
            {
                bool shown = false;
                Ui.OnNextWindow(window =>
                {
                    // The first of the storage media is the hard disk.
                    Ui.TopDown<RadioButton>(window).First().Click();
                    // The check passes if any image in the window has a loaded pixbuf after the
                    // click.
                    shown = Ui.All(window).OfType<Image>().Any(image => image.Pixbuf != null);
                    Ui.Button(window, "Close").Click();
                });
                Example.ShowImagesDialog(new GUIProvider());
                Assert.True(shown);
            });
        }

        [Fact]
        public void GuiProviderHandsOutEveryProvider()
        {
            // Only types are checked here, so this test runs outside Ui.Run.
            IGUIProvider provider = new GUIProvider();
            Assert.True(provider.SupportsMessageBox && provider.SupportsInputBox && provider.SupportsProgressDialog
                && provider.SupportsFileDialog && provider.SupportsDirectoryDialog && provider.SupportsWizardDialog && provider.SupportsDialogBox);
            Assert.IsType<MessageBoxProvider>(provider.MessageBox);
            Assert.IsType<InputBoxProvider>(provider.InputBox);
            Assert.IsType<ProgressDialogProvider>(provider.ProgressDialog);
            Assert.IsType<FileDialogProvider>(provider.FileDialog);
            Assert.IsType<DirectoryDialogProvider>(provider.DirectoryDialog);
            Assert.IsType<WizardDialogProvider>(provider.WizardDialog);
            Assert.IsType<DialogBoxProvider>(provider.DialogBox);
        }

        [Fact]
        public void CellLayoutStorageMovesACellToTheGivenIndex()
        {
            Ui.Run(() =>
            {
                CellRenderer a = new CellRendererText(), b = new CellRendererText(), c = new CellRendererText();
                var layout = new CellLayoutStorage();
                layout.PackStart(a, true);
                layout.PackStart(b, true);
                layout.PackStart(c, true);
                // Reorder takes the cell out and inserts it at the index: without a the list is b,
                // c, and a at index 1 gives b, a, c.
                layout.Reorder(a, 1);
                Assert.Equal(new[] { b, a, c }, layout.Cells);
                // Without b the list is a, c, and b at index 2 gives a, c, b.
                layout.Reorder(b, 2);
                Assert.Equal(new[] { a, c, b }, layout.Cells);
            });
        }

        [Fact]
        public void ExtensionUtilitiesWorkThroughTheProvider()
        {
            Ui.Run(() =>
            {
                IGUIProvider provider = new GUIProvider();
                // Clicking the focused widget checks that the button for DefaultButtonKind.No
                // received the focus.
                Ui.OnNextWindow(window => ((Button)window.Focus).Click());
                Assert.Same(ButtonDef.NoButton, provider.MessageBox.Show("Go on?", DefaultButtonKind.No, ButtonDef.YesButton, ButtonDef.NoButton));
                Ui.OnNextWindow(window =>
                {
                    Ui.Find<Entry>(window, entry => true).Text = "typed";
                    Ui.Button(window, "OK").Click();
                });
                // RequestString opens an input box whose only Entry is typed into.
                Assert.Equal("typed", provider.InputBox.RequestString("Name"));
                Ui.OnNextWindow(window => Ui.Button(window, "Finish").Click());
                // The wizard has a single page, so Finish can be clicked on the first page.
                Assert.True(provider.WizardDialog.LaunchWizard(new WizardDialogSettings(), new Wizard<string>("Only", "page", true), ""));
            });
        }
    }
}
