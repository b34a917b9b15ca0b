/*
 * Sample that keeps every monitored variable's value in Variables and lists in Current the names
 * changed since the previous sample; HasData is false for a non-key-frame sample with no changes.
 */
using Landalia.OpcUaPublisher.Core.Configuration;
using System.Collections.Generic;
using NormeTra.UaBase;

namespace Landalia.OpcUaPublisher.Core.DataSetMessage
{
    public class VariableDataSetSample : DataSetSample
    {
        /// <summary>
        /// Starts with empty, non-null collections, so HasData stays false until a name is added to
        /// Current or IsKeyFrame is set.
        /// </summary>
        public VariableDataSetSample(PublishedDataSetDefinition dataSetDefinition)
            : this(dataSetDefinition, new Dictionary<string, DataValue>(), new List<string>())
        {
        }

        public VariableDataSetSample(PublishedDataSetDefinition dataSetDefinition,
            IDictionary<string, DataValue> variables, IList<string> current) : base(dataSetDefinition)
        {
            Variables = variables;
            Current = current;
        }

        private VariableDataSetSample(VariableDataSetSample template) : base(template)
        {
            Variables = template.Variables;
            Current = template.Current;
        }

        /// <summary>
        /// The variables which values changed since the previous sample.
        /// </summary>
        public IList<string> Current { get; }

        /// <summary>
        /// A key frame always has data; otherwise Current must be non-empty, and a null Current
        /// yields false through the lifted comparison.
        /// </summary>
        public override bool HasData => IsKeyFrame || Current?.Count > 0;

        /// <summary>
        /// All monitored variables in this sample.
        /// </summary>
        public IDictionary<string, DataValue> Variables { get; }

        public override object Clone()
        {
            return new VariableDataSetSample(this);
        }
    }
}
