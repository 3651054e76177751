using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;


namespace TwoLayeredGUI.IO
{
    /// <summary>
    /// Provides static helper methods for streams.
    /// </summary>
    public static class StreamUtilities
    {
        /// <summary>
        /// The buffer size is 1,048,576 bytes (1 MiB). It limits each chunk read or written when
        /// copying streams.
        /// </summary>
        private const int COPY_SIZE = 1048576; // 1 mb


        #region Low-level serialization

        /// <summary>
        /// Writes an Int32 value to the BinaryWriter instance.
        /// The absolute value is serialized starting with its least significant bits,
        /// in a way that any Int32 value will take up not more than 5 bytes, and every non-negative
        /// Int32 value less than 64 consumes only 1 byte. 7 bits are actually used to store data,
        /// the most significant bit only to eventually specify the presence of the next block to deserialze.
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="value">The Int32 value to write.</param>
        public static void Write7BitEncodedInt32(this BinaryWriter writer, Int32 value)
        {
            if (writer == null) throw new ArgumentNullException("writer");
            bool positive;
            // The sign is kept apart and only the absolute value is encoded. That is why zero and
            // negative numbers are told apart by a flag bit.
            if (value >= 0) {
                positive = true;
            } else {
                positive = false;
                // When value is Int32.MinValue, negating it in unchecked code gives Int32.MinValue
                // again.
                value = -value;
            }
            /* structure of first part:
             * 1 bit  - is there another part to this integer? If yes, set to 1.
             * 1 bit  - is this integer (positive = 0, negative = 1)
             * 6 bits - lowest 6 bits
             */
            byte b = (byte)(value & 0x3F); // & 00111111
            // The first byte holds 6 data bits, and each later byte holds 7. For example, 100 is
            // written as 0xA4, 0x01: the low 6 bits are 36, and 100 >> 6 = 1.
            value >>= 6;
            // Bit 6 is the sign flag. It is set only in the first byte, before the loop may OR in
            // the continuation bit.
            if (!positive) b |= 64; // set second bit to 1 indicating the sign
            // Values from 0 to 63 skip the loop entirely and take one byte. For example, -5
            // becomes the single byte 0x45.
            while (value > 0) {
                /* structure of every subsequent part:
                 * 1 bit  - is there another part to this integer? If yes, set to 1.
                 * 7 bits - next 7 bits
                 */
                b |= 128; // set the indicating bit to 1, since there is another section of this integer
                // Each byte is written only once the next chunk is known to exist, so that the
                // continuation bit is already set in it.
                writer.Write(b);
                b = (byte)(value & 0x7F); // 01111111
                value >>= 7;
            }
            // The last byte never has bit 7 set, and this is what the reader uses to stop.
            writer.Write(b);
        }


        /// <summary>
        /// Reads a Int32 value that was written by Write7BitEncodedInt32 from a BinaryReader.
        /// </summary>        
        /// <param name="reader">The BinaryReader to load the Int32 value from.</param>
        /// <returns>The Int32 value.</returns>
        public static Int32 Read7BitEncodedInt32(this BinaryReader reader)
        {
            if (reader == null) throw new ArgumentNullException("reader");
            // At least one byte is always read. At the end of the stream, ReadByte throws
            // EndOfStreamException.
            byte b = reader.ReadByte();
            bool positive = ((b & 64) == 0); // second bit indicating the sign
            // Bits are rebuilt in the same order they were written: 6 bits from the first byte,
            // then 7 bits from each byte after it.
            int result = (b & 0x3F);         // 0x3F = 00111111, only the contribution of this first block...
            int shift = 6;    
            // The loop runs until a byte has bit 7 clear. Input with no end runs until the stream
            // ends.
            while ((b & 0x80) != 0) {        // & 10000000 - is there another segment?              
                b = reader.ReadByte();
                // For the bytes 0xA4, 0x01: 36 | (1 << 6) = 100.
                result |= ((b & 0x7F) << shift); // actually use all bits but the MSB since its meaning is reserved here
                shift += 7;                   
            }
            if (!positive) {
                // The sign is applied last, after the absolute value has been rebuilt.
                result = -result;
            }
            return result;
        }

        /// <summary>
        /// Writes the length of the stream using Write7BitEncodedInt32, followed by the whole
        /// content of the stream from its beginning, copied in blocks of at most one megabyte.
        /// </summary>
        /// <param name="writer">Output to which the data will be written.</param>        
        /// <param name="stream">Input data stream.</param>     
        /// <exception cref="System.ArgumentNullException">writer or stream is null.</exception>
        /// <exception cref="ArgumentException">The source stream contains too much data (it exceeds the capability of an Int32).</exception>
        public static void WriteStreamChunk(this BinaryWriter writer, Stream stream)
        {
            if (writer == null) throw new ArgumentNullException("writer");
            if (stream == null) throw new ArgumentNullException("stream");
            try {
                // The length must fit in an Int32. A longer stream throws before any byte is
                // written, so the output is left untouched.
                Write7BitEncodedInt32(writer, checked((Int32)stream.Length));
            } catch (OverflowException) {
                throw new ArgumentException(String.Format(
                    CultureInfo.InvariantCulture, "The source stream contains too much data ({0} bytes).", stream.Length));
            }
            // The stream is rewound so the whole content is copied, not just what follows the
            // current position. This needs a seekable stream.
            stream.Position = 0;

            int readBytes = 0;
            byte[] buffer = new byte[COPY_SIZE];
            // The copy continues until Read returns 0, so each chunk is at most COPY_SIZE bytes.
            while ((readBytes = stream.Read(buffer, 0, COPY_SIZE)) > 0) {
                writer.Write(buffer, 0, readBytes);                
            }
        }


        /// <summary>
        /// Creates a memory stream based of a stream that was previously written out by WriteStreamChunk.
        /// The length of the stream will be read first, and its data afterwards acccordingly.
        /// </summary>
        /// <param name="reader">The reader of the previously written out stream.</param>
        /// <returns>A MemoryStream containing the stream's data.</returns>
        /// <exception cref="System.ArgumentNullException">reader is null.</exception>
        public static MemoryStream ReadStreamChunk(this BinaryReader reader)
        {
            if (reader == null) throw new ArgumentNullException("reader");
            // The length prefix decides how much is read. A corrupt or negative prefix is not
            // checked here.
            int length = Read7BitEncodedInt32(reader);

            // The capacity is set to the length up front, so the MemoryStream does not need to
            // grow while it is filled.
            MemoryStream memory = new MemoryStream(length);
            while (length > 0) {
                // ReadBytes can return fewer bytes at the end of the stream. The loop keeps count
                // using the real number read.
                byte[] read = reader.ReadBytes(Math.Min(COPY_SIZE, length));
                if (read.Length == 0) throw new EndOfStreamException();
                memory.Write(read, 0, read.Length);
                length -= read.Length;
            }
            // The stream is rewound so the caller can read it from the start straight away.
            memory.Position = 0;
            return memory;
        }


        /// <summary>
        /// Writes a byte array to the writer, using Write7BitEncodedInt32 to represent its length.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="bytes">The byte array to serialize.</param>        
        /// <exception cref="System.ArgumentNullException">writer or bytes is null.</exception>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "bytes", Justification = "As this can be an arbitrary array of bytes for any purpose, the name bytes is fitting.")]
        public static void WriteByteArray(this BinaryWriter writer, byte[] bytes)
        {
            if (writer == null) throw new ArgumentNullException("writer");
            if (bytes == null) throw new ArgumentNullException("bytes");
            // The length is written even when it is 0, so an empty array takes a single 0x00 byte.
            Write7BitEncodedInt32(writer, bytes.Length);
            if (bytes.Length > 0) {
                writer.Write(bytes);
            }
        }

        /// <summary>
        /// Reads a byte array, using Read7BitEncodedInt32 to discover its length,
        /// from the specified reader.
        /// </summary>
        /// <param name="reader">The reader to use.</param>
        /// <returns>Deserialized byte array.</returns>        
        /// <exception cref="System.ArgumentNullException">reader is null.</exception>
        public static byte[] ReadByteArray(this BinaryReader reader)
        {
            if (reader == null) throw new ArgumentNullException("reader");
            int length = Read7BitEncodedInt32(reader);
            // A length of zero or less gives a new empty array, and no more bytes are read.
            if (length > 0) {
                return reader.ReadBytes(length);
            } else {
                return new byte[0];
            }
        }

        /// <summary>
        /// Writes a guid to the writer.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="guid">The guid to serialize.</param>        
        /// <exception cref="System.ArgumentNullException">writer is null.</exception>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "guid", Justification = "As this can be an arbitrary GUID for any purpose, the name guid is fitting.")]
        public static void WriteGuid(this BinaryWriter writer, Guid guid)
        {
            if (writer == null) throw new ArgumentNullException("writer");
            // A Guid always takes 16 bytes, so no length prefix is written.
            writer.Write(guid.ToByteArray());
        }

        /// <summary>
        /// Reads a guid from the specified reader.
        /// </summary>
        /// <param name="reader">The reader to use.</param>
        /// <returns>Deserialized guid.</returns>        
        /// <exception cref="System.ArgumentNullException">reader is null.</exception>
        public static Guid ReadGuid(this BinaryReader reader)
        {
            if (reader == null) throw new ArgumentNullException("reader");
            // The Guid constructor throws if fewer than 16 bytes were left to read.
            return new Guid(reader.ReadBytes(16));
        }
        #endregion
    }
}
