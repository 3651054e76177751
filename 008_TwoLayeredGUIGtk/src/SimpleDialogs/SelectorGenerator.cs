    /*
     * Builds a combo box for a SelectorElementBase and mirrors both its item list and its selected
     * index. The element's items are copied into a list store that the combo box shows through a
     * text cell renderer. List change notifications are replayed on that store item by item, or by
     * a full rebuild. Selection flows both ways: SelectedIndex notifications set the combo box,
     * and the combo box's Changed signal writes the active index back.
     */
    using System;
    using TwoLayeredGUI.Graphics;
    using TwoLayeredGUI.SimpleDialogs;

    namespace TwoLayeredGUI.Gtk.SimpleDialogs
    {
        using Gtk = global::Gtk;

        [DialogElementGeneratorAttribute(typeof(SelectorElementBase))]
        internal sealed class SelectorGenerator : GtkDialogElementGenerator
        {
            public SelectorGenerator(GtkDialogGenerator dialogGenerator)
                : base(dialogGenerator)
            {
            }

            protected override UpdateableLabeledElement<Gtk.Widget> CreateElement(
                BasicSettings basicSettings,
                DialogElement element,
                Gtk.Widget labelElement,
                LabeledElement<Gtk.Widget>[] childElements)
            {
                var selectElement = (SelectorElementBase)element;

                // Create the backing store for the combo box and build the combo box
                var labelListStore = new TypedListStore<object>();
                var comboBox = new Gtk.ComboBox(labelListStore);
                var cellRenderer = new Gtk.CellRendererText();
                comboBox.PackStart(cellRenderer, true);
                // The renderer takes its text from column 1 of the store.
                comboBox.AddAttribute(cellRenderer, "text", 1);
                // Only the width is fixed, to the adjusted tall text box width; the current height
                // request is kept.
                comboBox.SetSizeRequest(
                    Convert.ToInt32(basicSettings.AdjustedTallTextBoxWidth), comboBox.HeightRequest);

                var updateManager = new UpdateManager(selectElement, comboBox, labelListStore);

                return new UpdateableLabeledElement<Gtk.Widget>(updateManager, comboBox, labelElement);
            }

            private sealed class UpdateManager : TypedDialogElementGtkUpdateManager<SelectorElementBase, Gtk.ComboBox>
            {
                private readonly TypedListStore<object> items;

                // constructor registers for events
                public UpdateManager(
                    SelectorElementBase dialogElement,
                    Gtk.ComboBox widget,
                    TypedListStore<object> items)
                    : base(dialogElement, widget)
                {
                    if (items == null) {
                        throw new ArgumentNullException("itms");
                    }
                    this.items = items;

                    // initialize values
                    this.RefreshList();
                    widget.Active = this.DialogElement.SelectedIndex;

                    // register for events
                    widget.Changed += this.SelectedItemChanged;
                }

                protected override void ProcessUpdate(NotificationInfo notificationInfo)
                {
                    // List change notifications are checked first and handled entirely by
                    // UpdateList.
                    var listChangeInfo = notificationInfo as ListChangeNotificationInfo;
                    if (listChangeInfo != null) {
                        this.UpdateList(listChangeInfo);
                        return;
                    }

                    var propChangedInfo = notificationInfo as PropertyChangedNotificationInfo;
                    if (propChangedInfo != null) {
                        switch (propChangedInfo.PropertyName) {
                            case "SelectedIndex":
                                // An index of -1 clears the combo box selection.
                                this.Widget.Active = (int)propChangedInfo.NewValue;
                                return;
                        }
                    }

                    base.ProcessUpdate(notificationInfo);
                }

                private void UpdateList(ListChangeNotificationInfo info)
                {
                    switch (info.Change) {
                        case ListChangeKind.ItemInserted: {
                                // The element's list already holds the new item, so it is read
                                // back at the reported index and inserted at the same position.
                                int pos = ((ListItemChangeNotificationInfo)info).Index;
                                var wrapper = (IImmutableArray<object>)this.DialogElement.Items;
                                this.items.InsertValue(pos, wrapper[pos]);
                                return;
                            }

                        case ListChangeKind.ItemRemoved: {
                                this.items.Values.RemoveAt(((ListItemChangeNotificationInfo)info).Index);
                                return;
                            }

                        case ListChangeKind.ItemReplaced: {
                                int pos = ((ListItemChangeNotificationInfo)info).Index;
                                var wrapper = (IImmutableArray<object>)this.DialogElement.Items;
                                // A replacement is done as a removal followed by an insertion at
                                // the same index, so all other rows keep their positions.
                                this.items.Values.RemoveAt(pos);
                                this.items.Values.Insert(pos, wrapper[pos]);
                                return;
                            }

                        case ListChangeKind.ListChanged:
                            // A whole-list change clears the store and copies every item again;
                            // change kinds not listed here are ignored.
                            this.RefreshList();
                            return;
                    }
                }

                private void RefreshList()
                {
                    this.items.Clear();
                    foreach (var item in (IImmutableArray<object>)this.DialogElement.Items) {
                        this.items.AddValue(item);
                    }
                }

                private void SelectedItemChanged(object sender, EventArgs e)
                {
                    // Active is -1 when the combo box has no selection, and that value is stored
                    // unchanged.
                    this.DialogElement.SelectedIndex = this.Widget.Active;
                }
            }
        }
    }
