using System;

namespace TwoLayeredGUI.FlowView {
  /// <summary>
  /// Provides a flow size provider that behaves like a uniform-size grid, describing a uniform width and height for the test objects.
  /// </summary>
  /// <typeparam name="TItem">A type of a flow item.</typeparam>
  public sealed class UniformFlowSizeProvider<TItem> : IFlowSizeProvider<TItem> where TItem : class, IFlowItem {
    /// <summary>
    /// Both sizes are fixed at construction and never change, so every item gets the same slot and
    /// the flow lays out like a uniform grid.
    /// </summary>
    private readonly double   length;
    private readonly double   sizeInLine;

    /// <summary>
    /// Initialize the fields of the <see cref="UniformFlowSizeProvider"/> class with the specified values.
    /// </summary>
    /// <param name="length">the length of the test object in terms of its flow direction.</param>
    /// <param name="sizeInLine">the size of the test object in the direction perpendicular to its flow direction.</param>
    public UniformFlowSizeProvider(double length, double sizeInLine) {
      // Zero is accepted and only negative values are rejected, so items may measure zero in
      // either direction.
      if (length < 0d) throw new ArgumentOutOfRangeException("length");
      if (sizeInLine < 0d) throw new ArgumentOutOfRangeException("sizeInLine");

      this.length     = length;
      this.sizeInLine = sizeInLine;
    }
    /// <summary>
    /// Gets the length of the test object in terms of its flow direction.
    /// </summary>
    public double Length {
      get { return this.length; }
    }
    /// <summary>
    /// Gets the size of the test object in the direction perpendicular to its flow direction.
    /// </summary>
    public double SizeInLine {
      get { return this.sizeInLine; }
    }

    /// <summary>
    /// There is no per-pass state to prepare or release, so both bracket calls do nothing.
    /// </summary>
    public void BeginMeasuring() {
      // Nothing to do here...
    }
    public void EndMeasuring() {
      // Nothing to do here...
    }
    /// <summary>
    /// The item and the part range are ignored; every item reports the same length however many
    /// parts it spans.
    /// </summary>
    public double GetItemMinLength(TItem item, int firstPart, int lastPart) {
      return this.length;
    }
    public double GetItemMinSizeInLine(TItem item, int firstPart, int lastPart) {
      return this.sizeInLine;
    }
  }
}
