/*
 * Pairs a display title with a callback to run when the button is used; the constructor rejects
 * null for either, so Title and ExecuteAction always have values.
 */
using System;

namespace TwoLayeredGUI.Samples.SampleCore
{
    public class ExampleButton
    {
        private readonly string title;
        private readonly Action clickAction;
        public ExampleButton(string title, Action clickAction)
        {
            if (title == null)
                throw new ArgumentNullException("title");
            if (clickAction == null)
                throw new ArgumentNullException("clickAction");

            this.title = title;
            this.clickAction = clickAction;
        }

        public string Title { get { return title; } }

        public void ExecuteAction()
        {
            // Runs the callback synchronously, and any exception it throws passes to the caller.
            this.clickAction.Invoke();
        }
    }
}
