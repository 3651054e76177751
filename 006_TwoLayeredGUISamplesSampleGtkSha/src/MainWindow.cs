/*
 * Builds the Gtk# sample window: a notebook whose tabs hold two-column grids of buttons, each
 * button running one example from the sample core through the Gtk# dialogs, plus a flow view tab.
 * The flow view keeps its state in the window's fields. RefreshFlowItems makes random items, and
 * UpdateFlowItems asks the flow manager to place them for the area's current length and queues a
 * redraw. DrawFlowItems paints the placed items on each expose. Pointer motion picks the item
 * under the cursor, which is then drawn highlighted with its before and after rectangles outlined.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gtk;
using TwoLayeredGUI.FlowView;
using TwoLayeredGUI.Gtk;
using TwoLayeredGUI.Gtk.FileSystem;
using TwoLayeredGUI.Gtk.FlowView;
using TwoLayeredGUI.Gtk.Graphics;
using TwoLayeredGUI.Gtk.Wizard;
using TwoLayeredGUI.Samples.SampleCore;
using TwoLayeredGUI.Wizard;
using FlowItem = TwoLayeredGUI.Samples.SampleCore.Example.FlowItem;
using MessageBox = TwoLayeredGUI.Gtk.MessageBox;
using Person = TwoLayeredGUI.Samples.SampleCore.Example.Person;

namespace TwoLayeredGUI.Samples.SampleGtkSharpFrontend
{
    /// <summary>
    /// The sample's main window: one tab per kind of dialog, each with buttons that show the
    /// sample core's examples through the Gtk# front end.
    /// </summary>
    public class MainWindow : Window
    {
        /// <summary>
        /// Shared by the orientation and alignment radio buttons, UpdateFlowItems and
        /// DrawFlowItems, so a change to either setting takes effect at the next placement and is
        /// also read while drawing.
        /// </summary>
        private readonly FlowManager<FlowItem> flowManager = new FlowManager<FlowItem> { ItemSpacing = 2, LineSpacing = 3 };
        private readonly DrawingArea flowArea = new DrawingArea();
        /// <summary>
        /// The items from the last regeneration; null until RefreshFlowItems first runs, and while
        /// null UpdateFlowItems does nothing.
        /// </summary>
        private FlowItem[] flowItems;
        /// <summary>
        /// The last placement of flowItems; cleared on regeneration so that nothing stale is drawn
        /// or hit-tested before the new items are placed.
        /// </summary>
        private FlowItemWithPosition<FlowItem>[] flowItemsWithPositions;
        /// <summary>
        /// The placed item under the pointer, or null when the pointer is over no item or has left
        /// the area.
        /// </summary>
        private FlowItemWithPosition<FlowItem> selectedItem;

        public MainWindow() : base("Two-Layered GUI Toolkit Samples")
        {
            // Only the starting size; the window can still be resized, and resizing the flow area
            // places its items anew.
            SetDefaultSize(500, 350);
            var tabs = new Notebook();
            // Each tab is a grid of buttons; the lambdas run only on click, so each example's
            // settings are built afresh every time.
            tabs.AppendPageWithTitle(CreateButtonTable(
                new ExampleButton("Simple Message Box", () => MessageBox.Show(Example.GetHelloWorldMessage())),
                new ExampleButton("Question", () => MessageBox.Show(Example.GetConfirmationMessage())),
                new ExampleButton("Exception", () => MessageBox.Show(Example.GetExceptionMessage())),
                new ExampleButton("Exception as a Warning", () => MessageBox.Show(Example.GetExceptionWarning())),
                new ExampleButton("With many Buttons", () => MessageBox.Show(Example.GetMessageWithManyButtons())),
                new ExampleButton("Long message text", () => MessageBox.Show(Example.GetLongMessage())),
                new ExampleButton("Question with buttons on the side", () => MessageBox.Show(Example.GetConfirmationMessageWithButtonsOnSide()))), "MessageBox");
            tabs.AppendPageWithTitle(CreateButtonTable(
                new ExampleButton("Simple Input Box", () => ShowInputBox(Example.GetHelloWorldInput())),
                new ExampleButton("Several Fields", () => ShowInputBox(Example.GetNameInput())),
                new ExampleButton("Various Value Types", () => ShowInputBox(Example.GetMultiTypeInput())),
                new ExampleButton("Validated Values", () => ShowInputBox(Example.GetValidatedInput())),
                new ExampleButton("Multiple Fonts", () => ShowInputBox(Example.GetMultiFontInput())),
                new ExampleButton("Unique Values", () => ShowInputBox(Example.GetUniqueValuesInput())),
                new ExampleButton("Edit Commands", () => ShowInputBox(Example.GetEditCommandsInput(new GUIProvider())))), "InputBox");
            tabs.AppendPageWithTitle(CreateButtonTable(
                new ExampleButton("Without Details", () => ProgressDialog.Create(Example.GetProgressWithoutDetails()).ShowDialog<object>(Example.WorkWithProgress, null)),
                new ExampleButton("With Details", () => ProgressDialog.Create(Example.GetProgressWithDetails()).ShowDialog<object>(Example.WorkWithProgress, null)),
                // Show returns at once, and the window stays usable while the work runs.
                new ExampleButton("Non-modally", () => ProgressDialog.Create(Example.GetProgressWithDetails()).Show<object>(Example.WorkWithProgress, null)),
                new ExampleButton("With Button", ShowProgressWithButton)), "ProgressDialog");
            tabs.AppendPageWithTitle(CreateFlowViewTab(), "FlowView");
            // Hello World and Progress Page report whether the wizard completed; the Person result
            // is not shown.
            tabs.AppendPageWithTitle(CreateButtonTable(
                new ExampleButton("Hello World", () => ReportWizard(LaunchWizard(Example.GetHelloWorldWizard(), "", null))),
                new ExampleButton("Person", () => LaunchWizard(Example.GetPersonWizard(), new Person(), null)),
                new ExampleButton("Person List", ShowPersonListWizard),
                new ExampleButton("Progress Page", () => ReportWizard(LaunchWizard(Example.GetWorkingWizard(), new object(), "Progress Wizard")))), "Wizard");
            tabs.AppendPageWithTitle(CreateButtonTable(
                new ExampleButton("Open File Dialog", () => ShowPath(FileDialog.SelectFile(Example.GetOpenFileDialog()))),
                new ExampleButton("Save File Dialog", () => ShowPath(FileDialog.SelectFile(Example.GetSaveFileDialog()))),
                new ExampleButton("Open Files Dialog", () => ShowPaths(FileDialog.SelectFiles(Example.GetOpenFileDialog()))),
                new ExampleButton("Save Files Dialog", () => ShowPaths(FileDialog.SelectFiles(Example.GetSaveFileDialog()))),
                new ExampleButton("Select Directory Dialog", () => ShowPath(DirectoryDialog.SelectDirectory(Example.GetDirectoryDialog())))), "File System");
            tabs.AppendPageWithTitle(CreateButtonTable(
                new ExampleButton("Dialog Elements", () => Example.ShowPersonDialog(new GUIProvider())),
                new ExampleButton("Images", () => Example.ShowImagesDialog(new GUIProvider()))), "Simple Dialogs");
            Add(tabs);
        }

        /// <summary>
        /// Returning true marks the delete event as handled, so Gtk does not go on to destroy the
        /// window.
        /// </summary>
        protected override bool OnDeleteEvent(Gdk.Event evnt)
        {
            // Closing only hides the window; Program ends the application when it is hidden.
            Hide();
            return true;
        }

        /// <summary>
        /// Lays out the buttons two per row, left to right, in a homogeneous table whose cells all
        /// share one size. Rows are (n + 1) / 2, so seven buttons give four rows with the last
        /// right cell empty; button i goes to column i % 2, row i / 2, e.g. button 4 at column 0,
        /// row 2.
        /// </summary>
        private static Widget CreateButtonTable(params ExampleButton[] buttons)
        {
            const uint COLUMNS = 2;
            var table = new Table((uint)(buttons.Length + 1) / COLUMNS, COLUMNS, true);
            for (uint i = 0; i < buttons.Length; i++)
            {
                // Copied into a local declared inside the loop so each Clicked handler keeps its
                // own button; the loop counter is one variable shared by all iterations.
                ExampleButton description = buttons[i];
                var button = new Button(description.Title);
                button.Clicked += (sender, e) => description.ExecuteAction();
                table.AttachInCell(button, i % COLUMNS, i / COLUMNS, GtkUtilities.AllAttachOptions, GtkUtilities.AllAttachOptions, 2);
            }
            return table;
        }

        #region Input, progress and file system

        /// <summary>
        /// The values written to the out parameter are not used; only the dialog is shown.
        /// </summary>
        private static void ShowInputBox(ValueInput.InputBoxSettings settings)
        {
            object[] values;
            InputBox.Show(settings, out values);
        }

        private static void ShowProgressWithButton()
        {
            // The handler is attached before ShowDialog so that it is in place when the dialog
            // closes.
            IProgressDialogController ctrl = ProgressDialog.Create(Example.GetProgressWithButton());
            // Reports whether the work ran to the end or was canceled once the dialog closes.
            ctrl.ProgressDialogClosed += (s, ea) => MessageBox.Show("The operation was " + (ea.Completed ? "completed" : "canceled") + ".");
            ctrl.ShowDialog<object>(Example.WorkWithProgress, null);
        }

        /// <summary>
        /// A null path shows nothing; any other path is shown in a message box.
        /// </summary>
        private static void ShowPath(string path)
        {
            if (path != null)
                MessageBox.Show(path);
        }

        /// <summary>
        /// Null shows nothing; an empty array shows a single dash, otherwise the paths are shown
        /// one per line.
        /// </summary>
        private static void ShowPaths(string[] paths)
        {
            if (paths != null)
                MessageBox.Show(paths.Length > 0 ? string.Join("\n", paths) : "-");
        }

        #endregion

        #region Wizards

        /// <summary>
        /// The dialog is disposed as soon as the wizard run ends, and the run's boolean result is
        /// passed on; a null title becomes an empty one. The settings object is handed to the
        /// wizard, so a caller that keeps a reference can read it afterwards.
        /// </summary>
        private static bool LaunchWizard<TSettings>(IRunnableWizard<TSettings> wizard, TSettings settings, string title) where TSettings : class
        {
            using (var dialog = new WizardDialog<TSettings> { Title = title ?? "", SideBarBackground = new WizardSideBarPainter() })
                return dialog.LaunchWizard(wizard, settings);
        }

        private static void ReportWizard(bool completed)
        {
            MessageBox.Show(completed ? "Wizard completed." : "Wizard canceled.");
        }

        private static void ShowPersonListWizard()
        {
            var persons = new List<Person>();
            // The wizard fills this same list, so its count reflects what was entered.
            if (LaunchWizard<IList<Person>>(Example.GetPersonListWizard(), persons, null))
                MessageBox.ShowInformation("{0} person(s) were defined.", persons.Count);
        }

        /// <summary>
        /// Paints the wizard side bar with a vertical gradient between the two given colours, then
        /// draws the embedded logo near its top.
        /// </summary>
        private class WizardSideBarPainter : GradientBackgroundPainter<IWizardPage>
        {
            public WizardSideBarPainter()
                : base(new Gdk.Color(240, 248, 255), new Gdk.Color(0, 0, 128), TwoLayeredGUI.Graphics.Orientation.Vertical)
            {
            }

            public override void FillRectangle(Gdk.Drawable drawable, Gdk.GC gc, Gdk.Rectangle rect, IWizardPage element)
            {
                base.FillRectangle(drawable, gc, rect, element);
                // The logo is loaded from the assembly's embedded resource on every paint and
                // disposed right after drawing. Example: a 160-pixel bar and a 100-pixel logo give
                // an offset of 30, so the logo lands at (X + 30, Y + 30); a logo wider than the
                // bar gives a negative offset and starts left of and above it.
                using (var logo = new Gdk.Pixbuf(typeof(MainWindow).Assembly, "TLGWizardLogo"))
                {
                    // The horizontal centring offset is also the top margin.
                    int offset = (rect.Width - logo.Width) / 2;
                    drawable.DrawPixbuf(gc, logo, 0, 0, rect.X + offset, rect.Y + offset, logo.Width, logo.Height, Gdk.RgbDither.None, 0, 0);
                }
            }
        }

        #endregion

        #region Flow view

        /// <summary>
        /// Builds the flow view tab: orientation radio buttons on top, the drawing area and the
        /// alignment choice side by side in a splitter, and a regenerate button below. The radio
        /// handlers change flowManager and place the items again at once.
        /// </summary>
        private Widget CreateFlowViewTab()
        {
            var horizontal = new RadioButton("Flow horizontally");
            var vertical = new RadioButton(horizontal, "Flow vertically");
            // Only the horizontal button has a handler: toggling either button of the pair toggles
            // this one too, and its Active state tells which orientation was chosen.
            horizontal.Toggled += (sender, e) =>
            {
                flowManager.Orientation = horizontal.Active ? FlowOrientation.Horizontal : FlowOrientation.Vertical;
                UpdateFlowItems();
            };
            var start = new RadioButton("Start");
            var alignmentBox = new VBox();
            alignmentBox.PackStart(start, false, false, 0);
            // The Start button is created and packed before the loop so the other buttons can join
            // its group; the loop reuses it for FlowAlignment.Start instead of making a second
            // one.
            foreach (var alignment in new[] { FlowAlignment.Start, FlowAlignment.Center, FlowAlignment.End })
            {
                var button = alignment == FlowAlignment.Start ? start : new RadioButton(start, alignment.ToString());
                if (button != start)
                    alignmentBox.PackStart(button, false, false, 0);
                button.Toggled += (sender, e) =>
                {
                    // Toggled fires on the button being cleared as well as on the one being set,
                    // so checking Active keeps the cleared button from applying its alignment.
                    if (button.Active)
                    {
                        flowManager.Alignment = alignment;
                        UpdateFlowItems();
                    }
                };
            }
            // The collection initializer adds the box to the frame through its Add method.
            var alignmentFrame = new Frame("Alignment") { alignmentBox };

            // A drawing area gets pointer motion and leave events only once they are added to its
            // event mask, and the two handlers below depend on them.
            flowArea.AddEvents((int)(Gdk.EventMask.PointerMotionMask | Gdk.EventMask.LeaveNotifyMask));
            flowArea.ExposeEvent += (sender, e) => DrawFlowItems();
            flowArea.SizeAllocated += (sender, e) => UpdateFlowItems();
            // Takes the first placed item whose complete rectangle contains the pointer, with the
            // event coordinates cut to integers; before the first placement, or over no item, the
            // selection is cleared.
            flowArea.MotionNotifyEvent += (sender, e) => SelectFlowItem(flowItemsWithPositions == null ? null
                : flowItemsWithPositions.FirstOrDefault(item => item.GetCompleteRectangle().Contains((int)e.Event.X, (int)e.Event.Y)));
            flowArea.LeaveNotifyEvent += (sender, e) => SelectFlowItem(null);

            // The splitter resizes the flow area, which places the items anew.
            var splitter = new HPaned { Position = 250 };
            splitter.Pack1(flowArea, true, true);
            splitter.Pack2(alignmentFrame, false, true);
            var regenerate = new Button("Regenerate Flow Items");
            regenerate.Clicked += (sender, e) => RefreshFlowItems();

            var orientationBox = new HBox();
            orientationBox.PackStart(horizontal, false, false, 0);
            orientationBox.PackStart(vertical, false, false, 0);
            var result = new VBox();
            result.PackStart(orientationBox, false, false, 0);
            result.PackStart(splitter, true, true, 0);
            result.PackStart(regenerate, false, false, 0);
            // The items are made now, but if the area has no size yet UpdateFlowItems skips them
            // and the first SizeAllocated places them.
            RefreshFlowItems();
            return result;
        }

        private void RefreshFlowItems()
        {
            flowItems = Example.CreateRandomFlowItems();
            // Cleared so that the expose handler draws nothing stale if the placement below is
            // skipped for lack of size.
            flowItemsWithPositions = null;
            UpdateFlowItems();
        }

        private void UpdateFlowItems()
        {
            // Placement waits until items exist and the area has been given a width above 1 pixel.
            if (flowItems == null || flowArea.Allocation.Width <= 1)
                return;
            // The available length is the area's width for horizontal flow and its height for
            // vertical flow.
            var length = flowManager.Orientation == FlowOrientation.Horizontal ? flowArea.Allocation.Width : flowArea.Allocation.Height;
            // The size provider turns each item's parts into a length along the flow and a size
            // across it; the result replaces the previous placement, and the queued redraw shows
            // it.
            flowItemsWithPositions = flowManager.PlaceItems(length, new FlowSizeProvider(flowManager), flowItems);
            flowArea.QueueDraw();
        }

        private void SelectFlowItem(FlowItemWithPosition<FlowItem> item)
        {
            // Redraws only when the item under the pointer changes, not on every motion event.
            if (item != selectedItem)
            {
                selectedItem = item;
                flowArea.QueueDraw();
            }
        }

        private void DrawFlowItems()
        {
            if (flowItemsWithPositions == null)
                return;
            // Paints on each expose: a white background, then each placed item's rectangle in
            // yellow, or green when selected, its parts, and for the selected item outlines of its
            // before and after rectangles.
            using (var context = Gdk.CairoHelper.Create(flowArea.GdkWindow))
            {
                context.SetSourceRGB(1, 1, 1);
                context.Paint();
                foreach (var item in flowItemsWithPositions)
                {
                    Gdk.Rectangle rect = item.GetRectangle();
                    bool selected = item == selectedItem;
                    context.SetSourceRGB(selected ? 0 : 1, 1, 0);
                    context.Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
                    context.Fill();
                    // Parts sit end to end along the flow axis, in alternating colours.
                    int position = 2;
                    // Starts at 2 to match the 4 pixels GetItemMinLength adds, two on each side.
                    // In vertical flow a part's Width runs downwards and its Height across, so the
                    // rectangle swaps them while position still advances by Width. Example:
                    // horizontal parts of width 10 and 20 cover x offsets 2 to 12 and 12 to 32
                    // inside the item.
                    for (int part = item.Item.FirstPart; part <= item.Item.LastPart; ++part)
                    {
                        var size = item.Item.Item[part];
                        context.SetSourceRGB(0, part % 2 == 0 ? 1 : 0.8, 1);
                        if (flowManager.Orientation == FlowOrientation.Horizontal)
                            context.Rectangle(rect.X + position, rect.Y + 2, size.Width, size.Height);
                        else
                            context.Rectangle(rect.X + 2, rect.Y + position, size.Height, size.Width);
                        context.Fill();
                        position += size.Width;
                    }
                    if (selected)
                    {
                        // Each outline is inset by half a pixel and shrunk by one; the before
                        // rectangle is outlined in blue and the after rectangle in red.
                        foreach (var area in new[] { Tuple.Create(item.GetBeforeRectangle(), 0.0, 0.0, 1.0), Tuple.Create(item.GetAfterRectangle(), 1.0, 0.0, 0.0) })
                        {
                            context.SetSourceRGB(area.Item2, area.Item3, area.Item4);
                            context.Rectangle(area.Item1.X + 0.5, area.Item1.Y + 0.5, area.Item1.Width - 1, area.Item1.Height - 1);
                            context.Stroke();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Measures items for the flow manager in pixels: along the flow an item needs its parts'
        /// widths end to end, across it the tallest part, each plus 4 for the 2-pixel border on
        /// both sides that DrawFlowItems leaves.
        /// </summary>
        private class FlowSizeProvider : IFlowSizeProvider<FlowItem>
        {
            private readonly FlowManager<FlowItem> flowManager;

            public FlowSizeProvider(FlowManager<FlowItem> flowManager)
            {
                this.flowManager = flowManager;
            }

            /// <summary>
            /// Nothing needs to be set up or released around a round of measuring.
            /// </summary>
            public void BeginMeasuring()
            {
            }

            public void EndMeasuring()
            {
            }

            public double GetItemMinLength(FlowItem item, int firstPart, int lastPart)
            {
                // Example: parts with widths 10 and 20 need 4 + 10 + 20 = 34; a range with no
                // parts needs only 4.
                int sum = 4;
                for (int part = firstPart; part <= lastPart; ++part)
                    sum += item[part].Width;
                return sum;
            }

            public double GetItemMinSizeInLine(FlowItem item, int firstPart, int lastPart)
            {
                // Example: parts with heights 8 and 12 need 12 + 4 = 16.
                int size = 0;
                for (int part = firstPart; part <= lastPart; ++part)
                    size = Math.Max(size, item[part].Height);
                return size + 4;
            }
        }

        #endregion
    }
}
