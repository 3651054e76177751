/*
 * Implements IMessageBoxProvider by forwarding to MessageBox.Show, with the inherited
 * InvokeAdjustForm as the form adjuster.
 */
using System.Windows.Forms;

namespace TwoLayeredGUI.WinForms
{
   public class MessageBoxProvider : FormProvider, IMessageBoxProvider
   {
      public ButtonDef Show(MessageBoxSettings settings, out bool rememberChoice)
      {
         return MessageBox.Show(settings, InvokeAdjustForm, out rememberChoice);
      }
   }
}
