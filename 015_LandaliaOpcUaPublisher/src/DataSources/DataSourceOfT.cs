using System;

using JetBrains.Annotations;

using TorteRen.Core.Trace;
using Landalia.OpcUaPublisher.Core.Configuration;

using NormeTra.UaBase;

// ReSharper disable once CheckNamespace
namespace Landalia.OpcUaPublisher.DataSources
{
    /// <summary>
    /// A source bound to one data set definition; Create must be called exactly once before the
    /// source is used.
    /// </summary>
    public abstract class DataSource<T> : DataSource where T : PublishedDataSetDefinition
    {
        /// <summary>
        /// Gets the data set definition.
        /// </summary>
        /// <value>The data set definition.</value>
        public T DataSetDefinition { get; private set; }

        /// <summary>Gets a value indicating whether this instance is initialized.</summary>
        /// <value><c>true</c> if this instance is initialized; otherwise, <c>false</c>.</value>
        public bool IsInitialized { get; private set; }

        /// <summary>Gets the key.</summary>
        /// <value>The key.</value>
        public override NodeId Key => (DataSetDefinition as PublishedConfigurationDefinition)?.NodeId;

        /// <summary>Gets the name.</summary>
        /// <value>The name.</value>
        public override string Name => (this.DataSetDefinition as PublishedConfigurationDefinition)?.Name;

        /// <summary>
        /// Gets the publishing interval.
        /// </summary>
        /// <value>
        /// The publishing interval.
        /// </value>
        public TimeSpan PublishingInterval { get; private set; }

        /// <summary>
        /// Creates the specified data set definition.
        /// </summary>
        /// <param name="dataSetDefinition">The data set definition.</param>
        /// <param name="publishingInterval">The publishing interval.</param>
        /// <returns>DataSource&lt;T&gt;.</returns>
        /// <exception cref="ArgumentNullException">dataSetDefinition</exception>
        public virtual DataSource<T> Create([NotNull] T dataSetDefinition, TimeSpan publishingInterval)
        {
            // A second Create on the same instance throws instead of replacing the definition.
            this.CheckNotInitialized();

            // The definition is checked for null before the interval is stored, so a failed call
            // leaves the instance uninitialized.
            this.DataSetDefinition = dataSetDefinition ?? throw new ArgumentNullException(nameof(dataSetDefinition));
            this.PublishingInterval = publishingInterval;
            Trace.LogProgramFlow($"Create dataSource {this}");

            // Set last, so IsInitialized is only true after the definition and the interval are
            // both in place.
            this.IsInitialized = true;
            return this;
        }

        /// <summary>
        /// Checks the initialized.
        /// </summary>
        /// <exception cref="InvalidOperationException">The DataSource {this} is not initialized!.</exception>
        protected void CheckInitialized()
        {
            if (!this.IsInitialized)
            {
                throw new InvalidOperationException($"The DataSource {this} is not initialized!");
            }
        }

        /// <summary>
        /// Checks that this instance is not yet initialized.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">The DataSource {this} is already initialized!</exception>
        private void CheckNotInitialized()
        {
            if (this.IsInitialized)
            {
                throw new InvalidOperationException($"The DataSource  {this} is already initialized!");
            }
        }
    }
}
