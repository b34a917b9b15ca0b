using System;
using System.Threading;

namespace NormeTra.UaBase
{
    /// <summary>
    /// A high performance, fixed length, lock free buffer with support for concurrent writes.
    /// </summary>
    internal class RingBuffer<T>: IDisposable where T : struct
    {
        /// <summary>
        /// Counts threads inside or waiting for Lock; the first passes straight through and the
        /// rest wait on the semaphore.
        /// </summary>
        private long m_counter;
        private Semaphore m_semaphore;
        private ManualResetEvent m_nonEmptyEvent;
        private ManualResetEvent m_nonFullEvent;
        private bool m_stopped;
        private uint m_writeIndex;
        private uint m_readIndex;
        private int m_bufferSize;
        private T[] m_buffer;

        /// <summary>
        /// Constructs a new instance of a ring buffer.
        /// </summary>
        public RingBuffer(int bufferSize)
        {
            m_counter = 0;
            m_stopped = false;
            m_writeIndex = 0;
            m_readIndex = 0;

            // At most one waiting thread can be released at a time.
            m_semaphore = new Semaphore(0, 1);
            
            m_nonEmptyEvent = new ManualResetEvent(false);
            m_nonFullEvent = new ManualResetEvent(true);

            // Capacity is never below 128; for example a requested size of 10 gives 128 slots.
            m_bufferSize = Math.Max(bufferSize, 128);

            m_buffer = new T[m_bufferSize];
        }

        /// <summary>
        /// Cleans up resources associated with the buffer.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Cleans up resources associated with the buffer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_stopped = true;

                if (m_semaphore != null)
                {
                    m_semaphore.Dispose();
                }

                if (m_nonEmptyEvent != null)
                {
                    m_nonEmptyEvent.Set();
                    m_nonEmptyEvent.Dispose();
                }

                if (m_nonFullEvent != null)
                {
                    m_nonFullEvent.Set();
                    m_nonFullEvent.Dispose();
                }
            }
        }
    
        /// <summary>
        /// Returns the number of items in the ring buffer.
        /// </summary>
        public uint Size
        {
            // Both indexes only increase, and unsigned subtraction keeps the count correct after
            // they wrap past uint.MaxValue.
            get { return m_writeIndex - m_readIndex; }
        }

        /// <summary>
        /// Wakes up any threads waiting on a pop or push operation. 
        /// </summary>
        public void Stop()
        {
            m_stopped = true;
            m_nonEmptyEvent.Set();
            m_nonFullEvent.Set();
        }

        /// <summary>
        /// Locks the buffer while reading of writing.
        /// </summary>
        public void Lock()
        {
            if (Interlocked.Increment(ref m_counter) > 1)
            {
                // Once stopped, Lock skips the semaphore, since Dispose may already have
                // disposed it.
                if (!m_stopped)
                {
                    m_semaphore.WaitOne(Timeout.Infinite);
                }
            }
        }

        /// <summary>
        /// Unlocks the buffer after a read or write.
        /// </summary>
        public void Unlock()
        {
            // A result above zero means another thread is waiting in Lock and is handed the turn.
            if (Interlocked.Decrement(ref m_counter) > 0)
            {
                if (!m_stopped)
                {
                    m_semaphore.Release(1);
                }
                else
                {
                    // A thread may still be blocked in Lock, so the turn is still handed on
                    // unless the semaphore is already disposed or already signalled.
                    try
                    {
                        m_semaphore.Release(1);
                    }
                    catch (ObjectDisposedException)
                    {
                    }
                    catch (SemaphoreFullException)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Removes an item from the buffer.
        /// </summary>
        /// <param name="value">A place to store the value.</param>
        /// <returns>True if the value is returned.</returns>
        public bool Pop(ref T value)
        {
            if (m_stopped)
            {
                return false;
            }

            Lock();

            // The lock is dropped while waiting so that writers can get in; the condition is
            // checked again after it is retaken.
            while (m_writeIndex == m_readIndex)
            {
                Unlock();

                try
                {
                    bool success = m_nonEmptyEvent.WaitOne(Timeout.Infinite);

                    if (!success)
                    {
                        return false;
                    }
                }
                catch (ThreadAbortException)
                {
                    return false;
                }

                // A stop signals the event, so waiters leave here instead of reading an empty
                // buffer.
                if (m_stopped)
                {
                    return false;
                }

                Lock();

                if (m_writeIndex > m_readIndex)
                {
                    break;
                }
            }

            value = m_buffer[m_readIndex % m_bufferSize];
            // The slot is cleared so the buffer keeps no reference to a request already handed
            // out.
            m_buffer[m_readIndex % m_bufferSize] = default(T);

            m_readIndex++;
            m_nonFullEvent.Set();

            // The event is reset only when the last item is taken, so other readers keep being
            // released while items remain.
            if (m_writeIndex == m_readIndex)
            {
                m_nonEmptyEvent.Reset();
            }

            Unlock();

            return true;
        }

        /// <summary>
        /// Adds an item to the buffer.
        /// </summary>
        /// <param name="value">The value to store in the buffer.</param>
        /// <returns>True if the value was added successfully.</returns>
        public bool Push(ref T value)
        {
            if (m_stopped)
            {
                return false;
            }

            Lock();

            // A full buffer holds exactly bufferSize items; the writer waits for a reader to free
            // a slot.
            while (m_writeIndex - m_readIndex == (uint)m_bufferSize)
            {
                Unlock();

                m_nonFullEvent.WaitOne(Timeout.Infinite);

                if (m_stopped)
                {
                    return false;
                }

                Lock();

                if (m_writeIndex - m_readIndex < m_bufferSize)
                {
                    break;
                }
            }

            // The modulo maps the increasing index onto a slot, for example index 130 with 128
            // slots goes into slot 2.
            m_buffer[m_writeIndex % m_bufferSize] = value;
            m_writeIndex++;

            m_nonEmptyEvent.Set();

            // The event is cleared only when this write filled the last free slot.
            if (m_writeIndex - m_readIndex == (uint)m_bufferSize)
            {
                m_nonFullEvent.Reset();
            }

            Unlock();

            return true;
        }
    }
}
