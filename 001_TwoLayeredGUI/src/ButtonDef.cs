using System;
using System.ComponentModel;
using TwoLayeredGUI.Graphics;

namespace TwoLayeredGUI
{
    /// <summary>
    /// Defines a button of a dialog box: its text, its role, an optional icon and tool tip, whether
    /// it is enabled, and whether clicking it closes the dialog box. Changes are reported through
    /// <see cref="PropertyChanged"/>.
    /// </summary>
    [Serializable]
    public class ButtonDef : INotifyPropertyChanged, ICloneable
    {
        private AccessString text;
        private readonly DefaultButtonKind kind;
        private IBitmapProvider icon;
        private string toolTip;
        private bool enabled = true;
        private readonly bool isCloseButton;
        private readonly int group;

        public ButtonDef(AccessString text, DefaultButtonKind kind) : this(text, kind, true, 0)
        { }

        /// <summary>
        /// Buttons with a negative <paramref name="group"/> are placed apart from the others in
        /// the button bar.
        /// </summary>
        public ButtonDef(AccessString text, DefaultButtonKind kind, bool isCloseButton, int group)
        {
            if (text == null)
                throw new ArgumentNullException("text");
            this.text = text;
            this.kind = kind;
            this.isCloseButton = isCloseButton;
            this.group = group;
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public AccessString Text
        {
            get { return text; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                text = value;
                OnPropertyChanged("Text");
            }
        }

        public DefaultButtonKind Kind
        {
            get { return kind; }
        }

        public IBitmapProvider Icon
        {
            get { return icon; }
            set
            {
                icon = value;
                OnPropertyChanged("Icon");
            }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set
            {
                toolTip = value;
                OnPropertyChanged("ToolTip");
            }
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (enabled != value)
                {
                    enabled = value;
                    OnPropertyChanged("Enabled");
                }
            }
        }

        /// <summary>
        /// Whether clicking the button closes the dialog box, which then reports this button.
        /// </summary>
        public bool IsCloseButton
        {
            get { return isCloseButton; }
        }

        public int Group
        {
            get { return group; }
        }

        /// <summary>
        /// Whether the button confirms the input of its dialog box, so that it is disabled while
        /// that input is invalid.
        /// </summary>
        public bool RequiresValidInput
        {
            get { return kind == DefaultButtonKind.Ok || kind == DefaultButtonKind.Yes || kind == DefaultButtonKind.Save || kind == DefaultButtonKind.Finish; }
        }

        /// <summary>
        /// Copies the definition; the copy has no change listeners.
        /// </summary>
        public object Clone()
        {
            var result = (ButtonDef)MemberwiseClone();
            result.PropertyChanged = null;
            return result;
        }

        #region Stock buttons

        public static readonly ButtonDef OkButton = new ButtonDef(new AccessString("OK", 'o'), DefaultButtonKind.Ok);
        public static readonly ButtonDef CancelButton = new ButtonDef(new AccessString("Cancel", 'c'), DefaultButtonKind.Cancel);
        public static readonly ButtonDef CloseButton = new ButtonDef(new AccessString("Close", 'c'), DefaultButtonKind.Close);
        public static readonly ButtonDef YesButton = new ButtonDef(new AccessString("Yes", 'y'), DefaultButtonKind.Yes);
        public static readonly ButtonDef NoButton = new ButtonDef(new AccessString("No", 'n'), DefaultButtonKind.No);
        public static readonly ButtonDef YesToAllButton = new ButtonDef(new AccessString("Yes to all", 'a'), DefaultButtonKind.YesToAll);
        public static readonly ButtonDef NoToAllButton = new ButtonDef(new AccessString("No to all", 't'), DefaultButtonKind.NoToAll);
        public static readonly ButtonDef AbortButton = new ButtonDef(new AccessString("Abort", 'a'), DefaultButtonKind.Abort);
        public static readonly ButtonDef RetryButton = new ButtonDef(new AccessString("Retry", 'r'), DefaultButtonKind.Retry);
        public static readonly ButtonDef IgnoreButton = new ButtonDef(new AccessString("Ignore", 'i'), DefaultButtonKind.Ignore);
        public static readonly ButtonDef SaveButton = new ButtonDef(new AccessString("Save", 's'), DefaultButtonKind.Save);
        public static readonly ButtonDef DiscardButton = new ButtonDef(new AccessString("Discard", 'd'), DefaultButtonKind.Discard);
        public static readonly ButtonDef NextButton = new ButtonDef(new AccessString("Next >", 'n'), DefaultButtonKind.Next, false, 0);
        public static readonly ButtonDef PreviousButton = new ButtonDef(new AccessString("< Back", 'b'), DefaultButtonKind.Previous, false, 0);
        public static readonly ButtonDef FinishButton = new ButtonDef(new AccessString("Finish", 'f'), DefaultButtonKind.Finish);

        /// <summary>
        /// Shows and hides the details of a dialog box; it does not close the dialog box and
        /// stands apart from the other buttons.
        /// </summary>
        public static readonly ButtonDef ShowDetailsButton = new ButtonDef(new AccessString("Details", 'd'), DefaultButtonKind.ShowDetails, false, -1);

        public static ButtonDef[] OkCancelButtons
        {
            get { return new[] { OkButton, CancelButton }; }
        }

        #endregion
    }
}
