// Stand-in for the robot controller's COM server (PrimaryInterOp.Cross3Krc): the service factory. Every service it
// hands out works on one simulated controller per process: KRL variables in memory (ControllerVariables), messages
// (ControllerMessages) and the files of the folder named by the environment variable CROSS3KRC_ROOT (ControllerFiles).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrimaryInterOp.Cross3Krc
{
    public class KrcServiceFactoryClass : KrcServiceFactory
    {
        private const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);

        private static readonly Dictionary<string, Func<string, object>> Services =
            new Dictionary<string, Func<string, object>>(StringComparer.OrdinalIgnoreCase)
            {
                ["WBC_KrcLib.SyncVar"] = client => new SyncVarService(client),
                ["WBC_KrcLib.AsyncVar"] = client => new AsyncVarService(client),
                ["WBC_KrcLib.AsyncMessage"] = client => new AsyncMessageService(client),
                ["WBC_KrcLib.AdviseMessage"] = client => new AdviseMessageService(client),
                ["WBC_KrcLib.SyncFile"] = client => new SyncFileService(client),
                ["WBC_KrcLib.AsyncFile"] = client => new AsyncFileService(client),
                ["WBC_KrcLib.SyncEdit"] = client => new SyncEditService(client),
                ["WBC_KrcLib.AsyncEdit"] = client => new AsyncEditService(client),
                ["WBC_KrcLib.SyncModule"] = client => new SyncModuleService(client),
                ["WBC_KrcLib.AsyncModule"] = client => new AsyncModuleService(client),
                ["WBC_KrcLib.SyncCodeError"] = client => new SyncCodeErrorService(client)
            };

        /// <summary>The client name becomes the cause of the errors the service reports.</summary>
        public object GetService(string bstrProgId, string bstrClientName)
        {
            if (bstrProgId == null || !Services.TryGetValue(bstrProgId, out var create))
            {
                throw new COMException("Service not registered: " + bstrProgId, REGDB_E_CLASSNOTREG);
            }

            return create(bstrClientName);
        }
    }
}
