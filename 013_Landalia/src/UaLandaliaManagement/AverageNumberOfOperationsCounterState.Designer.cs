using System;

namespace Landalia.UaLandaliaManagement
{
    #region AverageNumberOfOperationsCounterState Class
#if (!OPCUA_EXCLUDE_AverageNumberOfOperationsCounterState)
    /// <summary>
    /// Stores an instance of the AverageNumberOfOperationsCounterType ObjectType.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public class AverageNumberOfOperationsCounterState : DiagnosticsCounterState
    {
        #region Constructors
        /// <remarks />
        public AverageNumberOfOperationsCounterState(Opc.Ua.NodeState parent) : base(parent)
        {
        }
        
        /// <remarks />
        protected override Opc.Ua.NodeId GetDefaultTypeDefinitionId(Opc.Ua.NamespaceTable namespaceUris)
        {
            return Opc.Ua.NodeId.Create(1056u, "http://robotics.example/UA/Management/", namespaceUris);
        }

#if (!OPCUA_EXCLUDE_InitializationStrings)
        /// <remarks />
        protected override void Initialize(Opc.Ua.ISystemContext context)
        {
            Initialize(context, InitializationString);
            InitializeOptionalChildren(context);
        }

        #region Initialization String
        private const string InitializationString = "AgAAAB4AAABodHRwOi8va3VrYS5jb20vVUEvTWFuYWdlbWVudC8fAAAAaHR0cDovL29wY2ZvdW5kYXRpb24ub3JnL1VBL0RJL/////8EYIACAQAAAAEALAAAAEF2ZXJhZ2VOdW1iZXJPZk9wZXJhdGlvbnNDb3VudGVyVHlwZUluc3RhbmNlAQEgBAEBIAQgBAAA/////wQAAAA1YIkKAgAAAAEABwAAAEVuYWJsZWQBARA9AwAAAABFAAAASW5kaWNhdGVzIGlmIHRoZSBkaWFnbm9zdGljcyBmZWF0dXJlIGZvciB0aGlzIGRhdGEgc291cmNlIGlzIGVuYWJsZWQuAC4ARBA9AAAAAf////8DA/////8AAAAAFWCJCgIAAAABAAkAAABTdGFydFRpbWUBARE9AC4ARBE9AAAADf////8BAf////8AAAAANWCJCgIAAAABAAoAAABXaW5kb3dTaXplAQESPQMAAAAAKgAAAEluZGljYXRlcyBzaXplIG9mIHRoZSBzYW1wbGUgd2luZG93IGluIG1zLgAuAEQSPQAAAQAiAf////8DA/////8AAAAAFWCJCgIAAAABAAUAAABWYWx1ZQEBEz0ALwEBOj0TPQAAAQFSPf////8BAf////8FAAAANWCJCgIAAAABAAUAAABDb3VudAEBFD0DAAAAAG8AAABUaGUgbnVtYmVyIG9mIG9wZXJhdGlvbnMgZHVyaW5nIHRoZSBNZWFzdXJlbWVudCBUaW1lLlxuVGhpcyBpcyB0aGUgc3VtIG9mIHRoZSBmYXVsdHkgYW5kIHN1Y2Nlc3NmdWwgb3BlcmF0aW9ucy4ALgBEFD0AAAAI/////wEB/////wAAAAA1YIkKAgAAAAEABQAAAEVycm9yAQEVPQMAAAAAagAAAFRoZSBudW1iZXIgb2YgZmF1bHR5IG9wZXJhdGlvbnMgZHVyaW5nIHRoZSBNZWFzdXJlbWVudCBUaW1lLlxuQSBmYXVsdHkgb3BlcmF0aW9uIGlzIGFsc28gY291bnRlZCBpbiBDb3VudCEALgBEFT0AAAAI/////wEB/////wAAAAA1YIkKAgAAAAEADwAAAE1lYXN1cmVtZW50VGltZQEBFj0DAAAAABUAAABUaGUgTWVhc3VyZW1lbnQgVGltZS4ALgBEFj0AAAEAIgH/////AQH/////AAAAADVgiQoCAAAAAQAOAAAAQ291bnRQZXJTZWNvbmQBARc9AwAAAABGAAAAVGhlIG51bWJlciBvZiBvcGVyYXRpb25zIHBlciBzZWNvbmQgKDEvcykgZHVyaW5nIHRoZSBNZWFzdXJlbWVudCBUaW1lLgAuAEQXPQAAAAv/////AQH/////AAAAADVgiQoCAAAAAQAOAAAARXJyb3JQZXJTZWNvbmQBARg9AwAAAABJAAAAVGhlIG51bWJlciBvZiBmYXVsdHkgb3BlcmF0aW9ucyBzZWNvbmQgKDEvcykgZHVyaW5nIHRoZSBNZWFzdXJlbWVudCBUaW1lLgAuAEQYPQAAAAv/////AQH/////AAAAAA==";
        #endregion
#endif
        /// <remarks />
        protected override void Initialize(Opc.Ua.ISystemContext context, Opc.Ua.NodeState source)
        {
            InitializeOptionalChildren(context);
            base.Initialize(context, source);
        }

        /// <remarks />
        protected override void InitializeOptionalChildren(Opc.Ua.ISystemContext context)
        {
            base.InitializeOptionalChildren(context);
        }
        #endregion
        
        #region Public Properties

        /// <remarks />
        public Opc.Ua.PropertyState<double> WindowSize
        {
            get
            {
                return m_windowSize;
            }

            set
            {
                if (!Object.ReferenceEquals(m_windowSize, value))
                {
                    ChangeMasks |= Opc.Ua.NodeStateChangeMasks.Children;
                }

                m_windowSize = value;
            }
        }

        /// <remarks />
        public NumberOfOperationsVariableState Value
        {
            get
            {
                return m_value;
            }

            set
            {
                if (!Object.ReferenceEquals(m_value, value))
                {
                    ChangeMasks |= Opc.Ua.NodeStateChangeMasks.Children;
                }

                m_value = value;
            }
        }
        #endregion
        
        #region Overridden Methods

        /// <remarks />
        public override void GetChildren(
            Opc.Ua.ISystemContext context,
            System.Collections.Generic.IList<Opc.Ua.BaseInstanceState> children)
        {
            if (m_windowSize != null)
            {
                children.Add(m_windowSize);
            }

            if (m_value != null)
            {
                children.Add(m_value);
            }

            base.GetChildren(context, children);
        }

        /// <remarks />
        protected override Opc.Ua.BaseInstanceState FindChild(
            Opc.Ua.ISystemContext context,
            Opc.Ua.QualifiedName browseName,
            bool createOrReplace,
            Opc.Ua.BaseInstanceState replacement)
        {
            if (Opc.Ua.QualifiedName.IsNull(browseName))
            {
                return null;
            }

            Opc.Ua.BaseInstanceState instance = null;

            switch (browseName.Name)
            {
                case "WindowSize":
                {
                    if (createOrReplace)
                    {
                        if (WindowSize == null)
                        {
                            if (replacement == null)
                            {
                                WindowSize = new Opc.Ua.PropertyState<double>(this);
                            }
                            else
                            {
                                WindowSize = (Opc.Ua.PropertyState<double>)replacement;
                            }
                        }
                    }

                    instance = WindowSize;
                    break;
                }

                case "Value":
                {
                    if (createOrReplace)
                    {
                        if (Value == null)
                        {
                            if (replacement == null)
                            {
                                Value = new NumberOfOperationsVariableState(this);
                            }
                            else
                            {
                                Value = (NumberOfOperationsVariableState)replacement;
                            }
                        }
                    }

                    instance = Value;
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
        private Opc.Ua.PropertyState<double> m_windowSize;
        private NumberOfOperationsVariableState m_value;
        #endregion
    }
#endif
    #endregion
}
