namespace TwoLayeredGUI.FlowView
{
    /// <summary>
    /// A flow server might support indenting particular lines.
    /// </summary>
    public interface IIndentedFlowLine<TItem> where TItem : class, IFlowItem
    {
        /// <summary>
        /// Wraps a line with an indentation offset applied by the flow server.
        /// </summary>
        IFlowLine<TItem> Line { get; }
        double Indentation { get; }
    }
}
