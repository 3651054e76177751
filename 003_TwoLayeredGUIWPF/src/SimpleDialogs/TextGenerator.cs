/*
 * Shows a TextElement as a read-only TextBlock. The update manager copies the element's Text once
 * when it is created, and again on every Text change notification. The text block cannot be
 * edited, so nothing flows back into the element.
 */
using System.Windows.Controls;
using System.Windows;
using TwoLayeredGUI.SimpleDialogs;
using TwoLayeredGUI.Graphics;
using System.Diagnostics.CodeAnalysis;

namespace TwoLayeredGUI.WPF.SimpleDialogs
{
    [DialogElementGeneratorAttribute(typeof(TextElement))]
    sealed class TextGenerator : WpfDialogElementGenerator
    {
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "This class gets instantiated by means of reflection.")]
        public TextGenerator(WpfDialogGenerator dialogGenerator)
            : base(dialogGenerator)
        {
        }



        protected override UpdateableLabeledElement<UIElement> CreateElement(BasicSettings basicSettings, DialogElement element, UIElement labelElement, LabeledElement<UIElement>[] childElements)
        {
            var textElement = (TextElement)element;

            var textBlock = new UpdateableTextBlock();

            // The manager is stored on the text block and also passed to the returned element, so
            // the control keeps a reference to its own manager.
            textBlock.UpdateManager = new UpdateManager(textElement, textBlock);
            return new UpdateableLabeledElement<UIElement>(textBlock.UpdateManager, textBlock, labelElement);
        }

        private sealed class UpdateManager : TypedDialogElementWpfUpdateManager<TextElement, TextBlock>
        {
            public UpdateManager(TextElement dialogElement, TextBlock control)
                : base(dialogElement, control)
            {
                control.Text = dialogElement.Text;
            }

            protected override void ProcessUpdate(NotificationInfo info)
            {
                if (info is PropertyChangedNotificationInfo propertyInfo)
                    switch (propertyInfo.PropertyName)
                    {
                        case "Text":
                            // The cast accepts null, which clears the displayed text, but it
                            // throws if NewValue is not a string.
                            this.Control.Text = (string)propertyInfo.NewValue;
                            return;
                    }
                base.ProcessUpdate(info);
            }
        }

        private sealed class UpdateableTextBlock : TextBlock
        {
            /// <summary>
            /// The null-forgiving initializer only silences the nullable warning. The property
            /// stays null until CreateElement assigns it right after construction.
            /// </summary>
            public DialogElementUpdateManager UpdateManager { get; set; } = null!;
        }
    }
}
