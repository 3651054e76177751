using System;
using System.Globalization;

namespace TwoLayeredGUI
{
    /// <summary>
    /// A text that may name one of its characters as mnemonic (access key). The toolkits mark that
    /// character in their own way, for instance "&amp;" in Windows Forms and "_" in Gtk# and WPF.
    /// </summary>
    [Serializable]
    public sealed class AccessString
    {
        private readonly string text;
        private readonly int mnemonicIndex;

        /// <summary>
        /// An empty text without a mnemonic.
        /// </summary>
        public AccessString() : this("")
        { }

        /// <summary>
        /// A text without a mnemonic.
        /// </summary>
        public AccessString(string text)
        {
            if (text == null)
                throw new ArgumentNullException("text");
            this.text = text;
            this.mnemonicIndex = -1;
        }

        /// <summary>
        /// A text whose mnemonic is the first occurrence of <paramref name="mnemonic"/>, compared
        /// without regard to case; for example 'm' in "Remember my choice" marks index 2. A
        /// character that does not occur leaves the text without a mnemonic.
        /// </summary>
        public AccessString(string text, char mnemonic) : this(text)
        {
            this.mnemonicIndex = text.ToUpper(CultureInfo.InvariantCulture).IndexOf(char.ToUpper(mnemonic, CultureInfo.InvariantCulture));
        }

        public string Text
        {
            get { return text; }
        }

        /// <summary>
        /// The index of the mnemonic character in <see cref="Text"/>, or -1 without one.
        /// </summary>
        public int MnemonicIndex
        {
            get { return mnemonicIndex; }
        }

        public bool HasMnemonic
        {
            get { return mnemonicIndex >= 0; }
        }

        public override string ToString()
        {
            return text;
        }
    }
}
