#pragma warning disable 1591

namespace TorteRen.Profinet.UaPn
{
    #region IPnModuleModel Class
    #if (!OPCUA_EXCLUDE_IPnModuleModel)

    /// <summary>
    /// Stores an instance of the IPnModuleType ObjectType.
    /// </summary>
    [NormeTra.UaBase.UaTypeDefinitionAttribute(
        NodeId = 1026u,
        NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
    public class IPnModuleModel : NormeTra.UaServer.BaseInterfaceModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the model with the default values.
        /// </summary>
        public IPnModuleModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes the model from a template.
        /// </summary>
        /// <param name="template">The template.</param>
        public IPnModuleModel(IPnModuleModel template) : base(template)
        {
            if (template != null)
            {
                if (template.Description != null)
                {
                    this.Description = template.Description.Clone() as string;
                }

                this.IdentNumber = template.IdentNumber;

                if (template.Name != null)
                {
                    this.Name = template.Name.Clone() as string;
                }

                this.Slot = template.Slot;
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// The description of the module.
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.String Description { get; set; }

        /// <summary>
        /// The Ident Number of the IM0FilterData information of this Module[0 0xfffffff0]
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.UInt32 IdentNumber { get; set; }

        /// <summary>
        /// The logical name of the module.
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.String Name { get; set; }

        /// <summary>
        /// The slot where this module is plugged.
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.UInt16 Slot { get; set; }
        #endregion
    }
    #endif
    #endregion
}
