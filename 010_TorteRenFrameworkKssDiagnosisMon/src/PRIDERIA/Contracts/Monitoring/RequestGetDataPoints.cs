using System.ServiceModel;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring
{
    /// <summary>
    /// This is the body of an request.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class RequestGetDataPoints
    {
        /// <summary>
        /// Gets or sets filter by path 
        /// </summary>
        [MessageBodyMember(Order = 1)]
        public string Filter { get; set; }

        /// <summary>
        /// Gets or sets the language tag, e.g. 'en' or 'en-US'.
        /// </summary>
        [MessageBodyMember(Order = 2)]
        public string LanguageId { get; set; }
    }
}
