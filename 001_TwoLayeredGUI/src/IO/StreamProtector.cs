using System;
using System.IO;


namespace TwoLayeredGUI.IO
{
    /// <summary>
    /// <para>
    /// This class encapsulates a user-defined stream, thus protecting it from being disposed.
    /// Make it the primary stream that some framework stuff is operating with, and thus
    /// renders it unable to Dispose of the streams, when accidentally called through using 
    /// branches or intended but unexpected calls. Instead, StreamProtector's Close and Dispose
    /// methods do nothing.
    /// </para>
    /// </summary>
    public sealed class StreamProtector : Stream
    {
        private readonly Stream innerStream;


        /// <summary>
        /// Initializes a new instance of the <see cref="StreamProtector"/> class.
        /// </summary>
        /// <param name="innerStream">The stream to be encapsulated.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="innerStream"/> is null.</exception>
        public StreamProtector(Stream innerStream)
        {
            // The inner stream belongs to the caller. This wrapper never ends its lifetime.
            if (innerStream == null) throw new ArgumentNullException("innerStream");
            this.innerStream = innerStream;
        }


        #region Forwardings to the inner stream

        /// <summary>
        /// Passes the method call to the inner stream.
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count)
        {
            // Every member below forwards directly, so position and capability always match the
            // inner stream.
            innerStream.Write(buffer, offset, count);
        }


        /// <summary>
        /// Passes the method call to the inner stream.
        /// </summary>
        public override void SetLength(long value)
        {
            innerStream.SetLength(value);
        }


        /// <summary>
        /// Passes the method call to the inner stream.
        /// </summary>
        public override long Seek(long offset, SeekOrigin origin)
        {
            return innerStream.Seek(offset, origin);
        }


        /// <summary>
        /// Passes the method call to the inner stream.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            return innerStream.Read(buffer, offset, count);
        }


        /// <summary>
        /// Passes the method call to the inner stream.
        /// </summary>
        public override long Position {
            get {
                return innerStream.Position;                
            }
            set {
                // Setting Position moves the inner stream too, so other users of that stream see
                // the change.
                innerStream.Position = value;
            }
        }


        /// <summary>
        /// Passes the method call to the inner stream.
        /// </summary>
        public override long Length {
            get { return innerStream.Length; }
        }
        

        /// <summary>
        /// Passes the method call to the inner stream.
        /// </summary>
        public override void Flush()
        {
            // Flush is still forwarded, so buffered data reaches the inner stream even though
            // Close does nothing.
            innerStream.Flush();
        }


        /// <summary>
        /// Passes the method call to the inner stream.
        /// </summary>
        public override bool CanWrite {
            get { return innerStream.CanWrite; }
        }


        /// <summary>
        /// Passes the method call to the inner stream.
        /// </summary>
        public override bool CanSeek {
            get { return innerStream.CanSeek; }
        }


        /// <summary>
        /// Passes the method call to the inner stream.
        /// </summary>
        public override bool CanRead {
            get { return innerStream.CanRead; }
        }
        #endregion

        /// <summary>
        /// Does not do anything, since this class cannot dispose.
        /// </summary>
        public override void Close()
        {
            // cannot dispose of the inner stream, since it has been passed in.
        }

        /// <summary>
        /// Does not do anything, since this class cannot dispose.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // cannot dispose of the inner stream, since it has been passed in.
        }
    }
}
