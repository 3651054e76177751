/*
 * Reasons a wizard page is left, including None and Pending states.
 */
namespace TwoLayeredGUI.Wizard
{
    public enum LeavingPageReason
    {
        None,
        SwitchedForward,
        SwitchedBack,
        Canceled,
        Completed,
        Pending,
    }
}
