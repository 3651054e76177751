/*
 * Tests the flow manager's line breaking and placement with items built from part sizes. The
 * nested size provider measures a run of parts as the sum of their widths and the largest of their
 * heights, and Item builds an item whose parts are all 10 high. The tests check wrapping, the
 * splitting of an item's parts over lines, forced breaks, alignment and vertical flow against
 * positions worked out by hand.
 */
using System.Linq;
using TwoLayeredGUI.FlowView;
using TwoLayeredGUI.Samples.SampleCore;
using Xunit;

namespace TwoLayeredGUI.Tests
{
    public class FlowManagerTests
    {
        /// <summary>
        /// Measures a run of parts as their summed widths and their tallest height.
        /// </summary>
        private sealed class PartSizeProvider : IFlowSizeProvider<Example.FlowItem>
        {
            public void BeginMeasuring() { }

            public void EndMeasuring() { }

            public double GetItemMinLength(Example.FlowItem item, int firstPart, int lastPart)
            {
                // Example: parts 0 to 1 of widths 30, 30 and 30 measure 60.
                return Enumerable.Range(firstPart, lastPart - firstPart + 1).Sum(i => item[i].Width);
            }

            public double GetItemMinSizeInLine(Example.FlowItem item, int firstPart, int lastPart)
            {
                return Enumerable.Range(firstPart, lastPart - firstPart + 1).Max(i => item[i].Height);
            }
        }

        private static Example.FlowItem Item(int index, params int[] widths)
        {
            // Every part gets the given width and a fixed height of 10.
            return new Example.FlowItem(widths.Select(w => new Example.FlowItemPartSize(w, 10)).ToArray(), index);
        }

        [Fact]
        public void ItemsWrapOntoANewLineWhenTheyNoLongerFit()
        {
            var manager = new FlowManager<Example.FlowItem> { ItemSpacing = 10, LineSpacing = 5 };
            var placed = manager.PlaceItems(100, new PartSizeProvider(), new[] { Item(0, 40), Item(1, 40), Item(2, 40) });

            // With width 100 and spacing 10, the first two items sit at 0 and 50 and end at 90. A
            // third would need 100 + 40, so it wraps to x = 0.
            Assert.Equal(new double[] { 0, 50, 0 }, placed.Select(p => p.X));
            // The second line starts at the first line's height of 10 plus the line spacing of 5.
            Assert.Equal(new double[] { 0, 0, 15 }, placed.Select(p => p.Y));
            // The item's cell runs from the start to its right neighbour and splits at its middle.
            Assert.Equal(0, placed[0].CompleteX);
            // AfterX is 20, half of the 40-wide first item.
            Assert.Equal(20, placed[0].AfterX);
            // The last item on a line has no right neighbour, so its cell reaches the full width
            // of 100.
            Assert.Equal(100, placed[1].CompleteX + placed[1].CompleteWidth);
        }

        [Fact]
        public void ItemsOfSeveralPartsSplitAcrossLines()
        {
            // Width 70 fits two 30-wide parts (60) but not three (90), so the item breaks after
            // part 1.
            var lines = new FlowManager<Example.FlowItem>().MakeLines(70, new PartSizeProvider(), new[] { Item(0, 30, 30, 30) });

            Assert.Equal(2, lines.LineCount);
            Assert.Equal(0, lines[0][0].FirstPart);
            Assert.Equal(1, lines[0][0].LastPart);
            Assert.Equal(2, lines[1][0].FirstPart);
        }

        [Fact]
        public void ForcedBreaksStartNewLinesWithoutEmptyOnes()
        {
            var second = Item(1, 10);
            second.ForceLineBreakBefore = true;
            var third = Item(2, 10);
            third.ForceLineBreakAfter = true;
            var lines = new FlowManager<Example.FlowItem>().MakeLines(1000, new PartSizeProvider(), new[] { Item(0, 10), second, third });

            // The break before the second item and the one after the third give the lines {0} and
            // {1, 2}. The break after the last item adds no empty third line.
            Assert.Equal(2, lines.LineCount);
            Assert.Equal(2, lines[1].ItemCount);
        }

        [Theory]
        [InlineData(FlowAlignment.Start, 0)]
        [InlineData(FlowAlignment.Center, 30)]
        [InlineData(FlowAlignment.End, 60)]
        public void AlignmentIndentsEachLineByItsFreeSpace(FlowAlignment alignment, double indentation)
        {
            var manager = new FlowManager<Example.FlowItem> { Alignment = alignment };
            var placed = manager.PlaceItems(100, new PartSizeProvider(), new[] { Item(0, 40) });

            // The free space is 100 - 40 = 60, and centering puts half of it, 30, before the item.
            Assert.Equal(indentation, placed[0].X);
        }

        [Fact]
        public void VerticalFlowRunsItemsDownwardsAndLinesSideways()
        {
            var manager = new FlowManager<Example.FlowItem> { Orientation = FlowOrientation.Vertical, ItemSpacing = 10 };
            var placed = manager.PlaceItems(100, new PartSizeProvider(), new[] { Item(0, 40), Item(1, 40), Item(2, 40) });

            // Here the items run along Y: 0, then 50, then a wrap back to 0.
            Assert.Equal(new double[] { 0, 50, 0 }, placed.Select(p => p.Y));
            // The new line sits at X = 10, the first line's thickness of 10, since no line spacing
            // is set.
            Assert.Equal(new double[] { 0, 0, 10 }, placed.Select(p => p.X));
            Assert.Equal(40, placed[0].Height);
            // Width and height swap, so the part's width of 40 becomes the length along the flow.
            Assert.Equal(10, placed[0].Width);
        }
    }
}
