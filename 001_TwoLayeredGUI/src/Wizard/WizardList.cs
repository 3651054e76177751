/*
 * Keeps an observable list of runnable wizards that share one settings type. After every insert,
 * removal or replacement it raises ItemInserted, ItemRemoved or ItemReplaced with the affected
 * index. Null entries are rejected. The convenience overloads build a Wizard from pages or from
 * title and text, store it, and return it for further setup. Overloads taking settingsFunc store a
 * WizardAdapter instead, so wizards for another settings type fit in. Lookups go through each
 * item's IsWizard, so an adapted wizard can be found by its inner wizard.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;


namespace TwoLayeredGUI.Wizard {
  [Serializable]
  public sealed class WizardList<TSettings> : IList<IRunnableWizard<TSettings>>, INotifyListChanged where TSettings : class {
    /// <summary>
    /// Assigning the reference already stored at that index does nothing and raises no ItemReplaced
    /// event.
    /// </summary>
    public IRunnableWizard<TSettings> this[int index] {
      get { return this.items[index]; }
      set {
        if (value == null)
          throw new ArgumentNullException("The assigned value was null.", innerException: null);

        if (!ReferenceEquals(this.items[index], value)) {
          this.items[index] = value;
          this.OnItemReplaced(new ListChangedEventArgs(index));
        }
      }
    }

    public int Count {
      get { return this.items.Count; }
    }

    bool ICollection<IRunnableWizard<TSettings>>.IsReadOnly {
      get { return false; }
    }

    int IList<IRunnableWizard<TSettings>>.IndexOf(IRunnableWizard<TSettings> item) {
      return IndexOf(item);
    }

    /// <summary>
    /// Returns the first item whose IsWizard accepts the argument. For example, with items [A,
    /// adapter(B)], IndexOf(B) is 1, and IndexOf of an absent wizard is -1.
    /// </summary>
    public int IndexOf<TSpecialSettings>(IRunnableWizard<TSpecialSettings> item) where TSpecialSettings : class {
      for (int i = 0; i < this.items.Count; i++) {
        if (this.items[i].IsWizard(item))
          return i;
      }
      return -1;
    }

    public void Add(IRunnableWizard<TSettings> item) {
      if (item == null)
        throw new ArgumentNullException("item");

      this.items.Add(item);
      // After Add, the new item sits at the last position, Count - 1.
      this.OnItemInserted(new ListChangedEventArgs(this.items.Count - 1));
    }

    [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "A satisfying modularity can only be achieved like this.")]
    public Wizard<TSettings> Add(IEnumerable<WizardPage<TSettings>> pages) {
      var wizard = new Wizard<TSettings>(pages);
      Add(wizard);
      return wizard;
    }

    public Wizard<TSettings> Add(WizardPage<TSettings> firstPage, params WizardPage<TSettings>[] morePages) {
      var wizard = new Wizard<TSettings>(firstPage, morePages);
      Add(wizard);
      return wizard;
    }

    /// <summary>
    /// Passes allowFinish as false.
    /// </summary>
    public Wizard<TSettings> Add(string title, string text) {
      return Add(title, text, false);
    }

    public Wizard<TSettings> Add(string title, string text, bool allowFinish) {
      var wizard = new Wizard<TSettings>(title, text, allowFinish);
      Add(wizard);
      return wizard;
    }

    public void Add<TSpecialSettings>(Func<TSettings, TSpecialSettings> settingsFunc, IRunnableWizard<TSpecialSettings> item) where TSpecialSettings : class {
      if (item == null)
        throw new ArgumentNullException("item");
      if (settingsFunc == null)
        throw new ArgumentNullException("settingsFunc");

      Add(new WizardAdapter<TSettings, TSpecialSettings>(item, settingsFunc));
    }

    [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "A satisfying modularity can only be achieved like this.")]
    public Wizard<TSpecialSettings> Add<TSpecialSettings>(Func<TSettings, TSpecialSettings> settingsFunc, IEnumerable<WizardPage<TSpecialSettings>> pages) where TSpecialSettings : class {
      var wizard = new Wizard<TSpecialSettings>(pages);
      Add(settingsFunc, wizard);
      return wizard;
    }

    public Wizard<TSpecialSettings> Add<TSpecialSettings>(Func<TSettings, TSpecialSettings> settingsFunc, WizardPage<TSpecialSettings> firstPage, params WizardPage<TSpecialSettings>[] morePages) where TSpecialSettings : class {
      var wizard = new Wizard<TSpecialSettings>(firstPage, morePages);
      Add(settingsFunc, wizard);
      return wizard;
    }

    public void Insert(int index, IRunnableWizard<TSettings> item) {
      if (item == null)
        throw new ArgumentNullException("item");

      this.items.Insert(index, item);
      this.OnItemInserted(new ListChangedEventArgs(index));
    }

    [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "A satisfying modularity can only be achieved like this.")]
    public Wizard<TSettings> Insert(int index, IEnumerable<WizardPage<TSettings>> pages) {
      var wizard = new Wizard<TSettings>(pages);
      Insert(index, wizard);
      return wizard;
    }

    public Wizard<TSettings> Insert(int index, WizardPage<TSettings> firstPage, params WizardPage<TSettings>[] morePages) {
      var wizard = new Wizard<TSettings>(firstPage, morePages);
      Insert(index, wizard);
      return wizard;
    }

    /// <summary>
    /// Uses the two-argument Wizard constructor, so AllowFinish on the text page is false.
    /// </summary>
    public Wizard<TSettings> Insert(int index, string title, string text) {
      var wizard = new Wizard<TSettings>(title, text);
      Insert(index, wizard);
      return wizard;
    }

    public void Insert<TSpecialSettings>(int index, Func<TSettings, TSpecialSettings> settingsFunc, IRunnableWizard<TSpecialSettings> item) where TSpecialSettings : class {
      if (item == null)
        throw new ArgumentNullException("item");
      if (settingsFunc == null)
        throw new ArgumentNullException("settingsFunc");

      Insert(index, new WizardAdapter<TSettings, TSpecialSettings>(item, settingsFunc));
    }

    [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "A satisfying modularity can only be achieved like this.")]
    public Wizard<TSpecialSettings> Insert<TSpecialSettings>(int index, Func<TSettings, TSpecialSettings> settingsFunc, IEnumerable<WizardPage<TSpecialSettings>> pages) where TSpecialSettings : class {
      var wizard = new Wizard<TSpecialSettings>(pages);
      Insert(index, settingsFunc, wizard);
      return wizard;
    }

    public Wizard<TSpecialSettings> Insert<TSpecialSettings>(int index, Func<TSettings, TSpecialSettings> settingsFunc, WizardPage<TSpecialSettings> firstPage, params WizardPage<TSpecialSettings>[] morePages) where TSpecialSettings : class {
      var wizard = new Wizard<TSpecialSettings>(firstPage, morePages);
      Insert(index, settingsFunc, wizard);
      return wizard;
    }

    public void RemoveAt(int index) {
      this.items.RemoveAt(index);
      this.OnItemRemoved(new ListChangedEventArgs(index));
    }

    /// <summary>
    /// The count is taken before clearing. The events then fire after the list is already empty,
    /// one per former item, from the highest index down: three items give indices 2, 1 and 0, and
    /// handlers see Count 0 each time.
    /// </summary>
    public void Clear() {
      var index = this.items.Count;
      this.items.Clear();
      while (index > 0) {
        index--;
        this.OnItemRemoved(new ListChangedEventArgs(index));
      }
    }

    /// <summary>
    /// Matches through IsWizard, like IndexOf, rather than by plain equality.
    /// </summary>
    bool ICollection<IRunnableWizard<TSettings>>.Contains(IRunnableWizard<TSettings> item) {
      return Contains(item);
    }

    public bool Contains<TSpecialSettings>(IRunnableWizard<TSpecialSettings> item) where TSpecialSettings : class {
      return IndexOf(item) >= 0;
    }

    public void CopyTo(IRunnableWizard<TSettings>[] array, int arrayIndex) {
      this.items.CopyTo(array, arrayIndex);
    }

    bool ICollection<IRunnableWizard<TSettings>>.Remove(IRunnableWizard<TSettings> item) {
      // This interface overload finds the item with List.IndexOf and default equality, so passing
      // a wrapped inner wizard does not remove its adapter. The generic Remove below matches
      // through IsWizard.
      var index = this.items.IndexOf(item);
      if (index >= 0) {
        this.items.RemoveAt(index);
        this.OnItemRemoved(new ListChangedEventArgs(index));
        return true;
      }
      return false;
    }

    public bool Remove<TSpecialSettings>(IRunnableWizard<TSpecialSettings> item) where TSpecialSettings : class {
      var index = IndexOf(item);
      if (index >= 0) {
        this.items.RemoveAt(index);
        this.OnItemRemoved(new ListChangedEventArgs(index));
        return true;
      }
      return false;
    }

    /// <summary>
    /// Hands out the inner List's enumerator, so changing the list while enumerating throws
    /// InvalidOperationException.
    /// </summary>
    public IEnumerator<IRunnableWizard<TSettings>> GetEnumerator() {
      return this.items.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator() {
      return ((IEnumerable<IRunnableWizard<TSettings>>)this).GetEnumerator();
    }

    private void OnItemInserted(ListChangedEventArgs e) {
      if (e == null)
        throw new ArgumentNullException("e");

      if (ItemInserted != null)
        ItemInserted(this, e);
    }

    public event EventHandler<ListChangedEventArgs> ItemInserted;

    private void OnItemRemoved(ListChangedEventArgs e) {
      if (e == null)
        throw new ArgumentNullException("e");

      if (ItemRemoved != null)
        ItemRemoved(this, e);
    }

    public event EventHandler<ListChangedEventArgs> ItemRemoved;

    private void OnItemReplaced(ListChangedEventArgs e) {
      if (e == null)
        throw new ArgumentNullException("e");

      if (ItemReplaced != null)
        ItemReplaced(this, e);
    }

    public event EventHandler<ListChangedEventArgs> ItemReplaced;

    /// <summary>
    /// All add, insert and remove paths go through this list and then raise the matching event.
    /// </summary>
    private readonly List<IRunnableWizard<TSettings>> items = new List<IRunnableWizard<TSettings>>();
  }
}
