using System;

namespace Landalia.UaLandaliaManagement
{
    #region AverageDeviationsCounterState Class
#if (!OPCUA_EXCLUDE_AverageDeviationsCounterState)
    /// <summary>
    /// Stores an instance of the AverageDeviationsCounterType ObjectType.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public class AverageDeviationsCounterState : DiagnosticsCounterState
    {
        #region Constructors
        /// <remarks />
        public AverageDeviationsCounterState(Opc.Ua.NodeState parent) : base(parent)
        {
        }
        
        /// <remarks />
        protected override Opc.Ua.NodeId GetDefaultTypeDefinitionId(Opc.Ua.NamespaceTable namespaceUris)
        {
            return Opc.Ua.NodeId.Create(1055u, "http://robotics.example/UA/Management/", namespaceUris);
        }

#if (!OPCUA_EXCLUDE_InitializationStrings)
        /// <remarks />
        protected override void Initialize(Opc.Ua.ISystemContext context)
        {
            Initialize(context, InitializationString);
            InitializeOptionalChildren(context);
        }

        #region Initialization String
        private const string InitializationString = "AgAAAB4AAABodHRwOi8va3VrYS5jb20vVUEvTWFuYWdlbWVudC8fAAAAaHR0cDovL29wY2ZvdW5kYXRpb24ub3JnL1VBL0RJL/////8EYIACAQAAAAEAJAAAAEF2ZXJhZ2VEZXZpYXRpb25zQ291bnRlclR5cGVJbnN0YW5jZQEBHwQBAR8EHwQAAP////8GAAAANWCJCgIAAAABAAcAAABFbmFibGVkAQEAPQMAAAAARQAAAEluZGljYXRlcyBpZiB0aGUgZGlhZ25vc3RpY3MgZmVhdHVyZSBmb3IgdGhpcyBkYXRhIHNvdXJjZSBpcyBlbmFibGVkLgAuAEQAPQAAAAH/////AwP/////AAAAABVgiQoCAAAAAQAJAAAAU3RhcnRUaW1lAQEBPQAuAEQBPQAAAA3/////AQH/////AAAAADVgiQoCAAAAAQAKAAAAV2luZG93U2l6ZQEBAj0DAAAAACoAAABJbmRpY2F0ZXMgc2l6ZSBvZiB0aGUgc2FtcGxlIHdpbmRvdyBpbiBtcy4ALgBEAj0AAAEAIgH/////AwP/////AAAAADVgiQoCAAAAAQAOAAAASGlzdG9ncmFtUmFuZ2UBAQM9AwAAAACUAAAAVGhlIGV4cGVjdGVkIHJhbmdlIG9mIHRoZSBoaXN0b2dyYW0uIFRoZSBoaXN0b2dyYW0gaXMgYWx3YXlzIHVuYm91bmRlZCwgc28gdGhlIGxhc3QgYmluIHdpbGwgYWx3YXlzIHJhbmdlIGZyb20gdXBwZXIgYm91bmQgb2YgdGhlIHJhbmdlIHRvIGluZmluaXR5LgAuAEQDPQAAAQB0A/////8DA/////8AAAAANWCJCgIAAAABABIAAABIaXN0b2dyYW1CaW5OdW1iZXIBAQQ9AwAAAADsAAAAVGhlIG51bWJlciBvZiBiaW5zIGluIHRoZSBoaXN0b2dyYW0uIFRoZSB3aXRoIG9mIGVhY2ggYmluIGlzIHRoZSByYW5nZSBkaXZpZGVkIGJ5IHRoZSBudW1iZXIuCiAgICAgICAgICBUaGUgaGlzdG9ncmFtIGlzIGFsd2F5cyB1bmJvdW5kZWQsIHNvIHRoZSBhbiBhZGRpdGlvbmFsIGxhc3QgYmluIHdpbGwgd2l0aCByYW5nZSBmcm9tIHVwcGVyIGJvdW5kIG9mIHRoZSByYW5nZSB0byBpbmZpbml0eSBpcyBhZGRlZC4ALgBEBD0AAAAD/////wMD/////wAAAAAVYIkKAgAAAAEABQAAAFZhbHVlAQEFPQAvAQFAPQU9AAABAVM9/////wEB/////wkAAAA1YIkKAgAAAAEABQAAAENvdW50AQEGPQMAAAAAMQAAAFRoZSBudW1iZXIgb2YgdmFsdWVzIGR1cmluZyB0aGUgTWVhc3VyZW1lbnQgVGltZS4ALgBEBj0AAAAI/////wEB/////wAAAAA1YIkKAgAAAAEAAwAAAE1pbgEBBz0DAAAAAC4AAABUaGUgbWluaW11bSB2YWx1ZSBkdXJpbmcgdGhlIE1lYXN1cmVtZW50IFRpbWUuAC4ARAc9AAAACP////8BAf////8AAAAANWCJCgIAAAABAAMAAABNYXgBAQg9AwAAAAAuAAAAVGhlIG1heGltdW0gdmFsdWUgZHVyaW5nIHRoZSBNZWFzdXJlbWVudCBUaW1lLgAuAEQIPQAAAAj/////AQH/////AAAAADVgiQoCAAAAAQAEAAAATWVhbgEBCT0DAAAAAEAAAABUaGUgY3VtdWxhdGl2ZSBtb3ZpbmcgYXZlcmFnZSAoQ01BKSBkdXJpbmcgdGhlIE1lYXN1cmVtZW50IFRpbWUuAC4ARAk9AAAAC/////8BAf////8AAAAANWCJCgIAAAABAAgAAABWYXJpYW5jZQEBCj0DAAAAAFwAAABUaGUgdmFyaWFuY2UgaXMgdGhlIGV4cGVjdGF0aW9uIG9mIHRoZSBzcXVhcmVkIGRldmlhdGlvbiBvZiBhIHJhbmRvbSB2YXJpYWJsZSBmcm9tIGl0cyBtZWFuLgAuAEQKPQAAAAv/////AQH/////AAAAADVgiQoCAAAAAQAMAAAAU3RkRGV2aWF0aW9uAQELPQMAAAAAvgAAAFRoZSBzdGFuZGFyZCBkZXZpYXRpb24gcHJvdmlkZXMgYSBtZWFzdXJlIG9mIHZhcmlhYmlsaXR5IGluIHRoZSBzYW1wbGUgZHVyaW5nIHRoZSBNZWFzdXJlbWVudCBUaW1lLiBcbkl0IGlzIHRoZSBhdmVyYWdlIGRpc3RhbmNlLCBvciBkZXZpYXRpb24sIGEgcG9pbnQgaW4gdGhlIHNhbXBsZSBpcyBmcm9tIHRoZSBzYW1wbGUgbWVhbi4ALgBECz0AAAAL/////wEB/////wAAAAA1YIkKAgAAAAEADwAAAE1lYXN1cmVtZW50VGltZQEBDD0DAAAAABUAAABUaGUgTWVhc3VyZW1lbnQgVGltZS4ALgBEDD0AAAEAIgH/////AQH/////AAAAADdgiQoCAAAAAQAJAAAASGlzdG9ncmFtAQENPQMAAAAAawAAAEEgaGlzdG9ncmFtIGlzIGFuIGFwcHJveGltYXRlIHJlcHJlc2VudGF0aW9uIG9mIHRoZSBkaXN0cmlidXRpb24gb2YgdGhlIHZhbHVlcyBkdXJpbmcgdGhlIE1lYXN1cmVtZW50IFRpbWUuAC4ARA09AAABAVQ9AQAAAAEAAAABAAAAAQH/////AAAAADVgiQoCAAAAAQAQAAAARW5naW5lZXJpbmdVbml0cwEBDj0DAAAAAC0AAABUaGUgZW5naW5lZXJpbmcgdW5pdHMgZm9yIHRoZSBtZWFzdXJlZCB2YWx1ZS4ALgBEDj0AAAEAdwP/////AQH/////AAAAAA==";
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
        public Opc.Ua.PropertyState<Opc.Ua.Range> HistogramRange
        {
            get
            {
                return m_histogramRange;
            }

            set
            {
                if (!Object.ReferenceEquals(m_histogramRange, value))
                {
                    ChangeMasks |= Opc.Ua.NodeStateChangeMasks.Children;
                }

                m_histogramRange = value;
            }
        }

        /// <remarks />
        public Opc.Ua.PropertyState<byte> HistogramBinNumber
        {
            get
            {
                return m_histogramBinNumber;
            }

            set
            {
                if (!Object.ReferenceEquals(m_histogramBinNumber, value))
                {
                    ChangeMasks |= Opc.Ua.NodeStateChangeMasks.Children;
                }

                m_histogramBinNumber = value;
            }
        }

        /// <remarks />
        public DeviationVariableState Value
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

            if (m_histogramRange != null)
            {
                children.Add(m_histogramRange);
            }

            if (m_histogramBinNumber != null)
            {
                children.Add(m_histogramBinNumber);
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

                case "HistogramRange":
                {
                    if (createOrReplace)
                    {
                        if (HistogramRange == null)
                        {
                            if (replacement == null)
                            {
                                HistogramRange = new Opc.Ua.PropertyState<Opc.Ua.Range>(this);
                            }
                            else
                            {
                                HistogramRange = (Opc.Ua.PropertyState<Opc.Ua.Range>)replacement;
                            }
                        }
                    }

                    instance = HistogramRange;
                    break;
                }

                case "HistogramBinNumber":
                {
                    if (createOrReplace)
                    {
                        if (HistogramBinNumber == null)
                        {
                            if (replacement == null)
                            {
                                HistogramBinNumber = new Opc.Ua.PropertyState<byte>(this);
                            }
                            else
                            {
                                HistogramBinNumber = (Opc.Ua.PropertyState<byte>)replacement;
                            }
                        }
                    }

                    instance = HistogramBinNumber;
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
                                Value = new DeviationVariableState(this);
                            }
                            else
                            {
                                Value = (DeviationVariableState)replacement;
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
        private Opc.Ua.PropertyState<Opc.Ua.Range> m_histogramRange;
        private Opc.Ua.PropertyState<byte> m_histogramBinNumber;
        private DeviationVariableState m_value;
        #endregion
    }
#endif
    #endregion
}
