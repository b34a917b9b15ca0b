namespace Landalia.UaLandaliaRobotics
{
    #region ObjectType Identifiers
    /// <summary>
    /// A class that declares constants for all ObjectTypes in the Model Design.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.5")]
    public static class ObjectTypeIds
    {
        /// <summary>
        /// The identifier for the AcknowledgeableNotificationType ObjectType.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId AcknowledgeableNotificationType = new NormeTra.UaBase.ExpandedNodeId(1013, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the NotificationConditionType ObjectType.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId NotificationConditionType = new NormeTra.UaBase.ExpandedNodeId(1001, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the NotificationType ObjectType.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId NotificationType = new NormeTra.UaBase.ExpandedNodeId(1000, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the ResultTransitionEventType ObjectType.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId ResultTransitionEventType = new NormeTra.UaBase.ExpandedNodeId(1010, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the KRCDiagResultTransitionEventType ObjectType.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId KRCDiagResultTransitionEventType = new NormeTra.UaBase.ExpandedNodeId(1011, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the TraceResultTransitionEventType ObjectType.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId TraceResultTransitionEventType = new NormeTra.UaBase.ExpandedNodeId(1002, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the FileResultStateMachineType ObjectType.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId FileResultStateMachineType = new NormeTra.UaBase.ExpandedNodeId(1009, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the KRCDiagStateMachineType ObjectType.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId KRCDiagStateMachineType = new NormeTra.UaBase.ExpandedNodeId(1007, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the TraceStateMachineType ObjectType.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId TraceStateMachineType = new NormeTra.UaBase.ExpandedNodeId(1008, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the NetworkConnectionPointType ObjectType.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId NetworkConnectionPointType = new NormeTra.UaBase.ExpandedNodeId(1012, "http://landalia.com/UA/Robotics/");

        /// <summary>
        /// The identifier for the IntegrationInfoType ObjectType.
        /// </summary>
        public static readonly NormeTra.UaBase.ExpandedNodeId IntegrationInfoType = new NormeTra.UaBase.ExpandedNodeId(1003, "http://landalia.com/UA/Robotics/");
    }
    #endregion
}
