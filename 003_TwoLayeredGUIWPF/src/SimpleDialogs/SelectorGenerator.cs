/*
 * Shows a SelectorElementBase as a non-editable ComboBox whose Items collection is kept as an
 * ordered copy of the element's Items. The update manager fills the list first and then applies
 * the element's selected index. Element list notifications are mirrored either one item at a time
 * by index or by a full rebuild. SelectedIndex is synchronised in both directions: element changes
 * arrive through ProcessUpdate, and user selections come in through SelectionChanged.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.SimpleDialogs;

namespace TwoLayeredGUI.WPF.SimpleDialogs
{
    [DialogElementGeneratorAttribute(typeof(SelectorElementBase))]
    sealed class SelectorGenerator : WpfDialogElementGenerator
    {
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "This class gets instantiated by means of reflection.")]
        public SelectorGenerator(WpfDialogGenerator dialogGenerator)
            : base(dialogGenerator)
        {
        }



        protected override UpdateableLabeledElement<UIElement> CreateElement(BasicSettings basicSettings, DialogElement element, UIElement labelElement, LabeledElement<UIElement>[] childElements)
        {
            var selectorElement = (SelectorElementBase)element;

            // A non-editable combo box lets the user pick only from the items supplied by the
            // element.
            var comboBoxControl = new ComboBox()
            {
                IsEditable = false
            };

            // The minimum width follows AdjustedTallTextBoxWidth through a binding, as the other
            // input generators do.
            comboBoxControl.SetBinding(FrameworkElement.MinWidthProperty, new Binding
            {
                Path = new PropertyPath("AdjustedTallTextBoxWidth"),
                Source = basicSettings
            });

            var updateManager = new UpdateManager(selectorElement, comboBoxControl);

            return new UpdateableLabeledElement<UIElement>(updateManager, comboBoxControl, labelElement);
        }

        private sealed class UpdateManager : TypedDialogElementWpfUpdateManager<SelectorElementBase, ComboBox>
        {
            public UpdateManager(SelectorElementBase dialogElement, ComboBox control)
                : base(dialogElement, control)
            {
                // The list is filled before the index is applied, so the index refers to an item
                // that is already present. The handler is attached last, so this first assignment
                // is not written back to the element.
                this.RefreshList();
                control.SelectedIndex = dialogElement.SelectedIndex;
                control.SelectionChanged += this.SelectedItemChanged;
            }



            protected override void ProcessUpdate(NotificationInfo info)
            {
                // List notifications are checked first and return early, so they never reach the
                // property switch or the base class.
                if (info is ListChangeNotificationInfo listInfo)
                {
                    this.UpdateList(listInfo);
                    return;
                }
                else if (info is PropertyChangedNotificationInfo propertyInfo)
                    switch (propertyInfo.PropertyName)
                    {
                        case "SelectedIndex":
                            this.Control.SelectedIndex = (int)propertyInfo.NewValue;
                            return;
                    }
                base.ProcessUpdate(info);
            }

            /// <summary>
            /// Each single-item case relies on the control's Items matching the element's Items
            /// index for index. Insert and replace read the new item from the element at the
            /// notified index. Any Change value not listed here is ignored.
            /// </summary>
            [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily", Justification = "These casts do not happen sequentially, but alternatively in different cases.")]
            void UpdateList(ListChangeNotificationInfo info)
            {
                switch (info.Change)
                {
                    case ListChangeKind.ItemInserted:
                        {
                            var index = ((ListItemChangeNotificationInfo)info).Index;
                            this.Control.Items.Insert(index, this.DialogElement.Items[index]);
                            return;
                        }
                    case ListChangeKind.ItemRemoved:
                        // Only the index is needed, because the item itself no longer has to be
                        // looked up in the element.
                        this.Control.Items.RemoveAt(((ListItemChangeNotificationInfo)info).Index);
                        return;
                    case ListChangeKind.ItemReplaced:
                        {
                            var index = ((ListItemChangeNotificationInfo)info).Index;
                            this.Control.Items[index] = this.DialogElement.Items[index];
                            return;
                        }
                    case ListChangeKind.ListChanged:
                        this.RefreshList();
                        return;
                }
            }

            /// <summary>
            /// Rebuilds the whole list in the element's order. This is used for the first fill and
            /// for ListChanged notifications.
            /// </summary>
            private void RefreshList()
            {
                this.Control.Items.Clear();
                foreach (var item in this.DialogElement.Items)
                    this.Control.Items.Add(item);
            }

            void SelectedItemChanged(object sender, SelectionChangedEventArgs e)
            {
                // WPF reports -1 when nothing is selected, and that value is passed through
                // unchanged.
                this.DialogElement.SelectedIndex = this.Control.SelectedIndex;
            }
        }
    }
}
