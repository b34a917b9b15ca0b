using System;
using System.Collections.Generic;
using Opc.Ua;

namespace Landalia.UaLandaliaRobotics
{
    #region E6PosState Class
    #if (!OPCUA_EXCLUDE_E6PosState)
    /// <summary>
    /// Stores an instance of the E6PosType DataType.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public class E6PosState : BaseDataVariableState<E6Pos>
    {
        #region Constructors
        /// <summary>
        /// Initializes the instance.
        /// </summary>
        /// <param name="parent">The parent.</param>
        public E6PosState(NodeState parent) : base(parent)
        {
        }
        
        /// <summary>
        /// Returns the id of the default type definition node for the instance.
        /// </summary>
        /// <param name="namespaceUris">The namespace uris.</param>
        /// <returns>The local NodeId.</returns>
        protected override NodeId GetDefaultTypeDefinitionId(NamespaceTable namespaceUris)
        {
            return Opc.Ua.NodeId.Create(16508u, Landalia.UaLandaliaRobotics.Namespaces.UaLandaliaRobotics, namespaceUris);
        }
        
        /// <summary>
        /// Returns the id of the default data type node for the instance.
        /// </summary>
        /// <param name="namespaceUris">The namespace uris.</param>
        /// <returns>The local NodeId.</returns>
        protected override NodeId GetDefaultDataTypeId(NamespaceTable namespaceUris)
        {
            return Opc.Ua.NodeId.Create(16543u, Landalia.UaLandaliaRobotics.Namespaces.UaLandaliaRobotics, namespaceUris);
        }

        /// <summary>
        /// Returns the local id of the default value rank for the instance.
        /// </summary>
        /// <returns>The local NodeId.</returns>
        protected override int GetDefaultValueRank()
        {
            return ValueRanks.Scalar;
        }

        /// <summary>
        /// Initializes the instance from the initialization string.
        /// </summary>
        /// <param name="context">The context.</param>
        protected override void Initialize(ISystemContext context)
        {
            Initialize(context, InitializationString);
            InitializeOptionalChildren(context);
        }

        /// <summary>
        /// Initializes the instance with a node.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="source">The source node.</param>
        protected override void Initialize(ISystemContext context, NodeState source)
        {
            InitializeOptionalChildren(context);
            base.Initialize(context, source);
        }

        /// <summary>
        /// Initializes the any option children defined for the type.
        /// </summary>
        /// <param name="context">The context.</param>
        protected override void InitializeOptionalChildren(ISystemContext context)
        {
            base.InitializeOptionalChildren(context);
        }
        #endregion

        #region Initialization String
        /// <remarks />
        private const string InitializationString = "BAAAABwAAABodHRwOi8va3VrYS5jb20vVUEvUm9ib3RpY3MvHgAAAGh0dHA6Ly9rdWth" +
           "LmNvbS9VQS9NYW5hZ2VtZW50LyUAAABodHRwOi8vb3BjZm91bmRhdGlvbi5v" +
           "cmcvVUEvUm9ib3RpY3MvHwAAAGh0dHA6Ly9vcGNmb3VuZGF0aW9uLm9yZy9V" +
           "QS9ESS//////FWCJAgIAAAABABEAAABFNlBvc1R5cGVJbnN0YW5jZQEBfEAB" +
           "AXxAfEAAAAEBn0D+////AQH/////CgAAABVgiQoCAAAAAAAUAAAAQ2Fy" +
           "dGVzaWFuQ29vcmRpbmF0ZXMBATw+AC8BAFZJPD4AAAEAekn/////AQH/////" +
           "AwAAABVgiQoCAAAAAAABAAAAWAEBPj4ALwA/Pj4AAAAL/////wEB/////wAA" +
           "AAAVYIkKAgAAAAAAAQAAAFkBAT8+AC8APz8+AAAAC/////8BAf////8AAAAA" +
           "FWCJCgIAAAAAAAEAAABaAQFAPgAvAD9APgAAAAv/////AQH/////AAAAABVg" +
           "iQoCAAAAAAALAAAAT3JpZW50YXRpb24BAUE+AC8BAF1JQT4AAAEAfEn/////" +
           "AQH/////AwAAABVgiQoCAAAAAAABAAAAQQEBQz4ALwA/Qz4AAAAL/////wEB" +
           "/////wAAAAAVYIkKAgAAAAAAAQAAAEIBAUQ+AC8AP0Q+AAAAC/////8BAf//" +
           "//8AAAAAFWCJCgIAAAAAAAEAAABDAQFFPgAvAD9FPgAAAAv/////AQH/////" +
           "AAAAABVgiQoCAAAAAQAGAAAAU3RhdHVzAQEXPwAvAD8XPwAAAAP/////AQH/" +
           "////AAAAABVgiQoCAAAAAQAEAAAAVHVybgEBGD8ALwA/GD8AAAAD/////wEB" +
           "/////wAAAAAVYIkKAgAAAAEAAgAAAEUxAQF9QAAvAD99QAAAAAv/////AQH/" +
           "////AAAAABVgiQoCAAAAAQACAAAARTIBAX5AAC8AP35AAAAAC/////8BAf//" +
           "//8AAAAAFWCJCgIAAAABAAIAAABFMwEBf0AALwA/f0AAAAAL/////wEB////" +
           "/wAAAAAVYIkKAgAAAAEAAgAAAEU0AQGAQAAvAD+AQAAAAAv/////AQH/////" +
           "AAAAABVgiQoCAAAAAQACAAAARTUBAYFAAC8AP4FAAAAAC/////8BAf////8A" +
           "AAAAFWCJCgIAAAABAAIAAABFNgEBgkAALwA/gkAAAAAL/////wEB/////wAA" +
           "AAA=";
        #endregion
        
        #region Private Fields
        private ThreeDCartesianCoordinatesState m_cartesianCoordinates;
        private ThreeDOrientationState m_orientation;
        private BaseDataVariableState<byte> m_status;
        private BaseDataVariableState<byte> m_turn;
        private BaseDataVariableState<double> m_e1;
        private BaseDataVariableState<double> m_e2;
        private BaseDataVariableState<double> m_e3;
        private BaseDataVariableState<double> m_e4;
        private BaseDataVariableState<double> m_e5;
        private BaseDataVariableState<double> m_e6;
        #endregion

        #region Public Properties
        /// <remarks />
        public ThreeDCartesianCoordinatesState CartesianCoordinates
        {
            get
            {
                return m_cartesianCoordinates;
            }

            set
            {
                if (!Object.ReferenceEquals(m_cartesianCoordinates, value))
                {
                    ChangeMasks |= NodeStateChangeMasks.Children;
                }

                m_cartesianCoordinates = value;
            }
        }

        /// <remarks />
        public ThreeDOrientationState Orientation
        {
            get
            {
                return m_orientation;
            }

            set
            {
                if (!Object.ReferenceEquals(m_orientation, value))
                {
                    ChangeMasks |= NodeStateChangeMasks.Children;
                }

                m_orientation = value;
            }
        }

        /// <remarks />
        public BaseDataVariableState<byte> Status
        {
            get
            {
                return m_status;
            }

            set
            {
                if (!Object.ReferenceEquals(m_status, value))
                {
                    ChangeMasks |= NodeStateChangeMasks.Children;
                }

                m_status = value;
            }
        }

        /// <remarks />
        public BaseDataVariableState<byte> Turn
        {
            get
            {
                return m_turn;
            }

            set
            {
                if (!Object.ReferenceEquals(m_turn, value))
                {
                    ChangeMasks |= NodeStateChangeMasks.Children;
                }

                m_turn = value;
            }
        }

        /// <remarks />
        public BaseDataVariableState<double> E1
        {
            get
            {
                return m_e1;
            }

            set
            {
                if (!Object.ReferenceEquals(m_e1, value))
                {
                    ChangeMasks |= NodeStateChangeMasks.Children;
                }

                m_e1 = value;
            }
        }

        /// <remarks />
        public BaseDataVariableState<double> E2
        {
            get
            {
                return m_e2;
            }

            set
            {
                if (!Object.ReferenceEquals(m_e2, value))
                {
                    ChangeMasks |= NodeStateChangeMasks.Children;
                }

                m_e2 = value;
            }
        }

        /// <remarks />
        public BaseDataVariableState<double> E3
        {
            get
            {
                return m_e3;
            }

            set
            {
                if (!Object.ReferenceEquals(m_e3, value))
                {
                    ChangeMasks |= NodeStateChangeMasks.Children;
                }

                m_e3 = value;
            }
        }

        /// <remarks />
        public BaseDataVariableState<double> E4
        {
            get
            {
                return m_e4;
            }

            set
            {
                if (!Object.ReferenceEquals(m_e4, value))
                {
                    ChangeMasks |= NodeStateChangeMasks.Children;
                }

                m_e4 = value;
            }
        }

        /// <remarks />
        public BaseDataVariableState<double> E5
        {
            get
            {
                return m_e5;
            }

            set
            {
                if (!Object.ReferenceEquals(m_e5, value))
                {
                    ChangeMasks |= NodeStateChangeMasks.Children;
                }

                m_e5 = value;
            }
        }

        /// <remarks />
        public BaseDataVariableState<double> E6
        {
            get
            {
                return m_e6;
            }

            set
            {
                if (!Object.ReferenceEquals(m_e6, value))
                {
                    ChangeMasks |= NodeStateChangeMasks.Children;
                }

                m_e6 = value;
            }
        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// Populates a list with the children that belong to the node.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="children">The children.</param>
        public override void GetChildren(
            ISystemContext context,
            IList<BaseInstanceState> children)
        {
            if (m_cartesianCoordinates != null)
            {
                children.Add(m_cartesianCoordinates);
            }

            if (m_orientation != null)
            {
                children.Add(m_orientation);
            }

            if (m_status != null)
            {
                children.Add(m_status);
            }

            if (m_turn != null)
            {
                children.Add(m_turn);
            }

            if (m_e1 != null)
            {
                children.Add(m_e1);
            }

            if (m_e2 != null)
            {
                children.Add(m_e2);
            }

            if (m_e3 != null)
            {
                children.Add(m_e3);
            }

            if (m_e4 != null)
            {
                children.Add(m_e4);
            }

            if (m_e5 != null)
            {
                children.Add(m_e5);
            }

            if (m_e6 != null)
            {
                children.Add(m_e6);
            }

            base.GetChildren(context, children);
        }

        /// <summary>
        /// Finds the child with the specified browse name.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="browseName">The browse name.</param>
        /// <param name="createOrReplace">Whether a missing child is created or replaced.</param>
        /// <param name="replacement">The replacement node.</param>
        /// <returns>The child, or null if not found.</returns>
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
                case "CartesianCoordinates":
                {
                    if (createOrReplace)
                    {
                        if (CartesianCoordinates == null)
                        {
                            if (replacement == null)
                            {
                                CartesianCoordinates = new ThreeDCartesianCoordinatesState(this);
                            }
                            else
                            {
                                CartesianCoordinates = (ThreeDCartesianCoordinatesState)replacement;
                            }
                        }
                    }

                    instance = CartesianCoordinates;
                    break;
                }

                case "Orientation":
                {
                    if (createOrReplace)
                    {
                        if (Orientation == null)
                        {
                            if (replacement == null)
                            {
                                Orientation = new ThreeDOrientationState(this);
                            }
                            else
                            {
                                Orientation = (ThreeDOrientationState)replacement;
                            }
                        }
                    }

                    instance = Orientation;
                    break;
                }

                case "Status":
                {
                    if (createOrReplace)
                    {
                        if (Status == null)
                        {
                            if (replacement == null)
                            {
                                Status = new BaseDataVariableState<byte>(this);
                            }
                            else
                            {
                                Status = (BaseDataVariableState<byte>)replacement;
                            }
                        }
                    }

                    instance = Status;
                    break;
                }

                case "Turn":
                {
                    if (createOrReplace)
                    {
                        if (Turn == null)
                        {
                            if (replacement == null)
                            {
                                Turn = new BaseDataVariableState<byte>(this);
                            }
                            else
                            {
                                Turn = (BaseDataVariableState<byte>)replacement;
                            }
                        }
                    }

                    instance = Turn;
                    break;
                }

                case "E1":
                {
                    if (createOrReplace)
                    {
                        if (E1 == null)
                        {
                            if (replacement == null)
                            {
                                E1 = new BaseDataVariableState<double>(this);
                            }
                            else
                            {
                                E1 = (BaseDataVariableState<double>)replacement;
                            }
                        }
                    }

                    instance = E1;
                    break;
                }

                case "E2":
                {
                    if (createOrReplace)
                    {
                        if (E2 == null)
                        {
                            if (replacement == null)
                            {
                                E2 = new BaseDataVariableState<double>(this);
                            }
                            else
                            {
                                E2 = (BaseDataVariableState<double>)replacement;
                            }
                        }
                    }

                    instance = E2;
                    break;
                }

                case "E3":
                {
                    if (createOrReplace)
                    {
                        if (E3 == null)
                        {
                            if (replacement == null)
                            {
                                E3 = new BaseDataVariableState<double>(this);
                            }
                            else
                            {
                                E3 = (BaseDataVariableState<double>)replacement;
                            }
                        }
                    }

                    instance = E3;
                    break;
                }

                case "E4":
                {
                    if (createOrReplace)
                    {
                        if (E4 == null)
                        {
                            if (replacement == null)
                            {
                                E4 = new BaseDataVariableState<double>(this);
                            }
                            else
                            {
                                E4 = (BaseDataVariableState<double>)replacement;
                            }
                        }
                    }

                    instance = E4;
                    break;
                }

                case "E5":
                {
                    if (createOrReplace)
                    {
                        if (E5 == null)
                        {
                            if (replacement == null)
                            {
                                E5 = new BaseDataVariableState<double>(this);
                            }
                            else
                            {
                                E5 = (BaseDataVariableState<double>)replacement;
                            }
                        }
                    }

                    instance = E5;
                    break;
                }

                case "E6":
                {
                    if (createOrReplace)
                    {
                        if (E6 == null)
                        {
                            if (replacement == null)
                            {
                                E6 = new BaseDataVariableState<double>(this);
                            }
                            else
                            {
                                E6 = (BaseDataVariableState<double>)replacement;
                            }
                        }
                    }

                    instance = E6;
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
    }
    #endif
    #endregion
}
