using Opc.Ua;

#pragma warning disable 1591

namespace Landalia.UaLandaliaRobotics
{
    #region ObjectType Identifiers
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public static class ObjectTypes
    {
        /// <summary>
        /// The identifier for the IntegrationInfoType ObjectType.
        /// </summary>
        public const uint IntegrationInfoType = 1003;

        /// <summary>
        /// The identifier for the FileResultStateMachineType ObjectType.
        /// </summary>
        public const uint FileResultStateMachineType = 1009;

        /// <summary>
        /// The identifier for the KRCDiagStateMachineType ObjectType.
        /// </summary>
        public const uint KRCDiagStateMachineType = 1007;

        /// <summary>
        /// The identifier for the TraceStateMachineType ObjectType.
        /// </summary>
        public const uint TraceStateMachineType = 1008;

        /// <summary>
        /// The identifier for the ResultTransitionEventType ObjectType.
        /// </summary>
        public const uint ResultTransitionEventType = 1010;

        /// <summary>
        /// The identifier for the TraceResultTransitionEventType ObjectType.
        /// </summary>
        public const uint TraceResultTransitionEventType = 1002;

        /// <summary>
        /// The identifier for the KRCDiagResultTransitionEventType ObjectType.
        /// </summary>
        public const uint KRCDiagResultTransitionEventType = 1011;

        /// <summary>
        /// The identifier for the NotificationType ObjectType.
        /// </summary>
        public const uint NotificationType = 1000;

        /// <summary>
        /// The identifier for the NotificationConditionType ObjectType.
        /// </summary>
        public const uint NotificationConditionType = 1001;

        /// <summary>
        /// The identifier for the NetworkConnectionPointType ObjectType.
        /// </summary>
        public const uint NetworkConnectionPointType = 1012;

        /// <summary>
        /// The identifier for the AcknowledgeableNotificationType ObjectType.
        /// </summary>
        public const uint AcknowledgeableNotificationType = 1013;
    }
    #endregion
}
#pragma warning restore 1591
