// Stand-in for the OPC UA SDK (NormeTra.UaBase): the model attributes and the mapping between model properties and nodes.
using System;

namespace NormeTra.UaBase
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface, Inherited = true)]
    public class UaTypeDefinitionAttribute : Attribute
    {
        public uint NodeId { get; set; }
        public string NamespaceUri { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public class UaInstanceDeclarationAttribute : Attribute
    {
        public string NamespaceUri { get; set; }
        public bool IsValue { get; set; }
    }

    public interface IMapperContext
    {
    }

    public interface IModelMapper
    {
        ModelHandle GetModelHandle(StringTable namespaceUris, object instance);
    }

    public class ModelMapping
    {
        public ModelMapping()
        {
            AttributeId = Attributes.Value;
            AccessLevel = AccessLevels.CurrentRead;
            StatusCode = StatusCodes.Good;
        }

        public QualifiedName[] BrowsePath { get; set; }
        public uint AttributeId { get; set; }
        public byte AccessLevel { get; set; }
        public StatusCode StatusCode { get; set; }
        public NodeId NodeId { get; set; }
        public object MappingData { get; set; }
    }
}
