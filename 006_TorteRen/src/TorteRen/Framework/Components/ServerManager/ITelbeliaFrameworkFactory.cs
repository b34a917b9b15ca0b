/*
 * Declares factory methods that build node managers and structure providers from a component
 * configuration. Each kind has a generic form constrained to its interface and a form that takes a
 * runtime Type.
 */
using System;

namespace TorteRen.Framework.Components.ServerManager
{
    public interface ITelbeliaFrameworkFactory
    {
        TNodeManager CreateNodeManager<TNodeManager>(TelbeliaComponentConfig configuration) where TNodeManager : class, NormeTra.UaServer.INodeManager;
        NormeTra.UaServer.INodeManager CreateNodeManager(Type type, TelbeliaComponentConfig configuration);
        TStruct CreateStructureProvider<TStruct>(TelbeliaComponentConfig configuration) where TStruct : class, IStructureProvider;
        IStructureProvider CreateStructureProvider(Type type, TelbeliaComponentConfig configuration);
    }
}
