namespace TwoLayeredGUI.FileSystem
{
    using System;
    using System.Collections.Generic;

    /// <summary>Provides utilities for handling filename patterns.</summary>
    /// <remarks>This class is serializable.</remarks>
    [Serializable]
    public static class FileNamePatternUtilities
    {
        /// <summary>Adds a literal pattern part to the specified part collection.</summary>
        /// <param name="collection">The collection to add the new part to.</param>
        /// <param name="literal">The literal term to add.</param>
        /// <exception cref="ArgumentNullException"><paramref name="collection"/> was
        /// null.</exception>
        public static void AddLiteral(
            this ICollection<FileNamePatternPart> collection, string literal)
        {
            // The check is needed because extension methods can be called on a null receiver
            // without a NullReferenceException.
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }

            // A null literal is accepted and becomes an empty literal part, because of the
            // constructor's coalescing.
            collection.Add(new FileNamePatternLiteralPart(literal));
        }

        /// <summary>Adds a wildcard pattern part to the specified part collection.</summary>
        /// <param name="collection">The collection to add the new part to.</param>
        /// <param name="anyNumber">True if the wildcard should match any number, including zero,
        /// of characters; false otherwise.</param>
        /// <exception cref="ArgumentNullException"><paramref name="collection"/> was
        /// null.</exception>
        public static void AddWildcard(
            this ICollection<FileNamePatternPart> collection, bool anyNumber)
        {
            // As in AddLiteral, the receiver can be null because this is an extension method.
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }

            // When collection is Parts, this goes through PartList.Add. Any other ICollection just
            // receives the new part.
            collection.Add(new FileNamePatternWildcardPart(anyNumber));
        }
    }
}
