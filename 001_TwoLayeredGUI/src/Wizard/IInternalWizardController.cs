/*
 * Non-generic wizard controller: Allow flags for the four buttons, a page-validity flag, a button
 * state refresh, and calls for navigation, completion and cancellation.
 */
namespace TwoLayeredGUI.Wizard
{
    public interface IInternalWizardController
    {
        bool AllowBack { get; set; }
        bool AllowNext { get; set; }
        bool AllowCancel { get; set; }
        bool AllowFinish { get; set; }
        bool PageSettingsValid { get; set; }

        void UpdateButtonStates();

        void NextPage();
        void PreviousPage();
        bool CompleteWizard();
        bool CancelWizard();

        void LeavePageIfRequested();
    }
}
