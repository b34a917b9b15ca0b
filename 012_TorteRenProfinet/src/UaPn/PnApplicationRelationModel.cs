#pragma warning disable 1591

namespace TorteRen.Profinet.UaPn
{
    #region PnApplicationRelationModel Class
    #if (!OPCUA_EXCLUDE_PnApplicationRelationModel)

    /// <summary>
    /// Stores an instance of the PnApplicationRelationType ObjectType.
    /// </summary>
    [NormeTra.UaBase.UaTypeDefinitionAttribute(
        NodeId = 1030u,
        NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
    public class PnApplicationRelationModel : NormeTra.UaServer.BaseObjectModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the model with the default values.
        /// </summary>
        public PnApplicationRelationModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes the model from a template.
        /// </summary>
        /// <param name="template">The template.</param>
        public PnApplicationRelationModel(PnApplicationRelationModel template) : base(template)
        {
            if (template != null)
            {
                if (template.DataHoldFactor != null)
                {
                    this.DataHoldFactor = template.DataHoldFactor;
                }

                this.Id = template.Id;

                if (template.ReductionRatio != null)
                {
                    this.ReductionRatio = template.ReductionRatio;
                }

                if (template.SendClockFactor != null)
                {
                    this.SendClockFactor = template.SendClockFactor;
                }

                this.State = template.State;

                this.Type = template.Type;
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Defines the number of ErrorFree consecutives DataRequest PDUs which must have been received from the IO supervisor (PND) before generating a indication, that the communication will be stsrted in case of a implicitly established AR. [ 1..3 ] The default value 3 means, 3 consecutives ErrorFree DataRequest PDUs must be received before the DataStatus_StationProblemIndicator will be set.
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.Nullable<System.UInt16> DataHoldFactor { get; set; }

        /// <summary>
        /// the UUID which identifies the PNIO NetworkComponent instance.
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public NormeTra.UaBase.Uuid Id { get; set; }

        /// <summary>
        /// Defines as multiple of the SendClockFactor the time the DataRequest PDU will be sent even if there is no data to send.
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.Nullable<System.UInt16> ReductionRatio { get; set; }

        /// <summary>
        /// Defines the basic cycle for sending data. The value is defined as a multiple of the standard_cycle time, which is 31.25us. As an example. A system uses a SendClock of 2 ms. Therefore the factor has to be 64.
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public System.Nullable<System.UInt16> SendClockFactor { get; set; }

        /// <summary>
        /// the state of the AR
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public PnEnumARState State { get; set; }

        /// <summary>
        /// the defined type of AR
        /// </summary>
        [NormeTra.UaBase.UaInstanceDeclarationAttribute(
            NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public PnEnumARType Type { get; set; }
        #endregion
    }
    #endif
    #endregion
}
