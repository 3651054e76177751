namespace TwoLayeredGUI.FlowView
{
    using System;
    using System.Collections.Generic;

    /// <summary>Provides general utilities for flow management.</summary>
    public static class FlowUtilities
    {
        /// <summary>Returns a value that determines whether the specified item is complete, that is,
        /// if it covers all its parts.</summary>
        /// <typeparam name="TItem">The type of the flow items.</typeparam>
        /// <param name="item">The item to test for completeness.</param>
        /// <returns>True if the item is complete; false otherwise.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="item"/> is null.
        /// </exception>
        public static bool IsComplete<TItem>(this IFlowItemInLine<TItem> item) where TItem : class, IFlowItem
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            // Checks whether the run covers every part from 0 to PartCount - 1. A zero-part item,
            // with LastPart at -1, counts as complete.
            return item.FirstPart <= 0 && item.LastPart >= item.Item.PartCount - 1;
        }

        /// <summary>Gets the count of parts in this item.</summary>
        /// <typeparam name="TItem">The type of the flow items.</typeparam>
        /// <value>This is <see cref="IFlowItemInLine{TItem}.LastPart"/> minus <see
        /// cref="IFlowItemInLine{TItem}.FirstPart"/> plus one, or zero if the result is negative.
        /// </value>
        /// <param name="item">The item which the part count is obtained of.</param>
        /// <exception cref="ArgumentNullException"><paramref name="item"/> is null.
        /// </exception>
        public static int PartCount<TItem>(this IFlowItemInLine<TItem> item) where TItem : class, IFlowItem
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            // Example: FirstPart 2, LastPart 4 gives 3 parts. An inverted range gives 0, not a
            // negative count.
            return Math.Max(0, item.LastPart - item.FirstPart + 1);
        }

        /// <summary>Returns a view of the given items with indentations for each.</summary>
        /// <typeparam name="TItem">The type of items to flow.</typeparam>
        /// <param name="lines">The items for which to indent the lines.</param>
        /// <param name="lineIndentations">The indentations to be assigned to items.</param>
        /// <exception cref="ArgumentNullException"><paramref name="lines"/> is null.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="lineIndentations"/> is null.
        /// </exception>
        /// <returns>A view of the given items with indentations for each. Note that this collection
        /// is a translation of the original collection: modifications are not reflected back to the
        /// original collection.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Design",
            "CA1006:DoNotNestGenericTypesInMemberSignatures",
            Justification = "For maximum flexibility and type compatibility, nesting generic types is required.")]
        public static IEnumerable<IIndentedFlowLine<TItem>> WithIndentations<TItem>(
            this IEnumerable<IFlowLine<TItem>> lines,
            double[] lineIndentations)
            where TItem : class, IFlowItem
        {
            if (lines == null)
            {
                throw new ArgumentNullException("lines");
            }
            if (lineIndentations == null)
            {
                throw new ArgumentNullException("lineIndentations");
            }
            // This is an iterator, so the argument checks run only when enumeration begins, not
            // when the method is called.
            var lineIndex = 0;
            foreach (var line in lines)
            {
                yield return new IndentedFlowLine<TItem>(
                    line,
                    lineIndex < lineIndentations.Length ? lineIndentations[lineIndex] : 0.0);
                ++lineIndex;
            }
        }

        /// <summary>
        /// An immutable pairing of a line with its indentation. It wraps the line without copying
        /// the line's items.
        /// </summary>
        [Serializable]
        private class IndentedFlowLine<TItem> : IIndentedFlowLine<TItem> where TItem : class, IFlowItem
        {
            private readonly IFlowLine<TItem> line;
            private readonly double indentation;

            public IndentedFlowLine(IFlowLine<TItem> line, double indentation)
            {
                if (line == null)
                {
                    throw new ArgumentNullException("line");
                }

                this.line = line;
                this.indentation = indentation;
            }

            public IFlowLine<TItem> Line
            {
                get { return this.line; }
            }

            public double Indentation
            {
                get { return this.indentation; }
            }
        }
    }
}
