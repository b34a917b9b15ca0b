using System.Collections.Generic;
using NormeTra.UaBase;

namespace NormeTra.UaClient
{
    /// <summary>
    /// A context for Session QueryFirst and QueryNext services
    /// </summary>
    public class QueryContext
    {
        /// <summary>
        /// The View to Query
        /// </summary>
        public ViewDescription View { get; set; }

        /// <summary>
        /// The set of Node Types to query
        /// </summary>
        public List<NodeTypeDescription> NodeTypes { get; set; }

        /// <summary>
        /// A filter that restricts the set of Nodes that should be included
        /// </summary>
        public ContentFilter ContentFilter { get; set; }

        /// <summary>
        /// The maximum number of Query Data Sets the Server is to be return for the Query operation
        /// </summary>
        public uint MaxNumberOfDataSets { get; set; }

        /// <summary>
        /// The maximum number of References the Server is to be return with each Query Data Set
        /// </summary>
        public uint MaxNumberOfReferences { get; set; }
    }
}
