namespace TwoLayeredGUI.FileSystem
{
    using System;

    /// <summary>Represents a part of a file name pattern.</summary>
    /// <remarks>This class is serializable.</remarks>
    [Serializable]
    public abstract class FileNamePatternPart : ICloneable
    {
        /// <summary>
        /// The internal constructor means only this assembly can derive new part kinds. Outside
        /// code therefore cannot add a type that the converters would reject.
        /// </summary>
        internal FileNamePatternPart()
        {
        }

        /// <summary>Creates a new object that is a copy of the current instance.</summary>
        /// <returns>A new object that is a copy of the current instance.</returns>
        public abstract object Clone();
    }
}
