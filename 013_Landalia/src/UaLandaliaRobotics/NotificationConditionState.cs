using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Opc.Ua;


namespace Landalia.UaLandaliaRobotics
{
    #region NotificationConditionState Class
    #if (!OPCUA_EXCLUDE_NotificationConditionState)
    /// <remarks />
    [GeneratedCode("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public class NotificationConditionState : ConditionState
    {

        #region Constructors
        /// <remarks />
        public NotificationConditionState(NodeState parent) : base(parent)
        {
        }

        /// <remarks />
        protected override NodeId GetDefaultTypeDefinitionId(NamespaceTable namespaceUris)
        {
            return Opc.Ua.NodeId.Create(1001u, "http://robotics.example/UA/Robotics/", namespaceUris);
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

        private const string InitializationString = "BAAAABwAAABodHRwOi8va3VrYS5jb20vVUEvUm9ib3RpY3MvHgAAAGh0dHA6Ly9rdWthLmNvbS9VQS9NYW5hZ2VtZW50LyUAAABodHRwOi8vb3BjZm91bmRhdGlvbi5vcmcvVUEvUm9ib3RpY3MvHwAAAGh0dHA6Ly9vcGNmb3VuZGF0aW9uLm9yZy9VQS9ESS//////BGCAAgEAAAABACEAAABOb3RpZmljYXRpb25Db25kaXRpb25UeXBlSW5zdGFuY2UBAekDAQHpA+kDAAD/////GwAAABVgiQoCAAAAAAAHAAAARXZlbnRJZAEBMDsALgBEMDsAAAAP/////wEB/////wAAAAAVYIkKAgAAAAAACQAAAEV2ZW50VHlwZQEBMTsALgBEMTsAAAAR/////wEB/////wAAAAAVYIkKAgAAAAAACgAAAFNvdXJjZU5vZGUBATI7AC4ARDI7AAAAEf////8BAf////8AAAAAFWCJCgIAAAAAAAoAAABTb3VyY2VOYW1lAQEzOwAuAEQzOwAAAAz/////AQH/////AAAAABVgiQoCAAAAAAAEAAAAVGltZQEBNDsALgBENDsAAAEAJgH/////AQH/////AAAAABVgiQoCAAAAAAALAAAAUmVjZWl2ZVRpbWUBATU7AC4ARDU7AAABACYB/////wEB/////wAAAAAVYIkKAgAAAAAABwAAAE1lc3NhZ2UBATc7AC4ARDc7AAAAFf////8BAf////8AAAAAFWCJCgIAAAAAAAgAAABTZXZlcml0eQEBODsALgBEODsAAAAF/////wEB/////wAAAAAVYIkKAgAAAAAAEAAAAENvbmRpdGlvbkNsYXNzSWQBATk7AC4ARDk7AAAAEf////8BAf////8AAAAAFWCJCgIAAAAAABIAAABDb25kaXRpb25DbGFzc05hbWUBATo7AC4ARDo7AAAAFf////8BAf////8AAAAAFWCJCgIAAAAAAA0AAABDb25kaXRpb25OYW1lAQE9OwAuAEQ9OwAAAAz/////AQH/////AAAAABVgiQoCAAAAAAAIAAAAQnJhbmNoSWQBAT47AC4ARD47AAAAEf////8BAf////8AAAAAFWCJCgIAAAAAAAYAAABSZXRhaW4BAT87AC4ARD87AAAAAf////8BAf////8AAAAAFWCJCgIAAAAAAAwAAABFbmFibGVkU3RhdGUBAUA7AC8BACMjQDsAAAAV/////wEB/////wEAAAAVYIkKAgAAAAAAAgAAAElkAQFBOwAuAERBOwAAAAH/////AQH/////AAAAABVgiQoCAAAAAAAHAAAAUXVhbGl0eQEBSTsALwEAKiNJOwAAABP/////AQH/////AQAAABVgiQoCAAAAAAAPAAAAU291cmNlVGltZXN0YW1wAQFKOwAuAERKOwAAAQAmAf////8BAf////8AAAAAFWCJCgIAAAAAAAwAAABMYXN0U2V2ZXJpdHkBAUs7AC8BACojSzsAAAAF/////wEB/////wEAAAAVYIkKAgAAAAAADwAAAFNvdXJjZVRpbWVzdGFtcAEBTDsALgBETDsAAAEAJgH/////AQH/////AAAAABVgiQoCAAAAAAAHAAAAQ29tbWVudAEBTTsALwEAKiNNOwAAABX/////AQH/////AQAAABVgiQoCAAAAAAAPAAAAU291cmNlVGltZXN0YW1wAQFOOwAuAEROOwAAAQAmAf////8BAf////8AAAAAFWCJCgIAAAAAAAwAAABDbGllbnRVc2VySWQBAU87AC4ARE87AAAADP////8BAf////8AAAAABGGCCgQAAAAAAAcAAABEaXNhYmxlAQFQOwAvAQBEI1A7AAABAQEAAAABAPkLAAEA8woAAAAABGGCCgQAAAAAAAYAAABFbmFibGUBAVE7AC8BAEMjUTsAAAEBAQAAAAEA+QsAAQDzCgAAAAAEYYIKBAAAAAAACgAAAEFkZENvbW1lbnQBAVI7AC8BAEUjUjsAAAEBAQAAAAEA+QsAAQANCwEAAAAXYKkKAgAAAAAADgAAAElucHV0QXJndW1lbnRzAQFTOwAuAERTOwAAlgIAAAABACoBAUYAAAAHAAAARXZlbnRJZAAP/////wAAAAADAAAAACgAAABUaGUgaWRlbnRpZmllciBmb3IgdGhlIGV2ZW50IHRvIGNvbW1lbnQuAQAqAQFCAAAABwAAAENvbW1lbnQAFf////8AAAAAAwAAAAAkAAAAVGhlIGNvbW1lbnQgdG8gYWRkIHRvIHRoZSBjb25kaXRpb24uAQAoAQEAAAABAAAAAAAAAAEB/////wAAAAAVYIkKAgAAAAEAFAAAAE5vdGlmaWNhdGlvbkNhdGVnb3J5AQFYOwAuAERYOwAAAAz/////AQH/////AAAAABVgiQoCAAAAAQAOAAAATm90aWZpY2F0aW9uSWQBAVk7AC4ARFk7AAAADP////8BAf////8AAAAAF2CJCgIAAAABAAkAAABQYXJhbWV0ZXIBAVo7AC4ARFo7AAAADAEAAAABAAAAAAAAAAEB/////wAAAAAVYIkKAgAAAAEADgAAAFRyYW5zbGF0aW9uS2V5AQFbOwAuAERbOwAAAAz/////AQH/////AAAAABVgiQoCAAAAAQANAAAAQmxvY2tSZWFjdGlvbgEBXDsALgBEXDsAAAAM/////wEB/////wAAAAAVYIkKAgAAAAEADAAAAFN0b3BSZWFjdGlvbgEBXTsALgBEXTsAAAAM/////wEB/////wAAAAA=";
        #endif
        #endregion

        #region Public Properties

        /// <remarks />
        public Opc.Ua.PropertyState<string> NotificationCategory
        {
            get
            {
                return m_notificationCategory;
            }

            set
            {
                if (!Object.ReferenceEquals(m_notificationCategory, value))
                {
                    ChangeMasks |= NodeStateChangeMasks.Children;
                }

                m_notificationCategory = value;
            }
        }

        /// <remarks />
        public Opc.Ua.PropertyState<string> NotificationId
        {
            get
            {
                return m_notificationId;
            }

            set
            {
                if (!Object.ReferenceEquals(m_notificationId, value))
                {
                    ChangeMasks |= NodeStateChangeMasks.Children;
                }

                m_notificationId = value;
            }
        }

        /// <remarks />
        public Opc.Ua.PropertyState<string[]> Parameter
        {
            get
            {
                return m_parameter;
            }

            set
            {
                if (!Object.ReferenceEquals(m_parameter, value))
                {
                    ChangeMasks |= NodeStateChangeMasks.Children;
                }

                m_parameter = value;
            }
        }

        /// <remarks />
        public Opc.Ua.PropertyState<string> TranslationKey
        {
            get
            {
                return m_translationKey;
            }

            set
            {
                if (!Object.ReferenceEquals(m_translationKey, value))
                {
                    ChangeMasks |= NodeStateChangeMasks.Children;
                }

                m_translationKey = value;
            }
        }

        /// <remarks />
        public Opc.Ua.PropertyState<string> BlockReaction
        {
            get
            {
                return m_blockReaction;
            }

            set
            {
                if (!Object.ReferenceEquals(m_blockReaction, value))
                {
                    ChangeMasks |= NodeStateChangeMasks.Children;
                }

                m_blockReaction = value;
            }
        }

        /// <remarks />
        public Opc.Ua.PropertyState<string> StopReaction
        {
            get
            {
                return m_stopReaction;
            }

            set
            {
                if (!Object.ReferenceEquals(m_stopReaction, value))
                {
                    ChangeMasks |= NodeStateChangeMasks.Children;
                }

                m_stopReaction = value;
            }
        }
        #endregion

        #region Overridden Methods

        /// <remarks />
        public override void GetChildren(
            ISystemContext context,
            IList<BaseInstanceState> children)
        {
            if (m_notificationCategory != null)
            {
                children.Add(m_notificationCategory);
            }

            if (m_notificationId != null)
            {
                children.Add(m_notificationId);
            }

            if (m_parameter != null)
            {
                children.Add(m_parameter);
            }

            if (m_translationKey != null)
            {
                children.Add(m_translationKey);
            }

            if (m_blockReaction != null)
            {
                children.Add(m_blockReaction);
            }

            if (m_stopReaction != null)
            {
                children.Add(m_stopReaction);
            }

            base.GetChildren(context, children);
        }

        /// <remarks />
        protected override BaseInstanceState FindChild(
            ISystemContext context,
            QualifiedName browseName,
            bool createOrReplace,
            BaseInstanceState replacement)
        {
            if (QualifiedName.IsNull(browseName))
            {
                return null;
            }

            BaseInstanceState instance = null;

            switch (browseName.Name)
            {
                case "NotificationCategory":
                {
                    if (createOrReplace)
                    {
                        if (NotificationCategory == null)
                        {
                            if (replacement == null)
                            {
                                NotificationCategory = new Opc.Ua.PropertyState<string>(this);
                            }
                            else
                            {
                                NotificationCategory = (Opc.Ua.PropertyState<string>)replacement;
                            }
                        }
                    }

                    instance = NotificationCategory;
                    break;
                }

                case "NotificationId":
                {
                    if (createOrReplace)
                    {
                        if (NotificationId == null)
                        {
                            if (replacement == null)
                            {
                                NotificationId = new Opc.Ua.PropertyState<string>(this);
                            }
                            else
                            {
                                NotificationId = (Opc.Ua.PropertyState<string>)replacement;
                            }
                        }
                    }

                    instance = NotificationId;
                    break;
                }

                case "Parameter":
                {
                    if (createOrReplace)
                    {
                        if (Parameter == null)
                        {
                            if (replacement == null)
                            {
                                Parameter = new Opc.Ua.PropertyState<string[]>(this);
                            }
                            else
                            {
                                Parameter = (Opc.Ua.PropertyState<string[]>)replacement;
                            }
                        }
                    }

                    instance = Parameter;
                    break;
                }

                case "TranslationKey":
                {
                    if (createOrReplace)
                    {
                        if (TranslationKey == null)
                        {
                            if (replacement == null)
                            {
                                TranslationKey = new Opc.Ua.PropertyState<string>(this);
                            }
                            else
                            {
                                TranslationKey = (Opc.Ua.PropertyState<string>)replacement;
                            }
                        }
                    }

                    instance = TranslationKey;
                    break;
                }

                case "BlockReaction":
                {
                    if (createOrReplace)
                    {
                        if (BlockReaction == null)
                        {
                            if (replacement == null)
                            {
                                BlockReaction = new Opc.Ua.PropertyState<string>(this);
                            }
                            else
                            {
                                BlockReaction = (Opc.Ua.PropertyState<string>)replacement;
                            }
                        }
                    }

                    instance = BlockReaction;
                    break;
                }

                case "StopReaction":
                {
                    if (createOrReplace)
                    {
                        if (StopReaction == null)
                        {
                            if (replacement == null)
                            {
                                StopReaction = new Opc.Ua.PropertyState<string>(this);
                            }
                            else
                            {
                                StopReaction = (Opc.Ua.PropertyState<string>)replacement;
                            }
                        }
                    }

                    instance = StopReaction;
                    break;
                }
            }

            if (instance != null)
            {
                return instance;
            }

            return base.FindChild(context, browseName, createOrReplace, replacement);
        }
        #endregion

        #region Private Fields
        private Opc.Ua.PropertyState<string> m_notificationCategory;
        private Opc.Ua.PropertyState<string> m_notificationId;
        private Opc.Ua.PropertyState<string[]> m_parameter;
        private Opc.Ua.PropertyState<string> m_translationKey;
        private Opc.Ua.PropertyState<string> m_blockReaction;
        private Opc.Ua.PropertyState<string> m_stopReaction;
        #endregion
    }
    #endif
    #endregion
}
