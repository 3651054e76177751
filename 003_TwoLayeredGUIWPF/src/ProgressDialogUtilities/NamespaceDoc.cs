/*
 * An empty internal class in the ProgressDialogUtilities namespace, marked CompilerGenerated.
 */
using System.Runtime.CompilerServices;

namespace TwoLayeredGUI.WPF.ProgressDialogUtilities
{
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }

}
