using System.Collections.Generic;
using NormeTra.UaBase;

namespace NormeTra.UaClient
{
    /// <summary>
    /// A Query validation result
    /// </summary>
    public class QueryValidationResult
    {
        /// <summary>
        /// A Query parsing validation results 
        /// </summary>
        public List<ParsingResult> Results;

        /// <summary>
        /// A detailed filter validation results 
        /// </summary>
        public ContentFilterResult FilterResult;
    }
}
