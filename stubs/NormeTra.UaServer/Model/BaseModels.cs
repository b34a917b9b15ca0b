// Stand-in for the OPC UA server SDK (NormeTra.UaServer): the model base classes (object, data variable, folder, file, interface models).
using System;
using NormeTra.UaBase;
using NormeTra.UaServer.Model;

namespace NormeTra.UaServer
{
    [UaTypeDefinition(NodeId = 58, NamespaceUri = Namespaces.OpcUa)]
    public class BaseObjectModel : IModelMapper
    {
        public BaseObjectModel()
        {
        }

        public BaseObjectModel(BaseObjectModel template)
        {
        }

        /// The handle of the last LinkModelToNode of this instance.
        public ModelHandle ModelHandle { get; set; }

        public virtual ModelHandle GetModelHandle(StringTable namespaceUris, object instance)
        {
            return ModelMapper.CreateModelHandle(namespaceUris, instance ?? this, this);
        }

        /// The value of the mapped property (PropertyDescriptor) or of the first handler (ModelMappingGetValueHandler).
        public virtual DataValue GetValue(IMapperContext context, ModelMapping mapping)
        {
            return ModelMapper.ReadProperty(this, mapping);
        }

        /// Writes the value into the mapped property, converting it to the property's type.
        public virtual bool SetValue(IMapperContext context, ModelMapping mapping, DataValue value)
        {
            return ModelMapper.WriteProperty(this, mapping, value);
        }
    }

    [UaTypeDefinition(NodeId = 63, NamespaceUri = Namespaces.OpcUa)]
    public class BaseDataVariableModel : IModelMapper
    {
        public BaseDataVariableModel()
        {
        }

        public BaseDataVariableModel(BaseDataVariableModel template)
        {
            if (template != null)
            {
                Value = TypeUtils.Clone(template.Value);
            }
        }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa, IsValue = true)]
        public object Value { get; set; }

        public ModelHandle ModelHandle { get; set; }

        public virtual ModelHandle GetModelHandle(StringTable namespaceUris, object instance)
        {
            return ModelMapper.CreateModelHandle(namespaceUris, instance ?? this, this);
        }

        public virtual DataValue GetValue(IMapperContext context, ModelMapping mapping)
        {
            return ModelMapper.ReadProperty(this, mapping);
        }

        public virtual bool SetValue(IMapperContext context, ModelMapping mapping, DataValue value)
        {
            return ModelMapper.WriteProperty(this, mapping, value);
        }
    }

    [UaTypeDefinition(NodeId = 68, NamespaceUri = Namespaces.OpcUa)]
    public class PropertyModel : BaseDataVariableModel
    {
        public PropertyModel() : this(null)
        {
        }

        public PropertyModel(PropertyModel template) : base(template)
        {
        }
    }

    [UaTypeDefinition(NodeId = 61, NamespaceUri = Namespaces.OpcUa)]
    public class FolderModel : BaseObjectModel
    {
        public FolderModel() : this(null)
        {
        }

        public FolderModel(FolderModel template) : base(template)
        {
        }
    }

    [UaTypeDefinition(NodeId = 17602, NamespaceUri = Namespaces.OpcUa)]
    public class BaseInterfaceModel : BaseObjectModel
    {
        public BaseInterfaceModel() : this(null)
        {
        }

        public BaseInterfaceModel(BaseInterfaceModel template) : base(template)
        {
        }
    }

    [UaTypeDefinition(NodeId = 11575, NamespaceUri = Namespaces.OpcUa)]
    public class FileModel : BaseObjectModel
    {
        public FileModel() : this(null)
        {
        }

        public FileModel(FileModel template) : base(template)
        {
            if (template != null)
            {
                Size = template.Size;
                Writable = template.Writable;
                UserWritable = template.UserWritable;
                OpenCount = template.OpenCount;
                MimeType = template.MimeType;
            }
        }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public ulong Size { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public bool Writable { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public bool UserWritable { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public ushort OpenCount { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public string MimeType { get; set; }
    }
}
