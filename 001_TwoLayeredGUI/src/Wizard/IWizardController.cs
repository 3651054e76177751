/*
 * Typed controller handed to page GUIs, exposing the wizard, the current page and its settings,
 * the button Allow flags, validation and navigation. The PageShown event reports a page being
 * shown, and LeavingPage carries cancel arguments so handlers can act when a page is being left.
 */
using System;

namespace TwoLayeredGUI.Wizard
{
    public interface IWizardController<TSettings>
        where TSettings : class
    {
        bool AllowBack { get; set; }
        bool AllowNext { get; set; }
        bool AllowCancel { get; set; }
        bool AllowFinish { get; set; }

        void ValidatePageSettings();
        void UpdateButtonStates();

        Wizard<TSettings> Wizard { get; }
        WizardPage<TSettings> Page { get; }
        TSettings Settings { get; }

        event EventHandler<WizardControllerEventArgs<TSettings>> PageShown;
        event EventHandler<WizardControllerCancelEventArgs<TSettings>> LeavingPage;

        void NextPage();
        void PreviousPage();
        bool CompleteWizard();
        bool CancelWizard();

        void LeavePageIfRequested();
    }
}
