namespace TwoLayeredGUI.FileSystem
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>Represents a path of a file (or folder) based on a file name pattern. Each path is
    /// represented by an item in the <see cref="Parts"/> list. Every pattern consists of at least
    /// one part. An empty <see cref="Parts"/> list is an invalid representation.</summary>
    /// <remarks>This class is serializable.</remarks>
    [Serializable]
    public sealed class FileNamePattern : ICloneable
    {
        /// <summary>
        /// Wraps a plain list so that every path that stores a part (indexer, Insert, Add) rejects
        /// null. Converters and ToString can then walk the parts without null checks.
        /// </summary>
        [Serializable]
        private class PartList : IList<FileNamePatternPart>
        {
            private readonly List<FileNamePatternPart> items = new List<FileNamePatternPart>();

            public FileNamePatternPart this[int index]
            {
                get { return items[index]; }
                set
                {
                    if (value == null)
                    {
                        // The two-argument overload is used so the text becomes the message; the
                        // single-string overload would treat it as a parameter name.
                        throw new ArgumentNullException("The assigned value was null.", (Exception)null);
                    }
                    items[index] = value;
                }
            }

            public int Count
            {
                get { return items.Count; }
            }

            bool ICollection<FileNamePatternPart>.IsReadOnly
            {
                get { return false; }
            }

            public int IndexOf(FileNamePatternPart item)
            {
                return items.IndexOf(item);
            }

            public void Insert(int index, FileNamePatternPart item)
            {
                if (item == null)
                {
                    throw new ArgumentNullException("item");
                }
                items.Insert(index, item);
            }

            public void RemoveAt(int index)
            {
                items.RemoveAt(index);
            }

            public void Add(FileNamePatternPart item)
            {
                if (item == null)
                {
                    throw new ArgumentNullException("item");
                }
                items.Add(item);
            }

            public void Clear()
            {
                items.Clear();
            }

            public bool Contains(FileNamePatternPart item)
            {
                return items.Contains(item);
            }

            public void CopyTo(FileNamePatternPart[] array, int arrayIndex)
            {
                items.CopyTo(array, arrayIndex);
            }

            public bool Remove(FileNamePatternPart item)
            {
                return items.Remove(item);
            }

            public IEnumerator<FileNamePatternPart> GetEnumerator()
            {
                return items.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return items.GetEnumerator();
            }
        }

        /// <summary>
        /// Typed as the interface but always backed by PartList, so callers of Parts get the null
        /// checks too. The field is readonly, so the list object itself is never replaced.
        /// </summary>
        private readonly IList<FileNamePatternPart> parts = new PartList();

        /// <summary>Initializes a new instance of the <see cref="FileNamePattern"/> class, with an
        /// empty parts list.</summary>
        public FileNamePattern()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="FileNamePattern"/> class, copying
        /// the specified parts.</summary>
        /// <param name="parts">The parts to add to the <see cref="Parts"/> list.</param>
        /// <exception cref="ArgumentNullException"><paramref name="parts"/> is null or contains a
        /// null item.</exception>
        public FileNamePattern(IEnumerable<FileNamePatternPart> parts)
        {
            // Every part goes through PartList.Add, so a null element throws partway through and
            // leaves the parts added before it in place.
            CommonUtilities.AddRange(this.parts, parts);
        }

        /// <summary>Initializes a new instance of the <see cref="FileNamePattern"/> class, copying
        /// the specified parts.</summary>
        /// <param name="firstPart">The first part to add to the <see cref="Parts"/> list.</param>
        /// <param name="moreParts">More parts to add to the <see cref="Parts"/> list.</param>
        /// <exception cref="ArgumentNullException"><paramref name="firstPart"/> is null, or
        /// <paramref name="moreParts"/> is null or contains a null item.</exception>
        public FileNamePattern(FileNamePatternPart firstPart, params FileNamePatternPart[] moreParts)
        {
            // Adding firstPart first makes a null firstPart throw before any of moreParts are
            // looked at.
            parts.Add(firstPart);
            CommonUtilities.AddRange(parts, moreParts);
        }

        /// <summary>Initializes a new instance of the <see cref="FileNamePattern"/> class
        /// matching any name with the specified extension, including the specified extension.
        /// </summary>
        /// <example>"txt" results in a pattern matching the same file names as the wildcard term
        /// "*.txt".</example>
        /// <param name="extension">The extension, excluding the leading dot.</param>
        /// <exception cref="ArgumentNullException"><paramref name="extension"/> was null.</exception>
        public FileNamePattern(string extension)
        {
            if (extension == null)
            {
                throw new ArgumentNullException("extension");
            }

            // The result is two parts, an any-number wildcard and then the literal. For "txt" that
            // is [Wildcard:*][Literal:.txt]. An empty extension gives a literal of just ".".
            this.parts.Add(new FileNamePatternWildcardPart(true));
            this.parts.Add(new FileNamePatternLiteralPart("." + extension));
        }

        /// <summary>Gets the parts of which the filename pattern consists.</summary>
        public IList<FileNamePatternPart> Parts
        {
            get { return this.parts; }
        }

        /// <summary>Converts the value of the current instance to its equivalent string
        /// representation.</summary>
        /// <returns>A string containing the value of the current instance of <see
        /// cref="FileNamePattern"/>.</returns>
        public override string ToString()
        {
            // Example output for two parts: "(Pattern:[Wildcard:*][Literal:.txt])". Each part's
            // own ToString supplies the text inside the brackets.
            var b = new StringBuilder("(Pattern:");
            foreach (var part in this.parts)
            {
                b.Append("[");
                b.Append(part);
                b.Append("]");
            }
            b.Append(")");
            return b.ToString();
        }

        /// <summary>Returns an exact independent copy of this file name pattern.</summary>
        /// <returns>The newly created object that is a copy of the current instance.</returns>
        public object Clone()
        {
            // Starts from the empty constructor and clones each part, so editing the copy's parts
            // never affects this instance.
            var cl = new FileNamePattern();
            foreach (var part in this.parts)
            {
                // CloneTyped is used so the copy receives FileNamePatternPart values directly
                // rather than object.
                cl.parts.Add(part.CloneTyped());
            }
            return cl;
        }
    }
}
