namespace TwoLayeredGUI.FileSystem
{
    using System;

    /// <summary>Represents a wildcard part of a file name pattern.</summary>
    /// <remarks>This class is serializable.</remarks>
    [Serializable]
    public sealed class FileNamePatternWildcardPart : FileNamePatternPart
    {
        /// <summary>
        /// Defaults to false, so a wildcard built with the parameterless constructor matches
        /// exactly one character.
        /// </summary>
        private bool anyNumber;

        /// <summary>Initializes a new instance of the <see cref="FileNamePatternWildcardPart"/>
        /// class, representing a wildcard that matches exactly one character.</summary>
        public FileNamePatternWildcardPart()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="FileNamePatternWildcardPart"/>
        /// class.</summary>
        /// <param name="anyNumber">The initial value of the <see cref="AnyNumber"/> property.
        /// </param>
        public FileNamePatternWildcardPart(bool anyNumber)
        {
            // True means any count including zero, like "*". False means exactly one character,
            // like "?".
            this.anyNumber = anyNumber;
        }

        /// <summary>Gets or sets a value that determines whether or not this wildcard matches any
        /// number of arbitrary characters.</summary>
        /// <value>The default value is false.</value>
        public bool AnyNumber
        {
            // The value can change after construction, so a part already inside a pattern can
            // switch between the two meanings.
            get { return this.anyNumber; }
            set { this.anyNumber = value; }
        }

        /// <summary>Converts the value of the current instance to its equivalent string
        /// representation.</summary>
        /// <returns>A string containing the value of the current instance of <see
        /// cref="FileNamePatternWildcardPart"/>.</returns>
        public override string ToString()
        {
            // Single-character wildcards print as "1", not "?". This keeps ToString output apart
            // from glob syntax.
            return "Wildcard:" + (this.anyNumber ? "*" : "1");
        }

        /// <summary>Returns an exact independent copy of this pattern part.</summary>
        /// <returns>The newly created object that is a copy of the current instance.</returns>
        public override object Clone()
        {
            // Copies only the flag, which is the only state this part has.
            return new FileNamePatternWildcardPart(this.anyNumber);
        }
    }
}
