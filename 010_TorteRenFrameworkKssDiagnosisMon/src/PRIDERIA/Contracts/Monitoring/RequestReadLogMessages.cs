using System.Collections.Generic;
using System.ServiceModel;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring
{
    /// <summary>
    /// This is the body of an request.
    /// </summary>
    [MessageContract(IsWrapped = false)]

    public class RequestReadLogMessages
    {
        /// <summary>
        /// Gets or sets the language to be used, if relevant. as laguage tag, e.g. 'en' or 'en-US'.
        /// </summary>
        [MessageBodyMember(Order = 1)]
        public string LanguageId { get; set; }

        /// <summary>
        /// Gets or sets the set of parameters for multiple sources.
        /// </summary>
        [MessageBodyMember(Order = 2)]
        public IList<LogMessagesReadParameter> ParameterList { get; set; }
    }
}
