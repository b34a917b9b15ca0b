#pragma warning disable 1591

namespace TorteRen.Profinet.UaPn
{
    #region IPnSubmoduleModel Class
    #if (!OPCUA_EXCLUDE_IPnSubmoduleModel)

    /// <summary>
    /// Stores an instance of the IPnSubmoduleType ObjectType.
    /// </summary>
    [NormeTra.UaBase.UaTypeDefinitionAttribute(
        NodeId = 1025u,
        NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
    public class IPnSubmoduleModel : NormeTra.UaServer.BaseInterfaceModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the model with the default values.
        /// </summary>
        public IPnSubmoduleModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes the model from a template.
        /// </summary>
        /// <param name="template">The template.</param>
        public IPnSubmoduleModel(IPnSubmoduleModel template) : base(template)
        {
            if (template != null)
            {
                this.API = template.API;

                if (template.Description != null)
                {
                    this.Description = template.Description.Clone() as string;
                }

                this.IdentNumber = template.IdentNumber;

                if (template.Name != null)
                {
                    this.Name = template.Name.Clone() as string;
                }

                this.Subslot = template.Subslot;
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// The API of this submodule. It is a 32-bit (4 bytes long) fixed unsigned number. It is used for identification. An identifier can occur only once per IO device. [0x00000000 - 0xfffffff0] 
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.UInt32 API { get; set; }

        /// <summary>
        /// The description of the submodule.
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.String Description { get; set; }

        /// <summary>
        /// The Ident Number of this submodule[0 0xfffffff0]
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.UInt32 IdentNumber { get; set; }

        /// <summary>
        /// The logical name of the submodule.
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.String Name { get; set; }

        /// <summary>
        /// The subslot number where this submodule is plugged.
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.UInt16 Subslot { get; set; }
        #endregion
    }
    #endif
    #endregion
}
