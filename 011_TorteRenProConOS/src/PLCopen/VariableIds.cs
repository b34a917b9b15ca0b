using System.CodeDom.Compiler;
using NormeTra.UaBase;

namespace TorteRen.ProConOS.PLCopen
{
    [GeneratedCode("UaModeler", "1.6.4")]
    public static class VariableIds
    {
        public static readonly ExpandedNodeId CtrlTaskType_Interval = new ExpandedNodeId(6005u, "http://PLCopen.org/OpcUa/IEC61131-3/");
        public static readonly ExpandedNodeId CtrlTaskType_Priority = new ExpandedNodeId(6004u, "http://PLCopen.org/OpcUa/IEC61131-3/");
        public static readonly ExpandedNodeId CtrlTaskType_Single = new ExpandedNodeId(6006u, "http://PLCopen.org/OpcUa/IEC61131-3/");
        public static readonly ExpandedNodeId CtrlProgramOrganizationUnitType_Body = new ExpandedNodeId(6001u, "http://PLCopen.org/OpcUa/IEC61131-3/");
        public static readonly ExpandedNodeId CtrlFunctionBlockType_FunctionBlock = new ExpandedNodeId(6003u, "http://PLCopen.org/OpcUa/IEC61131-3/");
        public static readonly ExpandedNodeId CtrlProgramType_Program = new ExpandedNodeId(6002u, "http://PLCopen.org/OpcUa/IEC61131-3/");
        public static readonly ExpandedNodeId Namespaces_OpcUaPlcNamespaceMetadata_DefaultAccessRestrictions = new ExpandedNodeId(15033u, "http://PLCopen.org/OpcUa/IEC61131-3/");
        public static readonly ExpandedNodeId Namespaces_OpcUaPlcNamespaceMetadata_DefaultRolePermissions = new ExpandedNodeId(15031u, "http://PLCopen.org/OpcUa/IEC61131-3/");
        public static readonly ExpandedNodeId Namespaces_OpcUaPlcNamespaceMetadata_DefaultUserRolePermissions = new ExpandedNodeId(15032u, "http://PLCopen.org/OpcUa/IEC61131-3/");
        public static readonly ExpandedNodeId Namespaces_OpcUaPlcNamespaceMetadata_IsNamespaceSubset = new ExpandedNodeId(15005u, "http://PLCopen.org/OpcUa/IEC61131-3/");
        public static readonly ExpandedNodeId Namespaces_OpcUaPlcNamespaceMetadata_NamespacePublicationDate = new ExpandedNodeId(15004u, "http://PLCopen.org/OpcUa/IEC61131-3/");
        public static readonly ExpandedNodeId Namespaces_OpcUaPlcNamespaceMetadata_NamespaceUri = new ExpandedNodeId(15002u, "http://PLCopen.org/OpcUa/IEC61131-3/");
        public static readonly ExpandedNodeId Namespaces_OpcUaPlcNamespaceMetadata_NamespaceVersion = new ExpandedNodeId(15003u, "http://PLCopen.org/OpcUa/IEC61131-3/");
        public static readonly ExpandedNodeId Namespaces_OpcUaPlcNamespaceMetadata_StaticNodeIdTypes = new ExpandedNodeId(15006u, "http://PLCopen.org/OpcUa/IEC61131-3/");
        public static readonly ExpandedNodeId Namespaces_OpcUaPlcNamespaceMetadata_StaticNumericNodeIdRange = new ExpandedNodeId(15007u, "http://PLCopen.org/OpcUa/IEC61131-3/");
        public static readonly ExpandedNodeId Namespaces_OpcUaPlcNamespaceMetadata_StaticStringNodeIdPattern = new ExpandedNodeId(15008u, "http://PLCopen.org/OpcUa/IEC61131-3/");
    }
}
