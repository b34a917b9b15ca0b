/*
 * Loads OPC UA information models into the server from nodeset files embedded in this assembly,
 * and forwards every access check to an injected IUserAccessManager. The constructor only chooses
 * which models to load: DI and Robotics, plus Machinery when addMachinery is true. Startup then
 * goes through that list. For each model it adds the namespace URI, registers the matching
 * encodeable types and imports the nodeset.
 */
using JetBrains.Annotations;
using System;
using System.Linq;
using NormeTra.UaBase;
using NormeTra.UaServer;
using static TorteRen.Core.Trace.LandaliaLoggerTemplate<Landalia.OpcUaModel.TraceModule.ModuleInfo>;

namespace Landalia.OpcUaModel
{
    /// <summary>
    /// Defines a custom node manager.
    /// </summary>
    [UsedImplicitly]
    public class OpcUaNodeManager : BaseNodeManager
    {
        /// <summary>
        /// Each tuple holds a namespace URI, an embedded resource file name and a .NET namespace
        /// suffix used to select types; entries are processed in array order, so DI is always
        /// loaded first.
        /// </summary>
        private readonly Tuple<string, string, string>[] nodeSets;

        public IUserAccessManager UserAccessManager { get; }

        /// <summary>
        /// Constructs a new instance.
        /// </summary>
        public OpcUaNodeManager(ServerManager server, IUserAccessManager userAccessManager, bool addMachinery = false)
            : base(server, Array.Empty<string>())
        {
            // Must be non-null, since each HasAccess overload calls it directly.
            UserAccessManager = userAccessManager;

            nodeSets = addMachinery
                ? new[]
                {
                    // https://github.com/OPCFoundation/UA-Nodeset/blob/master/DI/Schema/Opc.Ua.Di.NodeSet2.xml
                    Tuple.Create("http://opcfoundation.org/UA/DI/", "Opc.Ua.Di.NodeSet2.xml", "UaDi"),

                    // https://github.com/OPCFoundation/UA-Nodeset/blob/master/Machinery/Schema/Opc.Ua.Machinery.NodeSet2.xml
                    Tuple.Create("http://opcfoundation.org/UA/Machinery/", "Opc.Ua.Machinery.NodeSet2.xml", "UaMachinery"),

                    // https://github.com/OPCFoundation/UA-Nodeset/blob/master/Robotics/Schema/Opc.Ua.Robotics.NodeSet2.xml
                    Tuple.Create("http://opcfoundation.org/UA/Robotics/", "Opc.Ua.Robotics.NodeSet2.xml", "UaRobotics")
                }
                : new[]
                {
                    // https://github.com/OPCFoundation/UA-Nodeset/blob/master/DI/Schema/Opc.Ua.Di.NodeSet2.xml
                    Tuple.Create("http://opcfoundation.org/UA/DI/", "Opc.Ua.Di.NodeSet2.xml", "UaDi"),

                    // https://github.com/OPCFoundation/UA-Nodeset/blob/master/Robotics/Schema/Opc.Ua.Robotics.NodeSet2.xml
                    Tuple.Create("http://opcfoundation.org/UA/Robotics/", "Opc.Ua.Robotics.NodeSet2.xml", "UaRobotics")
                };
        }

        /// <inheritdoc cref="BaseNodeManager"/>
        public override void Startup()
        {
            ProgramFlow("Starting OpcUaNodeManager.");

            // The tuple is deconstructed into its three items, in the order they are created in
            // the constructor.
            foreach (var (nodeSetUri, nodeSetFile, dotNetNamespace) in nodeSets)
            {
                // Each model has its own try block, so a failure at any step skips the rest of
                // that model only; it is logged and the loop goes on with the next entry.
                try
                {
                    ProgramFlow($"Initialize {dotNetNamespace}.");

                    // Add namespace.
                    AddNamespaceUri(nodeSetUri);

                    // Register types, which can't be resolved by serialization.
                    Register(GetType().Assembly, dotNetNamespace);

                    Info($"Loading the \"{nodeSetFile}\" model.");

                    // Import NodeSet from embedded ressources.
                    ImportUaNodeset(GetType().Assembly, nodeSetFile);
                }
                catch (Exception exception)
                {
                    Error(exception, $"Failed to initialize {dotNetNamespace}!");
                }
            }
        }

        /// <summary>
        /// All five overloads return the manager's answer unchanged, passing access masks through
        /// as given.
        /// </summary>
        public override bool HasAccess(RequestContext context, BrowseHandle nodeHandle)
        {
            return UserAccessManager.HasAccess(context, nodeHandle);
        }

        public override bool HasAccess(RequestContext context, NodeAttributeHandle nodeHandle, UserAccessMask accessMasks)
        {
            return UserAccessManager.HasAccess(context, nodeHandle, accessMasks);
        }

        public override bool HasAccess(RequestContext context, MethodHandle nodeHandle)
        {
            return UserAccessManager.HasAccess(context, nodeHandle);
        }

        public override bool HasAccess(RequestContext context, HistoryDataHandle nodeHandle, UserAccessMask accessMasks)
        {
            return UserAccessManager.HasAccess(context, nodeHandle, accessMasks);
        }

        public override bool HasAccess(RequestContext context, HistoryEventHandle nodeHandle, UserAccessMask accessMasks)
        {
            return UserAccessManager.HasAccess(context, nodeHandle, accessMasks);
        }

        /// <summary>
        /// Keeps only concrete, non-generic IEncodeable types whose namespace ends with the suffix;
        /// a type in "A.UaDi" matches "UaDi", and types without a namespace are skipped via the
        /// null check. The whole assembly is scanned once per model.
        /// </summary>
        private void Register(System.Reflection.Assembly ingredientsAssembly, string dotNetNamespace)
        {
            var types = ingredientsAssembly.GetTypes()
                .Where(type => !type.IsAbstract)
                .Where(type => !type.IsGenericType)
                .Where(type => typeof(IEncodeable).IsAssignableFrom(type))
                .Where(type => type.Namespace?.EndsWith(dotNetNamespace) ?? false);

            foreach (var type in types)
            {
                // Register all types in current assembly.
                ProgramFlow($"AddEncodeableType {type.FullName}.");
                // Adds the type to the server's message context factory, making it known to the
                // server's encoders and decoders.
                Server.MessageContext.Factory.AddEncodeableType(type);
            }
        }
    }
}
