using System;
using System.Collections.Generic;

namespace NormeTra.UaBase
{
    /// <summary>
    /// Manages a pool buffers.
    /// </summary>
    public class BufferManager
    {
        /// <summary>
        /// Called when a buffer is allocated or freed.
        /// </summary>
        public delegate void BufferStateChangedEventHandler(byte[] buffer, bool allocated);

        #region Public Methods

        /// <summary>
        /// Prepares the buffer manager to manage buffers.
        /// </summary>
        /// <param name="name">The name to use for log messages.</param>
        /// <param name="maxPoolSize">Maximum size of the pool.</param>
        /// <param name="maxBufferSize">Maximum size of the buffer.</param>
        public BufferManager(
            String name,
            int maxPoolSize,
            int maxBufferSize)
        {
            // Only the maximum buffer size is kept. The name and pool size are not stored.
            m_maxBufferSize = maxBufferSize;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// The number of currently allocated buffers.
        /// </summary>
        public int BufferCount
        {
            // Always 0, because no buffers are tracked.
            get { return 0; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Gets a buffer with at least the requested size.
        /// </summary>
        /// <param name="size">The size.</param>
        /// <param name="owner">The owner name for logging.</param>
        /// <returns>A buffer with at least the requested size.</returns>
        public byte[] TakeBuffer(int size, string owner = null)
        {
            // Every call allocates a new array, and nothing is pooled. A size of 0 or above the
            // maximum gets the maximum, plus 5 spare bytes. Example: with a maximum of 8192, size
            // 100 gives 105 bytes, and size 0 or 9000 gives 8197.
            return new byte[(((size == 0) || (size > m_maxBufferSize)) ? m_maxBufferSize : size) + 5];
        }

        /// <summary>
        /// Returns the buffer id.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <returns>The buffer id.</returns>
        public int GetBufferId(byte[] buffer)
        {
            return 0;
        }

        /// <summary>
        /// Subscribes to buffer allocations and deallocations.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="callback">The callback.</param>
        public void SubscribeBuffer(byte[] buffer, BufferStateChangedEventHandler callback)
        {
        }

        /// <summary>
        /// Returns the buffers.
        /// </summary>
        /// <param name="buffers">The buffers.</param>
        /// <param name="owner">The owner name for logging.</param>
        public void ReturnBuffers(IList<ArraySegment<byte>> buffers, string owner = null)
        {
            // A null list is ignored. Each segment hands back its whole array, so two segments
            // sharing one array return it twice.
            if (buffers != null)
            {
                foreach (ArraySegment<byte> buffer in buffers)
                {
                    ReturnBuffer(buffer.Array, owner);
                }
            }
        }

        /// <summary>
        /// Returns the buffer.
        /// </summary>
        public void ReturnBuffer(byte[] buffer, string owner = null)
        {
        }

        #endregion

        #region Private Members

        private int m_maxBufferSize;
        #endregion
    }
}
