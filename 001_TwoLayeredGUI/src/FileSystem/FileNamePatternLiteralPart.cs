namespace TwoLayeredGUI.FileSystem
{
    using System;

    /// <summary>Represents a literal part of a file name pattern.</summary>
    /// <remarks>This class is serializable.</remarks>
    [Serializable]
    public sealed class FileNamePatternLiteralPart : FileNamePatternPart
    {
        /// <summary>
        /// Initialised to an empty string and never set to null afterwards, so Literal never
        /// returns null.
        /// </summary>
        private string literal = "";

        /// <summary>Initializes a new instance of the <see cref="FileNamePatternLiteralPart"/>
        /// class, with an empty literal.</summary>
        public FileNamePatternLiteralPart()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="FileNamePatternLiteralPart"/>
        /// class.</summary>
        /// <param name="literal">The initial value of the <see cref="Literal"/> property.</param>
        public FileNamePatternLiteralPart(string literal)
        {
            // A null literal is stored as an empty string, which means it matches nothing extra
            // when converted.
            this.literal = literal ?? "";
        }

        /// <summary>Gets or sets the literal term that this pattern part matches.</summary>
        public string Literal
        {
            get
            {
                return this.literal;
            }
            set
            {
                // Assigning null has the same effect as assigning an empty string.
                this.literal = value ?? "";
            }
        }

        /// <summary>Converts the value of the current instance to its equivalent string
        /// representation.</summary>
        /// <returns>A string containing the value of the current instance of <see
        /// cref="FileNamePatternLiteralPart"/>.</returns>
        public override string ToString()
        {
            // An empty literal prints as "Literal:" with nothing after the colon.
            return "Literal:" + this.literal;
        }

        /// <summary>Returns an exact independent copy of this pattern part.</summary>
        /// <returns>The newly created object that is a copy of the current instance.</returns>
        public override object Clone()
        {
            // Strings are immutable, so sharing the same reference still gives an independent
            // copy.
            return new FileNamePatternLiteralPart(this.literal);
        }
    }
}
