using System;
using NormeTra.UaBase;

namespace TorteRen.ProConOS.PLCopen
{
    #region Method Identifiers
	/// <summary>
	/// A class that declares constants for all Methods in the Model.
	/// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.4")]
    public static class MethodIds
    {
        public static readonly ExpandedNodeId CtrlConfigurationType_MethodSet_Start = new ExpandedNodeId(7001, "http://PLCopen.org/OpcUa/IEC61131-3/");

        public static readonly ExpandedNodeId CtrlConfigurationType_MethodSet_Stop = new ExpandedNodeId(7002, "http://PLCopen.org/OpcUa/IEC61131-3/");

        public static readonly ExpandedNodeId CtrlResourceType_MethodSet_Start = new ExpandedNodeId(7003, "http://PLCopen.org/OpcUa/IEC61131-3/");

        public static readonly ExpandedNodeId CtrlResourceType_MethodSet_Stop = new ExpandedNodeId(7004, "http://PLCopen.org/OpcUa/IEC61131-3/");
    }
    #endregion

    #region Object Identifiers
	/// <summary>
	/// A class that declares constants for all Objects in the Model.
	/// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.4")]
    public static class ObjectIds
    {
        public static readonly ExpandedNodeId CtrlConfigurationType_AccessVars = new ExpandedNodeId(5007, "http://PLCopen.org/OpcUa/IEC61131-3/");

        public static readonly ExpandedNodeId CtrlConfigurationType_Configuration = new ExpandedNodeId(5009, "http://PLCopen.org/OpcUa/IEC61131-3/");

        public static readonly ExpandedNodeId CtrlConfigurationType_ConfigVars = new ExpandedNodeId(5008, "http://PLCopen.org/OpcUa/IEC61131-3/");

        public static readonly ExpandedNodeId CtrlConfigurationType_Diagnostic = new ExpandedNodeId(5010, "http://PLCopen.org/OpcUa/IEC61131-3/");

        public static readonly ExpandedNodeId CtrlConfigurationType_GlobalVars = new ExpandedNodeId(5006, "http://PLCopen.org/OpcUa/IEC61131-3/");

        public static readonly ExpandedNodeId CtrlConfigurationType_MethodSet = new ExpandedNodeId(5002, "http://PLCopen.org/OpcUa/IEC61131-3/");

        public static readonly ExpandedNodeId CtrlConfigurationType_Resources = new ExpandedNodeId(5004, "http://PLCopen.org/OpcUa/IEC61131-3/");

        public static readonly ExpandedNodeId CtrlConfigurationType_Resources_SupportedTypes = new ExpandedNodeId(5005, "http://PLCopen.org/OpcUa/IEC61131-3/");

        public static readonly ExpandedNodeId CtrlResourceType_Configuration = new ExpandedNodeId(5019, "http://PLCopen.org/OpcUa/IEC61131-3/");

        public static readonly ExpandedNodeId CtrlResourceType_Diagnostic = new ExpandedNodeId(5020, "http://PLCopen.org/OpcUa/IEC61131-3/");

        public static readonly ExpandedNodeId CtrlResourceType_GlobalVars = new ExpandedNodeId(5018, "http://PLCopen.org/OpcUa/IEC61131-3/");

        public static readonly ExpandedNodeId CtrlResourceType_MethodSet = new ExpandedNodeId(5012, "http://PLCopen.org/OpcUa/IEC61131-3/");

        public static readonly ExpandedNodeId CtrlResourceType_Programs = new ExpandedNodeId(5016, "http://PLCopen.org/OpcUa/IEC61131-3/");

        public static readonly ExpandedNodeId CtrlResourceType_Programs_SupportedTypes = new ExpandedNodeId(5017, "http://PLCopen.org/OpcUa/IEC61131-3/");

        public static readonly ExpandedNodeId CtrlResourceType_Tasks = new ExpandedNodeId(5014, "http://PLCopen.org/OpcUa/IEC61131-3/");

        public static readonly ExpandedNodeId CtrlResourceType_Tasks_SupportedTypes = new ExpandedNodeId(5015, "http://PLCopen.org/OpcUa/IEC61131-3/");

        public static readonly ExpandedNodeId Namespaces_OpcUaPlcNamespaceMetadata = new ExpandedNodeId(15001, "http://PLCopen.org/OpcUa/IEC61131-3/");
    }
    #endregion

    #region ObjectType Identifiers
	/// <summary>
	/// A class that declares constants for all ObjectTypes in the Model.
	/// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.4")]
    public static class ObjectTypeIds
    {
        public static readonly ExpandedNodeId CtrlTaskType = new ExpandedNodeId(1006, "http://PLCopen.org/OpcUa/IEC61131-3/");

        public static readonly ExpandedNodeId SFCType = new ExpandedNodeId(1007, "http://PLCopen.org/OpcUa/IEC61131-3/");

        public static readonly ExpandedNodeId CtrlProgramOrganizationUnitType = new ExpandedNodeId(1003, "http://PLCopen.org/OpcUa/IEC61131-3/");

        public static readonly ExpandedNodeId CtrlFunctionBlockType = new ExpandedNodeId(1005, "http://PLCopen.org/OpcUa/IEC61131-3/");

        public static readonly ExpandedNodeId CtrlProgramType = new ExpandedNodeId(1004, "http://PLCopen.org/OpcUa/IEC61131-3/");

        public static readonly ExpandedNodeId CtrlConfigurationType = new ExpandedNodeId(1001, "http://PLCopen.org/OpcUa/IEC61131-3/");

        public static readonly ExpandedNodeId CtrlResourceType = new ExpandedNodeId(1002, "http://PLCopen.org/OpcUa/IEC61131-3/");
    }
    #endregion

    #region ReferenceType Identifiers
	/// <summary>
	/// A class that declares constants for all ReferenceTypes in the Model.
	/// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.4")]
    public static class ReferenceTypeIds
    {
        public static readonly ExpandedNodeId HasInOutVars = new ExpandedNodeId(4003, "http://PLCopen.org/OpcUa/IEC61131-3/");

        public static readonly ExpandedNodeId HasInputVars = new ExpandedNodeId(4001, "http://PLCopen.org/OpcUa/IEC61131-3/");

        public static readonly ExpandedNodeId HasLocalVars = new ExpandedNodeId(4004, "http://PLCopen.org/OpcUa/IEC61131-3/");

        public static readonly ExpandedNodeId HasOutputVars = new ExpandedNodeId(4002, "http://PLCopen.org/OpcUa/IEC61131-3/");

        public static readonly ExpandedNodeId HasExternalVars = new ExpandedNodeId(4005, "http://PLCopen.org/OpcUa/IEC61131-3/");

        public static readonly ExpandedNodeId With = new ExpandedNodeId(4006, "http://PLCopen.org/OpcUa/IEC61131-3/");
    }
    #endregion
}
