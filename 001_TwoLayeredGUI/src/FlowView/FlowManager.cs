/*
 * Breaks a sequence of multi-part items into lines no longer than a maximum length, then turns
 * those lines into rectangles in a two-dimensional area. MakeLines builds FlowLines made of
 * FlowLine objects, each holding FlowItemInLine entries that cover a contiguous range of an item's
 * parts; GetLineIndentations and PlaceItems then read that structure back through the public
 * interfaces. ItemSpacing is used both when MakeLines measures whether parts fit and when
 * PlaceItems advances offsets, so changing it between the two calls makes the placement disagree
 * with the line breaking. Orientation decides which screen axis the flow length maps to, and
 * LineOrder and ItemOrder may reorder lines and items only during placement.
 */
namespace TwoLayeredGUI.FlowView
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    /// <summary>Represents a manager of flowing space for pieces that fit into lines and can be
    /// placed onto a two-dimensional presentation.</summary>
    /// <remarks>This class is serializable, assuming that the specific implementations of itself do
    /// not have any extra fields; in any case, serialization of all new fields should be handled by
    /// the object as long as its enumerable modifiers are empty or serializable.</remarks>
    /// <typeparam name="TItem">The type of items to flow.</typeparam>
    [Serializable]
    public sealed class FlowManager<TItem> where TItem : class, IFlowItem
    {
        /// <summary>
        /// Line collection returned by MakeLines; the concrete Items list lets MakeLines append
        /// FlowLine objects, while callers only get the read-only indexer and enumerator of the
        /// interface.
        /// </summary>
        [Serializable]
        private class FlowLines : IFlowLines<TItem>
        {
            /// <summary>
            /// Lines in the order MakeLines created them, which is also the order WithIndentations
            /// pairs them with indentation values.
            /// </summary>
            private readonly List<FlowLine> items = new List<FlowLine>();

            public IList<FlowLine> Items
            {
                get { return this.items; }
            }

            public int LineCount
            {
                get { return this.items.Count; }
            }

            public IFlowLine<TItem> this[int index]
            {
                get { return this.items[index]; }
            }

            public IEnumerator<IFlowLine<TItem>> GetEnumerator()
            {
                return this.items.Cast<IFlowLine<TItem>>().GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return this.items.GetEnumerator();
            }
        }

        /// <summary>
        /// One line of placed item pieces; Length and Size are kept up to date only by
        /// AddItemToLine.
        /// </summary>
        [Serializable]
        private class FlowLine : IFlowLine<TItem>
        {
            private readonly List<FlowItemInLine> items = new List<FlowItemInLine>();
            /// <summary>
            /// End of the last piece along the flow axis, spacing included: the Position plus
            /// Length of the most recently added piece.
            /// </summary>
            private double length;
            /// <summary>
            /// Thickness across the flow axis: the largest SizeInLine of all pieces on the line, or
            /// zero while it is empty.
            /// </summary>
            private double size;

            public IList<FlowItemInLine> Items
            {
                get { return this.items; }
            }

            public int ItemCount
            {
                get { return this.items.Count; }
            }

            public IFlowItemInLine<TItem> this[int index]
            {
                get { return this.items[index]; }
            }

            public IEnumerator<IFlowItemInLine<TItem>> GetEnumerator()
            {
                return this.items.Cast<IFlowItemInLine<TItem>>().GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return this.items.GetEnumerator();
            }

            public double Length
            {
                get { return this.length; }
                set { this.length = value; }
            }

            public double Size
            {
                get { return this.size; }
                set { this.size = value; }
            }
        }

        /// <summary>
        /// A contiguous run of parts of one item, FirstPart through LastPart inclusive, as laid out
        /// on a single line; one item split over several lines yields one of these per line.
        /// </summary>
        [Serializable]
        private class FlowItemInLine : IFlowItemInLine<TItem>
        {
            private readonly TItem item;
            private int firstPart;
            private int lastPart;
            private double position;
            private double length;
            private double positionInLine;
            private double sizeInLine;

            /// <summary>
            /// By default the run covers the whole item, from part 0 to PartCount - 1.
            /// </summary>
            public FlowItemInLine(TItem item)
            {
                if (item == null)
                {
                    throw new ArgumentNullException("item");
                }

                this.item = item;
                this.lastPart = item.PartCount - 1;
            }

            public TItem Item
            {
                get { return this.item; }
            }

            public int FirstPart
            {
                get { return this.firstPart; }
                set
                {
                    if (this.firstPart != value)
                    {
                        // Only indices 0 through PartCount - 1 are accepted; assigning the current
                        // value skips the check, so an item with zero parts can still keep its
                        // initial values.
                        if (value < 0 || value >= this.item.PartCount)
                        {
                            throw new ArgumentOutOfRangeException(string.Format(
                                CultureInfo.InvariantCulture,
                                "The assigned value ({0}) is not within the range of valid part indices ({1} - {2}).", value, 0, this.item.PartCount - 1), (Exception)null);
                        }
                        this.firstPart = value;
                    }
                }
            }

            public int LastPart
            {
                get { return this.lastPart; }
                set
                {
                    if (this.lastPart != value)
                    {
                        if (value < 0 || value >= this.item.PartCount)
                        {
                            throw new ArgumentOutOfRangeException(string.Format(
                                CultureInfo.InvariantCulture,
                                "The assigned value ({0}) is not within the range of valid part indices ({1} - {2}).", value, 0, this.item.PartCount - 1), (Exception)null);
                        }
                        this.lastPart = value;
                    }
                }
            }

            public double Position
            {
                get { return this.position; }
                set { this.position = value; }
            }

            public double Length
            {
                get { return this.length; }
                set { this.length = value; }
            }

            public double PositionInLine
            {
                get { return this.positionInLine; }
                set { this.positionInLine = value; }
            }

            public double SizeInLine
            {
                get { return this.sizeInLine; }
                set { this.sizeInLine = value; }
            }
        }

        /// <summary>
        /// Appends a piece to a line and updates the line's measurements; the piece's FirstPart,
        /// LastPart, Position and Length must already be set, because the size query and the new
        /// line length use them.
        /// </summary>
        private static void AddItemToLine(FlowLine line, FlowItemInLine item, IFlowSizeProvider<TItem> renderer)
        {
            if (line == null)
            {
                throw new ArgumentNullException("line");
            }
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            if (renderer == null)
            {
                throw new ArgumentNullException("renderer");
            }

            line.Items.Add(item);
            // Position already includes any spacing before the piece, so the line's length becomes
            // the piece's end. Example: line length 60, spacing 10, piece length 20 gives Position
            // 70 and a new line length of 90.
            line.Length = item.Position + item.Length;
            // The cross-axis size is asked for the exact part range, so a split item is measured
            // only for the parts on this line.
            item.SizeInLine = renderer.GetItemMinSizeInLine(item.Item, item.FirstPart, item.LastPart);
            line.Size = Math.Max(line.Size, item.SizeInLine);
        }

        /// <summary>Distributes the given items to lines based on specified constraints
        /// compatibilities.</summary>
        /// <param name="maxLength">The maximum flow length.</param>
        /// <param name="sizeProvider">The size provider that assists the distributing.</param>
        /// <param name="items">The flow items to distribute.</param>
        /// <exception cref="ArgumentNullException"><paramref name="sizeProvider"/> was null.
        /// </exception>
        /// <exception cref="ArgumentNullException"><paramref name="items"/> was null, or it contained
        /// a null element.</exception>
        /// <returns>The lined-up items.</returns>
        public IFlowLines<TItem> MakeLines(
            double maxLength, IFlowSizeProvider<TItem> sizeProvider, IEnumerable<TItem> items)
        {
            if (sizeProvider == null)
            {
                throw new ArgumentNullException("sizeProvider");
            }
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }
            // Contains enumerates the sequence once before the layout loop enumerates it again.
            if (items.Contains(null))
            {
                throw new ArgumentNullException("items contained a null element.", (Exception)null);
            }
            var result = new FlowLines();
            // Null means the next item must start a fresh line; this is set on forced breaks so
            // that the line is created lazily only when an item actually needs it.
            var currentLine = null as FlowLine;
            // Paired with EndMeasuring in the finally block, so the provider is always told that
            // measuring ended, even when a measurement or a range check throws.
            sizeProvider.BeginMeasuring();
            try
            {
                foreach (var item in items)
                {
                    // Forced breaks only null the current line, so a break after one item followed
                    // by a break before the next still produces a single new line, not an empty
                    // one.
                    if (item.ForceLineBreakBefore)
                    {
                        currentLine = null;
                    }

                    if (currentLine == null)
                    {
                        currentLine = new FlowLine();
                        result.Items.Add(currentLine);
                    }

                    // Places the item's parts in runs; subpart is the first part not yet placed
                    // and only advances when a run is accepted.
                    for (var subpart = 0; subpart < item.PartCount; )
                    {
                        var subpartFailed = true;

                        // Tries the longest remaining run first and shrinks it by one part each
                        // pass, so as many parts as possible go on the current line. lastSubpart
                        // is exclusive, hence the minus one when measuring.
                        for (var lastSubpart = item.PartCount; lastSubpart > subpart; --lastSubpart)
                        {
                            var subpartLength = sizeProvider.GetItemMinLength(item, subpart, lastSubpart - 1);

                            // A run is accepted if it fits after the spacing that separates it
                            // from the previous piece, or if it is a single part on an empty line.
                            // The second case forces an oversized part onto its own line so the
                            // loop always progresses. Example: max 100, spacing 10, line at 60,
                            // each part 20 long: three parts need 130 and two need 110, one part
                            // needs 90 and is placed.
                            if (currentLine.Length +
                                (currentLine.ItemCount > 0 ? this.itemSpacing : 0) +
                                subpartLength <= maxLength ||
                                (currentLine.ItemCount <= 0 && lastSubpart <= subpart + 1))
                            {
                                // FirstPart is assigned before LastPart; each setter checks its
                                // own value against the item's part count.
                                var li = new FlowItemInLine(item)
                                {
                                    FirstPart = subpart,
                                    LastPart = lastSubpart - 1,
                                    Length = subpartLength,
                                    Position =
                                        currentLine.Length + (currentLine.ItemCount > 0 ? this.itemSpacing : 0)
                                };
                                AddItemToLine(currentLine, li, sizeProvider);

                                // Continues with the first part after the accepted run.
                                subpart = lastSubpart;
                                subpartFailed = false;
                                break;
                            }
                        }

                        // No run fits on a non-empty line, so a new line is started and the same
                        // subpart is retried; on that empty line at least one part is always
                        // accepted.
                        if (subpartFailed)
                        {
                            currentLine = new FlowLine();
                            result.Items.Add(currentLine);
                        }
                    }

                    // An item with zero parts never enters the loop above, but still gets a line
                    // created for it if none was current.
                    if (item.ForceLineBreakAfter)
                    {
                        currentLine = null;
                    }
                }
            }
            finally
            {
                    sizeProvider.EndMeasuring();
            }
            return result;
        }

        /// <summary>
        /// Invalid values are rejected by the setter, so the alignment switch below only meets the
        /// three listed constants.
        /// </summary>
        private FlowAlignment alignment;
        private double lineSpacing;
        /// <summary>
        /// Gap between neighbouring pieces on one line, used in both line breaking and placement.
        /// </summary>
        private double itemSpacing;
        private FlowOrientation orientation;
        /// <summary>
        /// Optional; null keeps the lines in creation order.
        /// </summary>
        private IEnumerableModifier<IIndentedFlowLine<TItem>> lineOrder;
        /// <summary>
        /// Optional; null keeps the pieces of each line in the order they were added.
        /// </summary>
        private IEnumerableModifier<IFlowItemInLine<TItem>> itemOrder;

        /// <summary>Gets or sets the horizontal alignment of full width lines.</summary>
        /// <exception cref="ArgumentOutOfRangeException">The assigned value was not a valid
        /// <see cref="FlowAlignment"/> constant.</exception>
        public FlowAlignment Alignment
        {
            get { return this.alignment; }
            set
            {
                switch (value)
                {
                    case FlowAlignment.Start:
                    case FlowAlignment.Center:
                    case FlowAlignment.End:
                        this.alignment = value;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(
                            "The assigned value was not a valid FlowAlignment constant.", (Exception)null);
                }
            }
        }

        /// <summary>Calculates the indentations for the given pieces and a certain length. Currently
        /// using the <see cref="Alignment"/> property for decision-making.</summary>
        /// <param name="lines">The lines which the indentations are calculated for.</param>
        /// <param name="availableLength">The length (or width) which the items should be aligned to.
        /// Further lines of items are indented to this length.</param>
        /// <exception cref="ArgumentNullException"><paramref name="lines"/> is
        /// null.</exception>
        /// <returns>An array with <see cref="IFlowLines{TItem}.LineCount"/>
        /// indentations. If <paramref name="lines"/> contains no lines, the returned array object
        /// will be empty, but not null.</returns>
        public double[] GetLineIndentations(IFlowLines<TItem> lines, double availableLength)
        {
            if (lines == null)
            {
                throw new ArgumentNullException("lines");
            }
            // Math.Max guards the array size against a negative LineCount from another IFlowLines
            // implementation.
            var result = new double[Math.Max(0, lines.LineCount)];
            for (var i = 0; i < lines.LineCount; ++i)
            {
                switch (this.alignment)
                {
                    case FlowAlignment.Start:
                        result[i] = 0.0;
                        break;
                    case FlowAlignment.Center:
                        // Centers each line in the available length. Example: available 100, line
                        // length 60 gives 20. A line longer than the available length gets a
                        // negative indentation.
                        result[i] = (availableLength - lines[i].Length) / 2;
                        break;
                    case FlowAlignment.End:
                        // Right-aligns the line: available 100, line length 60 gives 40.
                        result[i] = availableLength - lines[i].Length;
                        break;
                }
            }
            return result;
        }

        /// <summary>Gets or sets the spacing between the lines.</summary>
        public double LineSpacing
        {
            get { return this.lineSpacing; }
            set { this.lineSpacing = value; }
        }

        /// <summary>Gets or sets the minimum spacing between items or parts of items laid out on the
        /// same line.</summary>
        public double ItemSpacing
        {
            get { return this.itemSpacing; }
            set { this.itemSpacing = value; }
        }

        /// <summary>
        /// Builds the rectangles of one piece. offset is the piece's start along the line,
        /// lineOffset the line's start across it. The Complete rectangle claims half of the
        /// surrounding spacing on each side, reaches zero for the first piece or line and maxLength
        /// for the last piece. Before and After split it at the piece's midpoint.
        /// </summary>
        private FlowItemWithPosition<TItem> PlaceItem(
            IFlowItemInLine<TItem> item, double offset, double lineOffset, double maxLength, double lineSize,
            bool firstOnLine, bool lastOnLine, bool firstLine, bool lastLine)
        {
            var result = new FlowItemWithPosition<TItem>(item);

            switch (this.orientation)
            {
                case FlowOrientation.Horizontal:
                    // Horizontal flow: lines run along X and stack along Y. PositionInLine shifts
                    // the piece inside the line's thickness; MakeLines leaves it at zero.
                    result.X = offset;
                    result.Y = lineOffset + item.PositionInLine;
                    result.Width = item.Length;
                    result.Height = lineSize;
                    // The left edge moves back by half the spacing plus the remainder of the
                    // spacing divided by 2. Example: spacing 10 gives offset - 5, spacing 5 gives
                    // offset - 3.5.
                    result.CompleteX = firstOnLine ? 0.0 : offset - this.itemSpacing / 2.0 - this.itemSpacing % 2.0;
                    result.CompleteY = firstLine ? 0.0 : lineOffset - this.lineSpacing / 2.0 - this.lineSpacing % 2.0;
                    // Example: offset 70, length 20, spacing 10, maxLength 100, last piece on the
                    // line: CompleteX 65 and CompleteWidth 100 - 65 = 35.
                    result.CompleteWidth = (lastOnLine ? maxLength : offset + item.Length + this.itemSpacing / 2.0) - result.CompleteX;
                    // The last line stops at its own bottom edge; other lines extend half the line
                    // spacing downwards.
                    result.CompleteHeight = (lastLine ? lineOffset + lineSize : lineOffset + lineSize + this.lineSpacing / 2.0) - result.CompleteY;
                    result.BeforeX = result.CompleteX;
                    result.BeforeY = result.CompleteY;
                    // Continuing the example: BeforeWidth is 70 + 10 - 65 = 15, reaching the
                    // piece's midpoint at 80.
                    result.BeforeWidth = offset + item.Length / 2.0 - result.BeforeX;
                    result.BeforeHeight = result.CompleteHeight;
                    result.AfterX = offset + item.Length / 2.0;
                    result.AfterY = result.CompleteY;
                    // Continuing the example: AfterX 80 and AfterWidth 65 + 35 - 80 = 20, so
                    // Before and After together cover exactly the Complete rectangle.
                    result.AfterWidth = result.CompleteX + result.CompleteWidth - result.AfterX;
                    result.AfterHeight = result.CompleteHeight;
                    break;
                // Vertical flow: the same calculation with X and Y, and width and height, swapped.
                case FlowOrientation.Vertical:
                    result.Y = offset;
                    result.X = lineOffset + item.PositionInLine;
                    result.Height = item.Length;
                    result.Width = lineSize;
                    result.CompleteY = firstOnLine ? 0.0 : offset - this.itemSpacing / 2.0 - this.itemSpacing % 2.0;
                    result.CompleteX = firstLine ? 0.0 : lineOffset - this.lineSpacing / 2.0 - this.lineSpacing % 2.0;
                    result.CompleteHeight = (lastOnLine ? maxLength : offset + item.Length + this.itemSpacing / 2.0) - result.CompleteY;
                    result.CompleteWidth = (lastLine ? lineOffset + lineSize : lineOffset + lineSize + this.lineSpacing / 2.0) - result.CompleteX;
                    result.BeforeY = result.CompleteY;
                    result.BeforeX = result.CompleteX;
                    result.BeforeHeight = offset + item.Length / 2.0 - result.BeforeY;
                    result.BeforeWidth = result.CompleteWidth;
                    result.AfterY = offset + item.Length / 2.0;
                    result.AfterX = result.CompleteX;
                    result.AfterHeight = result.CompleteY + result.CompleteHeight - result.AfterY;
                    result.AfterWidth = result.CompleteWidth;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Places the pieces of one line in the order returned by ReorderItems, appending them to
        /// result.
        /// </summary>
        private void PlaceItemsInLine(
            IList<FlowItemWithPosition<TItem>> result, IFlowLine<TItem> line, double lineIndentation,
            double lineOffset, double maxLength, bool firstLine, bool lastLine)
        {
            // Offsets are recomputed here from each piece's length plus ItemSpacing, starting at
            // the indentation, so the Position values stored by MakeLines are not used and
            // reordered pieces pack without gaps.
            var firstItemOffset = lineIndentation;

            var itemIndex = 0;
            foreach (var item in this.ReorderItems(line))
            {
                // The first and last flags come from the position in the reordered sequence
                // measured against line.ItemCount, not from the pieces themselves.
                var pi = this.PlaceItem(item, firstItemOffset, lineOffset, maxLength, line.Size, itemIndex <= 0,
                    itemIndex >= line.ItemCount - 1, firstLine, lastLine);
                result.Add(pi);
                firstItemOffset += item.Length + this.itemSpacing;
                ++itemIndex;
            }
        }

        /// <summary>Places previously lined-up items on the flow view's relative coordinate system.
        /// </summary>
        /// <param name="maxLength">Maximum length of the flow area.</param>
        /// <param name="lines">The lined-up items to place.</param>
        /// <param name="lineIndentations">The indentations of the lines, as many as there are
        /// specified lines.</param>
        /// <exception cref="ArgumentNullException"><paramref name="lines"/> is null, or it contains a
        /// null line item or item.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="lineIndentations"/> are null.
        /// </exception>
        /// <exception cref="ArgumentException">There are fewer line indentations than there are
        /// actual lines specified.</exception>
        /// <returns>The placed items.</returns>
        public FlowItemWithPosition<TItem>[] PlaceItems(
            double maxLength, IFlowLines<TItem> lines, double[] lineIndentations)
        {
            // All lines and pieces are checked before anything is placed, so a null entry throws
            // without a partly built result.
            if (lines == null)
            {
                throw new ArgumentNullException("lines");
            }
            if (lineIndentations == null)
            {
                throw new ArgumentNullException("lineIndentations");
            }
            // Extra indentations beyond the line count are ignored.
            if (lines.LineCount > lineIndentations.Length)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                    "There were not enough line indentations specified ({0} for {1} line(s)).",
                    lineIndentations.Length, lines.LineCount));
            }
            foreach (var line in lines)
            {
                if (line == null)
                {
                    throw new ArgumentNullException("lines contained a null line item.", (Exception)null);
                }
                foreach (var item in line)
                {
                    if (item == null)
                    {
                        throw new ArgumentNullException("lines contained a null item.", (Exception)null);
                    }
                }
            }

            var result = new List<FlowItemWithPosition<TItem>>();

            var offset = 0.0;
            var lineIndex = 0;
            // Indentations are paired with lines by their original index before LineOrder runs, so
            // each indentation stays with its line after reordering.
            foreach (var line in this.ReorderLines(lines.WithIndentations(lineIndentations)))
            {
                // As with pieces, first and last line are decided by position in the reordered
                // sequence against lines.LineCount.
                this.PlaceItemsInLine(result, line.Line, line.Indentation, offset, maxLength,
                    lineIndex <= 0, lineIndex >= lines.LineCount - 1);
                // Lines stack by their cross-axis Size plus LineSpacing; the first line starts at
                // zero.
                offset += line.Line.Size + this.lineSpacing;
                ++lineIndex;
            }

            return result.ToArray();
        }

        /// <summary>Places everything on the flow view's relative coordinate system.</summary>
        /// <param name="maxLength">Maximum length of the flow area.</param>
        /// <param name="sizeProvider">The size provider that assists the placing.</param>
        /// <param name="items">The items to place.</param>
        /// <exception cref="ArgumentNullException"><paramref name="sizeProvider"/> is null, or
        /// <paramref name="items"/> is null or contains a null element.</exception>
        /// <returns>The placed items.</returns>
        public FlowItemWithPosition<TItem>[] PlaceItems(
            double maxLength, IFlowSizeProvider<TItem> sizeProvider, IEnumerable<TItem> items)
        {
            // Convenience path: breaks the items into lines with the same maxLength, then places
            // them with alignment-based indentations.
            return this.PlaceItems(maxLength, this.MakeLines(maxLength, sizeProvider, items));
        }

        /// <summary>Places previously lined-up items on the flow view's relative coordinate system
        /// applying automatic indentations calculated from the specified length.</summary>
        /// <param name="maxLength">Maximum length of the flow area.</param>
        /// <param name="lines">The lined-up items to place.</param>
        /// <exception cref="ArgumentNullException"><paramref name="lines"/> is null, or it contains a
        /// null line item or item.</exception>
        /// <returns>The placed items.</returns>
        public FlowItemWithPosition<TItem>[] PlaceItems(double maxLength, IFlowLines<TItem> lines)
        {
            // The indentations are computed against maxLength, so alignment centers or
            // right-aligns each line within the full flow length.
            return this.PlaceItems(maxLength, lines, this.GetLineIndentations(lines, maxLength));
        }

        /// <summary>Gets or sets the flow orientation.</summary>
        /// <exception cref="ArgumentOutOfRangeException">The assigned value was not a valid
        /// <see cref="FlowOrientation"/> constant.</exception>
        public FlowOrientation Orientation
        {
            get { return this.orientation; }
            // Unknown values are rejected, so PlaceItem's switch never leaves a result with
            // all-zero rectangles because of a bad orientation.
            set
            {
                switch (value)
                {
                    case FlowOrientation.Horizontal:
                    case FlowOrientation.Vertical:
                        this.orientation = value;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(
                            "The assigned value was not a valid FlowOrientation constant.", (Exception)null);
                }
            }
        }

        /// <summary>Gets or sets a line reorderer.</summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures",
            Justification = "For maximum flexibility and type compatibility, nesting generic types is required.")]
        public IEnumerableModifier<IIndentedFlowLine<TItem>> LineOrder
        {
            get { return this.lineOrder; }
            set { this.lineOrder = value; }
        }

        private IEnumerable<IIndentedFlowLine<TItem>> ReorderLines(IEnumerable<IIndentedFlowLine<TItem>> lines)
        {
            if (lines == null)
            {
                throw new ArgumentNullException("lines");
            }
            // Without a line modifier the sequence is returned as given, unchanged and not copied.
            if (this.lineOrder == null)
            {
                return lines;
            }
            return this.lineOrder.Modify(lines);
        }

        /// <summary>Gets or sets an item reorderer.</summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures",
            Justification = "For maximum flexibility and type compatibility, nesting generic types is required.")]
        public IEnumerableModifier<IFlowItemInLine<TItem>> ItemOrder
        {
            get { return this.itemOrder; }
            set { this.itemOrder = value; }
        }

        /// <summary>
        /// Applies ItemOrder to one line's pieces, or returns them unchanged when no modifier is
        /// set.
        /// </summary>
        private IEnumerable<IFlowItemInLine<TItem>> ReorderItems(IEnumerable<IFlowItemInLine<TItem>> items)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }
            if (this.itemOrder == null)
            {
                return items;
            }
            return this.itemOrder.Modify(items);
        }
    }
}
