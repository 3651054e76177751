/*
 * Creates a progress dialog controller from the given progress dialog settings.
 */
namespace TwoLayeredGUI
{
    public interface IProgressDialogProvider
    {
        IProgressDialogController Create(ProgressDialogSettings settings);
    }
}
