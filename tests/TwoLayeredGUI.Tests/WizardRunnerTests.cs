/*
 * Drives WizardRunner without any toolkit to check page order, sub-wizards, choice pages,
 * cancelling and refused moves. ScriptedPageFactory plays the user. When a page is created, it
 * fires the scripted choice and hooks LeavingPage, whose answer comes from the static PageScript
 * fields. When the page is freed, it stores that choice. Because PageScript is static and shared
 * across tests, the test class constructor resets it, and xUnit runs that constructor before each
 * test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TwoLayeredGUI.ValueInput;
using TwoLayeredGUI.Wizard;
using Xunit;

namespace TwoLayeredGUI.Tests
{
    /// <summary>
    /// What the test pages do in place of a user: the option they choose and whether they refuse
    /// to be left.
    /// </summary>
    public static class PageScript
    {
        /// <summary>
        /// Index handed to a choice page both when it opens and when it is freed.
        /// </summary>
        public static int Choice;
        /// <summary>
        /// Copied into the Cancel flag of every leaving event, so setting it makes each move or
        /// cancel request be refused.
        /// </summary>
        public static bool RefuseLeaving;
        /// <summary>
        /// Set to the controller's LeavePageIfRequested whenever a leaving event fires, so a test
        /// can carry out a held-back request later.
        /// </summary>
        public static Action Release;
    }

    /// <summary>
    /// A GUI factory without a toolkit: its "GUI" is the parent object.
    /// </summary>
    public class ScriptedPageFactory<TSettings> : WizardPageGuiFactory<TSettings, object> where TSettings : class
    {
        public override object CreatePage(IWizardController<TSettings> controller, object parent)
        {
            // Only choice pages receive the scripted choice; text pages fall through.
            var choicePage = controller.Page as ChoicePage<TSettings>;
            if (choicePage != null)
                choicePage.FireChoiceChanged(controller, PageScript.Choice);
            controller.LeavingPage += (sender, e) =>
            {
                e.Cancel = PageScript.RefuseLeaving;
                PageScript.Release = controller.LeavePageIfRequested;
            };
            // No real control exists, so the parent object itself serves as the page's GUI.
            return parent;
        }

        public override void FreePage(IWizardController<TSettings> controller, object gui)
        {
            var choicePage = controller.Page as ChoicePage<TSettings>;
            // The choice is stored on freeing, which happens on cancel as well, so settings get
            // written even when the wizard is not finished.
            if (choicePage != null)
                choicePage.StoreChoice(controller, PageScript.Choice);
        }
    }

    public class WizardRunnerTests
    {
        public class Answers
        {
            public int StoredChoice = -1;
        }

        /// <summary>
        /// Registers the scripted factory for both page kinds by open generic type and launches the
        /// wizard. Passing an existing runner relaunches it, which lets a test check what an
        /// earlier wizard left behind.
        /// </summary>
        private static WizardRunner<TSettings, object> Launch<TSettings>(Wizard<TSettings> wizard, TSettings settings,
            WizardRunner<TSettings, object> runner = null) where TSettings : class
        {
            var directory = new WizardGuiFactoryDirectory<object>();
            directory.Add(typeof(TextPage<>), typeof(ScriptedPageFactory<>));
            directory.Add(typeof(ChoicePage<>), typeof(ScriptedPageFactory<>));
            runner = runner ?? new WizardRunner<TSettings, object>(page => new object());
            runner.LaunchWizard(wizard, settings, directory);
            return runner;
        }

        public WizardRunnerTests()
        {
            // Resets the shared static script so no earlier test's choice or refusal leaks in.
            PageScript.Choice = 0;
            PageScript.RefuseLeaving = false;
        }

        [Fact]
        public void PagesRunInOrderThroughSubWizardsAndBack()
        {
            var wizard = new Wizard<List<string>>();
            wizard.Pages.AddTextPage("A", "");
            // B and C form one further wizard built from two pages. D is a wizard over string[]
            // that follows it, so the Next loop must visit A, B, C and D in order.
            wizard.NextWizards.Add(new TextPage<List<string>>("B", ""), new TextPage<List<string>>("C", ""));
            // The delegate converts the List<string> settings into the string[] settings of the
            // sub-wizard.
            wizard.NextWizards.Add(list => list.ToArray(), new Wizard<string[]>("D", "", true));
            var completed = false;
            var runner = Launch(wizard, new List<string>());
            runner.WizardCompleted += (sender, e) => completed = true;

            var titles = new List<string> { runner.CurrentPage.Title };
            Assert.False(runner.BackEnabled);
            while (runner.NextEnabled)
            {
                runner.NextPage();
                titles.Add(runner.CurrentPage.Title);
            }
            Assert.Equal(new[] { "A", "B", "C", "D" }, titles);
            Assert.True(runner.FinishEnabled);

            // Going back from the first page of a sub-wizard returns to the last page of the
            // previous one, here from D to C.
            runner.PreviousPage();
            Assert.Equal("C", runner.CurrentPage.Title);
            runner.NextPage();
            Assert.True(runner.CompleteWizard());
            Assert.True(completed);
            Assert.False(runner.IsWizardActive);
        }

        [Theory]
        [InlineData(0, true)]
        [InlineData(1, false)]
        public void TheChoiceDecidesWhetherAFurtherWizardFollows(int choice, bool followed)
        {
            // Choice 0 makes the handler below add a further wizard, and choice 1 clears them.
            // FireChoiceChanged in CreatePage runs the handler before NextEnabled is checked.
            PageScript.Choice = choice;
            var choicePage = new ChoicePage<Answers>("Another?", "", controller => 0,
                (controller, index) => controller.Settings.StoredChoice = index,
                new BooleanValue(new AccessString("Yes")), new BooleanValue(new AccessString("No")));
            choicePage.ChoiceChanged += (sender, e) =>
            {
                if (e.Choice == 0)
                    e.Controller.Wizard.NextWizards.Add("More", "");
                else
                    e.Controller.Wizard.NextWizards.Clear();
                // Button states are recomputed because the set of next wizards has just changed.
                e.Controller.UpdateButtonStates();
            };
            var answers = new Answers();
            var runner = Launch(new Wizard<Answers>(choicePage), answers);

            Assert.Equal(followed, runner.NextEnabled);
            // Cancelling frees the page, and FreePage's StoreChoice writes the scripted index into
            // the settings through the store delegate.
            runner.CancelWizard();
            Assert.Equal(choice, answers.StoredChoice);
        }

        [Fact]
        public void CancelingWaitsForAPageThatRefusesToBeLeft()
        {
            var wizard = new Wizard<Answers>(new TextPage<Answers>("Busy", ""));
            var runner = Launch(wizard, new Answers());
            var events = new List<string>();
            runner.WizardCanceled += (sender, e) => events.Add("canceled");
            runner.WizardCompleted += (sender, e) => events.Add("completed");

            // The leaving handler now sets Cancel, so the cancel request is held. The wizard stays
            // active with Cancel disabled while it waits.
            PageScript.RefuseLeaving = true;
            Assert.False(runner.CancelWizard());
            Assert.True(runner.IsWizardActive);
            Assert.False(runner.CancelEnabled);

            PageScript.RefuseLeaving = false;
            // Release calls LeavePageIfRequested, which now meets no refusal and carries out the
            // pending cancel, so only WizardCanceled is raised.
            PageScript.Release();
            Assert.False(runner.IsWizardActive);
            Assert.Equal(new[] { "canceled" }, events);
        }

        [Fact]
        public void AMoveThatWasRefusedEndsWithItsWizard()
        {
            var runner = Launch(new Wizard<Answers>(new TextPage<Answers>("Busy", ""), new TextPage<Answers>("Then", "")), new Answers());
            PageScript.RefuseLeaving = true;
            // The refused Next leaves a move pending on the first wizard.
            Assert.False(runner.NextPage());

            PageScript.RefuseLeaving = false;
            // Relaunching the same runner must not carry that pending move over, so the new wizard
            // starts on A with Next enabled.
            Launch(new Wizard<Answers>(new TextPage<Answers>("A", ""), new TextPage<Answers>("B", "")), new Answers(), runner);
            Assert.Equal("A", runner.CurrentPage.Title);
            Assert.True(runner.NextEnabled);
        }

        [Fact]
        public void AWizardWithoutPagesIsCanceledAtOnce()
        {
            var canceled = false;
            var runner = new WizardRunner<Answers, object>(page => new object());
            runner.WizardCanceled += (sender, e) => canceled = true;

            // With no pages, the launch cancels at once and raises WizardCanceled before Launch
            // returns.
            Launch(new Wizard<Answers>(), new Answers(), runner);
            Assert.True(canceled);
            Assert.False(runner.IsWizardActive);
        }
    }
}
