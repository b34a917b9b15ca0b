using System;
using System.Collections.Generic;
using System.Threading;

namespace NormeTra.UaBase
{
    /// <summary>
    /// A simple thread pool implementation for the UA stack.
    /// </summary>
    public class ApplicationThreadPool : IDisposable
    {
        /// <summary>
        /// Guards the shutdown sequence and the thread count decrement when a worker exits.
        /// </summary>
        private object m_lock = new object();
        private int m_totalThreadCount;
        private int m_activeThreadCount;
        /// <summary>
        /// Only the initial number of workers; the constructor never grows the pool beyond it.
        /// </summary>
        private int m_threadCount;
        private int m_bufferSize;
        private ManualResetEvent m_event;
        private bool m_stopped;
        private int m_counter;

        private struct ThreadData
        {
            public object Request;
            public ThreadPoolEventHandler Callback;
        }

        private RingBuffer<ThreadData> m_buffer;
        private List<Thread> m_threads;

        /// <summary>
        /// Initializes an instance of the <see cref="ApplicationThreadPool"/> class.
        /// </summary>
        /// <param name="threadCount">The minimum number of threads available to process requests.</param>
        /// <param name="bufferSize">Size of the buffer.</param>
        public ApplicationThreadPool(int threadCount, int bufferSize)
        {
            // The ring buffer raises any size below 128 to 128, so MaxRequestCount can report less
            // than the real capacity.
            m_buffer = new RingBuffer<ThreadData>(bufferSize);

            m_threads = new List<Thread>();
            m_threadCount = threadCount;
            m_bufferSize = bufferSize;
            m_totalThreadCount = 0;
            m_activeThreadCount = 0;
            m_event = new ManualResetEvent(false);
            m_stopped = false;

            for (int ii = 0; ii < threadCount; ii++)
            {
                m_totalThreadCount++;
                Thread thread = new Thread(OnProcessRequestQueue);
                m_threads.Add(thread);
                // PoolName is still null at this point unless a subclass sets it earlier, so names
                // read like " Thread #0".
                thread.Name = PoolName + " Thread #" + m_counter++;
                // Background threads do not keep the process alive if Dispose is never called.
                thread.IsBackground = true;
                thread.Start(null);
            }
        }

        /// <summary>
        /// Dispose of the instance.
        /// </summary>         
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose of the object.
        /// </summary>
        /// <param name="disposing">Whether dispose has been called to cleanup resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                lock (m_lock)
                {
                    // Set first so that workers woken by Interrupt, and later calls to Queue, see
                    // the stop before any resources go away.
                    m_stopped = true;

                    if (m_event != null)
                    {
                        m_event.Set();
                        m_event.Close();
                        m_event = null;
                    }

                    if (m_buffer != null)
                    {
                        // Disposing the buffer stops it and signals its events, which releases
                        // workers blocked in Pop.
                        m_buffer.Dispose();
                        m_buffer = null;
                    }

                    foreach (Thread thread in m_threads)
                    {
                        // Wakes workers blocked in a wait; the resulting exception ends their loop
                        // through the outer catch, which decrements the thread count.
                        thread.Interrupt();
                    }
                }
            }
        }

        /// <summary>
        /// The name of the thread pool.
        /// </summary>
        /// <value>The name fo the thread pool.</value>
        public string PoolName
        {
            get;
            set;
        }

        /// <summary>
        /// The current number of requests waiting to be processed.
        /// </summary>
        public uint QueueLength
        {
            get
            {
                if (m_buffer == null)
                {
                    return 0;
                }

                return m_buffer.Size;
            }
        }

        /// <summary>
        /// The total count of available threads.
        /// </summary>
        public int TotalThreadCount
        {
            get { return m_totalThreadCount; }            
        }

        /// <summary>
        /// The total count of active threads. Active threads are executing a request.
        /// </summary>
        public int ActiveThreadCount
        {
            get { return m_activeThreadCount; }
        }

        /// <summary>
        /// The minimum number of threads initially started to manage requests. Additional threads are created as required.
        /// </summary>
        public int MinThreadCount
        {
            get { return m_threadCount; }
        }

        /// <summary>
        /// The maximum number of requests to queue.
        /// </summary>
        public int MaxRequestCount
        {
            get { return m_bufferSize; }
        }
        
        /// <summary>
        /// Adds the request to a queue for processing by the first available thread.
        /// </summary>
        /// <param name="request">The details of the request to process.</param>
        /// <param name="callback">The function to call to process the request.</param>
        public virtual void Queue(object request, ThreadPoolEventHandler callback)
        {    
            // After shutdown the callback runs at once on the caller's thread with
            // BadResourceUnavailable instead of being queued, so callers must accept a synchronous
            // call.
            if (m_stopped)
            {
                callback(request, StatusCodes.BadResourceUnavailable);
                return;
            }

            ThreadData data = new ThreadData()
            {
                Request = request,
                Callback = callback
            };

            // Blocks the caller while the buffer is full.
            m_buffer.Push(ref data);
        }

        /// <summary>
        /// Waits for the next request arrives and processes it.
        /// </summary>
        private void OnProcessRequestQueue(object state)
        {
            try
            {
                while (true)
                {
                    if (m_stopped)
                    {
                        return;
                    }

                    // Reset on every pass so a Pop that returns false leaves Callback null and
                    // nothing runs.
                    ThreadData current = new ThreadData();

                    m_buffer.Pop(ref current);

                    if (current.Callback != null)
                    {
                        Interlocked.Increment(ref m_activeThreadCount);

                        // An exception from one callback is logged and the worker keeps running,
                        // so a single bad request does not shrink the pool.
                        try
                        {
                            current.Callback(current.Request, StatusCodes.Good);
                        }
                        catch (Exception e)
                        {
                            TraceBase<TraceStackModuleInfo>.Error(e, "Unexpected error processing request.");
                        }

                        // Counts as active only while a callback is executing.
                        Interlocked.Decrement(ref m_activeThreadCount);
                    }
                }
            }
            catch (Exception e)
            {
                // Thread aborts are expected during shutdown and are not logged.
                if (!(e is ThreadAbortException))
                {
                    TraceBase<TraceStackModuleInfo>.Error(e, "Unexpected error in ThreadPool.");
                }

                lock (m_lock)
                {
                    m_totalThreadCount--;
                }

                return;
            }
        }
    }
}
