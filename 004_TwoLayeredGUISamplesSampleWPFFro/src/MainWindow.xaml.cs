/*
 * Hosts a set of demo dialogs and a flow-layout demo in one window. The constructor fills six tab
 * pages with two-column grids of buttons, and each button runs a parameterless handler that opens
 * a message box, input box, progress dialog, wizard, file dialog or simple dialog built by
 * Example. The flow part takes a random item set from Example, has the shared flowManager place it
 * along the canvas's available length using FlowSizeProvider, and draws the result on either the
 * horizontal or the vertical canvas. Hovering an item shows two outline rectangles from its
 * placement data. Orientation changes, alignment changes, canvas resizes and regeneration all end
 * in UpdateFlowItems, which re-runs the placement.
 */
namespace TwoLayeredGUI.Samples.SampleWPFFrontend
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using System.Windows.Threading;

    using TwoLayeredGUI.Samples.SampleCore;
    using TwoLayeredGUI.Samples.SampleWPFFrontend.FlowViewTypes;
    using TwoLayeredGUI.ValueInput;
    using TwoLayeredGUI.ValueInput.Validators;
    using TwoLayeredGUI.FlowView;
    using TwoLayeredGUI.Wizard;
    using TwoLayeredGUI.WPF;
    using TwoLayeredGUI.WPF.FileSystem;
    using TwoLayeredGUI.WPF.Wizard;

    using MessageBox = TwoLayeredGUI.WPF.MessageBox;
    using Orientation = TwoLayeredGUI.FlowView.FlowOrientation;

    public partial class MainWindow : Window
    {
        /// <summary>
        /// Defaults to Start. Both alignment option panels bind two-way to this property, so they
        /// always show the same choice, and every change reaches FlowAlignmentChanged.
        /// </summary>
        public static readonly DependencyProperty FlowAlignmentProperty =
            DependencyProperty.Register("FlowAlignment", typeof(FlowAlignment), typeof(MainWindow), new PropertyMetadata(FlowAlignment.Start, FlowAlignmentChanged));

        /// <summary>
        /// One layout engine is shared by both canvases. Its Orientation and Alignment are changed
        /// elsewhere in this class, and PlaceItems reads them on every re-layout.
        /// </summary>
        private readonly FlowManager<Example.FlowItem> flowManager =
            new FlowManager<Example.FlowItem>
            {
                ItemSpacing = 2d,
                LineSpacing = 3d
            };

        /// <summary>
        /// A single instance is reused on every re-layout. With hit testing off, the outline drawn
        /// over the items does not take mouse events away from them.
        /// </summary>
        private readonly FrameworkElement beforeFlowItemRect = new Rectangle
        {
            IsHitTestVisible = false,
            Stroke = Brushes.DarkBlue,
            StrokeThickness = 1d
        };

        /// <summary>
        /// Paired with beforeFlowItemRect and handled the same way, but it outlines the item's
        /// After* area in red.
        /// </summary>
        private readonly FrameworkElement afterFlowItemRect = new Rectangle
        {
            IsHitTestVisible = false,
            Stroke = Brushes.Red,
            StrokeThickness = 1d
        };

        /// <summary>
        /// Stays null until RefreshFlowItems runs. While it is null, UpdateFlowItems does nothing.
        /// </summary>
        private Example.FlowItem[] flowItems;
        /// <summary>
        /// Result of the last placement. It is reset to null when a new item set is generated.
        /// </summary>
        private FlowItemWithPosition<Example.FlowItem>[] flowItemsWithPositions;

        public MainWindow()
        {
            // Must run first, because the tab pages and flow controls used below are created by
            // it.
            InitializeComponent();

            // Each ExampleButton pairs a caption with a handler. CreateButtonPanel turns the list
            // into a grid of buttons.
            this.tpMessageBox.Content = CreateButtonPanel(
                new ExampleButton("Simple Message Box", this.bSimpleMessageBoxClick),
                new ExampleButton("Question", this.bQuestionClick),
                new ExampleButton("Exception", this.bExceptionClick),
                new ExampleButton("Exception as a Warning", this.bExceptionAsWarningClick),
                new ExampleButton("With many Buttons", this.bWithManyButtonsClick),
                new ExampleButton("Long message text", this.bLongMessageClick),
                new ExampleButton("Question with buttons on the side", this.bQuestionWithButtonsOnSideClick));

            this.tpInputBox.Content = CreateButtonPanel(
                new ExampleButton("Simple Input Box", this.bSimpleInputBoxClick),
                new ExampleButton("Several Fields", this.bSeveralFieldsInputBoxClick),
                new ExampleButton("Various Value Types", this.bVariousTypesInputBoxClick),
                new ExampleButton("Validated Values", this.bWithValidatorsInputBoxClick),
                new ExampleButton("Multiple Fonts", this.bMultiFontInputBoxClick),
                new ExampleButton("Unique Values", this.bUniqueValuesInputBoxClick),
                new ExampleButton("Edit Commands", this.bEditCommandsInputBoxClick));

            this.tpProgressDialog.Content = CreateButtonPanel(
                new ExampleButton("Without Details", this.bWithoutDetailsProgressClick),
                new ExampleButton("With Details", this.bWithDetailsProgressClick),
                new ExampleButton("Non-modally", this.bNonModalProgressClick),
                new ExampleButton("With Button", this.bWithButtonProgressClick));

            this.tpWizard.Content = CreateButtonPanel(
                new ExampleButton("Hello World", this.bHelloWorldWzClick),
                new ExampleButton("Person", this.bPersonWzClick),
                new ExampleButton("Person List", this.bPersonListWzClick),
                new ExampleButton("Progress Page", this.bProgressPageWzClick));

            this.tpFileSystem.Content = CreateButtonPanel(
                new ExampleButton("Open File Dialog", this.bOpenFileDialogClick),
                new ExampleButton("Save File Dialog", this.bSaveFileDialogClick),
                new ExampleButton("Open Files Dialog", this.bOpenFilesDialogClick),
                new ExampleButton("Save Files Dialog", this.bSaveFilesDialogClick),
                new ExampleButton("Select Directory Dialog", this.bSelectDirectoryClick));

            this.tpSimpleDialogs.Content = CreateButtonPanel(
                new ExampleButton("Dialog Elements", this.bSimpleDialogsElementsClick),
                new ExampleButton("Images", this.bSimpleDialogsImagesClick));

            // Runs after the tab pages are built and sets up the flow demo, including its first
            // layout.
            this.InitializeFlowView();
        }

        private void bOpenFileDialogClick()
        {
            // A null result means the dialog was dismissed, and nothing is shown.
            string fileName = FileDialog.SelectFile(Example.GetOpenFileDialog());
            if (fileName != null)
            {
                MessageBox.Show(fileName);
            }
        }

        private void bSaveFileDialogClick()
        {
            string fileName = FileDialog.SelectFile(Example.GetSaveFileDialog());
            if (fileName != null)
            {
                MessageBox.Show(fileName);
            }
        }

        private void bOpenFilesDialogClick()
        {
            string[] fileNames = FileDialog.SelectFiles(Example.GetOpenFileDialog());
            if (fileNames != null)
            {
                // Aggregate throws on an empty array, so an empty selection shows "-" instead. For
                // example, ["a","b","c"] becomes "a\nb\nc".
                MessageBox.Show(fileNames.Length > 0 ? fileNames.Aggregate((previous, item) => previous + "\n" + item) : "-");
            }
        }

        private void bSaveFilesDialogClick()
        {
            string[] fileNames = FileDialog.SelectFiles(Example.GetSaveFileDialog());
            if (fileNames != null)
            {
                MessageBox.Show(fileNames.Length > 0 ? fileNames.Aggregate((previous, item) => previous + "\n" + item) : "-");
            }
        }

        private void bSelectDirectoryClick()
        {
            string directory = DirectoryDialog.SelectDirectory(Example.GetDirectoryDialog());
            if (directory != null)
            {
                MessageBox.Show(directory);
            }
        }

        private void bSimpleMessageBoxClick()
        {
            MessageBox.Show(Example.GetHelloWorldMessage());
        }

        private void bQuestionClick()
        {
            MessageBox.Show(Example.GetConfirmationMessage());
        }

        private void bExceptionClick()
        {
            MessageBox.Show(Example.GetExceptionMessage());
        }

        private void bExceptionAsWarningClick()
        {
            MessageBox.Show(Example.GetExceptionWarning());
        }

        private void bWithManyButtonsClick()
        {
            MessageBox.Show(Example.GetMessageWithManyButtons());
        }

        private void bLongMessageClick()
        {
            MessageBox.Show(Example.GetLongMessage());
        }

        private void bQuestionWithButtonsOnSideClick()
        {
            MessageBox.Show(Example.GetConfirmationMessageWithButtonsOnSide());
        }

        private void bSimpleInputBoxClick()
        {
            // The entered values are left unused, because the call only demonstrates the dialog.
            object[] result;
            InputBox.Show(Example.GetHelloWorldInput(), out result);
        }

        private void bSeveralFieldsInputBoxClick()
        {
            object[] result;
            InputBox.Show(Example.GetNameInput(), out result);
        }

        private void bVariousTypesInputBoxClick()
        {
            object[] result;
            InputBox.Show(Example.GetMultiTypeInput(), out result);
        }

        private void bWithValidatorsInputBoxClick()
        {
            object[] result;
            InputBox.Show(Example.GetValidatedInput(), out result);
        }

        private void bMultiFontInputBoxClick()
        {
            object[] result;
            InputBox.Show(Example.GetMultiFontInput(), out result);
        }

        private void bUniqueValuesInputBoxClick()
        {
            object[] result;
            InputBox.Show(Example.GetUniqueValuesInput(), out result);
        }

        private void bEditCommandsInputBoxClick()
        {
            object[] result;
            // Unlike the other input examples, this one is built with a GUIProvider instance.
            InputBox.Show(Example.GetEditCommandsInput(new GUIProvider()), out result);
        }

        private void bWithoutDetailsProgressClick()
        {
            var dlgController = ProgressDialog.Create(Example.GetProgressWithoutDetails());

            // Modal: Example.WorkWithProgress runs as the work, with a null argument.
            dlgController.ShowDialog<object>(Example.WorkWithProgress, null);
        }

        private void bWithDetailsProgressClick()
        {
            var dlgController = ProgressDialog.Create(Example.GetProgressWithDetails());

            dlgController.ShowDialog<object>(Example.WorkWithProgress, null);
        }

        private void bNonModalProgressClick()
        {
            var dlgController = ProgressDialog.Create(Example.GetProgressWithDetails());

            // Uses Show instead of ShowDialog, so the dialog is opened without blocking as modal.
            dlgController.Show<object>(Example.WorkWithProgress, null);
        }

        private void bWithButtonProgressClick()
        {
            var dlgController = ProgressDialog.Create(Example.GetProgressWithButton());

            // Subscribed before the dialog is shown so that its closing is reported. ea.Completed
            // picks between the "completed" and "canceled" wording.
            dlgController.ProgressDialogClosed += (s, ea) =>
            {
                MessageBox.Show(String.Concat("The operation was ", ea.Completed ? "completed" : "canceled", "."));
            };

            dlgController.ShowDialog<object>(Example.WorkWithProgress, null);
        }

        private void InitializeFlowView()
        {
            // Each group gets its own option panel instance, because one element cannot sit in two
            // parents. Both panels bind to FlowAlignmentProperty.
            this.hFlowAlignmentGroup.Content = this.CreateFlowAlignmentControl();
            this.vFlowAlignmentGroup.Content = this.CreateFlowAlignmentControl();

            // The high z-index keeps the two outline rectangles drawn above the item visuals that
            // are added to the same canvas.
            Panel.SetZIndex(this.beforeFlowItemRect, 1000);
            Panel.SetZIndex(this.afterFlowItemRect, 1000);

            // Horizontal flow is the initial choice, with an 80-unit-wide flow area.
            this.rHorizontalFlow.IsChecked = true;
            this.hFlowArea.Width = new GridLength(80d);

            // The first layout happens here. The handlers attached below keep it current when a
            // canvas changes size.
            this.RefreshFlowItems();

            // The available length comes from the canvas's actual size, so any resize re-runs the
            // placement.
            this.hFlowCanvas.SizeChanged += this.FlowItemsUpdateRequired;
            this.vFlowCanvas.SizeChanged += this.FlowItemsUpdateRequired;
            this.hFlowCanvas.MouseLeave += (s, e) => this.HideFlowItemRects();
            this.vFlowCanvas.MouseLeave += (s, e) => this.HideFlowItemRects();
        }

        private void FlowItemsUpdateRequired(object sender, EventArgs e)
        {
            this.UpdateFlowItems();
        }

        /// <summary>
        /// The new value is pushed into flowManager before UpdateFlowItems, so the layout uses the
        /// new alignment.
        /// </summary>
        private static void FlowAlignmentChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((MainWindow)sender).flowManager.Alignment = (FlowAlignment)e.NewValue;
            ((MainWindow)sender).UpdateFlowItems();
        }

        /// <summary>
        ///     Gets or sets the flow alignment property.
        /// </summary>
        public FlowAlignment FlowAlignment
        {
            get { return (FlowAlignment)this.GetValue(FlowAlignmentProperty); }
            set { this.SetValue(FlowAlignmentProperty, value); }
        }

        private FrameworkElement CreateFlowAlignmentControl()
        {
            // The options run in enum-like order Start, Center, End. FlowAlignmentConverter
            // converts between the selected index and the FlowAlignment value.
            var result = new ExclusiveOptionPanel(
                new BooleanValue(new AccessString("Start")),
                new BooleanValue(new AccessString("Center")),
                new BooleanValue(new AccessString("End")));

            result.CreateBinding(ExclusiveOptionPanel.SelectedIndexProperty, this, FlowAlignmentProperty,
                BindingMode.TwoWay, new FlowAlignmentConverter(), null);

            return result;
        }

        private void CreateVisualFlowItems(IEnumerable<FlowItemWithPosition<Example.FlowItem>> items, Canvas canvas)
        {
            // Clearing drops the previous item visuals. The shared rectangles are then re-added,
            // so they are present on whichever canvas is active.
            canvas.Children.Clear();

            canvas.Children.Add(this.beforeFlowItemRect);
            canvas.Children.Add(this.afterFlowItemRect);

            // The radio button's state decides how each VisualFlowItem is oriented. An unset value
            // counts as vertical.
            System.Windows.Controls.Orientation orientation = this.rHorizontalFlow.IsChecked.GetValueOrDefault()
                ? System.Windows.Controls.Orientation.Horizontal
                : System.Windows.Controls.Orientation.Vertical;

            foreach (var item in items)
            {
                // Each MouseEnter handler captures its own item, so it outlines that item's own
                // Before/After areas.
                var currentItem = item;
                var fcitem = new VisualFlowItem(orientation, item);

                // Positions come straight from the placement computed by flowManager.PlaceItems.
                Canvas.SetLeft(fcitem, item.X);
                Canvas.SetTop(fcitem, item.Y);

                canvas.Children.Add(fcitem);

                // On hover, the dark blue rectangle is sized and placed from the item's Before*
                // values and the red one from its After* values, and both are made visible. They
                // stay visible until the mouse leaves the canvas.
                fcitem.MouseEnter += (s, e) =>
                {
                    this.beforeFlowItemRect.Width = currentItem.BeforeWidth;
                    this.beforeFlowItemRect.Height = currentItem.BeforeHeight;

                    Canvas.SetLeft(this.beforeFlowItemRect, currentItem.BeforeX);
                    Canvas.SetTop(this.beforeFlowItemRect, currentItem.BeforeY);

                    this.beforeFlowItemRect.Visibility = Visibility.Visible;

                    this.afterFlowItemRect.Width = currentItem.AfterWidth;
                    this.afterFlowItemRect.Height = currentItem.AfterHeight;

                    Canvas.SetLeft(this.afterFlowItemRect, currentItem.AfterX);
                    Canvas.SetTop(this.afterFlowItemRect, currentItem.AfterY);

                    this.afterFlowItemRect.Visibility = Visibility.Visible;
                };
            }
        }

        private void HideFlowItemRects()
        {
            // Hidden, not collapsed, so the rectangles keep their place in layout.
            this.beforeFlowItemRect.Visibility = Visibility.Hidden;
            this.afterFlowItemRect.Visibility = Visibility.Hidden;
        }

        private void HFlowSelected(object sender, EventArgs e)
        {
            // Clearing the other canvas removes its old items and frees the shared rectangles. A
            // WPF element already in one panel's Children cannot be added to another, so without
            // this clear CreateVisualFlowItems would throw on the switch.
            this.vFlowCanvas.Children.Clear();

            // Carries the flow length across the switch. A vertical area 120 high gives a
            // horizontal area 120 wide, and a collapsed one (0) gives the minimum 30.
            this.hFlowArea.Width = new GridLength(Math.Max(this.vFlowArea.ActualHeight, 30d));
            this.flowManager.Orientation = Orientation.Horizontal;

            this.UpdateFlowItems();
        }

        private void VFlowSelected(object sender, EventArgs e)
        {
            // Mirror of HFlowSelected: frees the shared rectangles from the horizontal canvas
            // before the vertical layout.
            this.hFlowCanvas.Children.Clear();

            // The horizontal area's width becomes the vertical area's height, with 30 as the
            // minimum.
            this.vFlowArea.Height = new GridLength(Math.Max(this.hFlowArea.ActualWidth, 30d));
            this.flowManager.Orientation = Orientation.Vertical;

            this.UpdateFlowItems();
        }

        private void BRegenerateFlowItemsClick(object sender, RoutedEventArgs e)
        {
            this.RefreshFlowItems();
        }

        private void RefreshFlowItems()
        {
            // A new random set replaces the old one, and stale positions are dropped before the
            // re-layout.
            this.flowItems = Example.CreateRandomFlowItems();
            this.flowItemsWithPositions = null;

            this.UpdateFlowItems();
        }

        private void UpdateFlowItems()
        {
            if (this.flowItems != null)
            {
                // The canvas and the available length both follow the current orientation: the
                // canvas width for horizontal flow, its height for vertical.
                var canvas = this.flowManager.Orientation == Orientation.Horizontal ? this.hFlowCanvas : this.vFlowCanvas;

                // A new size provider is created for each layout. It reads flowManager.Orientation
                // itself, so its sizes match the current direction.
                this.flowItemsWithPositions = this.flowManager.PlaceItems(
                    this.flowManager.Orientation == Orientation.Horizontal ? canvas.ActualWidth : canvas.ActualHeight,
                    new FlowSizeProvider(this.flowManager),
                    this.flowItems);

                this.CreateVisualFlowItems(this.flowItemsWithPositions, canvas);
            }
        }

        /// <summary>
        /// Supplies the sizes that the layout needs for a run of an item's parts, firstPart to
        /// lastPart inclusive. Parts contribute their Width along the flow and their Height across
        /// it, whatever the orientation. One 12-unit text line is added to the length in vertical
        /// flow and to the line size in horizontal flow.
        /// </summary>
        private class FlowSizeProvider : IFlowSizeProvider<Example.FlowItem>
        {
            private readonly FlowManager<Example.FlowItem> flowManager;

            private const double TextLineHeight = 12d;

            public FlowSizeProvider(FlowManager<Example.FlowItem> flowManager)
            {
                if (flowManager == null)
                {
                    throw new ArgumentNullException("flowManager");
                }

                this.flowManager = flowManager;
            }

            /// <summary>
            /// Nothing needs preparing or releasing around a measuring pass, so both hooks are
            /// empty.
            /// </summary>
            public void BeginMeasuring()
            {
            }

            public void EndMeasuring()
            {
            }

            public double GetItemMinLength(Example.FlowItem item, int firstPart, int lastPart)
            {
                // Starts from 4 and adds each part's width. Parts of width 10 and 20 give 34, or
                // 46 in vertical flow. If firstPart is greater than lastPart, the loop is skipped
                // and the result is 4, plus the text line when the flow is vertical.
                double result = 4d;

                for (int cntr = firstPart; cntr <= lastPart; cntr++)
                {
                    result += item[cntr].Width;
                }


                if (this.flowManager.Orientation == Orientation.Vertical)
                {
                    result += TextLineHeight;
                }

                return result;
            }

            public double GetItemMinSizeInLine(Example.FlowItem item, int firstPart, int lastPart)
            {
                // Takes the largest part height, with at least 4. Heights 8 and 15 give 15, or 27
                // in horizontal flow. Heights 2 and 3 give 4, or 16 in horizontal flow.
                double result = 4d;

                for (int cntr = firstPart; cntr <= lastPart; cntr++)
                {
                    result = Math.Max(result, item[cntr].Height);
                }

                if (this.flowManager.Orientation == Orientation.Horizontal)
                {
                    result += TextLineHeight;
                }

                return result;
            }
        }

        private void bSimpleDialogsElementsClick()
        {
            // Both simple-dialog examples receive a new GUIProvider, through which Example builds
            // its dialogs.
            Example.ShowPersonDialog(new GUIProvider());

        }

        private void bSimpleDialogsImagesClick()
        {
            Example.ShowImagesDialog(new GUIProvider());
        }

        private void bHelloWorldWzClick()
        {
            var wizardDlg = new WizardDialog<string> { SideBar = new WizardDemoSideBar() };

            // LaunchWizard returns true when the wizard finished and false when it was canceled.
            // The empty string is the wizard's data object.
            if (wizardDlg.LaunchWizard(Example.GetHelloWorldWizard(), ""))
            {
                MessageBox.Show("Wizard completed.");
            }
            else
            {
                MessageBox.Show("Wizard canceled.");
            }
        }

        private void bPersonWzClick()
        {
            // Uses LaunchWPFWizard on a new Person, and its outcome is not checked.
            new WizardDialog<Example.Person> { SideBar = new WizardDemoSideBar() }.LaunchWPFWizard(Example.GetPersonWizard(), new Example.Person());
        }

        private void bPersonListWzClick()
        {
            // The list is the wizard's data object. It is read after completion to report how many
            // persons were added.
            var resultList = new List<Example.Person>();
            var wizardDlg = new WizardDialog<IList<Example.Person>> { SideBar = new WizardDemoSideBar() };

            if (wizardDlg.LaunchWizard(Example.GetPersonListWizard(), resultList))
            {
                MessageBox.Show(String.Format("{0} person(s) were defined.", resultList.Count));
            }
        }

        private void bProgressPageWzClick()
        {
            var wizardDlg = new WizardDialog<object> { Title = "Progress Wizard", SideBar = new WizardDemoSideBar() };

            // GetWorkingWizard's result is cast to Wizard<object> to match the dialog's type
            // argument.
            if (wizardDlg.LaunchWizard((Wizard<object>)Example.GetWorkingWizard(), new object()))
            {
                MessageBox.Show("Wizard completed.");
            }
            else
            {
                MessageBox.Show("Wizard canceled.");
            }
        }

        private static FrameworkElement CreateButtonPanel(params ExampleButton[] buttons)
        {
            // Rejects a null array and any null entry. The second throw uses the (message, inner)
            // constructor, so its text is the message and not a parameter name.
            if (buttons == null)
            {
                throw new ArgumentNullException("buttons");
            }

            if (buttons.Contains(null))
            {
                throw new ArgumentNullException("buttons contained a null element.", (Exception)null);
            }

            const int columns = 2;

            // Rows = n/2 + n%2 is n divided by two, rounded up: 7 buttons give 3+1 = 4 rows, 4
            // give 2, and 2 give 1.
            var result = new System.Windows.Controls.Primitives.UniformGrid
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
                Columns = columns,
                Rows = buttons.Length/columns + buttons.Length%columns
            };

            for (int cntr = 0; cntr < buttons.Length; cntr++)
            {
                // Declared inside the loop body, so each Click handler captures its own
                // descriptor. Capturing the shared loop counter instead would make every button
                // read the final index.
                var btnDesc = buttons[cntr];

                var btn = new Button
                {
                    Content = btnDesc.Title,
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Stretch,
                    Margin = new Thickness(5d)
                };

                btn.Click += (sender, e) => btnDesc.ExecuteAction();

                result.Children.Add(btn);
            }

            return result;
        }
    }
}
