using System;

namespace Landalia.UaLandaliaManagement
{
    #region AggregationNumberOfOperationsCounterState Class
#if (!OPCUA_EXCLUDE_AggregationNumberOfOperationsCounterState)
    /// <summary>
    /// Stores an instance of the AggregationNumberOfOperationsCounterType ObjectType.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public class AggregationNumberOfOperationsCounterState : DiagnosticsCounterState
    {
        #region Constructors
        /// <remarks />
        public AggregationNumberOfOperationsCounterState(Opc.Ua.NodeState parent) : base(parent)
        {
        }
        
        /// <remarks />
        protected override Opc.Ua.NodeId GetDefaultTypeDefinitionId(Opc.Ua.NamespaceTable namespaceUris)
        {
            return Opc.Ua.NodeId.Create(1054u, "http://robotics.example/UA/Management/", namespaceUris);
        }

#if (!OPCUA_EXCLUDE_InitializationStrings)
        /// <remarks />
        protected override void Initialize(Opc.Ua.ISystemContext context)
        {
            Initialize(context, InitializationString);
            InitializeOptionalChildren(context);
        }

        #region Initialization String
        private const string InitializationString = "AgAAAB4AAABodHRwOi8va3VrYS5jb20vVUEvTWFuYWdlbWVudC8fAAAAaHR0cDovL29wY2ZvdW5kYXRpb24ub3JnL1VBL0RJL/////8EYIACAQAAAAEAMAAAAEFnZ3JlZ2F0aW9uTnVtYmVyT2ZPcGVyYXRpb25zQ291bnRlclR5cGVJbnN0YW5jZQEBHgQBAR4EHgQAAP////8EAAAANWCJCgIAAAABAAcAAABFbmFibGVkAQH2PAMAAAAARQAAAEluZGljYXRlcyBpZiB0aGUgZGlhZ25vc3RpY3MgZmVhdHVyZSBmb3IgdGhpcyBkYXRhIHNvdXJjZSBpcyBlbmFibGVkLgAuAET2PAAAAAH/////AwP/////AAAAABVgiQoCAAAAAQAJAAAAU3RhcnRUaW1lAQH3PAAuAET3PAAAAA3/////AQH/////AAAAABVgiQoCAAAAAQAFAAAAVmFsdWUBAfg8AC8BATo9+DwAAAEBUj3/////AQH/////BQAAADVgiQoCAAAAAQAFAAAAQ291bnQBAfk8AwAAAABvAAAAVGhlIG51bWJlciBvZiBvcGVyYXRpb25zIGR1cmluZyB0aGUgTWVhc3VyZW1lbnQgVGltZS5cblRoaXMgaXMgdGhlIHN1bSBvZiB0aGUgZmF1bHR5IGFuZCBzdWNjZXNzZnVsIG9wZXJhdGlvbnMuAC4ARPk8AAAACP////8BAf////8AAAAANWCJCgIAAAABAAUAAABFcnJvcgEB+jwDAAAAAGoAAABUaGUgbnVtYmVyIG9mIGZhdWx0eSBvcGVyYXRpb25zIGR1cmluZyB0aGUgTWVhc3VyZW1lbnQgVGltZS5cbkEgZmF1bHR5IG9wZXJhdGlvbiBpcyBhbHNvIGNvdW50ZWQgaW4gQ291bnQhAC4ARPo8AAAACP////8BAf////8AAAAANWCJCgIAAAABAA8AAABNZWFzdXJlbWVudFRpbWUBAfs8AwAAAAAVAAAAVGhlIE1lYXN1cmVtZW50IFRpbWUuAC4ARPs8AAABACIB/////wEB/////wAAAAA1YIkKAgAAAAEADgAAAENvdW50UGVyU2Vjb25kAQH8PAMAAAAARgAAAFRoZSBudW1iZXIgb2Ygb3BlcmF0aW9ucyBwZXIgc2Vjb25kICgxL3MpIGR1cmluZyB0aGUgTWVhc3VyZW1lbnQgVGltZS4ALgBE/DwAAAAL/////wEB/////wAAAAA1YIkKAgAAAAEADgAAAEVycm9yUGVyU2Vjb25kAQH9PAMAAAAASQAAAFRoZSBudW1iZXIgb2YgZmF1bHR5IG9wZXJhdGlvbnMgc2Vjb25kICgxL3MpIGR1cmluZyB0aGUgTWVhc3VyZW1lbnQgVGltZS4ALgBE/TwAAAAL/////wEB/////wAAAAAkYYIKBAAAAAEABQAAAFJlc2V0AQH+PAMAAAAASAAAAFJlc2V0cyB0aGUgY291bnRlciB0byB6ZXJvIGFuZCBzZXQgdGhlIFN0YXJ0VGltZSB0byB0aGUgY3VycmVudCBVdGNUaW1lLgAvAQH+PP48AAABAf////8AAAAA";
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

        /// <remarks />
        public Opc.Ua.MethodState Reset
        {
            get
            {
                return m_resetMethod;
            }

            set
            {
                if (!Object.ReferenceEquals(m_resetMethod, value))
                {
                    ChangeMasks |= Opc.Ua.NodeStateChangeMasks.Children;
                }

                m_resetMethod = value;
            }
        }
        #endregion
        
        #region Overridden Methods

        /// <remarks />
        public override void GetChildren(
            Opc.Ua.ISystemContext context,
            System.Collections.Generic.IList<Opc.Ua.BaseInstanceState> children)
        {
            if (m_value != null)
            {
                children.Add(m_value);
            }

            if (m_resetMethod != null)
            {
                children.Add(m_resetMethod);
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

                case "Reset":
                {
                    if (createOrReplace)
                    {
                        if (Reset == null)
                        {
                            if (replacement == null)
                            {
                                Reset = new Opc.Ua.MethodState(this);
                            }
                            else
                            {
                                Reset = (Opc.Ua.MethodState)replacement;
                            }
                        }
                    }

                    instance = Reset;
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
        private NumberOfOperationsVariableState m_value;
        private Opc.Ua.MethodState m_resetMethod;
        #endregion
    }
#endif
    #endregion
}
