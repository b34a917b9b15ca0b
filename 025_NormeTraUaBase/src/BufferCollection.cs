using System;
using System.Collections.Generic;

namespace NormeTra.UaBase
{
    /// <summary>
    /// An abstract collection of buffers.
    /// </summary>
    public class BufferCollection : List<ArraySegment<byte>>
    {
        /// <summary>
        /// Creates an empty buffer collection.
        /// </summary>
        public BufferCollection()
        {
        }

        /// <summary>
        /// Initializes the collection with the specified capacity.
        /// </summary>
        /// <param name="capacity"></param>
        public BufferCollection(int capacity) : base(capacity)
        {
        }

        /// <summary>
        /// Creates a collection with one segment and owner.
        /// </summary>
        /// <param name="segment">The segment.</param>
        public BufferCollection(ArraySegment<byte> segment)
        {
            Add(segment);
        }

        /// <summary>
        /// Creates a one element collection with the specified buffer and owner and counts.
        /// </summary>
        /// <param name="array">The byte buffer array to make one element of the collection.</param>
        /// <param name="offset">The offset for the buffer array (assumed to be 0 if not given).</param>
        /// <param name="count">The count of bytes to include.</param>
        public BufferCollection(byte[] array, int offset, int count)
        {
            // ArraySegment throws if the array is null or the offset and count fall outside it.
            Add(new ArraySegment<byte>(array, offset, count));
        }

        /// <summary>
        /// Release a list of buffers to the shared pool.
        /// </summary>
        /// <param name="bufferManager">The buffer manager.</param>
        /// <param name="owner">The owner.</param>
        /// <returns>The total size of freed buffers.</returns>
        public int Release(BufferManager bufferManager, string owner)
        {
            int releasedSize = 0;

            // The released size counts each segment's Count, not the length of the underlying
            // array. Segments sharing one array call ReturnBuffer once each.
            for (int ii = 0; ii < this.Count; ii++)
            {
                ArraySegment<byte> buffer = (ArraySegment<byte>)this[ii];
                releasedSize += buffer.Count;
                bufferManager.ReturnBuffer(buffer.Array, owner);
            }

            // Clearing afterwards makes a second Release return 0 rather than handing the same
            // arrays back again.
            this.Clear();

            return releasedSize;
        }

        /// <summary>
        /// The total amount of bytes in all buffers.
        /// </summary>
        public int TotalSize
        {
            get
            {
                // Sums segment counts, not array lengths. For example, segments of 10 and 20 bytes
                // give 30, and an empty collection gives 0.
                int sizeOfAllBuffers = 0;

                for (int ii = 0; ii < this.Count; ii++)
                {
                    sizeOfAllBuffers += this[ii].Count;
                }

                return sizeOfAllBuffers;
            }
        }
    }
}
