using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Opc.Ua;


namespace Landalia.UaLandaliaRobotics
{
    #region NotificationState Class
    #if (!OPCUA_EXCLUDE_NotificationState)
    /// <remarks />
    [GeneratedCode("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public class NotificationState : BaseEventState
    {

        #region Constructors
        /// <remarks />
        public NotificationState(NodeState parent) : base(parent)
        {
        }

        /// <remarks />
        protected override NodeId GetDefaultTypeDefinitionId(NamespaceTable namespaceUris)
        {
            return Opc.Ua.NodeId.Create(1000u, "http://robotics.example/UA/Robotics/", namespaceUris);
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

        private const string InitializationString = "BAAAABwAAABodHRwOi8va3VrYS5jb20vVUEvUm9ib3RpY3MvHgAAAGh0dHA6Ly9rdWthLmNvbS9VQS9NYW5hZ2VtZW50LyUAAABodHRwOi8vb3BjZm91bmRhdGlvbi5vcmcvVUEvUm9ib3RpY3MvHwAAAGh0dHA6Ly9vcGNmb3VuZGF0aW9uLm9yZy9VQS9ESS//////BGCAAgEAAAABABgAAABOb3RpZmljYXRpb25UeXBlSW5zdGFuY2UBAegDAQHoA+gDAAD/////DAAAABVgiQoCAAAAAAAHAAAARXZlbnRJZAEBIjsALgBEIjsAAAAP/////wEB/////wAAAAAVYIkKAgAAAAAACQAAAEV2ZW50VHlwZQEBIzsALgBEIzsAAAAR/////wEB/////wAAAAAVYIkKAgAAAAAACgAAAFNvdXJjZU5vZGUBASQ7AC4ARCQ7AAAAEf////8BAf////8AAAAAFWCJCgIAAAAAAAoAAABTb3VyY2VOYW1lAQElOwAuAEQlOwAAAAz/////AQH/////AAAAABVgiQoCAAAAAAAEAAAAVGltZQEBJjsALgBEJjsAAAEAJgH/////AQH/////AAAAABVgiQoCAAAAAAALAAAAUmVjZWl2ZVRpbWUBASc7AC4ARCc7AAABACYB/////wEB/////wAAAAAVYIkKAgAAAAAABwAAAE1lc3NhZ2UBASk7AC4ARCk7AAAAFf////8BAf////8AAAAAFWCJCgIAAAAAAAgAAABTZXZlcml0eQEBKjsALgBEKjsAAAAF/////wEB/////wAAAAAVYIkKAgAAAAEAFAAAAE5vdGlmaWNhdGlvbkNhdGVnb3J5AQErOwAuAEQrOwAAAAz/////AQH/////AAAAABVgiQoCAAAAAQAOAAAATm90aWZpY2F0aW9uSWQBASw7AC4ARCw7AAAADP////8BAf////8AAAAAF2CJCgIAAAABAAkAAABQYXJhbWV0ZXIBAS07AC4ARC07AAAADAEAAAABAAAAAAAAAAEB/////wAAAAAVYIkKAgAAAAEADgAAAFRyYW5zbGF0aW9uS2V5AQEuOwAuAEQuOwAAAAz/////AQH/////AAAAAA==";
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
        #endregion
    }
    #endif
    #endregion
}
