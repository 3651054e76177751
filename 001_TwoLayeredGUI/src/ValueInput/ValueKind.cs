/*
 * Enum naming value kinds: string, boolean, Int32, Single, enum or custom.
 */
namespace TwoLayeredGUI.ValueInput
{
    public enum ValueKind
    {
        Custom,
        String,
        Boolean,
        Int32,
        Single,
        Enum,
    }
}
