/*
 * Sample that maps field names to notification DataValues; it reports HasData as true regardless
 * of how many fields it holds.
 */
using Landalia.OpcUaPublisher.Core.Configuration;
using System.Collections.Generic;
using NormeTra.UaBase;

namespace Landalia.OpcUaPublisher.Core.DataSetMessage
{
    /// <summary>
    /// Represents a full sample of monitored items with notifications values.
    /// </summary>
    public class NotificationDataSetSample : DataSetSample
    {
        /// <summary>
        /// Leaves Fields null, because it has no setter and only the two-argument constructor
        /// assigns it.
        /// </summary>
        public NotificationDataSetSample(PublishedDataSetDefinition dataSetDefinition) : base(dataSetDefinition)
        {
        }

        public NotificationDataSetSample(PublishedDataSetDefinition dataSetDefinition,
            IDictionary<string, DataValue> fields) : this(dataSetDefinition)
        {
            Fields = fields;
        }

        /// <summary>
        /// The clone shares the same Fields dictionary instance, so entries added to one are seen
        /// by the other.
        /// </summary>
        private NotificationDataSetSample(NotificationDataSetSample template) : base(template)
        {
            Fields = template.Fields;
        }

        public IDictionary<string, DataValue> Fields { get; }
        public override bool HasData => true;

        public override object Clone()
        {
            return new NotificationDataSetSample(this);
        }
    }
}
