/*
 * Forms an unwrapped message body that returns four single project roles followed by the full
 * project list.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.DeviceInfo
{
    /// <summary>This is the body of an response.</summary>
    [MessageContract(IsWrapped = false)]
    public class ResponseGetProjects
    {
        /// <summary>
        /// Order fixes the sequence of the body members in the message, so the single roles come
        /// before the list.
        /// </summary>
        [MessageBodyMember(Order = 1)]
        public ProjectInfo ActiveProject { get; set; }

        [MessageBodyMember(Order = 2)]
        public ProjectInfo BaseProject { get; set; }

        [MessageBodyMember(Order = 3)]
        public ProjectInfo InitialProject { get; set; }

        [MessageBodyMember(Order = 4)]
        public ProjectInfo Package { get; set; }

        [MessageBodyMember(Order = 5)]
        public IList<ProjectInfo> Projects { get; set; }
    }
}
