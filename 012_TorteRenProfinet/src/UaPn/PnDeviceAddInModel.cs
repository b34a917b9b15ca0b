#pragma warning disable 1591

namespace TorteRen.Profinet.UaPn
{
    #region PnDeviceAddInModel Class
    #if (!OPCUA_EXCLUDE_PnDeviceAddInModel)

    /// <summary>
    /// Stores an instance of the PnDeviceAddInType ObjectType.
    /// </summary>
    [NormeTra.UaBase.UaTypeDefinitionAttribute(
        NodeId = 1029u,
        NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
    public class PnDeviceAddInModel : NormeTra.UaServer.BaseObjectModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the model with the default values.
        /// </summary>
        public PnDeviceAddInModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes the model from a template.
        /// </summary>
        /// <param name="template">The template.</param>
        public PnDeviceAddInModel(PnDeviceAddInModel template) : base(template)
        {
            if (template != null)
            {
                if (template.Description != null)
                {
                    this.Description = template.Description.Clone() as System.String;
                }

                if (template.Diagnosis != null)
                {
                    this.Diagnosis = template.Diagnosis.Clone() as PnDeviceDiagnosis[];
                }

                this.State = template.State;

                if (template.Vendor != null)
                {
                    this.Vendor = template.Vendor.Clone() as System.String;
                }
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// a textual description of the device
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.String Description { get; set; }

        /// <summary>
        /// the arry of diagnosis information
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public PnDeviceDiagnosis[] Diagnosis { get; set; }

        /// <summary>
        /// the state of device
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public PnEnumDeviceState State { get; set; }

        /// <summary>
        /// the vendor of device
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.String Vendor { get; set; }
        #endregion
    }
    #endif
    #endregion
}
