    namespace TwoLayeredGUI.Gtk.SimpleDialogs
    {
        /// <summary>
        /// Type to provide additional documentation for the namespace.
        /// </summary>
        /// <remarks>
        /// As I already wrote in <see cref="TwoLayeredGUI.Gtk.NamespaceDoc"/>,
        /// other tools also support such a construct in put a class which can hold tags into the global namespace.
        /// Clean displaying in MonoDevelop would lead to cluttering up the global namespace, which is why there's this workaround.
        /// </remarks>
        internal class NamespaceDoc
        {
        }
    }
