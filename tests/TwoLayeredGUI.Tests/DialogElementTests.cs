/*
 * Checks that a selector drops its selection when the selected item is removed, and that it
 * rejects an index past its last item.
 */
using System;
using TwoLayeredGUI.SimpleDialogs;
using Xunit;

namespace TwoLayeredGUI.Tests
{
    public class DialogElementTests
    {
        [Fact]
        public void SelectorClearsTheSelectionOfARemovedItemAndRefusesIndicesPastTheEnd()
        {
            var selector = new SelectorElement(1, 2, 3) { SelectedIndex = 2 };
            selector.Items.RemoveAt(2);
            Assert.Equal(-1, selector.SelectedIndex);

            selector.SelectedIndex = 1;
            // After one of three items is removed, only indices 0 and 1 remain, so 2 is past the
            // end.
            Assert.Throws<ArgumentOutOfRangeException>(() => selector.SelectedIndex = 2);
        }
    }
}
