/*
 * Abstract base for one captured sample of a published data set: it ties the sample to its
 * definition and a key-frame flag, while subclasses supply cloning and HasData.
 */
using Landalia.OpcUaPublisher.Core.Configuration;
using System;

namespace Landalia.OpcUaPublisher.Core.DataSetMessage
{
    public abstract class DataSetSample : ICloneable
    {
        protected DataSetSample(PublishedDataSetDefinition dataSetDefinition)
        {
            DataSetDefinition = dataSetDefinition;
        }

        /// <summary>
        /// Copy constructor for subclass Clone methods; the definition reference is shared and
        /// IsKeyFrame is copied by value.
        /// </summary>
        protected DataSetSample(DataSetSample template)
        {
            DataSetDefinition = template.DataSetDefinition;
            IsKeyFrame = template.IsKeyFrame;
        }

        public PublishedDataSetDefinition DataSetDefinition { get; }
        public bool IsKeyFrame { get; set; }

        public abstract object Clone();

        public abstract bool HasData { get; }
    }
}
