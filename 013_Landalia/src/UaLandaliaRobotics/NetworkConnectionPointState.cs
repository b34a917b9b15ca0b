using System.CodeDom.Compiler;
using Opc.Ua;


namespace Landalia.UaLandaliaRobotics
{
    #region NetworkConnectionPointState Class
    #if (!OPCUA_EXCLUDE_NetworkConnectionPointState)
    /// <remarks />
    [GeneratedCode("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public class NetworkConnectionPointState : Opc.Ua.Di.ConnectionPointState
    {

        #region Constructors
        /// <remarks />
        public NetworkConnectionPointState(NodeState parent) : base(parent)
        {
        }

        /// <remarks />
        protected override NodeId GetDefaultTypeDefinitionId(NamespaceTable namespaceUris)
        {
            return Opc.Ua.NodeId.Create(1012u, "http://robotics.example/UA/Robotics/", namespaceUris);
        }

        #if (!OPCUA_EXCLUDE_InitializationStrings)
        /// <remarks />
        protected override void Initialize(ISystemContext context)
        {
            Initialize(context, InitializationString);
            InitializeOptionalChildren(context);
        }

        /// <remarks />
        protected override void Initialize(ISystemContext context, NodeState source)
        {
            InitializeOptionalChildren(context);
            base.Initialize(context, source);
        }

        /// <remarks />
        protected override void InitializeOptionalChildren(ISystemContext context)
        {
            base.InitializeOptionalChildren(context);
        }

        private const string InitializationString = "BAAAABwAAABodHRwOi8va3VrYS5jb20vVUEvUm9ib3RpY3MvHgAAAGh0dHA6Ly9rdWthLmNvbS9VQS9NYW5hZ2VtZW50LyUAAABodHRwOi8vb3BjZm91bmRhdGlvbi5vcmcvVUEvUm9ib3RpY3MvHwAAAGh0dHA6Ly9vcGNmb3VuZGF0aW9uLm9yZy9VQS9ESS//////BGCAAgEAAAABACIAAABOZXR3b3JrQ29ubmVjdGlvblBvaW50VHlwZUluc3RhbmNlAQH0AwEB9AP0AwAA/////wIAAAAkYIAKAQAAAAQADAAAAFBhcmFtZXRlclNldAEBxj8DAAAAABcAAABGbGF0IGxpc3Qgb2YgUGFyYW1ldGVycwAvADrGPwAA/////wkAAAAVYIkKAgAAAAEACwAAAERIQ1BFbmFibGVkAQHvPwAvAD/vPwAAAAH/////AQH/////AAAAABVgiQoCAAAAAQAJAAAARE5TU2VydmVyAQHwPwAvAD/wPwAAAAz/////AQH/////AAAAABVgiQoCAAAAAQAIAAAASG9zdE5hbWUBAfI/AC8AP/I/AAAADP////8BAf////8AAAAAFWCJCgIAAAABAAkAAABJcEFkZHJlc3MBAfM/AC8AP/M/AAAADP////8BAf////8AAAAAFWCJCgIAAAABAAoAAABNYWNBZGRyZXNzAQH0PwAvAD/0PwAAAAz/////AQH/////AAAAABVgiQoCAAAAAQAJAAAAT3BlblBvcnRzAQH1PwAvAD/1PwAAAAz/////AQH/////AAAAABVgiQoCAAAAAQAKAAAAU29ja2V0TmFtZQEB9j8ALwA/9j8AAAAM/////wEB/////wAAAAAVYIkKAgAAAAEADwAAAFN0YW5kYXJkR2F0ZXdheQEBHkEALwA/HkEAAAAM/////wEB/////wAAAAAVYIkKAgAAAAEACgAAAFN1Yk5ldE1hc2sBAR9BAC8APx9BAAAADP////8BAf////8AAAAAJGCACgEAAAAEAA4AAABOZXR3b3JrQWRkcmVzcwEB3D8DAAAAACoAAABUaGUgYWRkcmVzcyBvZiB0aGUgZGV2aWNlIG9uIHRoaXMgbmV0d29yay4ALwEE7QPcPwAA/////wAAAAA=";
        #endif
        #endregion

    }
    #endif
    #endregion
}
