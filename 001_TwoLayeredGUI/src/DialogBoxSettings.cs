using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using TwoLayeredGUI.Graphics;

namespace TwoLayeredGUI
{
    /// <summary>
    /// The settings that every dialog box shares: its title, an optional headline and font, and
    /// the control buttons with their layout and the buttons that are preselected, confirm and
    /// cancel.
    /// </summary>
    [Serializable]
    public class DialogBoxSettings : INotifyPropertyChanging, INotifyPropertyChanged, ICloneable
    {
        private string title = "";
        private string headline = "";
        private Font dialogFont;
        private readonly ButtonDefList controlButtons = new ButtonDefList();
        private ControlButtonLayout controlButtonLayout = ControlButtonLayout.BottomRight;
        private int preselectedControlButton;
        private int defaultControlButton = -1;
        private int cancelControlButton = -1;
        private bool hideDetails = true;
        private bool groupButtons;

        public DialogBoxSettings() : this(new ButtonDef[0])
        { }

        public DialogBoxSettings(params ButtonDef[] buttons)
        {
            if (buttons == null)
                throw new ArgumentNullException("buttons");
            controlButtons.AddRange(buttons);
        }

        public DialogBoxSettings(string title, params ButtonDef[] buttons) : this(buttons)
        {
            if (title == null)
                throw new ArgumentNullException("title");
            this.title = title;
        }

        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanging(PropertyChangingEventArgs e)
        {
            if (PropertyChanging != null)
                PropertyChanging(this, e);
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }

        private void SetField<T>(ref T field, T value, string propertyName)
        {
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                OnPropertyChanging(new PropertyChangingEventArgs(propertyName));
                field = value;
                OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
            }
        }

        #region Properties

        public string Title
        {
            get { return title; }
            set { SetField(ref title, value ?? "", "Title"); }
        }

        public string Headline
        {
            get { return headline; }
            set { SetField(ref headline, value ?? "", "Headline"); }
        }

        public bool HasHeadline
        {
            get { return headline.Length > 0; }
        }

        /// <summary>
        /// The font of the dialog box, or null for the toolkit's default.
        /// </summary>
        public Font DialogFont
        {
            get { return dialogFont; }
            set { SetField(ref dialogFont, value, "DialogFont"); }
        }

        public ButtonDefList ControlButtons
        {
            get { return controlButtons; }
        }

        public ControlButtonLayout ControlButtonLayout
        {
            get { return controlButtonLayout; }
            set { SetField(ref controlButtonLayout, value, "ControlButtonLayout"); }
        }

        /// <summary>
        /// The index of the button that has the focus when the dialog box opens; an index that
        /// names no button leaves the focus to the toolkit.
        /// </summary>
        public int PreselectedControlButton
        {
            get { return preselectedControlButton; }
            set { SetField(ref preselectedControlButton, value, "PreselectedControlButton"); }
        }

        /// <summary>
        /// The index of the button that the Enter key clicks; an index that names no button lets
        /// <see cref="FindDefaultControlButton"/> choose.
        /// </summary>
        public int DefaultControlButton
        {
            get { return defaultControlButton; }
            set { SetField(ref defaultControlButton, value, "DefaultControlButton"); }
        }

        /// <summary>
        /// The index of the button that the Escape key clicks; an index that names no button lets
        /// <see cref="FindCancelControlButton"/> choose.
        /// </summary>
        public int CancelControlButton
        {
            get { return cancelControlButton; }
            set { SetField(ref cancelControlButton, value, "CancelControlButton"); }
        }

        /// <summary>
        /// Whether the details of the dialog box are hidden when it opens.
        /// </summary>
        public bool HideDetails
        {
            get { return hideDetails; }
            set { SetField(ref hideDetails, value, "HideDetails"); }
        }

        public bool GroupButtons
        {
            get { return groupButtons; }
            set { SetField(ref groupButtons, value, "GroupButtons"); }
        }

        #endregion

        /// <summary>
        /// Returns the index of the first button that confirms the dialog box, or -1.
        /// </summary>
        public int FindDefaultControlButton()
        {
            return controlButtons.ButtonKindList.IndexOfAny(DefaultButtonKind.Ok, DefaultButtonKind.Yes,
                DefaultButtonKind.Save, DefaultButtonKind.Finish, DefaultButtonKind.Retry, DefaultButtonKind.Close);
        }

        /// <summary>
        /// Returns the index of the first button that cancels the dialog box, or -1.
        /// </summary>
        public int FindCancelControlButton()
        {
            return controlButtons.ButtonKindList.IndexOfAny(DefaultButtonKind.Cancel, DefaultButtonKind.Close,
                DefaultButtonKind.Abort, DefaultButtonKind.No);
        }

        /// <summary>
        /// Copies the settings from the supplied object into the current object.
        /// </summary>
        public virtual void Assign(DialogBoxSettings other)
        {
            if (other == null)
                throw new ArgumentNullException("other");
            OnPropertyChanging(new PropertyChangingEventArgs(null));
            title = other.title;
            headline = other.headline;
            dialogFont = other.dialogFont == null ? null : other.dialogFont.CloneTyped();
            controlButtons.Clear();
            controlButtons.AddRange(other.controlButtons);
            controlButtonLayout = other.controlButtonLayout;
            preselectedControlButton = other.preselectedControlButton;
            defaultControlButton = other.defaultControlButton;
            cancelControlButton = other.cancelControlButton;
            hideDetails = other.hideDetails;
            groupButtons = other.groupButtons;
            OnPropertyChanged(new PropertyChangedEventArgs(null));
        }

        /// <summary>
        /// Creates the new instance used by <see cref="Clone"/>.
        /// </summary>
        protected virtual DialogBoxSettings CreateClone()
        {
            var thisType = GetType();
            var defaultCtor = thisType.GetConstructor(Type.EmptyTypes);
            if (defaultCtor != null)
                return (DialogBoxSettings)defaultCtor.Invoke(new object[0]);
            var buttonsCtor = thisType.GetConstructor(new[] { typeof(ButtonDef[]) });
            if (buttonsCtor != null)
                return (DialogBoxSettings)buttonsCtor.Invoke(new object[] { new ButtonDef[0] });
            throw new NotSupportedException(String.Format(CultureInfo.InvariantCulture, "The type {0} does not override the CreateClone() method and does not have a constructor with a signature supported in the default implementation", thisType));
        }

        public object Clone()
        {
            var result = CreateClone();
            result.Assign(this);
            return result;
        }
    }

    /// <summary>
    /// The control buttons of a dialog box. Null buttons are refused.
    /// </summary>
    [Serializable]
    public sealed class ButtonDefList : Collection<ButtonDef>
    {
        protected override void InsertItem(int index, ButtonDef item)
        {
            if (item == null)
                throw new ArgumentNullException("item");
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, ButtonDef item)
        {
            if (item == null)
                throw new ArgumentNullException("item");
            base.SetItem(index, item);
        }

        /// <summary>
        /// The kinds of the buttons, index for index, as they are at the time of the call.
        /// </summary>
        public IDefaultButtonKindList ButtonKindList
        {
            get { return new DefaultButtonKindList(this.Select(button => button.Kind)); }
        }

        /// <summary>
        /// Whether any of the buttons closes the dialog box.
        /// </summary>
        public bool ContainsCloseButton
        {
            get { return this.Any(button => button.IsCloseButton); }
        }

        [Serializable]
        private sealed class DefaultButtonKindList : List<DefaultButtonKind>, IDefaultButtonKindList
        {
            public DefaultButtonKindList(IEnumerable<DefaultButtonKind> kinds) : base(kinds)
            { }

            public int IndexOfAny(params DefaultButtonKind[] kinds)
            {
                return FindIndex(kind => kinds.Contains(kind));
            }
        }
    }
}
