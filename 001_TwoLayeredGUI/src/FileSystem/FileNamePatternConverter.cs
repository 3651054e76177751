namespace TwoLayeredGUI.FileSystem
{
    using System;
    using System.Globalization;

    /// <summary>The abstract base class of a class that converts file name pattern instances to
    /// some other format.</summary>
    /// <typeparam name="TResult">The type of the conversion result.</typeparam>
    /// <remarks>This class is serializable.</remarks>
    [Serializable]
    public abstract class FileNamePatternConverter<TResult>
    {
        /// <summary>Prepares everything for converting a sequence of pattern parts. This method is
        /// called once before the sequence of <see cref="ConvertPart"/> calls.
        /// <para>The base class implementation does nothing.</para></summary>
        protected virtual void BeginConversion()
        {
        }

        /// <summary>Finishes a sequence of pattern part conversions and frees any potentially held
        /// resources. This method is called exactly once after the sequence of <see
        /// cref="ConvertPart"/> calls. This method is guaranteed to be called regardless of whether
        /// the conversion was finished normally or some exception occurred.
        /// <para>The base class implementation does nothing.</para></summary>
        protected virtual void EndConversion()
        {
        }

        /// <summary>Converts the given file name pattern part, and optionally applies it to the
        /// specified prefix. Every part in a file name is converted individually: resulting in a
        /// series of successive calls to this method by the <see cref="Convert"/> method.</summary>
        /// <param name="part">The file name pattern part to convert.</param>
        /// <param name="prefix">An optional prefix for the converted output. This could be the
        /// output of a previous call to this method, or null if this is the first part to convert.
        /// </param>
        /// <returns>The converted part. For performance reasons, it is recommended not to create
        /// a whole new object but to append or apply the part into the prefix instead whenever
        /// possible.</returns>
        /// <exception cref="ArgumentException">An invalid pattern part type was specified.
        /// </exception>
        protected abstract TResult ConvertPart(FileNamePatternPart part, TResult prefix);

        /// <summary>Rejects the given file name pattern part, throwing an exception for its
        /// unsupported type. The call for encountering a part which the derived class does not
        /// know of. Does not return any value.</summary>
        /// <param name="part">The part to reject.</param>
        /// <exception cref="ArgumentException">Always.</exception>
        protected void RejectPart(FileNamePatternPart part)
        {
            // A null part gets ArgumentNullException, not the ArgumentException promised in the
            // summary.
            if (part == null)
            {
                throw new ArgumentNullException("part");
            }
            throw new ArgumentException(string.Format(
                CultureInfo.InvariantCulture,
                "The converter of type {1} is unable to convert a pattern part of type {0}.",
                part.GetType(), this.GetType()));
        }

        /// <summary>Converts the given filename pattern into a format specified by the concrete
        /// derived class.</summary>
        /// <param name="pattern">The filename pattern to convert.</param>
        /// <returns>The conversion result.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="pattern"/> was null.</exception>
        /// <exception cref="ArgumentException">An invalid pattern part type was specified.
        /// </exception>
        public TResult Convert(FileNamePattern pattern)
        {
            if (pattern == null)
            {
                throw new ArgumentNullException("pattern");
            }

            // Passing default(TResult) as the first prefix means ConvertPart receives null for
            // reference types. Every ConvertPart implementation must accept that.
            var result = default(TResult);
            // BeginConversion runs outside the try block. If it throws, EndConversion is not
            // called.
            this.BeginConversion();
            try
            {
                foreach (var part in pattern.Parts)
                {
                    try
                    {
                        // Each call is given the previous result, so parts are folded in list
                        // order. Reordering Parts changes the output.
                        result = this.ConvertPart(part, result);
                    }
                    catch (Exception e)
                    {
                        // Any exception from ConvertPart, including the ArgumentException raised
                        // by RejectPart, is wrapped here. The original exception stays reachable
                        // as InnerException.
                        throw new ArgumentException(string.Format(
                            CultureInfo.InvariantCulture,
                            "The given filename pattern {1} had a pattern part of type {2} that could not be converted by class {0}.", this.GetType(), pattern, part.GetType()), e);
                    }
                }
            }
            finally
            {
                this.EndConversion();
            }
            // A pattern with no parts returns default(TResult), which is null for string
            // converters.
            return result;
        }
    }
}
