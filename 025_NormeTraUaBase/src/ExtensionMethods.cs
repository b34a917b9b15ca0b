using System;
using System.Threading;
using System.Threading.Tasks;

namespace NormeTra.UaBase
{
    /// <summary>
    /// Provides extension methods for standard .NET types.
    /// </summary>
    public static class ExtensionMethods
    {
        #region ManualResetEvent Methods
        /// <summary>
        /// Releases the handle held by the event. Necessary for .NET compact Framework.
        /// </summary>
        public static void Dispose(this ManualResetEvent e)
        {
            ((IDisposable)e).Dispose();
        }
        #endregion

        #region Semaphore Methods
        /// <summary>
        /// Releases the handle held by the semaphore. Necessary for .NET compact Framework.
        /// </summary>
        public static void Dispose(this Semaphore e)
        {
            ((IDisposable)e).Dispose();
        }
        #endregion

        #region Task Extension Methods

        /// <summary>
        /// Forgets and tags the task with fire and forget task.
        /// If the task faults, the exception will be tracked and surfaced again.
        /// </summary>
        /// <param name="task">The task.</param>
        public static void ForgetOrThrow(this Task task)
        {
            // The continuation runs only when the task faults, so it logs the exception but does
            // not rethrow it.
            task.ContinueWith(
                t =>
                {
                    TraceBase<TraceStackModuleInfo>.Error(t.Exception, "Unexpected error executing task.");
                    return;
                },
                TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Implements the APM pattern from a faulted and completed task.
        /// </summary>
        /// <typeparam name="T">The type of the result.</typeparam>
        /// <param name="task">The task.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="callbackData">The callback data.</param>
        public static IAsyncResult AsApm<T>(this Task<T> task, AsyncCallback callback, object callbackData)
        {
            if (task == null) { throw new ArgumentNullException("task"); }

            // The callback data becomes the AsyncState of the returned task, as the APM pattern
            // requires.
            var tcs = new TaskCompletionSource<T>(callbackData);
            task.ContinueWith(
                t =>
                {
                    if (t.IsFaulted)
                    {
                        // The inner exceptions are passed on so callers see the original errors
                        // and not one nested AggregateException.
                        tcs.TrySetException(t.Exception.InnerExceptions);
                    }
                    else if (t.IsCanceled)
                    {
                        tcs.TrySetCanceled();
                    }
                    else
                    {
                        tcs.TrySetResult(t.Result);
                    }

                    if (callback != null)
                    {
                        // The callback runs after the result is set, so EndXxx on tcs.Task will
                        // not block.
                        callback(tcs.Task);
                    }
                    return;
                },
                TaskScheduler.Default);
            return tcs.Task;
        }        
        #endregion
    }
}
