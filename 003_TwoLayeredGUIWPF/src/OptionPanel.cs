using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TwoLayeredGUI.ValueInput;

namespace TwoLayeredGUI.WPF {

/// <summary>
/// Lays out a set of boolean options.
/// </summary>
public class OptionPanel : CustomOptionPanel {
    /// <summary>
    /// Initializes a new instance of the <see cref="OptionPanel" /> class.
    /// </summary>
    /// <param name="options">A sequence of options that are available in the panel.</param>
    public OptionPanel(IEnumerable<BooleanValue> options)
        : base(options) {
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="OptionPanel"/> class.
    /// </summary>
    /// <param name="firstOption">The first option.</param>
    /// <param name="moreOptions">Additional options.</param>
    public OptionPanel(BooleanValue firstOption, params BooleanValue[] moreOptions)
        : this(new[] { firstOption }.Concat(moreOptions)) {
    }
    /// <summary>
    /// Creates the option control for the specified option.
    /// </summary>
    /// <param name="optionDef">The option definition.</param>
    /// <returns>An option control.</returns>
    /// <exception cref="ArgumentNullException">The <paramref name="optionDef"/> parameter is null.</exception>
    protected override InputControlDescriptor<UIElement> CreateOptionControl(BooleanValue optionDef) {
        // A null option would fail later inside the lambda, so it is rejected up front.
        if (optionDef == null)
            throw new ArgumentNullException("optionDef");
        // InitialValue is copied only once; later changes to it are not propagated to the
        // checkbox.
        var cb = new CheckBox {
            Content = WPFUtilities.GetAccessString(optionDef.Text),
            IsChecked = optionDef.InitialValue,
            IsEnabled = optionDef.Enabled,
        };
        // Keeps the checkbox text and enabled state in step with later changes to the option.
        PropertyChangedEventHandler chg = (sender, e) => {
            if (e.IncludesProperty("Text"))
                cb.Content = WPFUtilities.GetAccessString(optionDef.Text);
            if (e.IncludesProperty("Enabled"))
                cb.IsEnabled = optionDef.Enabled;
        };
        optionDef.PropertyChanged += chg;
        // Unsubscribing on disposal stops the option's event from keeping this checkbox and
        // handler alive after the panel is gone.
        InstanceDisposalManager.Disposing += (sender, e) => optionDef.PropertyChanged -= chg;
        // The link object is what exposes the checkbox value to the base panel.
        return new InputControlDescriptor<UIElement>(optionDef, cb, new OptionControlLink(cb));
    }

    private class OptionControlLink : IInputControlLink {

        private readonly CheckBox ctl;

        public OptionControlLink(CheckBox ctl) {
            if (ctl == null)
                throw new ArgumentNullException("ctl");
            this.ctl = ctl;
            // Changed fires on both check and uncheck, including when Value is set in code, but
            // only when the checked state actually flips.
            RoutedEventHandler raiseChanged = (sender, e) => { if (Changed != null) Changed(this, new EventArgs()); };
            ctl.Checked += raiseChanged;
            ctl.Unchecked += raiseChanged;
        }

        public object Value {
            // IsChecked is a nullable bool, so this returns a boxed bool or null.
            get { return ctl.IsChecked; }
            set {
                // Only a boxed bool is accepted. Null or any other type throws.
                if (value is Boolean)
                    ctl.IsChecked = (Boolean)value;
                else
                    throw new ArgumentException("A boolean value is required.");
            }
        }

        public event EventHandler Changed;
    }

}

}
