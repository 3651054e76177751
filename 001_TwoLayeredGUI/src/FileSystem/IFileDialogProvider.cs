/*
 * Contract returning one chosen file path, or an array of paths, from file dialog settings.
 */
namespace TwoLayeredGUI.FileSystem
{
    public interface IFileDialogProvider
    {
        string SelectFile(FileDialogSettings settings);
        string[] SelectFiles(FileDialogSettings settings);
    }
}
