using System;
using System.Globalization;

namespace TwoLayeredGUI
{
    /// <summary>
    /// The settings of a progress dialog box: the range of the progress bar, whether a label shows
    /// the progress as text and how that text is formatted, and whether an area lists details.
    /// </summary>
    [Serializable]
    public class ProgressDialogSettings : DialogBoxSettings
    {
        private bool showDetails;
        private bool showProgressLabel = true;
        private int minimum;
        private int maximum = 100;
        private Func<int, int, int, string> progressFormattingFunc = FormatPercentage;

        public ProgressDialogSettings(string title, params ButtonDef[] buttons) : base(title, buttons)
        { }

        public ProgressDialogSettings(string title, bool showDetails, params ButtonDef[] buttons) : base(title, buttons)
        {
            this.showDetails = showDetails;
        }

        /// <summary>
        /// Formats the progress as a whole percentage of the range; for example 25 in 0..200 gives
        /// "13 %". An empty range counts as complete.
        /// </summary>
        internal static string FormatPercentage(int minimum, int maximum, int progress)
        {
            int percent = maximum > minimum ? (int)Math.Round(100.0 * (progress - minimum) / (maximum - minimum)) : 100;
            return percent.ToString(CultureInfo.CurrentCulture) + " %";
        }

        public bool ShowDetails
        {
            get { return showDetails; }
            set { showDetails = value; }
        }

        public bool ShowProgressLabel
        {
            get { return showProgressLabel; }
            set { showProgressLabel = value; }
        }

        public int Minimum
        {
            get { return minimum; }
            set { minimum = value; }
        }

        public int Maximum
        {
            get { return maximum; }
            set { maximum = value; }
        }

        /// <summary>
        /// Turns minimum, maximum and progress into the text of the progress label; null shows no
        /// text.
        /// </summary>
        public Func<int, int, int, string> ProgressFormattingFunc
        {
            get { return progressFormattingFunc; }
            set { progressFormattingFunc = value; }
        }

        protected override DialogBoxSettings CreateClone()
        {
            return new ProgressDialogSettings(Title);
        }

        public override void Assign(DialogBoxSettings other)
        {
            base.Assign(other);
            var otherProgress = other as ProgressDialogSettings;
            if (otherProgress != null)
            {
                showDetails = otherProgress.showDetails;
                showProgressLabel = otherProgress.showProgressLabel;
                minimum = otherProgress.minimum;
                maximum = otherProgress.maximum;
                progressFormattingFunc = otherProgress.progressFormattingFunc;
            }
        }
    }
}
