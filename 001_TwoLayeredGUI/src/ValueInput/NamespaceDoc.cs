namespace TwoLayeredGUI.ValueInput {
    /// <summary>
    ///     Contains classes and interfaces for building valiation frameworks that validate many individual values and produce a structured output.
    /// </summary>
    internal class NamespaceDoc {
    }
}
