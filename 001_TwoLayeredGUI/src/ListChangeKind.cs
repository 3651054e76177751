/*
 * Kinds of list change: single-item insert, remove or replace, or a whole-list change.
 */
namespace TwoLayeredGUI
{
    public enum ListChangeKind
    {
        ItemInserted,
        ItemRemoved,
        ItemReplaced,
        ListChanged,
    }
}
