using System;
using System.Threading;
using System.Threading.Tasks;

namespace NormeTra.UaBase
{
    /// <summary>
    /// Upon creation, starts a timeout which marks the task as cancelled if still running at timeout.
    /// </summary>
    /// <typeparam name="T">The type of the results from the task.</typeparam>
    public sealed class TaskWithTimeout<T> : IDisposable
    {
        #region Private Fields
        private readonly TaskCompletionSource<T> m_tcs;
        private readonly IDisposable m_registration;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="TaskWithTimeout&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="timeout">The timeout.</param>
        public TaskWithTimeout(int timeout)
        {
            // The token source is not kept, so only the registration is disposed; the timer stays
            // alive until it fires.
            var timeoutSource = new CancellationTokenSource(timeout);
            this.m_tcs = new TaskCompletionSource<T>();
            // TrySetCanceled is used because the task may already have completed before the
            // timeout fires.
            this.m_registration = timeoutSource.Token.Register(() => this.m_tcs.TrySetCanceled(), false);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            if (this.m_registration != null)
            {
                this.m_registration.Dispose();
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the task.
        /// </summary>
        /// <value>The task.</value>
        public Task<T> Task => this.m_tcs.Task;
        #endregion

        #region Public Methods
        /// <summary>
        /// Marks as task as completed with the specified result.
        /// </summary>
        /// <param name="result">The result.</param>
        public void Completed(T result)
        {
            // The result is ignored if the timeout has already cancelled the task, or if it is called twice.
            this.m_tcs.TrySetResult(result);
        }
        #endregion
    }
}
