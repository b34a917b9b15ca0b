using System;
using System.IO;

namespace NormeTra.UaBase
{
    /// <summary>
    /// An in-memory stream that stores data in reusable buffers.
    /// </summary>
    public class BufferStream : Stream
    {
        /// <summary>
        /// Contains the location of a octet.
        /// </summary>
        private struct Coordinate
        {
            /// <summary>
            /// The index of the buffer.
            /// </summary>
            public int Index;

            /// <summary>
            /// The offset within the buffer.
            /// </summary>
            public int Offset;
        }

        #region Private Methods

        /// <summary>
        /// Converts an offset to the coordinates.
        /// </summary>
        private Coordinate ToXY(int pos)
        {
            Coordinate xy = new Coordinate();

            int index = pos;

            for (int ii = 0; ii < m_buffers.Count; ii++)
            {
                // A position equal to a chunk's count maps to the end of that chunk and not to the
                // start of the next. For example, with counts 10 and 10, position 10 gives (0,10).
                if (index > m_buffers[ii].Count)
                {
                    xy.Index++;
                    index -= m_buffers[ii].Count;
                }
                else
                {
                    xy.Offset = index;
                    index = 0;
                    break;
                }
            }

            // Positions past the existing chunks are computed from the fixed chunk size. For
            // example, a chunk size of 100 maps position 250 to (2,50).
            if (index > 0 && m_chunkSize > 0)
            {
                xy.Index = (pos - 1) / m_chunkSize;
                xy.Offset = pos - xy.Index * m_chunkSize;
            }

            return xy;
        }
        
        /// <summary>
        /// Converts the coordinates to an offset.
        /// </summary>
        private int FromXY(Coordinate pos)
        {
            int offset = 0;

            // Buffers that do not exist yet add nothing, so a coordinate beyond them counts only
            // its own offset.
            for (int ii = 0; ii < pos.Index && ii < m_buffers.Count; ii++)
            {
                offset += m_buffers[ii].Count;
            }

            offset += pos.Offset;

            return offset;
        }
        
        #endregion

        #region Private Fields

        private bool m_closed;
        private bool m_readOnly;
        private BufferManager m_bufferManager;
        private Coordinate m_position;
        private Coordinate m_endOfData;
        private int m_chunkSize;
        private int m_headerSize;
        private int m_footerSize;
        private int m_maxChunkCount;
        private BufferCollection m_buffers;

        #endregion

        #region Public Constructors
        /// <summary>
        /// Creates an instance of a BufferStream from a pool of buffers.
        /// </summary>
        /// <param name="bufferManager">The buffer manager to take the buffers from.</param>
        /// <param name="maxChunkSize">Maximum size of a chunk.</param>
        /// <param name="maxChunkCount">Maximum number of chunks.</param>
        /// <param name="headerSize">Size of the header in each chunk.</param>
        /// <param name="footerSize">Size of the footer in each chunk.</param>
        public BufferStream(BufferManager bufferManager, int maxChunkSize, int maxChunkCount, int headerSize = 0, int footerSize = 0)
        {
            m_bufferManager = bufferManager;
            m_maxChunkCount = maxChunkCount;
            // The data capacity per chunk leaves room for header and footer inside each pooled
            // buffer. For example, 8192 - 24 - 16 gives 8152.
            m_chunkSize = maxChunkSize - headerSize - footerSize;
            m_footerSize = footerSize;
            m_headerSize = headerSize;
            m_buffers = new BufferCollection();

            byte[] buffer = bufferManager.TakeBuffer(maxChunkSize, "BufferStream.BufferStream");
            m_buffers.Add(new ArraySegment<byte>(buffer, headerSize, m_chunkSize));
        }

        /// <summary>
        /// Creates an instance of a BufferStream from a pool of buffers.
        /// </summary>
        /// <param name="buffers">The pool of buffers to use.</param>
        public BufferStream(BufferCollection buffers)
        {
            m_buffers = buffers;
            m_readOnly = true;

            // A read-only stream takes its data end from the last segment, so every given buffer
            // is treated as fully used.
            m_endOfData.Index = buffers.Count-1;
            m_endOfData.Offset = buffers[buffers.Count-1].Count;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The buffers managed by the instance (read only).
        /// </summary>
        public BufferCollection Buffers
        {
            get { return m_buffers; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Releases all resources used by the buffer stream.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!m_readOnly)
                {
                    // On close, the last chunk is cut down to the bytes actually written, so the
                    // Buffers collection shows the real data length.
                    if (m_endOfData.Offset < m_chunkSize)
                    {
                        ArraySegment<byte> buffer = m_buffers[m_endOfData.Index];
                        m_buffers[m_endOfData.Index] = new ArraySegment<byte>(buffer.Array, buffer.Offset, m_endOfData.Offset);
                    }
                }

                m_closed = true;
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Public Overrides

        /// <summary>
        /// See <see cref="System.IO.Stream.CanRead" /> for details.
        /// </summary>
        public override bool CanRead
        {
            get { return true; }
        }

        /// <summary>
        /// See <see cref="System.IO.Stream.CanSeek" /> for details.
        /// </summary>
        public override bool CanSeek
        {
            get { return true; }
        }

        /// <summary>
        /// See <see cref="System.IO.Stream.CanWrite" /> for details.
        /// </summary>
        public override bool CanWrite
        {
            get { return !m_readOnly; }
        }

        /// <summary>
        /// See <see cref="System.IO.Stream.Length" /> for details.
        /// </summary>
        public override long Length
        {
            get { return FromXY(m_endOfData); }
        }

        /// <summary>
        /// See <see cref="System.IO.Stream.Position" /> for details.
        /// </summary>
        public override long Position
        {
            get { return FromXY(m_position); }
            set { Seek(value, SeekOrigin.Begin); }
        }

        /// <summary>
        /// See <see cref="System.IO.Stream.Flush" /> for details.
        /// </summary>
        public override void Flush()
        {
            // do nothing.
        }

        /// <summary>
        /// See <see cref="System.IO.Stream.Read" /> for details.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            // check parameters.
            if (buffer == null || buffer.Length < offset + count)
            {
                throw new ArgumentException("buffer");
            }
            
            if (offset < 0)
            {
                throw new ArgumentException("offset");
            }   
        
            if (count < 0)
            {
                throw new ArgumentException("count");
            }
        
            if (m_closed)
            {
                throw new InvalidOperationException("Stream has been closed.");
            }   
     
            // find the start of the read.
            Coordinate start = m_position;

            // find the end of the read.
            Coordinate end = ToXY(FromXY(m_position) + count);
        
            // A read past the end of the data is rejected rather than shortened, so callers must
            // not request more than Length minus Position.
            if (end.Index >= m_buffers.Count || end.Index == m_buffers.Count - 1 && end.Offset > m_endOfData.Offset)
            {
                throw new ArgumentException("offset");
            }
        
            // copy the contents of the buffers.
            int copyCount = 0;

            ArraySegment<byte> chunk = m_buffers[start.Index];
            
            if (start.Index == end.Index)
            {
                copyCount = end.Offset - start.Offset;
            }
            else
            {
                copyCount = chunk.Count - start.Offset;
            }

            Buffer.BlockCopy(chunk.Array, chunk.Offset + start.Offset, buffer, offset, copyCount);

            for (int ii = start.Index+1; ii < end.Index; ii++)
            {
                chunk = m_buffers[ii];
                Buffer.BlockCopy(chunk.Array, chunk.Offset, buffer, offset + copyCount, chunk.Count);
                copyCount += chunk.Count;
            }

            if (start.Index != end.Index)
            {
                chunk = m_buffers[end.Index];
                Buffer.BlockCopy(chunk.Array, chunk.Offset, buffer, offset + copyCount, end.Offset);
                copyCount += end.Offset;
            }

            // update the position of the stream.
            m_position = end;
        
            return copyCount;
        }

        /// <summary>
        /// See <see cref="System.IO.Stream.Seek" /> for details.
        /// </summary>
        public override long Seek(long offset, SeekOrigin origin)
        {
            if (m_closed)
            {
                throw new InvalidOperationException("Stream has been closed.");
            }

            long position = 0;

            // calculate absolute position.
            if (origin == SeekOrigin.Current)
            {
                position = offset + FromXY(m_position);
            }
            else if (origin == SeekOrigin.Begin)
            {
                position = offset;
            }
            else if (origin == SeekOrigin.End)
            {
                position = offset + FromXY(m_endOfData);
            }

            // clamp to existing buffer size.
            if (position > Int32.MaxValue)
            {
                position = Int32.MaxValue;
            }
            else if (position < 0)
            {
                position = 0;
            }
        
            // convert to a coordinate.
            Coordinate pos = ToXY((int)position);

            // Seeking beyond the data is clamped to the end of the data.
            if (pos.Index >= m_buffers.Count)
            {
                pos = m_endOfData;
            }
            else if (pos.Index == m_buffers.Count - 1 && m_endOfData.Offset < pos.Offset)
            {
                pos = m_endOfData;
            }

            // update the position.
            m_position = pos;

            return FromXY(pos);
        }

        /// <summary>
        /// See <see cref="System.IO.Stream.SetLength" /> for details.
        /// </summary>
        public override void SetLength(long value)
        {
            if (m_closed)
            {
                throw new InvalidOperationException("Stream has been closed.");
            }
            
            if (m_readOnly)
            {
                throw new InvalidOperationException("Stream is readonly.");
            }

            if (value < 0)
            {
                throw new ArgumentException("value");
            }

            if (value > Int32.MaxValue)
            {
                value = Int32.MaxValue;
            }

            Coordinate pos = ToXY((int)value);

            // The new size may use at most maxChunkCount chunks; going over is reported as a
            // response-too-large fault.
            if (pos.Index+1 > m_maxChunkCount)
            {
                throw new StatusException(StatusCodes.BadResponseTooLarge, "Message size would be too big.");
            }

            // allocate additional buffers.
            if (m_buffers.Count <= pos.Index)
            {
                while (m_buffers.Count <= pos.Index)
                {
                    var buffer = m_bufferManager.TakeBuffer(m_chunkSize + m_headerSize + m_footerSize, "BufferStream.SetLength");
                    m_buffers.Add(new ArraySegment<byte>(buffer, m_headerSize, m_chunkSize));
                }
            }

            // free unused buffers.
            else if (m_buffers.Count > pos.Index + 1)
            {
                while (m_buffers.Count > pos.Index + 1)
                {
                    ArraySegment<byte> buffer = m_buffers[m_buffers.Count-1];
                    // Buffers that are dropped go back to the manager, since this stream took them
                    // from it.
                    m_bufferManager.ReturnBuffer(buffer.Array, "BufferStream.SetLength");
                    m_buffers.RemoveAt(m_buffers.Count-1);
                }

                if (m_position.Index > pos.Index || (m_position.Index == pos.Index && m_position.Offset > pos.Offset))
                {
                    m_position = pos;
                }
            }

            // save end point.
            m_endOfData = pos;
        }
        
        /// <summary>
        /// See <see cref="System.IO.Stream.Write" /> for details.
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count)
        {
            if (m_closed)
            {
                throw new InvalidOperationException("Stream has been closed.");
            }

            if (m_readOnly)
            {
                throw new InvalidOperationException("Stream is readonly.");
            }

            // check parameters.
            if (buffer == null || buffer.Length < offset + count)
            {
                throw new ArgumentException("buffer");
            }
            
            if (offset < 0)
            {
                throw new ArgumentException("offset");
            }   
        
            if (count < 0)
            {
                throw new ArgumentException("count");
            }   
        
            // find the start of the write.
            Coordinate start = m_position;

            // find the end of the write.
            Coordinate end = ToXY(FromXY(m_position) + count);

            // The chunk limit is checked only when a write crosses into another chunk.
            if (start.Index != end.Index && end.Index+1 > m_maxChunkCount)
            {
                throw new StatusException(StatusCodes.BadResponseTooLarge, "Message size would be too big.");
            }

            // allocate additional buffers.
            if (m_buffers.Count <= end.Index)
            {
                while (m_buffers.Count <= end.Index)
                {
                    var writeBuffer = m_bufferManager.TakeBuffer(m_chunkSize + m_headerSize + m_footerSize, "BufferStream.Write");
                    m_buffers.Add(new ArraySegment<byte>(writeBuffer, m_headerSize, m_chunkSize));
                }
            }

            // write the data.
            int copyCount = 0;

            ArraySegment<byte> chunk = m_buffers[start.Index];

            if (start.Index == end.Index)
            {
                copyCount = end.Offset - start.Offset;
            }
            else
            {
                // Middle chunks are filled to the full chunk size; only the last chunk gets a
                // partial copy.
                copyCount = m_chunkSize - start.Offset;
            }

            Buffer.BlockCopy(buffer, offset, chunk.Array, chunk.Offset + start.Offset, copyCount);

            for (int ii = start.Index+1; ii < end.Index; ii++)
            {
                chunk = m_buffers[ii];
                Buffer.BlockCopy(buffer, offset+copyCount, chunk.Array, chunk.Offset, m_chunkSize);
                copyCount += m_chunkSize;
            }

            if (start.Index != end.Index)
            {
                chunk = m_buffers[end.Index];
                Buffer.BlockCopy(buffer, offset + copyCount, chunk.Array, chunk.Offset, end.Offset);
                copyCount += end.Offset;
            }

            // update the position of the stream.
            m_position = end;

            // update the limit from the count.
            if (m_position.Index > m_endOfData.Index)
            {
                m_endOfData = m_position;
            }
            else if (m_position.Index == m_endOfData.Index)
            {
                if (m_position.Offset > m_endOfData.Offset)
                {
                    m_endOfData.Offset = m_position.Offset;
                }
            }
        }
        #endregion
    }
}
