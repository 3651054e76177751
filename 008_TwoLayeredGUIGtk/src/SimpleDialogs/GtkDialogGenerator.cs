    using System;
    using TwoLayeredGUI.Graphics;
    using TwoLayeredGUI.SimpleDialogs;

    namespace TwoLayeredGUI.Gtk.SimpleDialogs
    {
        using Gtk = global::Gtk;

        /// <summary>
        /// Generates Gtk# dialogs.
        /// </summary>
        [CLSCompliant(false)]
        public class GtkDialogGenerator : DialogGenerator<Gtk.Widget>
        {
            /// <summary>
            /// Creates a dialog generator and registers all generators declared in the TwoLayeredGUI.GtkSharp assembly.
            /// </summary>
            public GtkDialogGenerator() : this(true)
            {
            }

            /// <summary>
            /// Creates a dialog generator and optionally registers all generators declared in the TwoLayeredGUI.GtkSharp assembly.
            /// </summary>
            /// <param name="registerDefaultGenerators"><c>true</c> if the dialog element generators and the labels generators included within the library should be used; otherwise <c>false</c>.</param>
            public GtkDialogGenerator(bool registerDefaultGenerators)
            {
                // auto-register all generators contained in this assembly
                if (registerDefaultGenerators) {
                    var thisAssembly = typeof(GtkDialogGenerator).Assembly;
                    base.RegisterAllDialogElementGenerators(thisAssembly);
                    base.RegisterAllLabelGenerators(thisAssembly);
                }
            }

            /// <summary>
            /// Wraps sthe label.
            /// This has no effect in the original library, but in Gtk# it's required so we have a widget to update later on.
            /// For details see <see cref="UpdateLabel"/> below.
            /// </summary>
            /// <returns>the widget that will be displayed.</returns>
            protected override Gtk.Widget CreateLabelWrapper()
            {
                // An alignment that fills all of its space, used as a one-child slot whose label
                // can be swapped later.
                return new Gtk.Alignment(0.5f, 0.5f, 1.0f, 1.0f);
            }

            /// <summary>
            /// Updates the wrapper to show a new label element.
            /// This is required since Gtk# prohibits putting a widget inside two containers wich can only take one child "fair and square".
            /// Unlike WPF, which allows elements to be child to multiple containers, but of only one of this type (e.g. there might be five
            /// 'ContentPresenter' holding items, but only one Label.
            /// So we need a wrapper for situations in which the label layout is recalculated after initialization of the widget hierarchy.
            /// <see cref="LabelContainer"/>
            /// </summary>
            /// <param name="labelElementWrapper">the widget returned by <see cref="CreateLabelWrapper"/> before.</param>
            /// <param name="newLabelElement">the new label element.</param>
            protected override void UpdateLabel(Gtk.Widget labelElementWrapper, Gtk.Widget newLabelElement)
            {
                // The wrapper always comes from CreateLabelWrapper, so it is always a Gtk.Bin.
                var container = (Gtk.Bin)labelElementWrapper;
                if (container.Child != null) {
                    var oldChild = container.Child;
                    // The old label must be removed before a new one is added, because a Bin takes
                    // a single child; it is disposed here because nothing else holds it.
                    container.Remove(oldChild);
                    GtkUtilities.DisposeWidget(oldChild);
                }

                // A null label leaves the wrapper empty.
                if (newLabelElement != null) {
                    container.Add(newLabelElement);
                }
            }

            /// <summary>
            /// Gets default basic settings to use.
            /// </summary>
            protected override BasicSettings DefaultBasicSettings
            {
                get
                {
                    return GtkUtilities.DefaultBasicSettings;
                }
            }

            // this class wraps the label in a container widget.
            // this is needed in because Gtk# permits widgets only having one parent. WPF permits multiple, but it still
            // does some layouting work every time a label is added (see LabelGroup.Add in SimpleDialogs library),
            // which is why we cannot simply generate new widgets every time.
            // we cannot update on an element-by-element basis because of the event handling stuff...
            // it's needed because the dialog is visible at a later time, so the contents of the dialog would be recreated after the window is displayed.
            private sealed class LabelContainer : Gtk.Bin
            {
                public LabelContainer()
                {
                    // NoWindow makes the container draw into its parent's window rather than its
                    // own.
                    this.WidgetFlags |= Gtk.WidgetFlags.NoWindow;
                }

                public LabelContainer(IntPtr raw) : base(raw)
                {
                    this.WidgetFlags |= Gtk.WidgetFlags.NoWindow;
                }

                protected override void OnSizeRequested(ref Gtk.Requisition requisition)
                {
                    var child = this.Child;
                    if (child != null) {
                        child.Requisition = requisition;
                        // The container asks for exactly the size of its child, or keeps the
                        // incoming requisition when it is empty.
                        requisition = child.SizeRequest();
                    }
                    // Note: forcing width is necessary since the wrapper widget is the one used as table cell,
                    // its requisition width/height is used to calculate all table widths and heights.
                    this.SetSizeRequest(requisition.Width, requisition.Height);
                }

                protected override void OnSizeAllocated(Gdk.Rectangle allocation)
                {
                    var child = this.Child;
                    if (child != null) {
                        // The child gets the full width but only its requested height, centred
                        // vertically; for example, allocation height 30 and child height 20 give a
                        // top offset of 5.
                        child.Allocation = new Gdk.Rectangle(
                            allocation.Left,
                            allocation.Top + (allocation.Height - child.Requisition.Height) / 2,
                            allocation.Width,
                            child.Requisition.Height);
                    }
                    base.OnSizeAllocated(allocation);
                }
            }
        }
    }
