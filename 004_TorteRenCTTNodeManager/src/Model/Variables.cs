namespace TorteRen.CTT.NodeManager.Model
{
    using System;
    using NormeTra.UaBase;
    
    /// <summary>
    /// A class that declares constants for all Variables in the model.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.0")]
    public static class Variables
    {       
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_BaseDataType Variable.
        /// </summary>
        public const string Demo_Static_Arrays_BaseDataType = "Demo.Static.Arrays.BaseDataType";
        
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_Boolean Variable.
        /// </summary>
        public const string Demo_Static_Arrays_Boolean = "Demo.Static.Arrays.Boolean";
        
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_Byte Variable.
        /// </summary>
        public const string Demo_Static_Arrays_Byte = "Demo.Static.Arrays.Byte";
        
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_ByteString Variable.
        /// </summary>
        public const string Demo_Static_Arrays_ByteString = "Demo.Static.Arrays.ByteString";
        
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_DateTime Variable.
        /// </summary>
        public const string Demo_Static_Arrays_DateTime = "Demo.Static.Arrays.DateTime";
        
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_Double Variable.
        /// </summary>
        public const string Demo_Static_Arrays_Double = "Demo.Static.Arrays.Double";
        
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_Duration Variable.
        /// </summary>
        public const string Demo_Static_Arrays_Duration = "Demo.Static.Arrays.Duration";
        
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_Enumeration Variable.
        /// </summary>
        public const string Demo_Static_Arrays_Enumeration = "Demo.Static.Arrays.Enumeration";
        
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_ExpandedNodeId Variable.
        /// </summary>
        public const string Demo_Static_Arrays_ExpandedNodeId = "Demo.Static.Arrays.ExpandedNodeId";
        
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_Float Variable.
        /// </summary>
        public const string Demo_Static_Arrays_Float = "Demo.Static.Arrays.Float";
        
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_Guid Variable.
        /// </summary>
        public const string Demo_Static_Arrays_Guid = "Demo.Static.Arrays.Guid";
        
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_ImagePNG Variable.
        /// </summary>
        public const string Demo_Static_Arrays_ImagePNG = "Demo.Static.Arrays.ImagePNG";
        
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_Int16 Variable.
        /// </summary>
        public const string Demo_Static_Arrays_Int16 = "Demo.Static.Arrays.Int16";
        
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_Int32 Variable.
        /// </summary>
        public const string Demo_Static_Arrays_Int32 = "Demo.Static.Arrays.Int32";
        
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_Int64 Variable.
        /// </summary>
        public const string Demo_Static_Arrays_Int64 = "Demo.Static.Arrays.Int64";
        
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_Integer Variable.
        /// </summary>
        public const string Demo_Static_Arrays_Integer = "Demo.Static.Arrays.Integer";
        
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_LocalizedText Variable.
        /// </summary>
        public const string Demo_Static_Arrays_LocalizedText = "Demo.Static.Arrays.LocalizedText";
        
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_NodeId Variable.
        /// </summary>
        public const string Demo_Static_Arrays_NodeId = "Demo.Static.Arrays.NodeId";
        
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_Number Variable.
        /// </summary>
        public const string Demo_Static_Arrays_Number = "Demo.Static.Arrays.Number";
        
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_NumericRange Variable.
        /// </summary>
        public const string Demo_Static_Arrays_NumericRange = "Demo.Static.Arrays.NumericRange";
        
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_QualifiedName Variable.
        /// </summary>
        public const string Demo_Static_Arrays_QualifiedName = "Demo.Static.Arrays.QualifiedName";
        
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_SByte Variable.
        /// </summary>
        public const string Demo_Static_Arrays_SByte = "Demo.Static.Arrays.SByte";
        
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_ServerState Variable.
        /// </summary>
        public const string Demo_Static_Arrays_ServerState = "Demo.Static.Arrays.ServerState";
        
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_StatusCode Variable.
        /// </summary>
        public const string Demo_Static_Arrays_StatusCode = "Demo.Static.Arrays.StatusCode";
        
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_String Variable.
        /// </summary>
        public const string Demo_Static_Arrays_String = "Demo.Static.Arrays.String";
        
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_Structure Variable.
        /// </summary>
        public const string Demo_Static_Arrays_Structure = "Demo.Static.Arrays.Structure";
        
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_UInt16 Variable.
        /// </summary>
        public const string Demo_Static_Arrays_UInt16 = "Demo.Static.Arrays.UInt16";
        
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_UInt32 Variable.
        /// </summary>
        public const string Demo_Static_Arrays_UInt32 = "Demo.Static.Arrays.UInt32";
        
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_UInt64 Variable.
        /// </summary>
        public const string Demo_Static_Arrays_UInt64 = "Demo.Static.Arrays.UInt64";
        
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_UInteger Variable.
        /// </summary>
        public const string Demo_Static_Arrays_UInteger = "Demo.Static.Arrays.UInteger";
        
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_UtcTime Variable.
        /// </summary>
        public const string Demo_Static_Arrays_UtcTime = "Demo.Static.Arrays.UtcTime";
        
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_Vector Variable.
        /// </summary>
        public const string Demo_Static_Arrays_Vector = "Demo.Static.Arrays.Vector";
        
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_WorkOrder Variable.
        /// </summary>
        public const string Demo_Static_Arrays_WorkOrder = "Demo.Static.Arrays.WorkOrder";
        
        /// <summary>
        /// The identifier for the Demo_Static_Arrays_XmlElement Variable.
        /// </summary>
        public const string Demo_Static_Arrays_XmlElement = "Demo.Static.Arrays.XmlElement";
        
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_Boolean Variable.
        /// </summary>
        public const string Demo_Static_Matrix_Boolean = "Demo.Static.Matrix.Boolean";
        
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_Byte Variable.
        /// </summary>
        public const string Demo_Static_Matrix_Byte = "Demo.Static.Matrix.Byte";
        
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_ByteString Variable.
        /// </summary>
        public const string Demo_Static_Matrix_ByteString = "Demo.Static.Matrix.ByteString";
        
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_DateTime Variable.
        /// </summary>
        public const string Demo_Static_Matrix_DateTime = "Demo.Static.Matrix.DateTime";
        
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_Double Variable.
        /// </summary>
        public const string Demo_Static_Matrix_Double = "Demo.Static.Matrix.Double";
        
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_ExpandedNodeId Variable.
        /// </summary>
        public const string Demo_Static_Matrix_ExpandedNodeId = "Demo.Static.Matrix.ExpandedNodeId";
        
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_Float Variable.
        /// </summary>
        public const string Demo_Static_Matrix_Float = "Demo.Static.Matrix.Float";
        
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_Guid Variable.
        /// </summary>
        public const string Demo_Static_Matrix_Guid = "Demo.Static.Matrix.Guid";
        
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_Int16 Variable.
        /// </summary>
        public const string Demo_Static_Matrix_Int16 = "Demo.Static.Matrix.Int16";
        
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_Int32 Variable.
        /// </summary>
        public const string Demo_Static_Matrix_Int32 = "Demo.Static.Matrix.Int32";
        
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_Int64 Variable.
        /// </summary>
        public const string Demo_Static_Matrix_Int64 = "Demo.Static.Matrix.Int64";
        
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_LocalizedText Variable.
        /// </summary>
        public const string Demo_Static_Matrix_LocalizedText = "Demo.Static.Matrix.LocalizedText";
        
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_NodeId Variable.
        /// </summary>
        public const string Demo_Static_Matrix_NodeId = "Demo.Static.Matrix.NodeId";
        
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_QualifiedName Variable.
        /// </summary>
        public const string Demo_Static_Matrix_QualifiedName = "Demo.Static.Matrix.QualifiedName";
        
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_SByte Variable.
        /// </summary>
        public const string Demo_Static_Matrix_SByte = "Demo.Static.Matrix.SByte";
        
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_StatusCode Variable.
        /// </summary>
        public const string Demo_Static_Matrix_StatusCode = "Demo.Static.Matrix.StatusCode";
        
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_String Variable.
        /// </summary>
        public const string Demo_Static_Matrix_String = "Demo.Static.Matrix.String";
        
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_UInt16 Variable.
        /// </summary>
        public const string Demo_Static_Matrix_UInt16 = "Demo.Static.Matrix.UInt16";
        
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_UInt32 Variable.
        /// </summary>
        public const string Demo_Static_Matrix_UInt32 = "Demo.Static.Matrix.UInt32";
        
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_UInt64 Variable.
        /// </summary>
        public const string Demo_Static_Matrix_UInt64 = "Demo.Static.Matrix.UInt64";
        
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_Vector Variable.
        /// </summary>
        public const string Demo_Static_Matrix_Vector = "Demo.Static.Matrix.Vector";
        
        /// <summary>
        /// The identifier for the Demo_Static_Matrix_XmlElement Variable.
        /// </summary>
        public const string Demo_Static_Matrix_XmlElement = "Demo.Static.Matrix.XmlElement";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_BaseDataType Variable.
        /// </summary>
        public const string Demo_Static_Scalar_BaseDataType = "Demo.Static.Scalar.BaseDataType";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Boolean Variable.
        /// </summary>
        public const string Demo_Static_Scalar_Boolean = "Demo.Static.Scalar.Boolean";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Byte Variable.
        /// </summary>
        public const string Demo_Static_Scalar_Byte = "Demo.Static.Scalar.Byte";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_ByteString Variable.
        /// </summary>
        public const string Demo_Static_Scalar_ByteString = "Demo.Static.Scalar.ByteString";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_DateTime Variable.
        /// </summary>
        public const string Demo_Static_Scalar_DateTime = "Demo.Static.Scalar.DateTime";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Double Variable.
        /// </summary>
        public const string Demo_Static_Scalar_Double = "Demo.Static.Scalar.Double";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Duration Variable.
        /// </summary>
        public const string Demo_Static_Scalar_Duration = "Demo.Static.Scalar.Duration";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_ExpandedNodeId Variable.
        /// </summary>
        public const string Demo_Static_Scalar_ExpandedNodeId = "Demo.Static.Scalar.ExpandedNodeId";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Float Variable.
        /// </summary>
        public const string Demo_Static_Scalar_Float = "Demo.Static.Scalar.Float";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Guid Variable.
        /// </summary>
        public const string Demo_Static_Scalar_Guid = "Demo.Static.Scalar.Guid";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_HeaterStatus Variable.
        /// </summary>
        public const string Demo_Static_Scalar_HeaterStatus = "Demo.Static.Scalar.HeaterStatus";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_ImagePNG Variable.
        /// </summary>
        public const string Demo_Static_Scalar_ImagePNG = "Demo.Static.Scalar.ImagePNG";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Int16 Variable.
        /// </summary>
        public const string Demo_Static_Scalar_Int16 = "Demo.Static.Scalar.Int16";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Int32 Variable.
        /// </summary>
        public const string Demo_Static_Scalar_Int32 = "Demo.Static.Scalar.Int32";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Int64 Variable.
        /// </summary>
        public const string Demo_Static_Scalar_Int64 = "Demo.Static.Scalar.Int64";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Integer Variable.
        /// </summary>
        public const string Demo_Static_Scalar_Integer = "Demo.Static.Scalar.Integer";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_LocalizedText Variable.
        /// </summary>
        public const string Demo_Static_Scalar_LocalizedText = "Demo.Static.Scalar.LocalizedText";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_NodeId Variable.
        /// </summary>
        public const string Demo_Static_Scalar_NodeId = "Demo.Static.Scalar.NodeId";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Number Variable.
        /// </summary>
        public const string Demo_Static_Scalar_Number = "Demo.Static.Scalar.Number";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_NumericRange Variable.
        /// </summary>
        public const string Demo_Static_Scalar_NumericRange = "Demo.Static.Scalar.NumericRange";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Priority Variable.
        /// </summary>
        public const string Demo_Static_Scalar_Priority = "Demo.Static.Scalar.Priority";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_QualifiedName Variable.
        /// </summary>
        public const string Demo_Static_Scalar_QualifiedName = "Demo.Static.Scalar.QualifiedName";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_SByte Variable.
        /// </summary>
        public const string Demo_Static_Scalar_SByte = "Demo.Static.Scalar.SByte";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_ServerState Variable.
        /// </summary>
        public const string Demo_Static_Scalar_ServerState = "Demo.Static.Scalar.ServerState";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_StatusCode Variable.
        /// </summary>
        public const string Demo_Static_Scalar_StatusCode = "Demo.Static.Scalar.StatusCode";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_String Variable.
        /// </summary>
        public const string Demo_Static_Scalar_String = "Demo.Static.Scalar.String";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Structures_OptionalFields Variable.
        /// </summary>
        public const string Demo_Static_Scalar_Structures_OptionalFields = "Demo.Static.Scalar.OptionalFields";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Structures_OptionSet Variable.
        /// </summary>
        public const string Demo_Static_Scalar_Structures_OptionSet = "Demo.Static.Scalar.OptionSet";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Structures_Structure Variable.
        /// </summary>
        public const string Demo_Static_Scalar_Structures_Structure = "Demo.Static.Scalar.Structure";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Structures_Union Variable.
        /// </summary>
        public const string Demo_Static_Scalar_Structures_Union = "Demo.Static.Scalar.Union";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Structures_Vector Variable.
        /// </summary>
        public const string Demo_Static_Scalar_Structures_Vector = "Demo.Static.Scalar.Vector";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_Structures_WorkOrder Variable.
        /// </summary>
        public const string Demo_Static_Scalar_Structures_WorkOrder = "Demo.Static.Scalar.WorkOrder";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_UInt16 Variable.
        /// </summary>
        public const string Demo_Static_Scalar_UInt16 = "Demo.Static.Scalar.UInt16";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_UInt32 Variable.
        /// </summary>
        public const string Demo_Static_Scalar_UInt32 = "Demo.Static.Scalar.UInt32";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_UInt64 Variable.
        /// </summary>
        public const string Demo_Static_Scalar_UInt64 = "Demo.Static.Scalar.UInt64";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_UInteger Variable.
        /// </summary>
        public const string Demo_Static_Scalar_UInteger = "Demo.Static.Scalar.UInteger";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_UtcTime Variable.
        /// </summary>
        public const string Demo_Static_Scalar_UtcTime = "Demo.Static.Scalar.UtcTime";
        
        /// <summary>
        /// The identifier for the Demo_Static_Scalar_XmlElement Variable.
        /// </summary>
        public const string Demo_Static_Scalar_XmlElement = "Demo.Static.Scalar.XmlElement";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_Boolean Variable.
        /// </summary>
        public const string Demo_Dynamic_Arrays_Boolean = "Demo.Dynamic.Arrays.Boolean";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_Byte Variable.
        /// </summary>
        public const string Demo_Dynamic_Arrays_Byte = "Demo.Dynamic.Arrays.Byte";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_ByteString Variable.
        /// </summary>
        public const string Demo_Dynamic_Arrays_ByteString = "Demo.Dynamic.Arrays.ByteString";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_DateTime Variable.
        /// </summary>
        public const string Demo_Dynamic_Arrays_DateTime = "Demo.Dynamic.Arrays.DateTime";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_Double Variable.
        /// </summary>
        public const string Demo_Dynamic_Arrays_Double = "Demo.Dynamic.Arrays.Double";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_ExpandedNodeId Variable.
        /// </summary>
        public const string Demo_Dynamic_Arrays_ExpandedNodeId = "Demo.Dynamic.Arrays.ExpandedNodeId";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_Float Variable.
        /// </summary>
        public const string Demo_Dynamic_Arrays_Float = "Demo.Dynamic.Arrays.Float";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_Guid Variable.
        /// </summary>
        public const string Demo_Dynamic_Arrays_Guid = "Demo.Dynamic.Arrays.Guid";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_Int16 Variable.
        /// </summary>
        public const string Demo_Dynamic_Arrays_Int16 = "Demo.Dynamic.Arrays.Int16";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_Int32 Variable.
        /// </summary>
        public const string Demo_Dynamic_Arrays_Int32 = "Demo.Dynamic.Arrays.Int32";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_Int64 Variable.
        /// </summary>
        public const string Demo_Dynamic_Arrays_Int64 = "Demo.Dynamic.Arrays.Int64";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_LocalizedText Variable.
        /// </summary>
        public const string Demo_Dynamic_Arrays_LocalizedText = "Demo.Dynamic.Arrays.LocalizedText";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_NodeId Variable.
        /// </summary>
        public const string Demo_Dynamic_Arrays_NodeId = "Demo.Dynamic.Arrays.NodeId";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_QualifiedName Variable.
        /// </summary>
        public const string Demo_Dynamic_Arrays_QualifiedName = "Demo.Dynamic.Arrays.QualifiedName";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_SByte Variable.
        /// </summary>
        public const string Demo_Dynamic_Arrays_SByte = "Demo.Dynamic.Arrays.SByte";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_StatusCode Variable.
        /// </summary>
        public const string Demo_Dynamic_Arrays_StatusCode = "Demo.Dynamic.Arrays.StatusCode";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_String Variable.
        /// </summary>
        public const string Demo_Dynamic_Arrays_String = "Demo.Dynamic.Arrays.String";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_UInt16 Variable.
        /// </summary>
        public const string Demo_Dynamic_Arrays_UInt16 = "Demo.Dynamic.Arrays.UInt16";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_UInt32 Variable.
        /// </summary>
        public const string Demo_Dynamic_Arrays_UInt32 = "Demo.Dynamic.Arrays.UInt32";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_UInt64 Variable.
        /// </summary>
        public const string Demo_Dynamic_Arrays_UInt64 = "Demo.Dynamic.Arrays.UInt64";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Arrays_XmlElement Variable.
        /// </summary>
        public const string Demo_Dynamic_Arrays_XmlElement = "Demo.Dynamic.Arrays.XmlElement";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_Boolean Variable.
        /// </summary>
        public const string Demo_Dynamic_Scalar_Boolean = "Demo.Dynamic.Scalar.Boolean";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_Byte Variable.
        /// </summary>
        public const string Demo_Dynamic_Scalar_Byte = "Demo.Dynamic.Scalar.Byte";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_ByteString Variable.
        /// </summary>
        public const string Demo_Dynamic_Scalar_ByteString = "Demo.Dynamic.Scalar.ByteString";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_DateTime Variable.
        /// </summary>
        public const string Demo_Dynamic_Scalar_DateTime = "Demo.Dynamic.Scalar.DateTime";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_Double Variable.
        /// </summary>
        public const string Demo_Dynamic_Scalar_Double = "Demo.Dynamic.Scalar.Double";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_ExpandedNodeId Variable.
        /// </summary>
        public const string Demo_Dynamic_Scalar_ExpandedNodeId = "Demo.Dynamic.Scalar.ExpandedNodeId";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_Float Variable.
        /// </summary>
        public const string Demo_Dynamic_Scalar_Float = "Demo.Dynamic.Scalar.Float";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_Guid Variable.
        /// </summary>
        public const string Demo_Dynamic_Scalar_Guid = "Demo.Dynamic.Scalar.Guid";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_ImageGIF Variable.
        /// </summary>
        public const string Demo_Dynamic_Scalar_ImageGIF = "Demo.Dynamic.Scalar.ImageGIF";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_Int16 Variable.
        /// </summary>
        public const string Demo_Dynamic_Scalar_Int16 = "Demo.Dynamic.Scalar.Int16";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_Int32 Variable.
        /// </summary>
        public const string Demo_Dynamic_Scalar_Int32 = "Demo.Dynamic.Scalar.Int32";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_Int64 Variable.
        /// </summary>
        public const string Demo_Dynamic_Scalar_Int64 = "Demo.Dynamic.Scalar.Int64";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_LocalizedText Variable.
        /// </summary>
        public const string Demo_Dynamic_Scalar_LocalizedText = "Demo.Dynamic.Scalar.LocalizedText";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_NodeId Variable.
        /// </summary>
        public const string Demo_Dynamic_Scalar_NodeId = "Demo.Dynamic.Scalar.NodeId";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_QualifiedName Variable.
        /// </summary>
        public const string Demo_Dynamic_Scalar_QualifiedName = "Demo.Dynamic.Scalar.QualifiedName";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_Quality_DynamicValue Variable.
        /// </summary>
        public const string Demo_Dynamic_Scalar_Quality_DynamicValue = "Demo.Dynamic.Scalar.Quality_DynamicValue";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_Quality_StaticValue Variable.
        /// </summary>
        public const string Demo_Dynamic_Scalar_Quality_StaticValue = "Demo.Dynamic.Scalar.Quality_StaticValue";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_SByte Variable.
        /// </summary>
        public const string Demo_Dynamic_Scalar_SByte = "Demo.Dynamic.Scalar.SByte";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_StatusCode Variable.
        /// </summary>
        public const string Demo_Dynamic_Scalar_StatusCode = "Demo.Dynamic.Scalar.StatusCode";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_String Variable.
        /// </summary>
        public const string Demo_Dynamic_Scalar_String = "Demo.Dynamic.Scalar.String";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_UInt16 Variable.
        /// </summary>
        public const string Demo_Dynamic_Scalar_UInt16 = "Demo.Dynamic.Scalar.UInt16";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_UInt32 Variable.
        /// </summary>
        public const string Demo_Dynamic_Scalar_UInt32 = "Demo.Dynamic.Scalar.UInt32";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_UInt64 Variable.
        /// </summary>
        public const string Demo_Dynamic_Scalar_UInt64 = "Demo.Dynamic.Scalar.UInt64";
        
        /// <summary>
        /// The identifier for the Demo_Dynamic_Scalar_XmlElement Variable.
        /// </summary>
        public const string Demo_Dynamic_Scalar_XmlElement = "Demo.Dynamic.Scalar.XmlElement";
        
        /// <summary>
        /// The identifier for the Demo_History_ByteWithHistory Variable.
        /// </summary>
        public const string Demo_History_ByteWithHistory = "Demo.History.ByteWithHistory";
        
        /// <summary>
        /// The identifier for the Demo_History_DataLoggerActive Variable.
        /// </summary>
        public const string Demo_History_DataLoggerActive = "Demo.History.DataLoggerActive";
        
        /// <summary>
        /// The identifier for the Demo_History_DoubleWithHistory Variable.
        /// </summary>
        public const string Demo_History_DoubleWithHistory = "Demo.History.DoubleWithHistory";
        
        /// <summary>
        /// The identifier for the Demo_History_Historian_1 Variable.
        /// </summary>
        public const string Demo_History_Historian_1 = "Demo.History.Historian_1";
        
        /// <summary>
        /// The identifier for the Demo_History_Historian_2 Variable.
        /// </summary>
        public const string Demo_History_Historian_2 = "Demo.History.Historian_2";
        
        /// <summary>
        /// The identifier for the Demo_History_Historian_3 Variable.
        /// </summary>
        public const string Demo_History_Historian_3 = "Demo.History.Historian_3";
        
        /// <summary>
        /// The identifier for the Demo_History_Historian_4 Variable.
        /// </summary>
        public const string Demo_History_Historian_4 = "Demo.History.Historian_4";
        
        /// <summary>
        /// The identifier for the Demo_Method_EnumTest_InputArguments Variable.
        /// </summary>
        public const string Demo_Method_EnumTest_InputArguments = "Demo.Method.EnumTest.InputArguments";
        
        /// <summary>
        /// The identifier for the Demo_Method_EnumTest_OutputArguments Variable.
        /// </summary>
        public const string Demo_Method_EnumTest_OutputArguments = "Demo.Method.EnumTest.OutputArguments";
        
        /// <summary>
        /// The identifier for the Demo_AccessRights_Access_All_All_RO Variable.
        /// </summary>
        public const string Demo_AccessRights_Access_All_All_RO = "Demo.AccessRights.Access_All.All_RO";
        
        /// <summary>
        /// The identifier for the Demo_AccessRights_Access_All_All_RW Variable.
        /// </summary>
        public const string Demo_AccessRights_Access_All_All_RW = "Demo.AccessRights.Access_All.All_RW";
        
        /// <summary>
        /// The identifier for the Demo_AccessRights_Access_All_All_WO Variable.
        /// </summary>
        public const string Demo_AccessRights_Access_All_All_WO = "Demo.AccessRights.Access_All.All_WO";
        
        /// <summary>
        /// The identifier for the Demo_AccessRights_Access_John_All_RO_John_RW Variable.
        /// </summary>
        public const string Demo_AccessRights_Access_John_All_RO_John_RW = "Demo.AccessRights.Access_John.All_RO_John_RW";
        
        /// <summary>
        /// The identifier for the Demo_AccessRights_Access_John_All_WO_John_RW Variable.
        /// </summary>
        public const string Demo_AccessRights_Access_John_All_WO_John_RW = "Demo.AccessRights.Access_John.All_WO_John_RW";
        
        /// <summary>
        /// The identifier for the Demo_AccessRights_Access_John_John_RO Variable.
        /// </summary>
        public const string Demo_AccessRights_Access_John_John_RO = "Demo.AccessRights.Access_John.John_RO";
        
        /// <summary>
        /// The identifier for the Demo_AccessRights_Access_John_John_RW Variable.
        /// </summary>
        public const string Demo_AccessRights_Access_John_John_RW = "Demo.AccessRights.Access_John.John_RW";
        
        /// <summary>
        /// The identifier for the Demo_AccessRights_Access_John_John_WO Variable.
        /// </summary>
        public const string Demo_AccessRights_Access_John_John_WO = "Demo.AccessRights.Access_John.John_WO";
        
        /// <summary>
        /// The identifier for the Demo_AccessRights_Access_Operators_All_RO_Operators_RW Variable.
        /// </summary>
        public const string Demo_AccessRights_Access_Operators_All_RO_Operators_RW = "Demo.AccessRights.Access_Operators.All_RO_Operators_RW";
        
        /// <summary>
        /// The identifier for the Demo_AccessRights_Access_Operators_All_WO_Operators_RW Variable.
        /// </summary>
        public const string Demo_AccessRights_Access_Operators_All_WO_Operators_RW = "Demo.AccessRights.Access_Operators.All_WO_Operators_RW";
        
        /// <summary>
        /// The identifier for the Demo_AccessRights_Access_Operators_Operators_RO Variable.
        /// </summary>
        public const string Demo_AccessRights_Access_Operators_Operators_RO = "Demo.AccessRights.Access_Operators.Operators_RO";
        
        /// <summary>
        /// The identifier for the Demo_AccessRights_Access_Operators_Operators_RW Variable.
        /// </summary>
        public const string Demo_AccessRights_Access_Operators_Operators_RW = "Demo.AccessRights.Access_Operators.Operators_RW";
        
        /// <summary>
        /// The identifier for the Demo_AccessRights_Access_Operators_Operators_WO Variable.
        /// </summary>
        public const string Demo_AccessRights_Access_Operators_Operators_WO = "Demo.AccessRights.Access_Operators.Operators_WO";
        
        /// <summary>
        /// The identifier for the Demo_BoilerDemo_Boiler1_FillLevelSensor_FillLevel Variable.
        /// </summary>
        public const string Demo_BoilerDemo_Boiler1_FillLevelSensor_FillLevel = "Demo.BoilerDemo.Boiler1.FillLevelSensor.FillLevel";
        
        /// <summary>
        /// The identifier for the Demo_BoilerDemo_Boiler1_FillLevelSensor_FillLevel_EngineeringUnits Variable.
        /// </summary>
        public const string Demo_BoilerDemo_Boiler1_FillLevelSensor_FillLevel_EngineeringUnits = "Demo.BoilerDemo.Boiler1.FillLevelSensor.FillLevel.EngineeringUnits";
        
        /// <summary>
        /// The identifier for the Demo_BoilerDemo_Boiler1_FillLevelSensor_FillLevel_EURange Variable.
        /// </summary>
        public const string Demo_BoilerDemo_Boiler1_FillLevelSensor_FillLevel_EURange = "Demo.BoilerDemo.Boiler1.FillLevelSensor.FillLevel.EURange";
        
        /// <summary>
        /// The identifier for the Demo_BoilerDemo_Boiler1_FillLevelSetPoint Variable.
        /// </summary>
        public const string Demo_BoilerDemo_Boiler1_FillLevelSetPoint = "Demo.BoilerDemo.Boiler1.FillLevelSetPoint";
        
        /// <summary>
        /// The identifier for the Demo_BoilerDemo_Boiler1_HeaterStatus Variable.
        /// </summary>
        public const string Demo_BoilerDemo_Boiler1_HeaterStatus = "Demo.BoilerDemo.Boiler1.HeaterStatus";
        
        /// <summary>
        /// The identifier for the Demo_BoilerDemo_Boiler1_TemperatureSensor_Temperature Variable.
        /// </summary>
        public const string Demo_BoilerDemo_Boiler1_TemperatureSensor_Temperature = "Demo.BoilerDemo.Boiler1.TemperatureSensor.Temperature";
        
        /// <summary>
        /// The identifier for the Demo_BoilerDemo_Boiler1_TemperatureSensor_Temperature_EngineeringUnits Variable.
        /// </summary>
        public const string Demo_BoilerDemo_Boiler1_TemperatureSensor_Temperature_EngineeringUnits = "Demo.BoilerDemo.Boiler1.TemperatureSensor.Temperature.EngineeringUnits";
        
        /// <summary>
        /// The identifier for the Demo_BoilerDemo_Boiler1_TemperatureSensor_Temperature_EURange Variable.
        /// </summary>
        public const string Demo_BoilerDemo_Boiler1_TemperatureSensor_Temperature_EURange = "Demo.BoilerDemo.Boiler1.TemperatureSensor.Temperature.EURange";
        
        /// <summary>
        /// The identifier for the Demo_BoilerDemo_Boiler1_TemperatureSetPoint Variable.
        /// </summary>
        public const string Demo_BoilerDemo_Boiler1_TemperatureSetPoint = "Demo.BoilerDemo.Boiler1.TemperatureSetPoint";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Methods_MethodIO_InputArguments Variable.
        /// </summary>
        public const string Demo_CTT_Methods_MethodIO_InputArguments = "Demo.CTT.Methods.MethodIO.InputArguments";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Methods_MethodIO_OutputArguments Variable.
        /// </summary>
        public const string Demo_CTT_Methods_MethodIO_OutputArguments = "Demo.CTT.Methods.MethodIO.OutputArguments";
        
        /// <summary>
        /// The identifier for the Demo_CTT_NodeClasses_Variable Variable.
        /// </summary>
        public const string Demo_CTT_NodeClasses_Variable = "Demo.CTT.NodeClasses.Variable";
        
        /// <summary>
        /// The identifier for the Demo_CTT_References_Has3ForwardReferences1_ReferencedNode1 Variable.
        /// </summary>
        public const uint Demo_CTT_References_Has3ForwardReferences1_ReferencedNode1 = 6223;
        
        /// <summary>
        /// The identifier for the Demo_CTT_References_Has3ForwardReferences1_ReferencedNode2 Variable.
        /// </summary>
        public const uint Demo_CTT_References_Has3ForwardReferences1_ReferencedNode2 = 6224;
        
        /// <summary>
        /// The identifier for the Demo_CTT_References_Has3ForwardReferences1_ReferencedNode3 Variable.
        /// </summary>
        public const uint Demo_CTT_References_Has3ForwardReferences1_ReferencedNode3 = 6225;
        
        /// <summary>
        /// The identifier for the Demo_CTT_References_Has3ForwardReferences2_BaseDataVariable Variable.
        /// </summary>
        public const uint Demo_CTT_References_Has3ForwardReferences2_BaseDataVariable = 6234;
        
        /// <summary>
        /// The identifier for the Demo_CTT_References_Has3ForwardReferences2_Property Variable.
        /// </summary>
        public const uint Demo_CTT_References_Has3ForwardReferences2_Property = 6235;
        
        /// <summary>
        /// The identifier for the Demo_CTT_References_Has3ForwardReferences4_ReferencedNode1 Variable.
        /// </summary>
        public const uint Demo_CTT_References_Has3ForwardReferences4_ReferencedNode1 = 6226;
        
        /// <summary>
        /// The identifier for the Demo_CTT_References_Has3ForwardReferences4_ReferencedNode2 Variable.
        /// </summary>
        public const uint Demo_CTT_References_Has3ForwardReferences4_ReferencedNode2 = 6227;
        
        /// <summary>
        /// The identifier for the Demo_CTT_References_Has3ForwardReferences4_ReferencedNode3 Variable.
        /// </summary>
        public const uint Demo_CTT_References_Has3ForwardReferences4_ReferencedNode3 = 6228;
        
        /// <summary>
        /// The identifier for the Demo_CTT_References_Has3ForwardReferences5_ReferencedNode2 Variable.
        /// </summary>
        public const uint Demo_CTT_References_Has3ForwardReferences5_ReferencedNode2 = 6229;
        
        /// <summary>
        /// The identifier for the Demo_CTT_References_HasInverseAndForwardReferences_ReferencedNode Variable.
        /// </summary>
        public const uint Demo_CTT_References_HasInverseAndForwardReferences_ReferencedNode = 6230;
        
        /// <summary>
        /// The identifier for the Demo_CTT_References_HasReferencesWithDifferentParentTypes_ReferencedNode1 Variable.
        /// </summary>
        public const uint Demo_CTT_References_HasReferencesWithDifferentParentTypes_ReferencedNode1 = 6231;
        
        /// <summary>
        /// The identifier for the Demo_CTT_References_HasReferencesWithDifferentParentTypes_ReferencedNode2 Variable.
        /// </summary>
        public const uint Demo_CTT_References_HasReferencesWithDifferentParentTypes_ReferencedNode2 = 6232;
        
        /// <summary>
        /// The identifier for the Demo_CTT_References_HasReferencesWithDifferentParentTypes_ReferencedNode3 Variable.
        /// </summary>
        public const uint Demo_CTT_References_HasReferencesWithDifferentParentTypes_ReferencedNode3 = 6233;
        
        /// <summary>
        /// The identifier for the Demo_CTT_SecurityAccess_AccessLevel_CurrentRead Variable.
        /// </summary>
        public const string Demo_CTT_SecurityAccess_AccessLevel_CurrentRead = "Demo.CTT.SecurityAccess.AccessLevel_CurrentRead";
        
        /// <summary>
        /// The identifier for the Demo_CTT_SecurityAccess_AccessLevel_CurrentRead_NotCurrentWrite Variable.
        /// </summary>
        public const string Demo_CTT_SecurityAccess_AccessLevel_CurrentRead_NotCurrentWrite = "Demo.CTT.SecurityAccess.AccessLevel_CurrentRead_NotCurrentWrite";
        
        /// <summary>
        /// The identifier for the Demo_CTT_SecurityAccess_AccessLevel_CurrentRead_NotUser Variable.
        /// </summary>
        public const string Demo_CTT_SecurityAccess_AccessLevel_CurrentRead_NotUser = "Demo.CTT.SecurityAccess.AccessLevel_CurrentRead_NotUser";
        
        /// <summary>
        /// The identifier for the Demo_CTT_SecurityAccess_AccessLevel_CurrentWrite Variable.
        /// </summary>
        public const string Demo_CTT_SecurityAccess_AccessLevel_CurrentWrite = "Demo.CTT.SecurityAccess.AccessLevel_CurrentWrite";
        
        /// <summary>
        /// The identifier for the Demo_CTT_SecurityAccess_AccessLevel_CurrentWrite_NotCurrentRead Variable.
        /// </summary>
        public const string Demo_CTT_SecurityAccess_AccessLevel_CurrentWrite_NotCurrentRead = "Demo.CTT.SecurityAccess.AccessLevel_CurrentWrite_NotCurrentRead";
        
        /// <summary>
        /// The identifier for the Demo_CTT_SecurityAccess_AccessLevel_CurrentWrite_NotUser Variable.
        /// </summary>
        public const string Demo_CTT_SecurityAccess_AccessLevel_CurrentWrite_NotUser = "Demo.CTT.SecurityAccess.AccessLevel_CurrentWrite_NotUser";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_Bool Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Arrays_Bool = "Demo.CTT.AllProfiles.Arrays.Bool";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_Byte Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Arrays_Byte = "Demo.CTT.AllProfiles.Arrays.Byte";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_ByteString Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Arrays_ByteString = "Demo.CTT.AllProfiles.Arrays.ByteString";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_DateTime Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Arrays_DateTime = "Demo.CTT.AllProfiles.Arrays.DateTime";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_Double Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Arrays_Double = "Demo.CTT.AllProfiles.Arrays.Double";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_Duration Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Arrays_Duration = "Demo.CTT.AllProfiles.Arrays.Duration";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_Float Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Arrays_Float = "Demo.CTT.AllProfiles.Arrays.Float";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_Guid Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Arrays_Guid = "Demo.CTT.AllProfiles.Arrays.Guid";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_Int16 Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Arrays_Int16 = "Demo.CTT.AllProfiles.Arrays.Int16";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_Int32 Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Arrays_Int32 = "Demo.CTT.AllProfiles.Arrays.Int32";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_Int64 Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Arrays_Int64 = "Demo.CTT.AllProfiles.Arrays.Int64";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_LocalizedText Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Arrays_LocalizedText = "Demo.CTT.AllProfiles.Arrays.LocalizedText";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_QualifiedName Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Arrays_QualifiedName = "Demo.CTT.AllProfiles.Arrays.QualifiedName";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_SByte Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Arrays_SByte = "Demo.CTT.AllProfiles.Arrays.SByte";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_String Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Arrays_String = "Demo.CTT.AllProfiles.Arrays.String";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_UInt16 Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Arrays_UInt16 = "Demo.CTT.AllProfiles.Arrays.UInt16";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_UInt32 Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Arrays_UInt32 = "Demo.CTT.AllProfiles.Arrays.UInt32";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_UInt64 Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Arrays_UInt64 = "Demo.CTT.AllProfiles.Arrays.UInt64";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_Variant Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Arrays_Variant = "Demo.CTT.AllProfiles.Arrays.Variant";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Arrays_XmlElement Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Arrays_XmlElement = "Demo.CTT.AllProfiles.Arrays.XmlElement";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_Bool Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Scalar_Bool = "Demo.CTT.AllProfiles.Scalar.Bool";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_Byte Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Scalar_Byte = "Demo.CTT.AllProfiles.Scalar.Byte";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_ByteString Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Scalar_ByteString = "Demo.CTT.AllProfiles.Scalar.ByteString";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_DateTime Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Scalar_DateTime = "Demo.CTT.AllProfiles.Scalar.DateTime";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_Double Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Scalar_Double = "Demo.CTT.AllProfiles.Scalar.Double";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_Duration Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Scalar_Duration = "Demo.CTT.AllProfiles.Scalar.Duration";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_Enumeration Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Scalar_Enumeration = "Demo.CTT.AllProfiles.Scalar.Enumeration";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_Float Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Scalar_Float = "Demo.CTT.AllProfiles.Scalar.Float";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_Guid Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Scalar_Guid = "Demo.CTT.AllProfiles.Scalar.Guid";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_Image Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Scalar_Image = "Demo.CTT.AllProfiles.Scalar.Image";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_ImageBMP Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Scalar_ImageBMP = "Demo.CTT.AllProfiles.Scalar.ImageBMP";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_ImageGIF Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Scalar_ImageGIF = "Demo.CTT.AllProfiles.Scalar.ImageGIF";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_ImageJPG Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Scalar_ImageJPG = "Demo.CTT.AllProfiles.Scalar.ImageJPG";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_ImagePNG Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Scalar_ImagePNG = "Demo.CTT.AllProfiles.Scalar.ImagePNG";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_Int16 Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Scalar_Int16 = "Demo.CTT.AllProfiles.Scalar.Int16";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_Int32 Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Scalar_Int32 = "Demo.CTT.AllProfiles.Scalar.Int32";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_Int64 Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Scalar_Int64 = "Demo.CTT.AllProfiles.Scalar.Int64";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_Integer Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Scalar_Integer = "Demo.CTT.AllProfiles.Scalar.Integer";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_LocalizedText Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Scalar_LocalizedText = "Demo.CTT.AllProfiles.Scalar.LocalizedText";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_NodeId Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Scalar_NodeId = "Demo.CTT.AllProfiles.Scalar.NodeId";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_Number Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Scalar_Number = "Demo.CTT.AllProfiles.Scalar.Number";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_QualifiedName Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Scalar_QualifiedName = "Demo.CTT.AllProfiles.Scalar.QualifiedName";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_SByte Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Scalar_SByte = "Demo.CTT.AllProfiles.Scalar.SByte";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_String Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Scalar_String = "Demo.CTT.AllProfiles.Scalar.String";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_UInt16 Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Scalar_UInt16 = "Demo.CTT.AllProfiles.Scalar.UInt16";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_UInt32 Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Scalar_UInt32 = "Demo.CTT.AllProfiles.Scalar.UInt32";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_UInt64 Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Scalar_UInt64 = "Demo.CTT.AllProfiles.Scalar.UInt64";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_UInteger Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Scalar_UInteger = "Demo.CTT.AllProfiles.Scalar.UInteger";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_Variant Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Scalar_Variant = "Demo.CTT.AllProfiles.Scalar.Variant";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_All_Profiles_Scalar_XmlElement Variable.
        /// </summary>
        public const string Demo_CTT_Static_All_Profiles_Scalar_XmlElement = "Demo.CTT.AllProfiles.Scalar.XmlElement";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Byte Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_AnalogType_Byte = "Demo.CTT.DAProfile.AnalogType.Byte";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Byte_EURange Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_AnalogType_Byte_EURange = 6102;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Double Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_AnalogType_Double = "Demo.CTT.DAProfile.AnalogType.Double";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Double_EURange Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_AnalogType_Double_EURange = 6086;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Float Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_AnalogType_Float = "Demo.CTT.DAProfile.AnalogType.Float";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Float_EURange Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_AnalogType_Float_EURange = 6088;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Int16 Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_AnalogType_Int16 = "Demo.CTT.DAProfile.AnalogType.Int16";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Int16_EURange Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_AnalogType_Int16_EURange = 6090;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Int32 Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_AnalogType_Int32 = "Demo.CTT.DAProfile.AnalogType.Int32";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Int32_EURange Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_AnalogType_Int32_EURange = 6094;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Int64 Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_AnalogType_Int64 = "Demo.CTT.DAProfile.AnalogType.Int64";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Int64_EURange Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_AnalogType_Int64_EURange = 6098;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_SByte Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_AnalogType_SByte = "Demo.CTT.DAProfile.AnalogType.SByte";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_SByte_EURange Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_AnalogType_SByte_EURange = 6104;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_UInt16 Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_AnalogType_UInt16 = "Demo.CTT.DAProfile.AnalogType.UInt16";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_UInt16_EURange Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_AnalogType_UInt16_EURange = 6092;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_UInt32 Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_AnalogType_UInt32 = "Demo.CTT.DAProfile.AnalogType.UInt32";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_UInt32_EURange Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_AnalogType_UInt32_EURange = 6096;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_UInt64 Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_AnalogType_UInt64 = "Demo.CTT.DAProfile.AnalogType.UInt64";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_UInt64_EURange Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_AnalogType_UInt64_EURange = 6100;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_VariableWithEngineeringUnits Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_AnalogType_VariableWithEngineeringUnits = "Demo.CTT.DAProfile.AnalogType.VariableWithEngineeringUnits";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_VariableWithEngineeringUnits_EngineeringUnits Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_AnalogType_VariableWithEngineeringUnits_EngineeringUnits = 6109;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_VariableWithEngineeringUnits_EURange Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_AnalogType_VariableWithEngineeringUnits_EURange = 6106;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_VariableWithInstrumentRange Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_AnalogType_VariableWithInstrumentRange = "Demo.CTT.DAProfile.AnalogType.VariableWithInstrumentRange";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_VariableWithInstrumentRange_EURange Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_AnalogType_VariableWithInstrumentRange_EURange = 6108;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_VariableWithInstrumentRange_InstrumentRange Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_AnalogType_VariableWithInstrumentRange_InstrumentRange = 6110;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Arrays_Double Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_AnalogType_Arrays_Double = "Demo.CTT.DAProfile.AnalogTypeArrays.Double";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Arrays_Double_EURange Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_AnalogType_Arrays_Double_EURange = 6122;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Arrays_Float Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_AnalogType_Arrays_Float = "Demo.CTT.DAProfile.AnalogTypeArrays.Float";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Arrays_Float_EURange Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_AnalogType_Arrays_Float_EURange = 6120;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Arrays_Int16 Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_AnalogType_Arrays_Int16 = "Demo.CTT.DAProfile.AnalogTypeArrays.Int16";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Arrays_Int16_EURange Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_AnalogType_Arrays_Int16_EURange = 6112;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Arrays_Int32 Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_AnalogType_Arrays_Int32 = "Demo.CTT.DAProfile.AnalogTypeArrays.Int32";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Arrays_Int32_EURange Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_AnalogType_Arrays_Int32_EURange = 6114;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Arrays_UInt16 Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_AnalogType_Arrays_UInt16 = "Demo.CTT.DAProfile.AnalogTypeArrays.UInt16";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Arrays_UInt16_EURange Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_AnalogType_Arrays_UInt16_EURange = 6116;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Arrays_UInt32 Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_AnalogType_Arrays_UInt32 = "Demo.CTT.DAProfile.AnalogTypeArrays.UInt32";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_AnalogType_Arrays_UInt32_EURange Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_AnalogType_Arrays_UInt32_EURange = 6118;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DataItem_Byte Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_DataItem_Byte = "Demo.CTT.DAProfile.DataItem.Byte";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DataItem_DateTime Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_DataItem_DateTime = "Demo.CTT.DAProfile.DataItem.DateTime";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DataItem_Double Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_DataItem_Double = "Demo.CTT.DAProfile.DataItem.Double";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DataItem_Float Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_DataItem_Float = "Demo.CTT.DAProfile.DataItem.Float";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DataItem_Int16 Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_DataItem_Int16 = "Demo.CTT.DAProfile.DataItem.Int16";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DataItem_Int32 Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_DataItem_Int32 = "Demo.CTT.DAProfile.DataItem.Int32";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DataItem_Int64 Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_DataItem_Int64 = "Demo.CTT.DAProfile.DataItem.Int64";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DataItem_SByte Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_DataItem_SByte = "Demo.CTT.DAProfile.DataItem.SByte";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DataItem_String Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_DataItem_String = "Demo.CTT.DAProfile.DataItem.String";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DataItem_UInt16 Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_DataItem_UInt16 = "Demo.CTT.DAProfile.DataItem.UInt16";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DataItem_UInt32 Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_DataItem_UInt32 = "Demo.CTT.DAProfile.DataItem.UInt32";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DataItem_UInt64 Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_DataItem_UInt64 = "Demo.CTT.DAProfile.DataItem.UInt64";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete1 Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete1 = "Demo.CTT.DAProfile.DiscreteType.MultiStateDiscrete1";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete1_EnumStrings Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete1_EnumStrings = 6124;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete2 Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete2 = "Demo.CTT.DAProfile.DiscreteType.MultiStateDiscrete2";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete2_EnumStrings Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete2_EnumStrings = 6126;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete3 Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete3 = "Demo.CTT.DAProfile.DiscreteType.MultiStateDiscrete3";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete3_EnumStrings Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete3_EnumStrings = 6128;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete4 Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete4 = "Demo.CTT.DAProfile.DiscreteType.MultiStateDiscrete4";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete4_EnumStrings Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete4_EnumStrings = 6130;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete5 Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete5 = "Demo.CTT.DAProfile.DiscreteType.MultiStateDiscrete5";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete5_EnumStrings Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_DiscreteType_MultiStateDiscrete5_EnumStrings = 6132;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete1 Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete1 = "Demo.CTT.DAProfile.DiscreteType.TwoStateDiscrete1";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete1_FalseState Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete1_FalseState = 6134;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete1_TrueState Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete1_TrueState = 6135;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete2 Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete2 = "Demo.CTT.DAProfile.DiscreteType.TwoStateDiscrete2";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete2_FalseState Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete2_FalseState = 6137;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete2_TrueState Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete2_TrueState = 6138;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete3 Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete3 = "Demo.CTT.DAProfile.DiscreteType.TwoStateDiscrete3";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete3_FalseState Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete3_FalseState = 6140;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete3_TrueState Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete3_TrueState = 6141;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete4 Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete4 = "Demo.CTT.DAProfile.DiscreteType.TwoStateDiscrete4";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete4_FalseState Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete4_FalseState = 6143;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete4_TrueState Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete4_TrueState = 6144;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete5 Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete5 = "Demo.CTT.DAProfile.DiscreteType.TwoStateDiscrete5";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete5_FalseState Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete5_FalseState = 6146;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete5_TrueState Variable.
        /// </summary>
        public const uint Demo_CTT_Static_DA_Profile_DiscreteType_TwoStateDiscrete5_TrueState = 6147;
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Byte Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Byte = "Demo.CTT.DAProfile.MultiStateValueDiscreteType.Byte";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Byte_EnumValues Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Byte_EnumValues = "Demo.CTT.DAProfile.MultiStateValueDiscreteType.Byte.EnumValues";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Byte_ValueAsText Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Byte_ValueAsText = "Demo.CTT.DAProfile.MultiStateValueDiscreteType.Byte.ValueAsText";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int16 Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int16 = "Demo.CTT.DAProfile.MultiStateValueDiscreteType.Int16";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int16_EnumValues Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int16_EnumValues = "Demo.CTT.DAProfile.MultiStateValueDiscreteType.Int16.EnumValues";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int16_ValueAsText Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int16_ValueAsText = "Demo.CTT.DAProfile.MultiStateValueDiscreteType.Int16.ValueAsText";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int32 Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int32 = "Demo.CTT.DAProfile.MultiStateValueDiscreteType.Int32";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int32_EnumValues Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int32_EnumValues = "Demo.CTT.DAProfile.MultiStateValueDiscreteType.Int32.EnumValues";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int32_ValueAsText Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int32_ValueAsText = "Demo.CTT.DAProfile.MultiStateValueDiscreteType.Int32.ValueAsText";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int64 Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int64 = "Demo.CTT.DAProfile.MultiStateValueDiscreteType.Int64";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int64_EnumValues Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int64_EnumValues = "Demo.CTT.DAProfile.MultiStateValueDiscreteType.Int64.EnumValues";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int64_ValueAsText Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_Int64_ValueAsText = "Demo.CTT.DAProfile.MultiStateValueDiscreteType.Int64.ValueAsText";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_SByte Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_SByte = "Demo.CTT.DAProfile.MultiStateValueDiscreteType.SByte";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_SByte_EnumValues Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_SByte_EnumValues = "Demo.CTT.DAProfile.MultiStateValueDiscreteType.SByte.EnumValues";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_SByte_ValueAsText Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_SByte_ValueAsText = "Demo.CTT.DAProfile.MultiStateValueDiscreteType.SByte.ValueAsText";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt16 Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt16 = "Demo.CTT.DAProfile.MultiStateValueDiscreteType.UInt16";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt16_EnumValues Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt16_EnumValues = "Demo.CTT.DAProfile.MultiStateValueDiscreteType.UInt16.EnumValues";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt16_ValueAsText Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt16_ValueAsText = "Demo.CTT.DAProfile.MultiStateValueDiscreteType.UInt16.ValueAsText";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt32 Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt32 = "Demo.CTT.DAProfile.MultiStateValueDiscreteType.UInt32";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt32_EnumValues Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt32_EnumValues = "Demo.CTT.DAProfile.MultiStateValueDiscreteType.UInt32.EnumValues";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt32_ValueAsText Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt32_ValueAsText = "Demo.CTT.DAProfile.MultiStateValueDiscreteType.UInt32.ValueAsText";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt64 Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt64 = "Demo.CTT.DAProfile.MultiStateValueDiscreteType.UInt64";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt64_EnumValues Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt64_EnumValues = "Demo.CTT.DAProfile.MultiStateValueDiscreteType.UInt64.EnumValues";
        
        /// <summary>
        /// The identifier for the Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt64_ValueAsText Variable.
        /// </summary>
        public const string Demo_CTT_Static_DA_Profile_MultiStateValueDiscreteType_UInt64_ValueAsText = "Demo.CTT.DAProfile.MultiStateValueDiscreteType.UInt64.ValueAsText";
        
        /// <summary>
        /// The identifier for the Demo_UnicodeTest_LongDescription Variable.
        /// </summary>
        public const string Demo_UnicodeTest_LongDescription = "Demo.UnicodeTest.LongDescription";
        
        /// <summary>
        /// The identifier for the Demo_UnicodeTest_MultiLingualDescription Variable.
        /// </summary>
        public const string Demo_UnicodeTest_MultiLingualDescription = "Demo.UnicodeTest.MultiLingual";
        
        /// <summary>
        /// The identifier for the Demo_UnicodeTest_SpecialCharactersInDescription Variable.
        /// </summary>
        public const string Demo_UnicodeTest_SpecialCharactersInDescription = "Demo.UnicodeTest.SpecialCharacters";
        
        /// <summary>
        /// The identifier for the Demo_Icon_Icon Variable.
        /// </summary>
        public const string Demo_Icon_Icon = "Demo.Icon.Icon";
        
        /// <summary>
        /// The identifier for the Demo_Images_Dynamic_SetAnimationSpeed_InputArguments Variable.
        /// </summary>
        public const string Demo_Images_Dynamic_SetAnimationSpeed_InputArguments = "Demo.Images.Dynamic.SetAnimationSpeed.InputArguments";
        
        /// <summary>
        /// The identifier for the Demo_WorkOrder_WorkOrderVariable Variable.
        /// </summary>
        public const string Demo_WorkOrder_WorkOrderVariable = "Demo.WorkOrder.WorkOrderVariable";
        
        /// <summary>
        /// The identifier for the Demo_WorkOrder_WorkOrderVariable_AssetID Variable.
        /// </summary>
        public const string Demo_WorkOrder_WorkOrderVariable_AssetID = "Demo.WorkOrder.WorkOrderVariable.AssetID";
        
        /// <summary>
        /// The identifier for the Demo_WorkOrder_WorkOrderVariable_ID Variable.
        /// </summary>
        public const string Demo_WorkOrder_WorkOrderVariable_ID = "Demo.WorkOrder.WorkOrderVariable.ID";
        
        /// <summary>
        /// The identifier for the Demo_WorkOrder_WorkOrderVariable_StartTime Variable.
        /// </summary>
        public const string Demo_WorkOrder_WorkOrderVariable_StartTime = "Demo.WorkOrder.WorkOrderVariable.StartTime";
        
        /// <summary>
        /// The identifier for the Demo_WorkOrder_WorkOrderVariable_StatusComments Variable.
        /// </summary>
        public const string Demo_WorkOrder_WorkOrderVariable_StatusComments = "Demo.WorkOrder.WorkOrderVariable.StatusComments";
        
        /// <summary>
        /// The identifier for the Demo_WorkOrder_WorkOrderVariable2 Variable.
        /// </summary>
        public const string Demo_WorkOrder_WorkOrderVariable2 = "Demo.WorkOrder.WorkOrderVariable2";
        
        /// <summary>
        /// The identifier for the Demo_WorkOrder_WorkOrderVariable2_AssetID Variable.
        /// </summary>
        public const string Demo_WorkOrder_WorkOrderVariable2_AssetID = "Demo.WorkOrder.WorkOrderVariable2.AssetID";
        
        /// <summary>
        /// The identifier for the Demo_WorkOrder_WorkOrderVariable2_ID Variable.
        /// </summary>
        public const string Demo_WorkOrder_WorkOrderVariable2_ID = "Demo.WorkOrder.WorkOrderVariable2.ID";
        
        /// <summary>
        /// The identifier for the Demo_WorkOrder_WorkOrderVariable2_StartTime Variable.
        /// </summary>
        public const string Demo_WorkOrder_WorkOrderVariable2_StartTime = "Demo.WorkOrder.WorkOrderVariable2.StartTime";
        
        /// <summary>
        /// The identifier for the Demo_WorkOrder_WorkOrderVariable2_StatusComments Variable.
        /// </summary>
        public const string Demo_WorkOrder_WorkOrderVariable2_StatusComments = "Demo.WorkOrder.WorkOrderVariable2.StatusComments";
        
        /// <summary>
        /// The identifier for the Demo_StateMachines_Program_AutoDelete Variable.
        /// </summary>
        public const string Demo_StateMachines_Program_AutoDelete = "Demo.StateMachines.Program.AutoDelete";
        
        /// <summary>
        /// The identifier for the Demo_StateMachines_Program_CurrentState Variable.
        /// </summary>
        public const string Demo_StateMachines_Program_CurrentState = "Demo.StateMachines.Program.CurrentState";
        
        /// <summary>
        /// The identifier for the Demo_StateMachines_Program_CurrentState_Id Variable.
        /// </summary>
        public const string Demo_StateMachines_Program_CurrentState_Id = "Demo.StateMachines.Program.CurrentState.Id";
        
        /// <summary>
        /// The identifier for the Demo_StateMachines_Program_CurrentState_Number Variable.
        /// </summary>
        public const string Demo_StateMachines_Program_CurrentState_Number = "Demo.StateMachines.Program.CurrentState.Number";
        
        /// <summary>
        /// The identifier for the Demo_StateMachines_Program_Deletable Variable.
        /// </summary>
        public const string Demo_StateMachines_Program_Deletable = "Demo.StateMachines.Program.Deletable";
        
        /// <summary>
        /// The identifier for the Demo_StateMachines_Program_LastTransition Variable.
        /// </summary>
        public const string Demo_StateMachines_Program_LastTransition = "Demo.StateMachines.Program.LastTransition";
        
        /// <summary>
        /// The identifier for the Demo_StateMachines_Program_LastTransition_Id Variable.
        /// </summary>
        public const string Demo_StateMachines_Program_LastTransition_Id = "Demo.StateMachines.Program.LastTransition.Id";
        
        /// <summary>
        /// The identifier for the Demo_StateMachines_Program_LastTransition_Number Variable.
        /// </summary>
        public const string Demo_StateMachines_Program_LastTransition_Number = "Demo.StateMachines.Program.LastTransition.Number";
        
        /// <summary>
        /// The identifier for the Demo_StateMachines_Program_LastTransition_TransitionTime Variable.
        /// </summary>
        public const string Demo_StateMachines_Program_LastTransition_TransitionTime = "Demo.StateMachines.Program.LastTransition.TransitionTime";
        
        /// <summary>
        /// The identifier for the Demo_StateMachines_Program_RecycleCount Variable.
        /// </summary>
        public const string Demo_StateMachines_Program_RecycleCount = "Demo.StateMachines.Program.RecycleCount";
        
        /// <summary>
        /// The identifier for the Demo_StateMachines_Program_Value Variable.
        /// </summary>
        public const string Demo_StateMachines_Program_Value = "Demo.StateMachines.Program.Value";
        
        /// <summary>
        /// The identifier for the Demo_SpecialVariables_SlowAsynchronousAPI Variable.
        /// </summary>
        public const string Demo_SpecialVariables_SlowAsynchronousAPI = "Demo.SpecialVariables.SlowAsynchronousAPI2";
        
        /// <summary>
        /// The identifier for the Demo_SpecialVariables_SlowSynchronousAPI Variable.
        /// </summary>
        public const string Demo_SpecialVariables_SlowSynchronousAPI = "Demo.SpecialVariables.SlowVariable";
        
        /// <summary>
        /// The identifier for the Demo_SetSimulationSpeed_InputArguments Variable.
        /// </summary>
        public const uint Demo_SetSimulationSpeed_InputArguments = 6249;
        
        /// <summary>
        /// The identifier for the Demo_SimulationActive Variable.
        /// </summary>
        public const string Demo_SimulationActive = "Demo.SimulationActive";
        
        /// <summary>
        /// The identifier for the Demo_SimulationSpeed Variable.
        /// </summary>
        public const string Demo_SimulationSpeed = "Demo.SimulationSpeed";
        
        /// <summary>
        /// The identifier for the Namespaces_DemoNamespace_IsNamespaceSubset Variable.
        /// </summary>
        public const uint Namespaces_DemoNamespace_IsNamespaceSubset = 6050;
        
        /// <summary>
        /// The identifier for the Namespaces_DemoNamespace_NamespaceUri Variable.
        /// </summary>
        public const uint Namespaces_DemoNamespace_NamespaceUri = 6052;
        
        /// <summary>
        /// The identifier for the Namespaces_DemoNamespace_NamespacePublicationDate Variable.
        /// </summary>
        public const uint Namespaces_DemoNamespace_NamespacePublicationDate = 6051;
        
        /// <summary>
        /// The identifier for the Namespaces_DemoNamespace_NamespaceVersion Variable.
        /// </summary>
        public const uint Namespaces_DemoNamespace_NamespaceVersion = 6053;
        
        /// <summary>
        /// The identifier for the Namespaces_DemoNamespace_StaticNodeIdIdentifierTypes Variable.
        /// </summary>
        public const uint Namespaces_DemoNamespace_StaticNodeIdIdentifierTypes = 6054;
        
        /// <summary>
        /// The identifier for the Namespaces_DemoNamespace_StaticNumericNodeIdRange Variable.
        /// </summary>
        public const uint Namespaces_DemoNamespace_StaticNumericNodeIdRange = 6055;
        
        /// <summary>
        /// The identifier for the Namespaces_DemoNamespace_StaticStringNodeIdPattern Variable.
        /// </summary>
        public const uint Namespaces_DemoNamespace_StaticStringNodeIdPattern = 6056;

        /// <summary>
        /// The identifier for the HeaterStatus_EnumStrings Variable.
        /// </summary>
        public const uint HeaterStatus_EnumStrings = 6028;
        
        /// <summary>
        /// The identifier for the Priority_EnumValues Variable.
        /// </summary>
        public const uint Priority_EnumValues = 6033;
        
        /// <summary>
        /// The identifier for the AccessRights_OptionSetValues Variable.
        /// </summary>
        public const uint AccessRights_OptionSetValues = 6039;
        
        /// <summary>
        /// The identifier for the Demo_BinarySchema Variable.
        /// </summary>
        public const uint Demo_BinarySchema = 6181;
        
        /// <summary>
        /// The identifier for the Demo_BinarySchema_AccessRights Variable.
        /// </summary>
        public const uint Demo_BinarySchema_AccessRights = 6040;
        
        /// <summary>
        /// The identifier for the Demo_BinarySchema_NamespaceUri Variable.
        /// </summary>
        public const uint Demo_BinarySchema_NamespaceUri = 6182;
        
        /// <summary>
        /// The identifier for the Demo_BinarySchema_StructureWithOptionalFields Variable.
        /// </summary>
        public const uint Demo_BinarySchema_StructureWithOptionalFields = 6037;
        
        /// <summary>
        /// The identifier for the Demo_BinarySchema_UnionTest Variable.
        /// </summary>
        public const uint Demo_BinarySchema_UnionTest = 6034;
        
        /// <summary>
        /// The identifier for the Demo_BinarySchema_Vector Variable.
        /// </summary>
        public const uint Demo_BinarySchema_Vector = 6185;
        
        /// <summary>
        /// The identifier for the Demo_BinarySchema_WorkOrderStatusType Variable.
        /// </summary>
        public const uint Demo_BinarySchema_WorkOrderStatusType = 6200;
        
        /// <summary>
        /// The identifier for the Demo_BinarySchema_WorkOrderType Variable.
        /// </summary>
        public const uint Demo_BinarySchema_WorkOrderType = 6202;
        
        /// <summary>
        /// The identifier for the Demo_XmlSchema Variable.
        /// </summary>
        public const uint Demo_XmlSchema = 6183;
        
        /// <summary>
        /// The identifier for the Demo_XmlSchema_AccessRights Variable.
        /// </summary>
        public const uint Demo_XmlSchema_AccessRights = 6041;
        
        /// <summary>
        /// The identifier for the Demo_XmlSchema_NamespaceUri Variable.
        /// </summary>
        public const uint Demo_XmlSchema_NamespaceUri = 6184;
        
        /// <summary>
        /// The identifier for the Demo_XmlSchema_StructureWithOptionalFields Variable.
        /// </summary>
        public const uint Demo_XmlSchema_StructureWithOptionalFields = 6038;
        
        /// <summary>
        /// The identifier for the Demo_XmlSchema_UnionTest Variable.
        /// </summary>
        public const uint Demo_XmlSchema_UnionTest = 6035;
        
        /// <summary>
        /// The identifier for the Demo_XmlSchema_Vector Variable.
        /// </summary>
        public const uint Demo_XmlSchema_Vector = 6186;
        
        /// <summary>
        /// The identifier for the Demo_XmlSchema_WorkOrderStatusType Variable.
        /// </summary>
        public const uint Demo_XmlSchema_WorkOrderStatusType = 6201;
        
        /// <summary>
        /// The identifier for the Demo_XmlSchema_WorkOrderType Variable.
        /// </summary>
        public const uint Demo_XmlSchema_WorkOrderType = 6203;
        
        /// <summary>
        /// The identifier for the SampleEventType_Boolean Variable.
        /// </summary>
        public const uint SampleEventType_Boolean = 6258;
        
        /// <summary>
        /// The identifier for the SampleEventType_Byte Variable.
        /// </summary>
        public const uint SampleEventType_Byte = 6260;
        
        /// <summary>
        /// The identifier for the SampleEventType_ByteString Variable.
        /// </summary>
        public const uint SampleEventType_ByteString = 6272;
        
        /// <summary>
        /// The identifier for the SampleEventType_DateTime Variable.
        /// </summary>
        public const uint SampleEventType_DateTime = 6270;
        
        /// <summary>
        /// The identifier for the SampleEventType_Double Variable.
        /// </summary>
        public const uint SampleEventType_Double = 6268;
        
        /// <summary>
        /// The identifier for the SampleEventType_ExpandedNodeId Variable.
        /// </summary>
        public const uint SampleEventType_ExpandedNodeId = 6275;
        
        /// <summary>
        /// The identifier for the SampleEventType_Float Variable.
        /// </summary>
        public const uint SampleEventType_Float = 6267;
        
        /// <summary>
        /// The identifier for the SampleEventType_Guid Variable.
        /// </summary>
        public const uint SampleEventType_Guid = 6271;
        
        /// <summary>
        /// The identifier for the SampleEventType_Int16 Variable.
        /// </summary>
        public const uint SampleEventType_Int16 = 6261;
        
        /// <summary>
        /// The identifier for the SampleEventType_Int32 Variable.
        /// </summary>
        public const uint SampleEventType_Int32 = 6263;
        
        /// <summary>
        /// The identifier for the SampleEventType_Int64 Variable.
        /// </summary>
        public const uint SampleEventType_Int64 = 6265;
        
        /// <summary>
        /// The identifier for the SampleEventType_LocalizedText Variable.
        /// </summary>
        public const uint SampleEventType_LocalizedText = 6278;
        
        /// <summary>
        /// The identifier for the SampleEventType_NodeId Variable.
        /// </summary>
        public const uint SampleEventType_NodeId = 6274;
        
        /// <summary>
        /// The identifier for the SampleEventType_QualifiedName Variable.
        /// </summary>
        public const uint SampleEventType_QualifiedName = 6277;
        
        /// <summary>
        /// The identifier for the SampleEventType_SByte Variable.
        /// </summary>
        public const uint SampleEventType_SByte = 6259;
        
        /// <summary>
        /// The identifier for the SampleEventType_StatusCode Variable.
        /// </summary>
        public const uint SampleEventType_StatusCode = 6276;
        
        /// <summary>
        /// The identifier for the SampleEventType_String Variable.
        /// </summary>
        public const uint SampleEventType_String = 6269;
        
        /// <summary>
        /// The identifier for the SampleEventType_UInt16 Variable.
        /// </summary>
        public const uint SampleEventType_UInt16 = 6262;
        
        /// <summary>
        /// The identifier for the SampleEventType_UInt32 Variable.
        /// </summary>
        public const uint SampleEventType_UInt32 = 6264;
        
        /// <summary>
        /// The identifier for the SampleEventType_UInt64 Variable.
        /// </summary>
        public const uint SampleEventType_UInt64 = 6266;
        
        /// <summary>
        /// The identifier for the SampleEventType_XmlElement Variable.
        /// </summary>
        public const uint SampleEventType_XmlElement = 6273;
        
        /// <summary>
        /// The identifier for the BoilerType_Fill_InputArguments Variable.
        /// </summary>
        public const uint BoilerType_Fill_InputArguments = 6029;
        
        /// <summary>
        /// The identifier for the BoilerType_FillLevelSensor_FillLevel Variable.
        /// </summary>
        public const uint BoilerType_FillLevelSensor_FillLevel = 6019;
        
        /// <summary>
        /// The identifier for the BoilerType_FillLevelSensor_FillLevel_Definition Variable.
        /// </summary>
        public const uint BoilerType_FillLevelSensor_FillLevel_Definition = 6020;
        
        /// <summary>
        /// The identifier for the BoilerType_FillLevelSensor_FillLevel_EngineeringUnits Variable.
        /// </summary>
        public const uint BoilerType_FillLevelSensor_FillLevel_EngineeringUnits = 6021;
        
        /// <summary>
        /// The identifier for the BoilerType_FillLevelSensor_FillLevel_EURange Variable.
        /// </summary>
        public const uint BoilerType_FillLevelSensor_FillLevel_EURange = 6022;
        
        /// <summary>
        /// The identifier for the BoilerType_FillLevelSensor_FillLevel_InstrumentRange Variable.
        /// </summary>
        public const uint BoilerType_FillLevelSensor_FillLevel_InstrumentRange = 6023;
        
        /// <summary>
        /// The identifier for the BoilerType_FillLevelSensor_FillLevel_ValuePrecision Variable.
        /// </summary>
        public const uint BoilerType_FillLevelSensor_FillLevel_ValuePrecision = 6024;
        
        /// <summary>
        /// The identifier for the BoilerType_FillLevelSetPoint Variable.
        /// </summary>
        public const uint BoilerType_FillLevelSetPoint = 6025;
        
        /// <summary>
        /// The identifier for the BoilerType_Heat_InputArguments Variable.
        /// </summary>
        public const uint BoilerType_Heat_InputArguments = 6030;
        
        /// <summary>
        /// The identifier for the BoilerType_HeaterStatus Variable.
        /// </summary>
        public const uint BoilerType_HeaterStatus = 6027;
        
        /// <summary>
        /// The identifier for the BoilerType_TemperatureSensor_Temperature Variable.
        /// </summary>
        public const uint BoilerType_TemperatureSensor_Temperature = 6013;
        
        /// <summary>
        /// The identifier for the BoilerType_TemperatureSensor_Temperature_Definition Variable.
        /// </summary>
        public const uint BoilerType_TemperatureSensor_Temperature_Definition = 6014;
        
        /// <summary>
        /// The identifier for the BoilerType_TemperatureSensor_Temperature_EngineeringUnits Variable.
        /// </summary>
        public const uint BoilerType_TemperatureSensor_Temperature_EngineeringUnits = 6015;
        
        /// <summary>
        /// The identifier for the BoilerType_TemperatureSensor_Temperature_EURange Variable.
        /// </summary>
        public const uint BoilerType_TemperatureSensor_Temperature_EURange = 6016;
        
        /// <summary>
        /// The identifier for the BoilerType_TemperatureSensor_Temperature_InstrumentRange Variable.
        /// </summary>
        public const uint BoilerType_TemperatureSensor_Temperature_InstrumentRange = 6017;
        
        /// <summary>
        /// The identifier for the BoilerType_TemperatureSensor_Temperature_ValuePrecision Variable.
        /// </summary>
        public const uint BoilerType_TemperatureSensor_Temperature_ValuePrecision = 6018;
        
        /// <summary>
        /// The identifier for the BoilerType_TemperatureSetPoint Variable.
        /// </summary>
        public const uint BoilerType_TemperatureSetPoint = 6026;
        
        /// <summary>
        /// The identifier for the FillLevelSensorType_FillLevel Variable.
        /// </summary>
        public const uint FillLevelSensorType_FillLevel = 6007;
        
        /// <summary>
        /// The identifier for the FillLevelSensorType_FillLevel_Definition Variable.
        /// </summary>
        public const uint FillLevelSensorType_FillLevel_Definition = 6011;
        
        /// <summary>
        /// The identifier for the FillLevelSensorType_FillLevel_EngineeringUnits Variable.
        /// </summary>
        public const uint FillLevelSensorType_FillLevel_EngineeringUnits = 6008;
        
        /// <summary>
        /// The identifier for the FillLevelSensorType_FillLevel_EURange Variable.
        /// </summary>
        public const uint FillLevelSensorType_FillLevel_EURange = 6009;
        
        /// <summary>
        /// The identifier for the FillLevelSensorType_FillLevel_InstrumentRange Variable.
        /// </summary>
        public const uint FillLevelSensorType_FillLevel_InstrumentRange = 6010;
        
        /// <summary>
        /// The identifier for the FillLevelSensorType_FillLevel_ValuePrecision Variable.
        /// </summary>
        public const uint FillLevelSensorType_FillLevel_ValuePrecision = 6012;
        
        /// <summary>
        /// The identifier for the MachineType_HeaterSwitch Variable.
        /// </summary>
        public const uint MachineType_HeaterSwitch = 6256;
        
        /// <summary>
        /// The identifier for the MachineType_TemperatureSensor_Temperature Variable.
        /// </summary>
        public const uint MachineType_TemperatureSensor_Temperature = 6250;
        
        /// <summary>
        /// The identifier for the MachineType_TemperatureSensor_Temperature_Definition Variable.
        /// </summary>
        public const uint MachineType_TemperatureSensor_Temperature_Definition = 6046;
        
        /// <summary>
        /// The identifier for the MachineType_TemperatureSensor_Temperature_EngineeringUnits Variable.
        /// </summary>
        public const uint MachineType_TemperatureSensor_Temperature_EngineeringUnits = 6047;
        
        /// <summary>
        /// The identifier for the MachineType_TemperatureSensor_Temperature_EURange Variable.
        /// </summary>
        public const uint MachineType_TemperatureSensor_Temperature_EURange = 6251;
        
        /// <summary>
        /// The identifier for the MachineType_TemperatureSensor_Temperature_InstrumentRange Variable.
        /// </summary>
        public const uint MachineType_TemperatureSensor_Temperature_InstrumentRange = 6048;
        
        /// <summary>
        /// The identifier for the MachineType_TemperatureSensor_Temperature_ValuePrecision Variable.
        /// </summary>
        public const uint MachineType_TemperatureSensor_Temperature_ValuePrecision = 6049;
        
        /// <summary>
        /// The identifier for the CountdownStateMachineType_Value Variable.
        /// </summary>
        public const uint CountdownStateMachineType_Value = 6057;
        
        /// <summary>
        /// The identifier for the TemperatureSensorType_Temperature Variable.
        /// </summary>
        public const uint TemperatureSensorType_Temperature = 6001;
        
        /// <summary>
        /// The identifier for the TemperatureSensorType_Temperature_Definition Variable.
        /// </summary>
        public const uint TemperatureSensorType_Temperature_Definition = 6005;
        
        /// <summary>
        /// The identifier for the TemperatureSensorType_Temperature_EngineeringUnits Variable.
        /// </summary>
        public const uint TemperatureSensorType_Temperature_EngineeringUnits = 6002;
        
        /// <summary>
        /// The identifier for the TemperatureSensorType_Temperature_EURange Variable.
        /// </summary>
        public const uint TemperatureSensorType_Temperature_EURange = 6003;
        
        /// <summary>
        /// The identifier for the TemperatureSensorType_Temperature_InstrumentRange Variable.
        /// </summary>
        public const uint TemperatureSensorType_Temperature_InstrumentRange = 6004;
        
        /// <summary>
        /// The identifier for the TemperatureSensorType_Temperature_ValuePrecision Variable.
        /// </summary>
        public const uint TemperatureSensorType_Temperature_ValuePrecision = 6006;
        
        /// <summary>
        /// The identifier for the WorkOrderVariableType_AssetID Variable.
        /// </summary>
        public const uint WorkOrderVariableType_AssetID = 6043;
        
        /// <summary>
        /// The identifier for the WorkOrderVariableType_ID Variable.
        /// </summary>
        public const uint WorkOrderVariableType_ID = 6042;
        
        /// <summary>
        /// The identifier for the WorkOrderVariableType_StartTime Variable.
        /// </summary>
        public const uint WorkOrderVariableType_StartTime = 6044;
        
        /// <summary>
        /// The identifier for the WorkOrderVariableType_StatusComments Variable.
        /// </summary>
        public const uint WorkOrderVariableType_StatusComments = 6045;
        
        /// <summary>
        /// The identifier for the Demo_Method_Multiply_InputArguments Variable.
        /// </summary>
        public const uint Demo_Method_Multiply_InputArguments = 6176;
        
        /// <summary>
        /// The identifier for the Demo_Method_Multiply_OutputArguments Variable.
        /// </summary>
        public const uint Demo_Method_Multiply_OutputArguments = 6177;
        
        /// <summary>
        /// The identifier for the Demo_Method_VectorAdd_InputArguments Variable.
        /// </summary>
        public const uint Demo_Method_VectorAdd_InputArguments = 6187;
        
        /// <summary>
        /// The identifier for the Demo_Method_VectorAdd_OutputArguments Variable.
        /// </summary>
        public const uint Demo_Method_VectorAdd_OutputArguments = 6188;
        
        /// <summary>
        /// The identifier for the Machine_HeaterSwitch Variable.
        /// </summary>
        public const uint Machine_HeaterSwitch = 6257;
        
        /// <summary>
        /// The identifier for the Machine_TemperatureSensor_Temperature Variable.
        /// </summary>
        public const uint Machine_TemperatureSensor_Temperature = 6252;
        
        /// <summary>
        /// The identifier for the Machine_TemperatureSensor_Temperature_EURange Variable.
        /// </summary>
        public const uint Machine_TemperatureSensor_Temperature_EURange = 6253;
        
        /// <summary>
        /// The identifier for the Demo_Events_Trigger_BaseEvent Variable.
        /// </summary>
        public const uint Demo_Events_Trigger_BaseEvent = 6254;
        
        /// <summary>
        /// The identifier for the Demo_Events_Trigger_SampleEvent Variable.
        /// </summary>
        public const uint Demo_Events_Trigger_SampleEvent = 6255;
        
        /// <summary>
        /// The identifier for the Demo_DynamicNodes_NodeVersion Variable.
        /// </summary>
        public const uint Demo_DynamicNodes_NodeVersion = 6031;
        
        /// <summary>
        /// The identifier for the Demo_BoilerDemo_Boiler1_Fill_InputArguments Variable.
        /// </summary>
        public const uint Demo_BoilerDemo_Boiler1_Fill_InputArguments = 6032;
        
        /// <summary>
        /// The identifier for the Demo_BoilerDemo_Boiler1_Heat_InputArguments Variable.
        /// </summary>
        public const uint Demo_BoilerDemo_Boiler1_Heat_InputArguments = 6036;
    }
}
