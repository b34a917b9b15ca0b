using System;
using System.Reactive.Concurrency;

using TorteRen.Core.Trace;
using Landalia.OpcUaPublisher.Core.DataSetMessage;
using Landalia.Reactive.Logger;

using NormeTra.UaBase;

// ReSharper disable once CheckNamespace
namespace Landalia.OpcUaPublisher.DataSources
{
    /// <summary>
    /// Base of all sources that produce DataSetSample streams; Key and Name identify the source in
    /// the cache and in log output.
    /// </summary>
    public abstract class DataSource : IDisposable
    {
         /// <summary>Gets the key.</summary>
        /// <value>The key.</value>
        public abstract NodeId Key { get; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public abstract string Name { get; }

        /// <summary>Converts a source into an observable stream.</summary>
        /// <param name="scheduler">The scheduler to use.</param>
        /// <param name="logger">The logger.</param>
        /// <returns>The observable for the given source.</returns>
        public abstract IObservable<DataSetSample> ToObservable(IScheduler scheduler, IRxLogger logger);

        #region essential functions which should be present in each object

        /// <summary>
        /// Occurs when [disposing].
        /// </summary>
        public event EventHandler Disposing;

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            // Dispose runs once; later calls return at once.
            if (this.IsDisposed)
            {
                return;
            }

            // Set before Disposing is raised so that handlers, such as the cache, already see the
            // source as disposed and do not hand it out again.
            this.IsDisposed = true;

            // fire disposing
            Trace.LogProgramFlow($"Begin Disposing DataSource {this}.");
            // Handlers run before Dispose(bool), while the derived resources still exist; an
            // exception thrown here skips Dispose(bool).
            this.Disposing?.Invoke(this, EventArgs.Empty);

            try
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }
            finally
            {
                Trace.LogProgramFlow($"After Disposing DataSource {this}.");
                this.IsDisposed = true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is disposed.
        /// </summary>
        /// <value><c>true</c> if this instance is disposed; otherwise, <c>false</c>.</value>
        public bool IsDisposed { get; private set; }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
        public override string ToString()
        {
            // Key and Name can be null before Create, and are then printed as empty.
            return $"{{{this.GetType().Name} Name:{this.Name} Id:{this.Key}}}";
        }

#endregion essential functions which should be present in each object

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release
        ///     only unmanaged resources.
        /// </param>
        /// <remarks>
        /// Override <see cref="Dispose(bool)" /> to dispose custom objects. If this instance
        ///     is being Disposed via a call to Dispose(void) (i.e. via user code), Dispose(Boolean) is invoked with
        ///     <paramref name="disposing" /> set to true. If this instance is being finalized via a call to the
        ///     Finalize/Destructor (i.e. from the Garbage Collector), Dispose(Boolean) is invoked with
        ///     <paramref name="disposing" /> set to false. When object fields themselves support Dispose, the call
        ///     Dispose(Boolean) for each. A base class should not be derived from
        ///     <see cref="T:System.Runtime.ConstrainedExecution.CriticalFinalizerObject" /> unless it has a finalizer
        ///     that will clean up unmanaged resources in all circumstances under which the finalizer will be executed,
        ///     even if the AppDomain has been unloaded. Conditional finalization can create unnecessary rooting
        ///     problems, and make it more difficult for the host to unload unused application code.
        /// </remarks>
        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
