/*
 * Three dialog element generators turn declarative dialog elements into WPF controls: an action
 * becomes a button, and the form and group containers lay their already generated child elements
 * out in grids. Each CreateElement builds the control, wraps it in a
 * TypedDialogElementWpfUpdateManager so the control's IsEnabled follows the element's
 * IsEffectivelyDisabled, and returns both as an UpdateableLabeledElement. Spacing rows and columns
 * in the containers are bound to BasicSettings values through DoubleToPixelGridLengthConverter, so
 * the layout reads those settings rather than fixed sizes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Data;
using System.Globalization;
using TwoLayeredGUI.SimpleDialogs;
using TwoLayeredGUI.Graphics;
using System.Diagnostics.CodeAnalysis;
using TwoLayeredGUI.WPF.Converters;

namespace TwoLayeredGUI.WPF.SimpleDialogs
{
    /// <summary>
    /// Allows a dialog generator to create dialog elements of type <see cref="ActionElement" />.
    /// </summary>
    [DialogElementGenerator(typeof(ActionElement))]
    internal sealed class ActionGenerator : WpfDialogElementGenerator
    {

        /// <summary>
        /// Links one ActionElement to its button: the base class keeps the button's enabled state
        /// in step with the element, and this class adds the click handling.
        /// </summary>
        private sealed class UpdateManager : TypedDialogElementWpfUpdateManager<ActionElement, Button>
        {
            public UpdateManager(ActionElement dialogElement, Button control)
                : base(dialogElement, control)
            {
                // Each click calls InvokeAction; the handler is attached once, here, and this
                // class never detaches it.
                control.Click += InvokeAction;
            }

            /// <summary>
            /// Sender and event arguments are ignored; only the element's action is run.
            /// </summary>
            private void InvokeAction(object sender, EventArgs e)
            {
                DialogElement.ExecuteAction();
            }
        }

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="dialogGenerator">The owning dialog generator.</param>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "This class gets instantiated by means of reflection.")]
        public ActionGenerator(WpfDialogGenerator dialogGenerator)
            : base(dialogGenerator)
        {
        }

        /// <summary>
        /// The label element becomes the button's content, so the caption is shown inside the
        /// button rather than beside it; childElements is not used here.
        /// </summary>
        protected override UpdateableLabeledElement<UIElement> CreateElement(BasicSettings basicSettings, DialogElement element, UIElement labelElement, LabeledElement<UIElement>[] childElements)
        {
            var dialogElement = (ActionElement)element;
            var button = new Button { Content = labelElement };
            // Creating the manager also sets the button's initial IsEnabled from
            // IsEffectivelyDisabled and hooks the click handler.
            var manager = new UpdateManager(dialogElement, button);
            
            return new UpdateableLabeledElement<UIElement>(manager, button);
        }
    }

    /// <summary>
    /// Allows a dialog generator to create dialog elements of type <see cref="FormContainerElement" />.
    /// </summary>
    [DialogElementGenerator(typeof(FormContainerElement))]
    internal sealed class FormContainerGenerator : WpfDialogElementGenerator
    {
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="dialogGenerator">The owning dialog generator.</param>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "This class gets instantiated by means of reflection.")]
        public FormContainerGenerator(WpfDialogGenerator dialogGenerator)
            : base(dialogGenerator)
        {
        }

        /// <summary>
        /// Aligns a label to the top when its control is more than 1.6 times the label's height. For
        /// example, a 20-pixel label beside a 40-pixel control is aligned to the top, while one
        /// beside a 30-pixel control stays centred. Non-double inputs leave the current value unchanged.
        /// </summary>
        private sealed class LabelVAlignmentConverter : IMultiValueConverter
        {
            public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
            {
                // Null, too short or non-double inputs all take the Binding.DoNothing branch.
                if (values != null && values.Length >= 2 && values[0] is double && values[1] is double)
                {
                    var label = (double)values[0];
                    var control = (double)values[1];
                    // The test is strict: a 20-pixel label beside a 32-pixel control gives 32 >
                    // 32, which is false, so the label stays centred.
                    if (control > label * 1.6) return VerticalAlignment.Top;
                    else return VerticalAlignment.Center;
                }
                else
                    return Binding.DoNothing;
            }

            /// <summary>
            /// Alignment is only ever derived from heights, so converting back is refused.
            /// </summary>
            object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
            {
                throw new NotSupportedException("The inverse conversion is not supported.");
            }
        }

        /// <summary>
        /// Lays the children out in a three-column grid: auto-sized labels, a spacing column, and a
        /// star-sized control column that takes the remaining width. Child i occupies row 2i, with
        /// a spacing row between neighbours; for three children the content rows are 0, 2 and 4,
        /// and rows 1 and 3 hold the spacing. With no children the grid has its columns but no
        /// rows.
        /// </summary>
        protected override UpdateableLabeledElement<UIElement> CreateElement(BasicSettings basicSettings, DialogElement element, UIElement labelElement, LabeledElement<UIElement>[] childElements)
        {

            // Both converters are created fresh for each container; the label-alignment converter
            // holds no state, so one instance serves every child.
            var cConverter = new DoubleToPixelGridLengthConverter();
            var lvaConverter = new LabelVAlignmentConverter();

            var grid = new UpdateableGrid();

            // Define explicit columns
            grid.ColumnDefinitions.Clear();

            WPFUtilities.AddAutoColumn(grid.ColumnDefinitions);
            var spacingColumn = new ColumnDefinition();
            // The spacing column's width follows the AdjustedLabelSpacing value of the basic
            // settings, converted to a pixel GridLength.
            spacingColumn.SetBinding(ColumnDefinition.WidthProperty, new Binding("AdjustedLabelSpacing") { Converter = cConverter, Source = basicSettings });
            grid.ColumnDefinitions.Add(spacingColumn);
            WPFUtilities.AddColumn(grid.ColumnDefinitions, 1d, GridUnitType.Star);

            // Define explicit rows
            grid.RowDefinitions.Clear();

            for (var i = 0; i < childElements.Length; i++)
            {

                // Spacing between rows
                if (i > 0)
                {
                    // A spacing row is added only before the second and later children, so no gap
                    // appears above the first child or below the last.
                    var spacingRow = new RowDefinition();
                    spacingRow.SetBinding(RowDefinition.HeightProperty, new Binding("AdjustedVControlSpacing") { Converter = cConverter, Source = basicSettings });
                    grid.RowDefinitions.Add(spacingRow);
                }

                WPFUtilities.AddAutoRow(grid.RowDefinitions);

                {
                    var child = childElements[i];

                    // Controls stretch across their cell and are centred vertically; elements that
                    // are not a FrameworkElement keep their own alignment.
                    if (child.Element is FrameworkElement)
                    {
                        ((FrameworkElement)child.Element).HorizontalAlignment = HorizontalAlignment.Stretch;
                        ((FrameworkElement)child.Element).VerticalAlignment = VerticalAlignment.Center;
                    }

                    if (child.HasSeparateLabel)
                    {
                        // Only FrameworkElement labels get the height-dependent alignment; other
                        // labels are placed in the grid without it.
                        if (child.Label is FrameworkElement)
                        {
                            ((FrameworkElement)child.Label).HorizontalAlignment = HorizontalAlignment.Left;
                            // The inputs must be bound in the order the converter reads them:
                            // label height first, then control height.
                            var binding = new MultiBinding { Converter = lvaConverter };
                            binding.Bindings.Add(new Binding("ActualHeight") { Source = child.Label });
                            binding.Bindings.Add(new Binding("ActualHeight") { Source = child.Element });
                            ((FrameworkElement)child.Label).SetBinding(FrameworkElement.VerticalAlignmentProperty, binding);
                        }
                        // The label goes in column 0 and the control in column 2, leaving column 1
                        // as the spacing column.
                        grid.AddChild(0, i * 2, child.Label);
                        grid.AddChild(2, i * 2, child.Element);
                    }
                    else
                    {
                        // Without a separate label the element starts in column 0 and spans all
                        // three columns of its row.
                        grid.AddChild(0, i * 2, 3, 1, child.Element);
                    }
                }

            }

            // The update manager disables the whole grid when the container element is effectively
            // disabled, and WPF's IsEnabled inheritance then disables the children too.
            grid.UpdateManager = new TypedDialogElementWpfUpdateManager<DialogElement, UIElement>(element, grid);

            // The container's own label element is passed along with the grid rather than being
            // placed inside it.
            return new UpdateableLabeledElement<UIElement>(grid.UpdateManager, grid, labelElement);

        }

    }

    /// <summary>
    /// Allows a dialog generator to create dialog elements of type <see cref="GroupContainerElement" />.
    /// </summary>
    [DialogElementGenerator(typeof(GroupContainerElement))]
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "This class gets instantiated by means of reflection.")]
    internal class GroupContainerGenerator : WpfDialogElementGenerator
    {
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="dialogGenerator">The owning dialog generator.</param>
        public GroupContainerGenerator(WpfDialogGenerator dialogGenerator)
            : base(dialogGenerator)
        {
        }

        /// <summary>
        /// Stacks the children in a single star-sized column. Each child gets a header row holding
        /// a horizontal rule, preceded by its label when it has one, and a contents row below it,
        /// separated by an AdjustedControlListSpacing row. Child i's header is at row 4i and its
        /// contents at row 4i + 2; for i = 1 these are rows 4 and 6, and row 3 is the
        /// AdjustedVControlSpacing gap after the first child.
        /// </summary>
        protected override UpdateableLabeledElement<UIElement> CreateElement(BasicSettings basicSettings, DialogElement element, UIElement labelElement, LabeledElement<UIElement>[] childElements)
        {

            // Row heights and the rule's margin are bound to BasicSettings values through these
            // two converters.
            var cConverter = new DoubleToPixelGridLengthConverter();
            var tConverter = new SingleSideThicknessConverter();

            var grid = new UpdateableGrid();

            // Define explicit columns
            grid.ColumnDefinitions.Clear();

            //control column
            WPFUtilities.AddColumn(grid.ColumnDefinitions, 1d, GridUnitType.Star);

            // Define explicit rows
            grid.RowDefinitions.Clear();

            for (var i = 0; i < childElements.Length; i++)
            {

                // Spacing between rows
                if (i > 0)
                {
                    var spacingRow = new RowDefinition();
                    spacingRow.SetBinding(RowDefinition.HeightProperty, new Binding("AdjustedVControlSpacing") { Converter = cConverter, Source = basicSettings });
                    grid.RowDefinitions.Add(spacingRow);
                }

                WPFUtilities.AddAutoRow(grid.RowDefinitions); //single-line controls

                // This gap separates a child's header rule from its contents.
                var spacingRow2 = new RowDefinition();
                spacingRow2.SetBinding(RowDefinition.HeightProperty, new Binding("AdjustedControlListSpacing") { Converter = cConverter, Source = basicSettings });
                grid.RowDefinitions.Add(spacingRow2);

                WPFUtilities.AddAutoRow(grid.RowDefinitions); //nested elements

                {
                    var child = childElements[i];

                    // A one-pixel horizontal rule, drawn at Y 0 and centred vertically in its row.
                    var line = new Line
                    {
                        X1 = 0d,
                        Y1 = 0d,
                        Y2 = 0d,
                        StrokeThickness = 1d,
                        Stroke = SystemColors.ActiveBorderBrush,
                        HorizontalAlignment = HorizontalAlignment.Stretch,
                        VerticalAlignment = VerticalAlignment.Center,
                        Height = 1d,
                    };
                    // X2 is bound to the line's own ActualWidth, so the rule stretches to whatever
                    // width the layout gives it instead of having a fixed length.
                    line.SetBinding(Line.X2Property, new Binding("ActualWidth") { Source = line });

                    // Line and label, if applicable, in first row
                    {
                        if (child.HasSeparateLabel)
                        {
                            if (child.Label is FrameworkElement)
                            {
                                ((FrameworkElement)child.Label).HorizontalAlignment = HorizontalAlignment.Left;
                                ((FrameworkElement)child.Label).VerticalAlignment = VerticalAlignment.Center;
                            }
                            // LastChildFill lets the line, added after the label, take all the
                            // width to the right of the label.
                            var linesPanel = new DockPanel
                            {
                                LastChildFill = true,
                                HorizontalAlignment = HorizontalAlignment.Stretch,
                                VerticalAlignment = VerticalAlignment.Center
                            };

                            // Label
                            DockPanel.SetDock(child.Label, Dock.Left);
                            linesPanel.Children.Add(child.Label);

                            // Line
                            line.SetBinding(FrameworkElement.MarginProperty, new Binding("AdjustedIndentation") { Converter = tConverter, ConverterParameter = "Left", Source = basicSettings });
                            // Only when a label precedes it is the line's margin bound, just
                            // above, to AdjustedIndentation through SingleSideThicknessConverter
                            // with "Left"; an unlabelled group's rule gets no such margin.
                            linesPanel.Children.Add(line);

                            grid.AddChild(0, i * 4, linesPanel);
                        }
                        else
                        {
                            // Without a separate label, the rule alone fills the header row.
                            grid.AddChild(0, i * 4, line);
                        }
                    }

                    // Contents
                    {
                        if (child.Element is FrameworkElement)
                        {
                            ((FrameworkElement)child.Element).HorizontalAlignment = HorizontalAlignment.Stretch;
                            ((FrameworkElement)child.Element).VerticalAlignment = VerticalAlignment.Center;
                        }
                        // The contents go two rows below the header, past the list-spacing row.
                        grid.AddChild(0, (i * 4) + 2, child.Element);
                    }
                }

            }

            // As in the form container, the grid's IsEnabled follows the group element's
            // IsEffectivelyDisabled.
            grid.UpdateManager = new TypedDialogElementWpfUpdateManager<DialogElement, UIElement>(element, grid);

            return new UpdateableLabeledElement<UIElement>(grid.UpdateManager, grid, labelElement);

        }
    }

}
