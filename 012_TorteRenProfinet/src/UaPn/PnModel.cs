using System;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Profinet.UaPn
{
    [UaTypeDefinition(
        NodeId = 1032U,
        NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
    public class PnPortStatisticModel : BaseObjectModel
    {
        #region Constructors    

        /// <summary>
        /// Initializes the object with its default attributes.
        /// </summary>
        public PnPortStatisticModel() : this(null)
        {

        }

        /// <summary>
        /// Initializes the object with the specified template.
        /// </summary>
        public PnPortStatisticModel(PnPortStatisticModel template) : base(template)
        {
            if (template != null)
            {
                // copy attribute values.
                if (template.InDiscards != null)
                {
                    InDiscards = template.InDiscards;
                }

                if (template.InErrors != null)
                {
                    InErrors = template.InErrors;
                }

                if (template.InOctets != null)
                {
                    InOctets = template.InOctets;
                }

                if (template.OutDiscards != null)
                {
                    OutDiscards = template.OutDiscards;
                }

                if (template.OutErrors != null)
                {
                    OutErrors = template.OutErrors;
                }

                if (template.OutOctets != null)
                {
                    OutOctets = template.OutOctets;
                }
            }
        }
        #endregion

        #region Instance declaration    
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public UInt32? InDiscards { get; set; }

        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public UInt32? InErrors { get; set; }

        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public UInt32? InOctets { get; set; }

        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public UInt32? OutDiscards { get; set; }

        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public UInt32? OutErrors { get; set; }

        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public UInt32? OutOctets { get; set; }

        #endregion
    }

    [UaTypeDefinition(
        NodeId = 1009U,
        NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
    public class PnPortModel : BaseObjectModel
    {
        #region Constructors    

        /// <summary>
        /// Initializes the object with its default attributes.
        /// </summary>
        public PnPortModel() : this(null)
        {

        }

        /// <summary>
        /// Initializes the object with the specified template.
        /// </summary>
        public PnPortModel(PnPortModel template) : base(template)
        {
            if (template != null)
            {
                // copy attribute values.
                if (template.LinkState != null)
                {
                    LinkState = template.LinkState;
                }

                if (template.PortState != null)
                {
                    PortState = template.PortState;
                }
            }
        }
        #endregion

        #region Instance declaration    
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public PnEnumLinkState? LinkState { get; set; }

        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public PnEnumPortState? PortState { get; set; }

        #endregion
    }

    [UaTypeDefinition(
        NodeId = 1031U,
        NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
    public class PnRealModuleContainerModel : BaseObjectModel
    {
        #region Constructors    

        /// <summary>
        /// Initializes the object with its default attributes.
        /// </summary>
        public PnRealModuleContainerModel() : this(null)
        {

        }

        /// <summary>
        /// Initializes the object with the specified template.
        /// </summary>
        public PnRealModuleContainerModel(PnRealModuleContainerModel template) : base(template)
        {
        }
        #endregion

        #region Instance declaration    
        #endregion
    }

    [UaTypeDefinition(
        NodeId = 1034U,
        NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
    public class PnRealSubmoduleContainerModel : BaseObjectModel
    {
        #region Constructors    

        /// <summary>
        /// Initializes the object with its default attributes.
        /// </summary>
        public PnRealSubmoduleContainerModel() : this(null)
        {

        }

        /// <summary>
        /// Initializes the object with the specified template.
        /// </summary>
        public PnRealSubmoduleContainerModel(PnRealSubmoduleContainerModel template) : base(template)
        {
        }
        #endregion

        #region Instance declaration    
        #endregion
    }

    [UaTypeDefinition(
        NodeId = 1012U,
        NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
    public class PnSubmoduleStateModel : BaseObjectModel
    {
        #region Constructors    

        /// <summary>
        /// Initializes the object with its default attributes.
        /// </summary>
        public PnSubmoduleStateModel() : this(null)
        {

        }

        /// <summary>
        /// Initializes the object with the specified template.
        /// </summary>
        public PnSubmoduleStateModel(PnSubmoduleStateModel template) : base(template)
        {
            if (template != null)
            {
                // copy attribute values.
                if (template.AddInfo != null)
                {
                    AddInfo = template.AddInfo;
                }

                if (template.ARInfo != null)
                {
                    ARInfo = template.ARInfo;
                }

                if (template.DiagInfo != null)
                {
                    DiagInfo = template.DiagInfo;
                }

                if (template.IdentInfo != null)
                {
                    IdentInfo = template.IdentInfo;
                }

                if (template.MaintenanceDemanded != null)
                {
                    MaintenanceDemanded = template.MaintenanceDemanded;
                }

                if (template.MaintenanceRequired != null)
                {
                    MaintenanceRequired = template.MaintenanceRequired;
                }

                if (template.QualifiedInfo != null)
                {
                    QualifiedInfo = template.QualifiedInfo;
                }
            }
        }
        #endregion

        #region Instance declaration    
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public PnEnumSubmoduleAddInfo? AddInfo { get; set; }

        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public PnEnumSubmoduleARInfo? ARInfo { get; set; }

        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public Boolean? DiagInfo { get; set; }

        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public PnEnumSubmoduleIdentInfo? IdentInfo { get; set; }

        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public Boolean? MaintenanceDemanded { get; set; }

        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public Boolean? MaintenanceRequired { get; set; }

        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public Boolean? QualifiedInfo { get; set; }

        #endregion
    }

    [UaTypeDefinition(
        NodeId = 1005U,
        NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
    public class PnDiagnosisAlarmModel : AlarmConditionModel
    {
        #region Constructors    

        /// <summary>
        /// Initializes the object with its default attributes.
        /// </summary>
        public PnDiagnosisAlarmModel() : this(null)
        {

        }

        /// <summary>
        /// Initializes the object with the specified template.
        /// </summary>
        public PnDiagnosisAlarmModel(PnDiagnosisAlarmModel template) : base(template)
        {
            // copy references
            m_FieldHandles = (template != null) ? template.m_FieldHandles : null;

            if (template != null)
            {
                // copy attribute values.
                Accumulative = template.Accumulative;
                API = template.API;
                ChannelErrorType = template.ChannelErrorType;
                ChannelNumber = template.ChannelNumber;
                Direction = template.Direction;
                ExtChannelAddValue = template.ExtChannelAddValue;
                ExtChannelErrorType = template.ExtChannelErrorType;
                if (template.HelpText != null)
                {
                    HelpText = template.HelpText.Clone() as LocalizedText;
                }

                if (template.Maintenance != null)
                {
                    Maintenance = template.Maintenance;
                }

                if (template.QualifiedChannelQualifier != null)
                {
                    QualifiedChannelQualifier = template.QualifiedChannelQualifier;
                }

                Slot = template.Slot;
                Specifier = template.Specifier;
                Subslot = template.Subslot;
                Type = template.Type;
                UserStructureIdentifier = template.UserStructureIdentifier;
            }
        }
        #endregion

        #region Instance declaration    
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public PnEnumChannelAccumulative Accumulative { get; set; }

        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public UInt32 API { get; set; }

        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public UInt16 ChannelErrorType { get; set; }

        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public UInt16 ChannelNumber { get; set; }

        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public PnEnumChannelDirection Direction { get; set; }

        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public UInt32 ExtChannelAddValue { get; set; }

        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public UInt16 ExtChannelErrorType { get; set; }

        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public LocalizedText HelpText { get; set; }

        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public PnEnumChannelMaintenance? Maintenance { get; set; }

        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public UInt32? QualifiedChannelQualifier { get; set; }

        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public UInt16 Slot { get; set; }

        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public PnEnumChannelSpecifier Specifier { get; set; }

        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public UInt16 Subslot { get; set; }

        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public PnEnumChannelType Type { get; set; }

        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public UInt16 UserStructureIdentifier { get; set; }

        #endregion
        #region Event Support    

        /// <summary>
        /// Updates the event with the state of the alarm.
        /// </summary>
        public override void UpdateEvent(GenericEvent e)
        {
            base.UpdateEvent(e);

            if (m_FieldHandles == null)
            {
                m_FieldHandles = new FieldHandle();
            }


            if (m_FieldHandles.Accumulative == 0)
            {
                String path = NormeTra.UaBase.AbsoluteName.ToString(new AbsoluteName("Accumulative", "http://opcfoundation.org/UA/PROFINET/"), e.Manager.NamespaceUris);
                m_FieldHandles.Accumulative = e.Manager.CreateFieldHandle(path);
            }

            if (e.Manager.IsSubscribed(m_FieldHandles.Accumulative))
            {
                e.Set(m_FieldHandles.Accumulative, (Int32)Accumulative);
            }

            if (m_FieldHandles.API == 0)
            {
                String path = NormeTra.UaBase.AbsoluteName.ToString(new AbsoluteName("API", "http://opcfoundation.org/UA/PROFINET/"), e.Manager.NamespaceUris);
                m_FieldHandles.API = e.Manager.CreateFieldHandle(path);
            }

            if (e.Manager.IsSubscribed(m_FieldHandles.API))
            {
                e.Set(m_FieldHandles.API, API);
            }

            if (m_FieldHandles.ChannelErrorType == 0)
            {
                String path = NormeTra.UaBase.AbsoluteName.ToString(new AbsoluteName("ChannelErrorType", "http://opcfoundation.org/UA/PROFINET/"), e.Manager.NamespaceUris);
                m_FieldHandles.ChannelErrorType = e.Manager.CreateFieldHandle(path);
            }

            if (e.Manager.IsSubscribed(m_FieldHandles.ChannelErrorType))
            {
                e.Set(m_FieldHandles.ChannelErrorType, ChannelErrorType);
            }

            if (m_FieldHandles.ChannelNumber == 0)
            {
                String path = NormeTra.UaBase.AbsoluteName.ToString(new AbsoluteName("ChannelNumber", "http://opcfoundation.org/UA/PROFINET/"), e.Manager.NamespaceUris);
                m_FieldHandles.ChannelNumber = e.Manager.CreateFieldHandle(path);
            }

            if (e.Manager.IsSubscribed(m_FieldHandles.ChannelNumber))
            {
                e.Set(m_FieldHandles.ChannelNumber, ChannelNumber);
            }

            if (m_FieldHandles.Direction == 0)
            {
                String path = NormeTra.UaBase.AbsoluteName.ToString(new AbsoluteName("Direction", "http://opcfoundation.org/UA/PROFINET/"), e.Manager.NamespaceUris);
                m_FieldHandles.Direction = e.Manager.CreateFieldHandle(path);
            }

            if (e.Manager.IsSubscribed(m_FieldHandles.Direction))
            {
                e.Set(m_FieldHandles.Direction, (Int32)Direction);
            }

            if (m_FieldHandles.ExtChannelAddValue == 0)
            {
                String path = NormeTra.UaBase.AbsoluteName.ToString(new AbsoluteName("ExtChannelAddValue", "http://opcfoundation.org/UA/PROFINET/"), e.Manager.NamespaceUris);
                m_FieldHandles.ExtChannelAddValue = e.Manager.CreateFieldHandle(path);
            }

            if (e.Manager.IsSubscribed(m_FieldHandles.ExtChannelAddValue))
            {
                e.Set(m_FieldHandles.ExtChannelAddValue, ExtChannelAddValue);
            }

            if (m_FieldHandles.ExtChannelErrorType == 0)
            {
                String path = NormeTra.UaBase.AbsoluteName.ToString(new AbsoluteName("ExtChannelErrorType", "http://opcfoundation.org/UA/PROFINET/"), e.Manager.NamespaceUris);
                m_FieldHandles.ExtChannelErrorType = e.Manager.CreateFieldHandle(path);
            }

            if (e.Manager.IsSubscribed(m_FieldHandles.ExtChannelErrorType))
            {
                e.Set(m_FieldHandles.ExtChannelErrorType, ExtChannelErrorType);
            }

            if (!LocalizedText.IsNullOrEmpty(HelpText))
            {
                if (m_FieldHandles.HelpText == 0)
                {
                    String path = NormeTra.UaBase.AbsoluteName.ToString(new AbsoluteName("HelpText", "http://opcfoundation.org/UA/PROFINET/"), e.Manager.NamespaceUris);
                    m_FieldHandles.HelpText = e.Manager.CreateFieldHandle(path);
                }

                if (e.Manager.IsSubscribed(m_FieldHandles.HelpText))
                {
                    e.Set(m_FieldHandles.HelpText, HelpText);
                }
            }

            if (Maintenance != null)
            {
                if (m_FieldHandles.Maintenance == 0)
                {
                    String path = NormeTra.UaBase.AbsoluteName.ToString(new AbsoluteName("Maintenance", "http://opcfoundation.org/UA/PROFINET/"), e.Manager.NamespaceUris);
                    m_FieldHandles.Maintenance = e.Manager.CreateFieldHandle(path);
                }

                if (e.Manager.IsSubscribed(m_FieldHandles.Maintenance))
                {
                    e.Set(m_FieldHandles.Maintenance, (Int32)Maintenance.Value);
                }
            }

            if (QualifiedChannelQualifier != null)
            {
                if (m_FieldHandles.QualifiedChannelQualifier == 0)
                {
                    String path = NormeTra.UaBase.AbsoluteName.ToString(new AbsoluteName("QualifiedChannelQualifier", "http://opcfoundation.org/UA/PROFINET/"), e.Manager.NamespaceUris);
                    m_FieldHandles.QualifiedChannelQualifier = e.Manager.CreateFieldHandle(path);
                }

                if (e.Manager.IsSubscribed(m_FieldHandles.QualifiedChannelQualifier))
                {
                    e.Set(m_FieldHandles.QualifiedChannelQualifier, QualifiedChannelQualifier.Value);
                }
            }

            if (m_FieldHandles.Slot == 0)
            {
                String path = NormeTra.UaBase.AbsoluteName.ToString(new AbsoluteName("Slot", "http://opcfoundation.org/UA/PROFINET/"), e.Manager.NamespaceUris);
                m_FieldHandles.Slot = e.Manager.CreateFieldHandle(path);
            }

            if (e.Manager.IsSubscribed(m_FieldHandles.Slot))
            {
                e.Set(m_FieldHandles.Slot, Slot);
            }

            if (m_FieldHandles.Specifier == 0)
            {
                String path = NormeTra.UaBase.AbsoluteName.ToString(new AbsoluteName("Specifier", "http://opcfoundation.org/UA/PROFINET/"), e.Manager.NamespaceUris);
                m_FieldHandles.Specifier = e.Manager.CreateFieldHandle(path);
            }

            if (e.Manager.IsSubscribed(m_FieldHandles.Specifier))
            {
                e.Set(m_FieldHandles.Specifier, (Int32)Specifier);
            }

            if (m_FieldHandles.Subslot == 0)
            {
                String path = NormeTra.UaBase.AbsoluteName.ToString(new AbsoluteName("Subslot", "http://opcfoundation.org/UA/PROFINET/"), e.Manager.NamespaceUris);
                m_FieldHandles.Subslot = e.Manager.CreateFieldHandle(path);
            }

            if (e.Manager.IsSubscribed(m_FieldHandles.Subslot))
            {
                e.Set(m_FieldHandles.Subslot, Subslot);
            }

            if (m_FieldHandles.Type == 0)
            {
                String path = NormeTra.UaBase.AbsoluteName.ToString(new AbsoluteName("Type", "http://opcfoundation.org/UA/PROFINET/"), e.Manager.NamespaceUris);
                m_FieldHandles.Type = e.Manager.CreateFieldHandle(path);
            }

            if (e.Manager.IsSubscribed(m_FieldHandles.Type))
            {
                e.Set(m_FieldHandles.Type, (Int32)Type);
            }

            if (m_FieldHandles.UserStructureIdentifier == 0)
            {
                String path = NormeTra.UaBase.AbsoluteName.ToString(new AbsoluteName("UserStructureIdentifier", "http://opcfoundation.org/UA/PROFINET/"), e.Manager.NamespaceUris);
                m_FieldHandles.UserStructureIdentifier = e.Manager.CreateFieldHandle(path);
            }

            if (e.Manager.IsSubscribed(m_FieldHandles.UserStructureIdentifier))
            {
                e.Set(m_FieldHandles.UserStructureIdentifier, UserStructureIdentifier);
            }

        }

        private class FieldHandle
        {
            public int API;
            public int Accumulative;
            public int ChannelErrorType;
            public int ChannelNumber;
            public int Direction;
            public int ExtChannelAddValue;
            public int ExtChannelErrorType;
            public int HelpText;
            public int Maintenance;
            public int QualifiedChannelQualifier;
            public int Slot;
            public int Specifier;
            public int Subslot;
            public int Type;
            public int UserStructureIdentifier;
        }

        private FieldHandle m_FieldHandles;


        #endregion

    }

    [UaTypeDefinition(
        NodeId = 1006U,
        NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
    public class PnAssetChangedEventModel : BaseEventModel
    {
        #region Constructors    

        /// <summary>
        /// Initializes the object with its default attributes.
        /// </summary>
        public PnAssetChangedEventModel() : this(null)
        {

        }

        /// <summary>
        /// Initializes the object with the specified template.
        /// </summary>
        public PnAssetChangedEventModel(PnAssetChangedEventModel template) : base(template)
        {
            // copy references
            m_FieldHandles = (template != null) ? template.m_FieldHandles : null;

            if (template != null)
            {
                // copy attribute values.
                AssetChange = template.AssetChange;
                AssetType = template.AssetType;
            }
        }
        #endregion

        #region Instance declaration    
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public PnEnumAssetChange AssetChange { get; set; }

        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
        public PnEnumAssetType AssetType { get; set; }

        #endregion
        #region Event Support    

        /// <summary>
        /// Updates the event with the state of the event fields.
        /// </summary>
        public override void UpdateEvent(GenericEvent e)
        {
            base.UpdateEvent(e);

            if (m_FieldHandles == null)
            {
                m_FieldHandles = new FieldHandle();
            }


            if (m_FieldHandles.AssetChange == 0)
            {
                String path = NormeTra.UaBase.AbsoluteName.ToString(new AbsoluteName("AssetChange", "http://opcfoundation.org/UA/PROFINET/"), e.Manager.NamespaceUris);
                m_FieldHandles.AssetChange = e.Manager.CreateFieldHandle(path);
            }

            if (e.Manager.IsSubscribed(m_FieldHandles.AssetChange))
            {
                e.Set(m_FieldHandles.AssetChange, (Int32)AssetChange);
            }

            if (m_FieldHandles.AssetType == 0)
            {
                String path = NormeTra.UaBase.AbsoluteName.ToString(new AbsoluteName("AssetType", "http://opcfoundation.org/UA/PROFINET/"), e.Manager.NamespaceUris);
                m_FieldHandles.AssetType = e.Manager.CreateFieldHandle(path);
            }

            if (e.Manager.IsSubscribed(m_FieldHandles.AssetType))
            {
                e.Set(m_FieldHandles.AssetType, (Int32)AssetType);
            }

        }

        private class FieldHandle
        {
            public int AssetChange;
            public int AssetType;
        }

        private FieldHandle m_FieldHandles;


        #endregion

    }

    [UaTypeDefinition(
        NodeId = 1007U,
        NamespaceUri = "http://opcfoundation.org/UA/PROFINET/")]
    public class PnTopologyChangedEventModel : BaseEventModel
    {
        #region Constructors    

        /// <summary>
        /// Initializes the object with its default attributes.
        /// </summary>
        public PnTopologyChangedEventModel() : this(null)
        {

        }

        /// <summary>
        /// Initializes the object with the specified template.
        /// </summary>
        public PnTopologyChangedEventModel(PnTopologyChangedEventModel template) : base(template)
        {
            // copy references
            m_FieldHandles = (template != null) ? template.m_FieldHandles : null;
        }
        #endregion

        #region Instance declaration    
        #endregion
        #region Event Support    

        /// <summary>
        /// Updates the event with the state of the event fields.
        /// </summary>
        public override void UpdateEvent(GenericEvent e)
        {
            base.UpdateEvent(e);

            if (m_FieldHandles == null)
            {
                m_FieldHandles = new FieldHandle();
            }

        }

        private class FieldHandle
        {
        }

        private FieldHandle m_FieldHandles;


        #endregion

    }

    /// <summary>
    /// A class that declares constants for all DataTypes in the PROFINET namespace.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.4")]
    public static class DataTypeIds
    {
        /// <summary>
        /// The identifier for the EthernetEnumLinkState DataType.
        /// </summary>
        public static readonly ExpandedNodeId EthernetEnumLinkState = new ExpandedNodeId(3022U, "http://opcfoundation.org/UA/PROFINET/");

        /// <summary>
        /// The identifier for the PnEnumARState DataType.
        /// </summary>
        public static readonly ExpandedNodeId PnEnumARState = new ExpandedNodeId(3021U, "http://opcfoundation.org/UA/PROFINET/");

        /// <summary>
        /// The identifier for the PnEnumARType DataType.
        /// </summary>
        public static readonly ExpandedNodeId PnEnumARType = new ExpandedNodeId(3003U, "http://opcfoundation.org/UA/PROFINET/");

        /// <summary>
        /// The identifier for the PnEnumAssetChange DataType.
        /// </summary>
        public static readonly ExpandedNodeId PnEnumAssetChange = new ExpandedNodeId(3018U, "http://opcfoundation.org/UA/PROFINET/");

        /// <summary>
        /// The identifier for the PnEnumAssetType DataType.
        /// </summary>
        public static readonly ExpandedNodeId PnEnumAssetType = new ExpandedNodeId(3017U, "http://opcfoundation.org/UA/PROFINET/");

        /// <summary>
        /// The identifier for the PnEnumChannelAccumulative DataType.
        /// </summary>
        public static readonly ExpandedNodeId PnEnumChannelAccumulative = new ExpandedNodeId(3013U, "http://opcfoundation.org/UA/PROFINET/");

        /// <summary>
        /// The identifier for the PnEnumChannelDirection DataType.
        /// </summary>
        public static readonly ExpandedNodeId PnEnumChannelDirection = new ExpandedNodeId(3016U, "http://opcfoundation.org/UA/PROFINET/");

        /// <summary>
        /// The identifier for the PnEnumChannelMaintenance DataType.
        /// </summary>
        public static readonly ExpandedNodeId PnEnumChannelMaintenance = new ExpandedNodeId(3014U, "http://opcfoundation.org/UA/PROFINET/");

        /// <summary>
        /// The identifier for the PnEnumChannelSpecifier DataType.
        /// </summary>
        public static readonly ExpandedNodeId PnEnumChannelSpecifier = new ExpandedNodeId(3015U, "http://opcfoundation.org/UA/PROFINET/");

        /// <summary>
        /// The identifier for the PnEnumChannelType DataType.
        /// </summary>
        public static readonly ExpandedNodeId PnEnumChannelType = new ExpandedNodeId(3012U, "http://opcfoundation.org/UA/PROFINET/");

        /// <summary>
        /// The identifier for the PnEnumDeviceState DataType.
        /// </summary>
        public static readonly ExpandedNodeId PnEnumDeviceState = new ExpandedNodeId(3020U, "http://opcfoundation.org/UA/PROFINET/");

        /// <summary>
        /// The identifier for the PnEnumLinkState DataType.
        /// </summary>
        public static readonly ExpandedNodeId PnEnumLinkState = new ExpandedNodeId(3005U, "http://opcfoundation.org/UA/PROFINET/");

        /// <summary>
        /// The identifier for the PnEnumModuleState DataType.
        /// </summary>
        public static readonly ExpandedNodeId PnEnumModuleState = new ExpandedNodeId(3004U, "http://opcfoundation.org/UA/PROFINET/");

        /// <summary>
        /// The identifier for the PnEnumPortState DataType.
        /// </summary>
        public static readonly ExpandedNodeId PnEnumPortState = new ExpandedNodeId(3006U, "http://opcfoundation.org/UA/PROFINET/");

        /// <summary>
        /// The identifier for the PnEnumSubmoduleAddInfo DataType.
        /// </summary>
        public static readonly ExpandedNodeId PnEnumSubmoduleAddInfo = new ExpandedNodeId(3009U, "http://opcfoundation.org/UA/PROFINET/");

        /// <summary>
        /// The identifier for the PnEnumSubmoduleARInfo DataType.
        /// </summary>
        public static readonly ExpandedNodeId PnEnumSubmoduleARInfo = new ExpandedNodeId(3010U, "http://opcfoundation.org/UA/PROFINET/");

        /// <summary>
        /// The identifier for the PnEnumSubmoduleIdentInfo DataType.
        /// </summary>
        public static readonly ExpandedNodeId PnEnumSubmoduleIdentInfo = new ExpandedNodeId(3011U, "http://opcfoundation.org/UA/PROFINET/");

        /// <summary>
        /// The identifier for the PnOptionSetDeviceRole DataType.
        /// </summary>
        public static readonly ExpandedNodeId PnOptionSetDeviceRole = new ExpandedNodeId(3002U, "http://opcfoundation.org/UA/PROFINET/");

        /// <summary>
        /// The identifier for the PnDeviceDiagnosis DataType.
        /// </summary>
        public static readonly ExpandedNodeId PnDeviceDiagnosis = new ExpandedNodeId(3019U, "http://opcfoundation.org/UA/PROFINET/");

        /// <summary>
        /// The identifier for the PnI_M5Data DataType.
        /// </summary>
        public static readonly ExpandedNodeId PnI_M5Data = new ExpandedNodeId(3007U, "http://opcfoundation.org/UA/PROFINET/");
    }
}
