using System.ServiceModel;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring
{
    /// <summary>
    /// This is the body of an request.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class RequestGetLogSources
    {
        /// <summary>
        /// Gets or sets the language tag, e.g. 'en' or 'en-US'.
        /// </summary>
        [MessageBodyMember(Order = 1)]
        public string LanguageId { get; set; }
    }
}
