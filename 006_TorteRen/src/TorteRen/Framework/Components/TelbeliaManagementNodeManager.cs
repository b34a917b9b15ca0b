/*
 * Before the base startup, Startup adds the management namespace URI, imports the nodeset XML from
 * the executing assembly and registers the management data types with the global message context.
 */
using System.Reflection;
using JetBrains.Annotations;
using Landalia.UaLandaliaManagement;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.Components
{
    [UsedImplicitly]
    public class TelbeliaManagementNodeManager : TelbeliaNodeManger
    {
        public TelbeliaManagementNodeManager(NormeTra.UaServer.ServerManager server, ITelbeliaUserAccessManager userAccessManager, ISamplingManager samplingManager, Core.Time.IClock clock, TelbeliaComponentConfig configuration)
            : base(server, userAccessManager, samplingManager, clock, configuration)
        {
        }

        public override void Startup()
        {
            AddNamespaceUri("http://landalia.com/UA/Management/");
            ImportUaNodeset(Assembly.GetExecutingAssembly(), "Landalia.Ua.Management.NodeSet2.xml");

            // Registration uses the global context, so every decoder on that context can build
            // these types from their encoding ids.
            Landalia.UaLandaliaManagement.EncodeableTypes.RegisterEncodeableTypes(MessageContext.GlobalContext);
           
            // Called last, once the namespace, nodes and types are in place.
            base.Startup();
        }
    }
}
