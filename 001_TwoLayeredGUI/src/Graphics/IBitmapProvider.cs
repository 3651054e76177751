/*
 * Cloneable source of bitmap data that hands out its image as a PNG stream.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace TwoLayeredGUI.Graphics
{
    public interface IBitmapProvider : ICloneable
    {
        /// <summary>
        /// Kept as a method rather than a property because producing the stream may be costly.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Not appropriate here - GetPngStream() might perform bigger operations.")]
        Stream GetPngStream();
    }
}
