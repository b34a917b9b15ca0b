// Stand-in for the OPC UA DI companion model (OpcFoundation.UaDi): the object and interface models of the DI object types the tree derives from.
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace OpcFoundation.UaDi
{
    [UaTypeDefinition(NodeId = 1001u, NamespaceUri = Namespaces.UaDi)]
    public class TopologyElementModel : BaseObjectModel
    {
        public TopologyElementModel() : this(null)
        {
        }

        public TopologyElementModel(TopologyElementModel template) : base(template)
        {
            if (template != null)
            {
                if (template.ParameterSet != null)
                {
                    ParameterSet = new BaseObjectModel(template.ParameterSet);
                }

                if (template.MethodSet != null)
                {
                    MethodSet = new BaseObjectModel(template.MethodSet);
                }
            }
        }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.UaDi)]
        public BaseObjectModel ParameterSet { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.UaDi)]
        public BaseObjectModel MethodSet { get; set; }
    }

    [UaTypeDefinition(NodeId = 15063u, NamespaceUri = Namespaces.UaDi)]
    public class ComponentModel : TopologyElementModel
    {
        public ComponentModel() : this(null)
        {
        }

        public ComponentModel(ComponentModel template) : base(template)
        {
            if (template != null)
            {
                Manufacturer = template.Manufacturer?.Clone() as LocalizedText;
                Model = template.Model?.Clone() as LocalizedText;
                ProductCode = template.ProductCode;
                SerialNumber = template.SerialNumber;
                ComponentName = template.ComponentName?.Clone() as LocalizedText;
            }
        }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.UaDi)]
        public LocalizedText Manufacturer { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.UaDi)]
        public LocalizedText Model { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.UaDi)]
        public string ProductCode { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.UaDi)]
        public string SerialNumber { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.UaDi)]
        public LocalizedText ComponentName { get; set; }
    }

    /// <summary>
    /// The optional DeviceHealth property that DeviceType has in the DI model, typed by
    /// DeviceHealthEnumeration, is not declared on this model.
    /// </summary>
    [UaTypeDefinition(NodeId = 1002u, NamespaceUri = Namespaces.UaDi)]
    public class DeviceModel : ComponentModel
    {
        public DeviceModel() : this(null)
        {
        }

        public DeviceModel(DeviceModel template) : base(template)
        {
        }
    }

    [UaTypeDefinition(NodeId = 15106u, NamespaceUri = Namespaces.UaDi)]
    public class SoftwareModel : ComponentModel
    {
        public SoftwareModel() : this(null)
        {
        }

        public SoftwareModel(SoftwareModel template) : base(template)
        {
        }
    }

    [UaTypeDefinition(NodeId = 1003u, NamespaceUri = Namespaces.UaDi)]
    public class BlockModel : TopologyElementModel
    {
        public BlockModel() : this(null)
        {
        }

        public BlockModel(BlockModel template) : base(template)
        {
        }
    }

    [UaTypeDefinition(NodeId = 6308u, NamespaceUri = Namespaces.UaDi)]
    public class ConnectionPointModel : TopologyElementModel
    {
        public ConnectionPointModel() : this(null)
        {
        }

        public ConnectionPointModel(ConnectionPointModel template) : base(template)
        {
            NetworkAddress = template == null ? new FunctionalGroupModel() : new FunctionalGroupModel(template.NetworkAddress);
        }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.UaDi)]
        public FunctionalGroupModel NetworkAddress { get; set; }
    }

    [UaTypeDefinition(NodeId = 1005u, NamespaceUri = Namespaces.UaDi)]
    public class FunctionalGroupModel : FolderModel
    {
        public FunctionalGroupModel() : this(null)
        {
        }

        public FunctionalGroupModel(FunctionalGroupModel template) : base(template)
        {
        }
    }

    [UaTypeDefinition(NodeId = 1004u, NamespaceUri = Namespaces.UaDi)]
    public class ConfigurableObjectModel : BaseObjectModel
    {
        public ConfigurableObjectModel() : this(null)
        {
        }

        public ConfigurableObjectModel(ConfigurableObjectModel template) : base(template)
        {
        }
    }

    /// <summary>
    /// Only three of the interface's properties are declared here, while IVendorNameplateType in
    /// the DI model also declares others such as ManufacturerUri, Model, ProductCode,
    /// HardwareRevision, SoftwareRevision and DeviceRevision.
    /// </summary>
    [UaTypeDefinition(NodeId = 15035u, NamespaceUri = Namespaces.UaDi)]
    public class IVendorNameplateModel : BaseInterfaceModel
    {
        public IVendorNameplateModel() : this(null)
        {
        }

        public IVendorNameplateModel(IVendorNameplateModel template) : base(template)
        {
            if (template != null)
            {
                Manufacturer = template.Manufacturer?.Clone() as LocalizedText;
                SerialNumber = template.SerialNumber;
                ProductInstanceUri = template.ProductInstanceUri;
            }
        }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.UaDi)]
        public LocalizedText Manufacturer { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.UaDi)]
        public string SerialNumber { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.UaDi)]
        public string ProductInstanceUri { get; set; }
    }

    /// <summary>
    /// No properties are declared here, while ITagNameplateType in the DI model declares AssetId
    /// and ComponentName.
    /// </summary>
    [UaTypeDefinition(NodeId = 15048u, NamespaceUri = Namespaces.UaDi)]
    public class ITagNameplateModel : BaseInterfaceModel
    {
        public ITagNameplateModel() : this(null)
        {
        }

        public ITagNameplateModel(ITagNameplateModel template) : base(template)
        {
        }
    }
}
