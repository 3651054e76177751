/*
 * Provides a CustomOptionPanel that shows each BooleanValue option as a checkbox. The constructors
 * only choose basic settings and gather the options into one sequence for the base class.
 * CreateOptionControl builds one checkbox per option and keeps its text and enabled state in step
 * with the option's PropertyChanged notifications. It pairs each checkbox with an
 * OptionControlLink, which exposes the checked state as an untyped value and raises Changed
 * whenever that state flips.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.ValueInput;

namespace TwoLayeredGUI.WinForms
{
   public class OptionPanel : CustomOptionPanel
   {
      public OptionPanel(BasicSettings basicSettings, IEnumerable<BooleanValue> options)
         : base(basicSettings, options)
      {
      }

      public OptionPanel(IEnumerable<BooleanValue> options)
         : base(WinFormsUtilities.DefaultBasicSettings, options)
      {
      }

      /// <summary>
      /// Taking a separate first option forces every call to name at least one option, which is
      /// placed ahead of the rest.
      /// </summary>
      public OptionPanel(BasicSettings basicSettings, BooleanValue firstOption, params BooleanValue[] moreOptions)
         : this(basicSettings, new[] { firstOption }.Concat(moreOptions))
      {
      }

      public OptionPanel(BooleanValue firstOption, params BooleanValue[] moreOptions)
         : this(WinFormsUtilities.DefaultBasicSettings, new[] { firstOption }.Concat(moreOptions))
      {
      }

      protected override InputControlDescriptor<Control> CreateOptionControl(BooleanValue optionDef)
      {
         if (optionDef == null)
            throw new ArgumentNullException("optionDef");
         CheckBox ctl = new CheckBox
         {
            Text = optionDef.Text.GetAccessString(),
            Checked = optionDef.InitialValue,
            AutoSize = true,
            Enabled = optionDef.Enabled
         };
         // Only Text and Enabled are tracked; other properties, such as InitialValue, are not
         // copied to the checkbox after creation.
         PropertyChangedEventHandler chg = (sender, e) =>
         {
            if (e.IncludesProperty("Text"))
               ctl.Text = optionDef.Text.GetAccessString();
            if (e.IncludesProperty("Enabled"))
               ctl.Enabled = optionDef.Enabled;
         };
         optionDef.PropertyChanged += chg;
         // Unsubscribing on disposal stops the option's event from holding on to a disposed
         // checkbox and updating it.
         ctl.Disposed += (sender, e) => optionDef.PropertyChanged -= chg;
         return new InputControlDescriptor<Control>(optionDef, ctl, new OptionControlLink(ctl));
      }

      private class OptionControlLink : IInputControlLink
      {
         private readonly CheckBox ctl;

         public OptionControlLink(CheckBox ctl)
         {
            if (ctl == null)
               throw new ArgumentNullException("ctl");
            this.ctl = ctl;
            ctl.CheckedChanged += (sender, e) =>
            {
               if (Changed != null)
                  Changed(this, new EventArgs());
            };
         }

         public object Value
         {
            get { return ctl.Checked; }
            set
            {
               // Any non-bool value, null included, throws ArgumentException. A bool sets Checked,
               // which raises Changed through CheckedChanged only when the state actually changes.
               if (value is bool)
                  ctl.Checked = (bool)value;
               else
                  throw new ArgumentException("A boolean value is required.");
            }
         }

         public event EventHandler Changed;
      }
   }
}
