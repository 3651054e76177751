/*
 * Provides a WPF control that holds an integer Value kept within Minimum and Maximum, with four
 * commands that step it by SmallChange or LargeChange. Every change to Value passes through a
 * property callback that clamps it to the range. Only an in-range value updates which commands may
 * run and raises the bubbling ValueChanged event. Changing Minimum or Maximum pulls Value back
 * into range and refreshes command availability as well. The arrow and page keys run the same
 * commands, so keyboard input and any templated buttons bound to the commands follow the same
 * limits.
 */
namespace TwoLayeredGUI.WPF
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using TwoLayeredGUI.WPF.Commands;

    public class Int32Box : Control
    {
        public static readonly DependencyProperty ValueProperty;
        public static readonly RoutedEvent ValueChangedEvent;
        public static readonly DependencyProperty MinimumProperty;
        public static readonly DependencyProperty MaximumProperty;
        public static readonly DependencyProperty SmallChangeProperty;
        public static readonly DependencyProperty LargeChangeProperty;
        /// <summary>
        /// Each step command belongs to this box; UpdateCommandAvailability switches them on and
        /// off through AllowExecution as Value reaches a limit.
        /// </summary>
        private readonly ActivatableOwnedCommand<Int32Box> smallChangeUp;
        private readonly ActivatableOwnedCommand<Int32Box> smallChangeDown;
        private readonly ActivatableOwnedCommand<Int32Box> largeChangeUp;
        private readonly ActivatableOwnedCommand<Int32Box> largeChangeDown;

        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "Method calls on inherited static members are required.")]
        static Int32Box()
        {
            // Value starts at 0, binds two-way by default and routes every change through
            // OnValueChanged for clamping.
            ValueProperty = DependencyProperty.Register("Value", typeof(Int32), typeof(Int32Box), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));
            ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Int32Box));
            // The defaults span the full Int32 range, so Value is effectively unbounded until a
            // caller narrows it.
            MinimumProperty = DependencyProperty.Register("Minimum", typeof(Int32), typeof(Int32Box), new FrameworkPropertyMetadata(Int32.MinValue, OnMinimumChanged));
            MaximumProperty = DependencyProperty.Register("Maximum", typeof(Int32), typeof(Int32Box), new FrameworkPropertyMetadata(Int32.MaxValue, OnMaximumChanged));
            SmallChangeProperty = DependencyProperty.Register("SmallChange", typeof(Int32), typeof(Int32Box), new FrameworkPropertyMetadata(1));
            LargeChangeProperty = DependencyProperty.Register("LargeChange", typeof(Int32), typeof(Int32Box), new FrameworkPropertyMetadata(10));

            // Makes WPF look up the default style keyed by Int32Box, which supplies the control's
            // template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Int32Box), new FrameworkPropertyMetadata(typeof(Int32Box)));
            // The box itself does not take keyboard focus.
            FocusableProperty.OverrideMetadata(typeof(Int32Box), new FrameworkPropertyMetadata(false));
        }


        /// <summary>
        /// Each command receives this box as owner so its Execute can read and change the step
        /// sizes and Value.
        /// </summary>
        public Int32Box()
        {
            this.smallChangeUp = new SmallChangeUpCommand(this);
            this.smallChangeDown = new SmallChangeDownCommand(this);
            this.largeChangeUp = new LargeChangeUpCommand(this);
            this.largeChangeDown = new LargeChangeDownCommand(this);
        }


        private static void OnValueChanged(object source, DependencyPropertyChangedEventArgs e)
        {
            ((Int32Box)source).OnValueChanged(e);
        }

        private void OnValueChanged(DependencyPropertyChangedEventArgs e)
        {
            Int32 inValue = (Int32)e.NewValue;
            // Clamps into range. Example: with Minimum 0 and Maximum 10, setting 15 gives value
            // 10.
            Int32 value = Math.Max(Minimum, Math.Min(Maximum, inValue));

            if (value != inValue)
            {
                // Writing the clamped value re-enters this callback with an in-range value, and
                // that nested call updates the commands and raises ValueChanged, so listeners
                // never see the out-of-range value.
                Value = value;
            }
            else
            {
                this.UpdateCommandAvailability();
                this.RaiseEvent(new RoutedEventArgs(ValueChangedEvent, this));
            }
        }

        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods", Justification = "The Value property will not be confused with the inherited GetValue method, as GetValue will not routinely be called by user code.")]
        public Int32 Value
        {
            get { return (Int32)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public event RoutedEventHandler ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }


        private static void OnMinimumChanged(object source, DependencyPropertyChangedEventArgs e)
        {
            ((Int32Box)source).OnMinimumChanged(e);
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "e", Justification = "The method signature follows a standard pattern.")]
        private void OnMinimumChanged(DependencyPropertyChangedEventArgs e)
        {
            // Pulls Value up to a raised minimum; that write goes through OnValueChanged.
            // Availability is refreshed here as well, because the bounds can change while Value
            // stays the same.
            Value = Math.Max(Minimum, Value);
            UpdateCommandAvailability();
        }

        public Int32 Minimum
        {
            get { return (Int32)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }


        private static void OnMaximumChanged(object source, DependencyPropertyChangedEventArgs e)
        {
            ((Int32Box)source).OnMaximumChanged(e);
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "e", Justification = "The method signature follows a standard pattern.")]
        private void OnMaximumChanged(DependencyPropertyChangedEventArgs e)
        {
            // Mirror of OnMinimumChanged: a lowered maximum pulls Value down.
            Value = Math.Min(Maximum, Value);
            UpdateCommandAvailability();
        }

        public Int32 Maximum
        {
            get { return (Int32)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }


        public Int32 SmallChange
        {
            get { return (Int32)GetValue(SmallChangeProperty); }
            set { SetValue(SmallChangeProperty, value); }
        }


        public Int32 LargeChange
        {
            get { return (Int32)GetValue(LargeChangeProperty); }
            set { SetValue(LargeChangeProperty, value); }
        }

        /// <summary>
        /// The four step keys are marked handled even when their command cannot run, so a key
        /// pressed at a limit is still consumed by the box. The base handler is still called
        /// afterwards.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Up:
                    e.Handled = true;
                    if (this.SmallChangeUp.CanExecute(null))
                    {
                        this.SmallChangeUp.Execute(null);
                    }
                    break;

                case Key.Down:
                    e.Handled = true;
                    if (this.SmallChangeDown.CanExecute(null))
                    {
                        this.SmallChangeDown.Execute(null);
                    }
                    break;

                case Key.PageUp:
                    e.Handled = true;
                    if (this.LargeChangeUp.CanExecute(null))
                    {
                        this.LargeChangeUp.Execute(null);
                    }
                    break;

                case Key.PageDown:
                    e.Handled = true;
                    if (this.LargeChangeDown.CanExecute(null))
                    {
                        this.LargeChangeDown.Execute(null);
                    }
                    break;
            }

            base.OnPreviewKeyDown(e);
        }

        private sealed class SmallChangeUpCommand : ActivatableOwnedCommand<Int32Box>
        {
            public SmallChangeUpCommand(Int32Box owner)
                : base(owner)
            {
            }

            public override void Execute(object parameter)
            {
                // The new value goes through OnValueChanged, so a step past Maximum ends at
                // Maximum.
                this.Owner.Value += this.Owner.SmallChange;
            }
        }

        public ICommand SmallChangeUp { get { return this.smallChangeUp; } }


        private sealed class SmallChangeDownCommand : ActivatableOwnedCommand<Int32Box>
        {
            public SmallChangeDownCommand(Int32Box owner)
                : base(owner)
            {
            }

            public override void Execute(object parameter)
            {
                this.Owner.Value -= this.Owner.SmallChange;
            }
        }

        public ICommand SmallChangeDown { get { return this.smallChangeDown; } }


        private sealed class LargeChangeUpCommand : ActivatableOwnedCommand<Int32Box>
        {
            public LargeChangeUpCommand(Int32Box owner)
                : base(owner)
            {
            }

            public override void Execute(object parameter)
            {
                this.Owner.Value += this.Owner.LargeChange;
            }
        }

        public ICommand LargeChangeUp { get { return this.largeChangeUp; } }


        private sealed class LargeChangeDownCommand : ActivatableOwnedCommand<Int32Box>
        {
            public LargeChangeDownCommand(Int32Box owner)
                : base(owner)
            {
            }

            public override void Execute(object parameter)
            {
                this.Owner.Value -= this.Owner.LargeChange;
            }
        }

        public ICommand LargeChangeDown { get { return this.largeChangeDown; } }


        /// <summary>
        /// Up steps are allowed only below Maximum and down steps only above Minimum. Example: with
        /// range 0 to 10 and Value 10, both up commands are disabled and both down commands are
        /// enabled.
        /// </summary>
        private void UpdateCommandAvailability()
        {
            Boolean valueNotMax = this.Value < this.Maximum;
            Boolean valueNotMin = this.Value > this.Minimum;

            this.smallChangeUp.AllowExecution = valueNotMax;
            this.largeChangeUp.AllowExecution = valueNotMax;

            this.smallChangeDown.AllowExecution = valueNotMin;
            this.largeChangeDown.AllowExecution = valueNotMin;
        }
    }
}
