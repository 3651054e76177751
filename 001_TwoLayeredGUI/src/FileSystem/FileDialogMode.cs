/*
 * Two-value enum distinguishing open mode from save mode for file dialogs.
 */
namespace TwoLayeredGUI.FileSystem
{
    public enum FileDialogMode
    {
        Open,
        Save,
    }
}
