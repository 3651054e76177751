using System;
using System.Linq;

using Gdk;
using Gtk;
using TwoLayeredGUI.Graphics;

namespace TwoLayeredGUI.Gtk
{
    /// <summary>
    /// Represents a custom button which can be used as a detail button within a dialog box.
    /// Cannot be inherited.
    /// </summary>
    [CLSCompliant(false)]
    public sealed class DefinedToggleButton : ToggleButton, IDetailsButton, IDefinedButton
    {
        /// <summary>
        /// Fixed at construction; the close and details behaviour below is chosen from this
        /// definition alone.
        /// </summary>
        private readonly ButtonDef definition;

        /// <summary>
        /// Set by a completed click and consumed on the next release, so a release without a prior
        /// click does nothing.
        /// </summary>
        private bool wasClicked;

        /// <summary>
        /// Initializes a new instance of the <see cref="DefinedToggleButton"/> class,
        /// and draws icons according to the specified settings.
        /// </summary>
        /// <param name="basicSettings">The settings to apply to the new instance.</param>
        /// <param name="definition">The settings used to design the button.</param>
        /// <exception cref="ArgumentNullException"><paramref name="basicSettings"/> or
        /// <paramref name="definition"/> is a null reference.</exception>
        public DefinedToggleButton(BasicSettings basicSettings, ButtonDef definition)
        {
            if (basicSettings == null)
                throw new ArgumentNullException("basicSettings");
            if (definition == null)
                throw new ArgumentNullException("definition");

            this.definition = definition;

            this.UseUnderline = true;
            this.Label = GtkUtilities.GetAccessString(definition.Text);

            // With button icons suppressed, the icon is never loaded, even if the definition
            // supplies one.
            if (!basicSettings.SuppressButtonIcons)
            {
                if (definition.Icon != null)
                {
                    try
                    {
                        this.Image = GtkUtilities.LoadImage(definition.Icon);
                        this.ImagePosition = PositionType.Left;
                    }
                    //If the icon is corrupt in some way or broken due to implementation issues,
                    //the icon should not be displayed, but the program should otherwise remain functional.
                    catch (InvalidOperationException) { }
                    catch (ArgumentException) { }
                }
            }
        }
        /// <summary>
        /// Uses the library-wide default settings, so icons follow the default suppression setting.
        /// </summary>
        public DefinedToggleButton(ButtonDef definition)
            : this(GtkUtilities.DefaultBasicSettings, definition) { }
        /// <summary>
        /// Restores a display object from an unmanaged pointer that was returned as the result of an external call.
        /// </summary>
        /// <param name="raw">The pointer that was returned by an external method.</param>
        public DefinedToggleButton(IntPtr raw)
            : base(raw)
        {
            // A button restored from a native pointer has no definition of its own and behaves as
            // a close button.
            this.definition = ButtonDef.CloseButton;

            this.UseUnderline = true;
            this.Label = GtkUtilities.GetAccessString(definition.Text);
        }

        /// <summary>
        /// Gets the settings used to design the button.
        /// </summary>
        public ButtonDef Definition
        {
            get
            {
                return definition;
            }
        }
        ButtonDef IDefinedButton.Settings
        {
            get
            {
                return definition;
            }
        }

        protected override void OnClicked()
        {
            base.OnClicked();

            // Only recorded here; the window reacts on release, after the base class has already
            // toggled Active.
            wasClicked = true;
        }

        protected override void OnReleased()
        {
            base.OnReleased();

            // Mouse release and key release both end in ButtonReleased; the wasClicked flag stops
            // the second from acting twice.
            ButtonReleased();
        }
        protected override bool OnKeyReleaseEvent(EventKey evnt)
        {
            var result = base.OnKeyReleaseEvent(evnt);

            ButtonReleased();

            return result;
        }
        /// <summary>
        /// Base handlers run before this, so Active already holds the new toggle state when it is
        /// read.
        /// </summary>
        private void ButtonReleased()
        {
            //Generate some events to simulate this button's normal expected behaviors, but only if the button
            //was legitimately pressed first.
            if (wasClicked)
            {
                wasClicked = false;

                var containingWindow = GtkUtilities.FindWindow(this);
                var buttonWindow = containingWindow as ButtonWindow;

                //If this is a close button, check to see whether the window requires special behavior;
                //otherwise, just close the window.
                if (definition.IsCloseButton)
                {
                    // A ButtonWindow decides how to close through ClosingButton; any other window
                    // is closed directly.
                    if (buttonWindow != null)
                        buttonWindow.ClosingButton = definition;
                    else
                        GtkUtilities.Close(containingWindow);
                }
                //Test for other types of buttons (as necessary).
                else
                {
                    switch (definition.Kind)
                    {
                        //When this kind of button is activated, notify the containing window that its
                        //detail area should be shown or hidden.
                        case DefaultButtonKind.ShowDetails:
                            if (buttonWindow != null)
                                buttonWindow.DetailsVisible = this.Active;

                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Notifies the current button instance that it should reflect the specified details state.
        /// </summary>
        /// <param name="detailsShown">Whether the details area is currently shown or not.</param>
        public void UpdateDetailsState(bool detailsShown)
        {
            // Lets the window keep the button in step when details change elsewhere; non-details
            // buttons ignore it.
            switch (definition.Kind)
            {
                case DefaultButtonKind.ShowDetails:
                    // Setting Active here does not raise Clicked, so wasClicked stays false and no
                    // feedback loop to the window starts.
                    this.Active = detailsShown;

                    break;
            }
        }
    }
}
