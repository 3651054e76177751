using System;

namespace TwoLayeredGUI
{
    /// <summary>
    /// Settings together with an index into them, for instance a list and the position of the
    /// item that a wizard edits.
    /// </summary>
    [Serializable]
    public class IndexedSettings<TIndex, TSettings>
    {
        private readonly TIndex index;
        private readonly TSettings settings;

        public IndexedSettings(TIndex index, TSettings settings)
        {
            this.index = index;
            this.settings = settings;
        }

        public TIndex Index
        {
            get { return index; }
        }

        public TSettings Settings
        {
            get { return settings; }
        }
    }
}
