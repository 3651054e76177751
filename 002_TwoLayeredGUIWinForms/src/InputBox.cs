using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.ValueInput;

namespace TwoLayeredGUI.WinForms
{
    /// <summary>
    /// Shows input boxes: a dialog box with one control per input value. The confirming button
    /// is disabled while any value is invalid.
    /// </summary>
    public static class InputBox
    {
        /// <summary>
        /// Shows the input box and returns whether it was confirmed; the values come back in the
        /// order of <see cref="InputBoxSettings.Values"/> either way.
        /// </summary>
        public static bool Show(BasicSettings basicSettings, InputBoxSettings settings,
            InputControlFactoryFunc<Control> customControlFactory, Action<Form> adjustForm, out object[] resultingValues)
        {
            if (basicSettings == null)
                throw new ArgumentNullException("basicSettings");
            if (settings == null)
                throw new ArgumentNullException("settings");

            var content = new InputPanel(settings.Values, customControlFactory)
            {
                TopDesc = settings.TopDesc,
                BottomDesc = settings.BottomDesc,
                MinimumSize = new Size(Convert.ToInt32(basicSettings.AdjustedRestrictedMinDialogBoxWidth), 0)
            };
            using (var form = DialogBox.Create(basicSettings, settings, content, null))
            {
                form.StartPosition = FormStartPosition.CenterScreen;
                content.ValidationResultChanged += (sender, e) => form.UpdateValidationResult(e.IsValid);
                // Invalid initial values show as invalid from the start.
                content.RevalidateAll();
                if (adjustForm != null)
                    adjustForm(form);
                form.ShowDialog();
                resultingValues = content.Values.ToArray();
                return form.ClosingButton != null && form.ClosingButton.Kind == DefaultButtonKind.Ok;
            }
        }

        public static bool Show(InputBoxSettings settings, InputControlFactoryFunc<Control> customControlFactory,
            Action<Form> adjustForm, out object[] resultingValues)
        {
            return Show(WinFormsUtilities.DefaultBasicSettings, settings, customControlFactory, adjustForm, out resultingValues);
        }

        public static bool Show(InputBoxSettings settings, out object[] resultingValues)
        {
            return Show(settings, null, null, out resultingValues);
        }
    }
}
