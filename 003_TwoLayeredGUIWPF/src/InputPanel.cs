using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TwoLayeredGUI.ValueInput;
using TwoLayeredGUI.WPF.ValueInputUtilities;

namespace TwoLayeredGUI.WPF
{
    /// <summary>
    /// Lays out the controls of a list of input values, one row each with its label and its
    /// editor in a <see cref="ValidatableControlContainer"/> that shows the validation messages,
    /// between an optional top and bottom description. Every change revalidates all values, so
    /// that rules across values such as uniqueness stay current.
    /// </summary>
    public class InputPanel : Grid
    {
        private readonly DisposalManager disposalManager = new DisposalManager();
        private readonly InputControlDescriptor<UIElement>[] descriptors;
        private readonly InputLinkValueAccessor values;
        private readonly string[][] errorMessages;
        private readonly TextBlock topDesc = new TextBlock { TextWrapping = TextWrapping.Wrap, Visibility = Visibility.Collapsed };
        private readonly TextBlock bottomDesc = new TextBlock { TextWrapping = TextWrapping.Wrap, Visibility = Visibility.Collapsed };

        public InputPanel(IEnumerable<InputValue> values) : this(values, null)
        {
        }

        public InputPanel(IEnumerable<InputValue> values, InputControlFactoryFunc<UIElement> customControlFactory)
        {
            if (values == null)
                throw new ArgumentNullException("values");

            descriptors = values.CreateInputControls(customControlFactory, disposalManager);
            this.values = new InputLinkValueAccessor(descriptors.Select(descriptor => descriptor.Link).ToArray());
            errorMessages = descriptors.Select(descriptor => new string[0]).ToArray();

            ColumnDefinitions.AddAutoColumn();
            ColumnDefinitions.AddColumn(1, GridUnitType.Star);
            int row = 0;
            RowDefinitions.AddAutoRow();
            this.AddChild(0, row++, 2, 1, topDesc);
            for (int i = 0; i < descriptors.Length; i++)
            {
                var descriptor = descriptors[i];
                var container = new ValidatableControlContainer { Content = descriptor.EditorControl };
                RowDefinitions.AddAutoRow();
                if (descriptor.HasLabel)
                    this.AddChild(0, row, descriptor.LabelControl);
                if (descriptor.IsSingleLineControl)
                {
                    this.AddChild(1, row, container);
                }
                else
                {
                    // A multi-line editor gets a row of its own below its label.
                    RowDefinitions.AddAutoRow();
                    this.AddChild(0, ++row, 2, 1, container);
                }
                row++;

                int index = i;
                descriptor.AutoValidationOnChange = false;
                descriptor.Validated += (sender, e) =>
                {
                    errorMessages[index] = e.ErrorMessages.ToArray();
                    container.ErrorMessage = e.IsValid ? null : string.Join(Environment.NewLine, errorMessages[index]);
                };
                descriptor.Link.Changed += (sender, e) =>
                {
                    RevalidateAll();
                    if (ValueChanged != null)
                        ValueChanged(this, new IndexedEventArgs(index));
                };
            }
            RowDefinitions.AddAutoRow();
            this.AddChild(0, row, 2, 1, bottomDesc);
            Unloaded += (sender, e) => disposalManager.Dispose();
        }

        /// <summary>
        /// The current values of the controls, in the order of the input values.
        /// </summary>
        public IArray<object> Values
        {
            get { return values; }
        }

        public string TopDesc
        {
            get { return topDesc.Text; }
            set { SetDescription(topDesc, value); }
        }

        public string BottomDesc
        {
            get { return bottomDesc.Text; }
            set { SetDescription(bottomDesc, value); }
        }

        private static void SetDescription(TextBlock description, string text)
        {
            description.Text = text ?? "";
            description.Visibility = description.Text.Length > 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Raised after every validation with the messages of all values.
        /// </summary>
        public event EventHandler<ListValidatedEventArgs> ValidationResultChanged;

        /// <summary>
        /// Raised when a value has been changed in its control.
        /// </summary>
        public event EventHandler<IndexedEventArgs> ValueChanged;

        /// <summary>
        /// Validates every value against all current values and reports the result.
        /// </summary>
        public void RevalidateAll()
        {
            descriptors.ValidateAll();
            if (ValidationResultChanged != null)
                ValidationResultChanged(this, new ListValidatedEventArgs(errorMessages));
        }
    }
}
