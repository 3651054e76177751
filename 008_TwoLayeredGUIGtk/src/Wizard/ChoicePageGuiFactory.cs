/*
 * Builds the Gtk# widget of a wizard choice page and writes the user's choice back when the page
 * is freed. A page that asks for a list gets a vertical box holding a top label, one tree view and
 * a bottom label; otherwise an ExclusiveOptionPanel shows the options. In both forms the stored
 * choice is loaded and selected first, and then the page is told of the current choice once, so
 * its listeners see the starting state. FinalizePage tells the two forms apart by the widget's
 * type and stores the selected index, where -1 means nothing is selected in the list form.
 */
using System;
using System.Linq;
using TwoLayeredGUI.ValueInput;
using TwoLayeredGUI.Wizard;

namespace TwoLayeredGUI.Gtk.Wizard
{
    using Gtk = global::Gtk;

    /// <summary>
    /// Shows a <see cref="ChoicePage{TSettings}"/> as exclusive options, or as a list when the page
    /// asks for one.
    /// </summary>
    [CLSCompliant(false)]
    public class ChoicePageGuiFactory<TSettings> : WizardPageGuiFactory<TSettings> where TSettings : class
    {
        public override Gtk.Widget CreatePage(IWizardController<TSettings> controller, Gtk.Widget parent)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");

            var page = GetPage<ChoicePage<TSettings>>(controller);
            if (page.ShowAsList)
            {
                var result = new Gtk.VBox(false, Convert.ToInt32(GtkUtilities.DefaultBasicSettings.AdjustedVControlSpacing));
                var options = new TypedListStore<BooleanValue>();
                foreach (var option in page.Options)
                    options.AppendValues(new NamedObject<BooleanValue>(option), option.Text.Text);
                var choiceList = new Gtk.TreeView(options) { HeadersVisible = false };
                // The single column renders the text from column 1.
                choiceList.AppendColumn("", new Gtk.CellRendererText(), "text", 1);
                result.PackStart(new Gtk.Label(page.TopDesc) { Wrap = true, Xalign = 0 }, false, false, 0);
                result.PackStart(choiceList, true, true, 0);
                result.PackStart(new Gtk.Label(page.BottomDesc) { Wrap = true, Xalign = 0 }, false, false, 0);
                // This is subscribed before the stored choice is selected, so selecting it also
                // raises a report.
                choiceList.Selection.Changed += (sender, e) => page.FireChoiceChanged(controller, GetSelectedIndex(choiceList));
                int choice = page.LoadChoice(controller);
                // A stored choice outside the option range leaves the list with no selection.
                if (choice >= 0 && choice < page.Options.Count)
                    choiceList.Selection.SelectPath(new Gtk.TreePath(new[] { choice }));
                // Reports the starting choice even when nothing is selected, in which case the
                // index is -1.
                page.FireChoiceChanged(controller, GetSelectedIndex(choiceList));
                return result;
            }

            var choicePanel = new ExclusiveOptionPanel(page.Options) { TopDesc = page.TopDesc, BottomDesc = page.BottomDesc };
            // Only an option becoming set is reported, so the paired clearing of the previous
            // option does not cause a second notification.
            choicePanel.OptionChanged += (sender, e) => { if (e.State) page.FireChoiceChanged(controller, e.Index); };
            // The panel is handed the stored choice as it is, without the range check the list
            // form makes.
            choicePanel.SelectedIndex = page.LoadChoice(controller);
            page.FireChoiceChanged(controller, choicePanel.SelectedIndex);
            return choicePanel;
        }

        private static int GetSelectedIndex(Gtk.TreeView list)
        {
            var rows = list.Selection.GetSelectedRows();
            // A row's path in a flat list holds one index. With nothing selected, the result is
            // -1.
            return rows.Length > 0 ? rows[0].Indices[0] : -1;
        }

        protected override void FinalizePage(IWizardController<TSettings> controller, Gtk.Widget gui)
        {
            var page = GetPage<ChoicePage<TSettings>>(controller);
            // The panel form is recognised by its type; any other widget is taken to be the list
            // form's box.
            var panel = gui as ExclusiveOptionPanel;
            if (panel != null)
                page.StoreChoice(controller, panel.SelectedIndex);
            else
                page.StoreChoice(controller, GetSelectedIndex(((Gtk.VBox)gui).Children.OfType<Gtk.TreeView>().Single()));
            base.FinalizePage(controller, gui);
        }
    }
}
