/*
 * Runs the sample's dialog jobs through the WinForms front end, each test body inside Ui.Run on
 * the shared GUI thread. A test first schedules with Ui.OnNextForm what the user does in the next
 * form that opens, then makes the blocking Show or Launch call. The scheduled action runs in that
 * dialog's message loop, reads or changes its controls and closes it. The call then returns and
 * the test checks the result. Values seen inside the dialog are copied into locals for that check.
 * The flow item and provider tests need no dialog and call the code directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TwoLayeredGUI.FileSystem;
using TwoLayeredGUI.GUIProviderExtension;
using TwoLayeredGUI.Samples.SampleCore;
using TwoLayeredGUI.SimpleDialogs;
using TwoLayeredGUI.ValueInput;
using TwoLayeredGUI.WinForms;
using TwoLayeredGUI.WinForms.FlowView;
using TwoLayeredGUI.Wizard;
using TwoLayeredGUI.WinForms.FileSystem;
using TwoLayeredGUI.WinForms.Wizard;
using Xunit;
using MessageBox = TwoLayeredGUI.WinForms.MessageBox;

namespace TwoLayeredGUI.WinForms.Tests
{
    /// <summary>
    /// One test a job of the sample's tabs, through the WinForms front end.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void MessageBoxReturnsTheClickedButtonAndTheRememberedChoice()
        {
            Ui.Run(() =>
            {
                // This must be scheduled before Show, because Show blocks until the form closes
                // and the action runs inside that form's message loop.
                Ui.OnNextForm(form =>
                {
                    // Ampersands mark mnemonics in WinForms texts, so they are stripped before
                    // matching.
                    Ui.Click(Ui.Find<CheckBox>(form, box => box.Text.Replace("&", "").Contains("Remember")));
                    Ui.Click(Ui.Button(form, "No"));
                });
                bool remember;
                // The out flag reports the Remember box ticked by the scheduled action.
                var result = MessageBox.Show(Example.GetConfirmationMessage(), null, out remember);
                Assert.Same(ButtonDef.NoButton, result);
                Assert.True(remember);
            });
        }

        [Fact]
        public void LongMessageWrapsOntoSeveralLines()
        {
            Ui.Run(() =>
            {
                // Declared outside the action so the label can still be measured after Show
                // returns.
                Label message = null;
                Ui.OnNextForm(form =>
                {
                    message = Ui.Find<Label>(form, label => label.Text.StartsWith("Lorem"));
                    Ui.Click(Ui.Button(form, "Close"));
                });
                MessageBox.Show(Example.GetLongMessage());
                // A height of at least three font heights means the text spans three or more
                // lines.
                Assert.True(message.Height >= 3 * message.Font.Height, "height " + message.Height);
            });
        }

        [Fact]
        public void DetailsButtonShowsAndHidesTheExceptionDetails()
        {
            Ui.Run(() =>
            {
                var seen = new List<bool>();
                Ui.OnNextForm(form =>
                {
                    var buttonForm = (ButtonForm)form;
                    var details = Ui.Button(form, "Details");
                    // No text box exists before the first click. The details box then appears
                    // holding the exception text and disappears again on the second click, giving
                    // false, true, false.
                    seen.Add(form.GetAllChildren().OfType<TextBox>().Any());
                    Ui.Click(details);
                    seen.Add(buttonForm.DetailsVisible && form.GetAllChildren().OfType<TextBox>().Single().Text.Contains("DivideByZeroException"));
                    Ui.Click(details);
                    seen.Add(form.GetAllChildren().OfType<TextBox>().Any());
                    Ui.Click(Ui.Button(form, "Close"));
                });
                Assert.Same(ButtonDef.CloseButton, MessageBox.Show(Example.GetExceptionMessage()));
                Assert.Equal(new[] { false, true, false }, seen);
            });
        }

        [Fact]
        public void InvalidInputKeepsOkDisabledUntilItIsMended()
        {
            Ui.Run(() =>
            {
                var okStates = new List<bool>();
                Ui.OnNextForm(form =>
                {
                    var ok = Ui.Button(form, "OK");
                    // OK starts disabled with the initial values and becomes enabled only after
                    // the text and the number 4 are entered, giving false, true.
                    okStates.Add(ok.Enabled);
                    Ui.Find<TextBox>(form, box => true).Text = "Fine";
                    Ui.Find<NumericUpDown>(form, box => true).Value = 4;
                    okStates.Add(ok.Enabled);
                    Ui.Click(ok);
                });
                object[] values;
                Assert.True(InputBox.Show(Example.GetValidatedInput(), out values));
                Assert.Equal(new[] { false, true }, okStates);
                // The entered values come back in field order.
                Assert.Equal(new object[] { "Fine", 4 }, values);
            });
        }

        [Fact]
        public void EditCommandWritesItsResultIntoTheField()
        {
            Ui.Run(() =>
            {
                Ui.OnNextForm(form =>
                {
                    // The class name's single command sits in a button beside its field.
                    Ui.Click(Ui.Find<Button>(form, button => button.Text == "···"));
                    Ui.Click(Ui.Button(form, "OK"));
                });
                object[] values;
                Assert.True(InputBox.Show(Example.GetEditCommandsInput(new GUIProvider()), out values));
                Assert.Equal("DefaultClass", values[1]);
            });
        }

        [Fact]
        public void ProgressDialogReportsCompletedWork()
        {
            Ui.Run(() =>
            {
                bool? completed = null;
                var controller = ProgressDialog.Create(Example.GetProgressWithDetails());
                controller.ProgressDialogClosed += (sender, e) => completed = e.Completed;
                // The work delegate receives the controller as c. Closing it after reaching 100
                // makes the closed event report Completed as true.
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
                bool canceledSeen = false;
                var controller = ProgressDialog.Create(Example.GetProgressWithButton());
                controller.ProgressDialogClosed += (sender, e) => completed = e.Completed;
                // Cancel is clicked while the work loops on IsCanceled. The dialog returns with
                // Completed false before the work thread need have seen the flag, so the loop
                // below waits up to about two seconds for it.
                Ui.OnNextForm(form => Ui.Click(Ui.Button(form, "Cancel")));
                controller.ShowDialog<object>((c, info) =>
                {
                    while (!c.IsCanceled)
                        Thread.Sleep(20);
                    canceledSeen = true;
                }, null);
                Assert.False(completed);
                Ui.When(() => canceledSeen, () => { });
                for (int i = 0; i < 100 && !canceledSeen; i++)
                    Thread.Sleep(20);
                Assert.True(canceledSeen);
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
                // Show returns before the work closes the dialog, so completed is still null.
                // DoEvents pumps messages so the close can be processed, for up to about four
                // seconds.
                controller.Show<object>((c, info) => { Thread.Sleep(200); c.Close(); }, null);
                Assert.Null(completed);
                for (int i = 0; i < 200 && completed == null; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                Assert.True(completed);
            });
        }

        [Fact]
        public void FlowItemsKeepTheirPlaceAsRectangles()
        {
            var items = Example.CreateRandomFlowItems();
            // Places the items in a width of 300 with every item 40 by 10.
            var placed = new TwoLayeredGUI.FlowView.FlowManager<Example.FlowItem>().PlaceItems(300, new TwoLayeredGUI.FlowView.UniformFlowSizeProvider<Example.FlowItem>(40, 10), items);
            var rectangle = placed[1].GetRectangle();
            // The second item's rectangle must match its position and that uniform size.
            Assert.Equal(new System.Drawing.Rectangle((int)placed[1].X, (int)placed[1].Y, 40, 10), rectangle);
            // Its top-left corner must also lie inside the complete rectangle.
            Assert.True(placed[1].GetCompleteRectangle().Contains(rectangle.Location));
        }

        [Fact]
        public void PersonListWizardRunsThroughChoiceSubWizardAndSummary()
        {
            Ui.Run(() =>
            {
                var persons = new List<Example.Person>();
                string summary = null;
                Ui.OnNextForm(form =>
                {
                    Func<string, ButtonBase> button = text => Ui.Button(form, text);
                    // The first Next leads to a page whose Next stays disabled until a given name
                    // is typed.
                    Ui.Click(button("Next >"));
                    Assert.False(button("Next >").Enabled);
                    form.GetAllChildren().OfType<TextBox>().First().Text = "Ann";
                    Ui.Click(button("Next >"));
                    form.GetAllChildren().OfType<TextBox>().Single().Text = "ann@example.org";
                    Ui.Click(button("Next >"));
                    // The choice page offers another person; no is preselected.
                    Assert.True(form.GetAllChildren().OfType<RadioButton>().Last().Checked);
                    // Leaving "no" selected ends the person loop, and the next page shows the
                    // summary read below.
                    Ui.Click(button("Next >"));
                    summary = form.GetAllChildren().OfType<TextBox>().Single().Text;
                    Ui.Click(button("Next >"));
                    // After one more Next, Finish completes the wizard, so LaunchWizard returns
                    // true and the list holds the one person entered.
                    Ui.Click(button("Finish"));
                });
                using (var dialog = new WizardDialog<IList<Example.Person>>())
                    Assert.True(dialog.LaunchWizard(Example.GetPersonListWizard(), persons));
                Assert.Equal("Ann", persons.Single().GivenName);
                Assert.Equal("ann@example.org", persons.Single().EMail);
                Assert.Contains("1 person(s) described.", summary);
            });
        }

        [Fact]
        public void CancelingAWizardReportsFalse()
        {
            Ui.Run(() =>
            {
                // Cancel on the first page makes LaunchWizard return false.
                Ui.OnNextForm(form => Ui.Click(Ui.Button(form, "Cancel")));
                using (var dialog = new WizardDialog<string>())
                    Assert.False(dialog.LaunchWizard(Example.GetHelloWorldWizard(), ""));
            });
        }

        [Fact]
        public void LeavingARunningProgressPageWaitsForTheWorkToStop()
        {
            Ui.Run(() =>
            {
                Form wizardForm = null;
                Ui.OnNextForm(form =>
                {
                    wizardForm = form;
                    Ui.Click(Ui.Button(form, "Next >"));
                    // The work runs for seconds; asking for the next page stops it first.
                    Ui.Click(Ui.Button(form, "Next >"));
                    // Finish is clicked by a timer once it is enabled, because the move may
                    // complete only after the work has stopped.
                    Ui.When(() => Ui.Button(form, "Finish").Enabled, () => Ui.Click(Ui.Button(form, "Finish")));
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
                // With a preselected name, OK returns that name, while Cancel returns null.
                settings.InitialSelection.Add("a.txt");
                Ui.OnNextForm(form => Ui.Click(Ui.Button(form, "OK")));
                Assert.Equal(new[] { "a.txt" }, TwoLayeredGUI.WinForms.FileSystem.FileDialog.SelectFiles(settings));
                Ui.OnNextForm(form => Ui.Click(Ui.Button(form, "Cancel")));
                Assert.Null(TwoLayeredGUI.WinForms.FileSystem.FileDialog.SelectFiles(settings));
            });
        }

        [Fact]
        public void DialogElementsUpdateEachOtherWhileShown()
        {
            Ui.Run(() =>
            {
                string selectedIndices = null;
                Ui.OnNextForm(form =>
                {
                    // Selecting the second combo entry must update the label while the dialog is
                    // shown, so its text is read before closing and must be "1 / -1".
                    form.GetAllChildren().OfType<ComboBox>().First().SelectedIndex = 1;
                    selectedIndices = Ui.Find<Label>(form, label => label.Text.Contains("/")).Text;
                    Ui.Click(Ui.Button(form, "Close"));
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
                Ui.OnNextForm(form =>
                {
                    // The first of the storage media is the hard disk.
                    Ui.Click(form.GetAllChildren().OfType<RadioButton>().First());
                    // The picture box must hold an image once the first radio button is chosen.
                    shown = form.GetAllChildren().OfType<PictureBox>().Single().Image != null;
                    Ui.Click(Ui.Button(form, "Close"));
                });
                Example.ShowImagesDialog(new GUIProvider());
                Assert.True(shown);
            });
        }

        [Fact]
        public void GuiProviderHandsOutEveryProvider()
        {
            IGUIProvider provider = new GUIProvider();
            // Every Supports flag must be true, and each provider property must return its
            // WinForms provider type.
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
        public void ExtensionUtilitiesWorkThroughTheProvider()
        {
            Ui.Run(() =>
            {
                IGUIProvider provider = new GUIProvider();
                // Clicking the focused control picks the default button, which with
                // DefaultButtonKind.No must be the No button.
                Ui.OnNextForm(form => Ui.Click(form.ActiveControl));
                Assert.Same(ButtonDef.NoButton, provider.MessageBox.Show("Go on?", DefaultButtonKind.No, ButtonDef.YesButton, ButtonDef.NoButton));
                Ui.OnNextForm(form =>
                {
                    Ui.Find<TextBox>(form, box => true).Text = "typed";
                    Ui.Click(Ui.Button(form, "OK"));
                });
                // RequestString returns the text typed into the single text box.
                Assert.Equal("typed", provider.InputBox.RequestString("Name"));
                Ui.OnNextForm(form => Ui.Click(Ui.Button(form, "Finish")));
                // The wizard built from a title and a text shows a single page, so one Finish
                // click makes LaunchWizard return true.
                Assert.True(provider.WizardDialog.LaunchWizard(new WizardDialogSettings(), new TwoLayeredGUI.Wizard.Wizard<string>("Only", "page", true), ""));
            });
        }
    }
}
