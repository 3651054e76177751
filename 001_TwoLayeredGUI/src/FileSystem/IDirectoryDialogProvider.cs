/*
 * Contract for a dialog that returns a chosen directory path, given directory dialog settings.
 */
namespace TwoLayeredGUI.FileSystem
{
    public interface IDirectoryDialogProvider
    {
        string SelectDirectory(DirectoryDialogSettings settings);
    }
}
