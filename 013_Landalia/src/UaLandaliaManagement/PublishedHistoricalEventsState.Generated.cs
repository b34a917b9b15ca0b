using System;
using System.Collections.Generic;

namespace Landalia.UaLandaliaManagement
{
    #region PublishedHistoricalEventsState Class
    #if (!OPCUA_EXCLUDE_PublishedHistoricalEventsState)
    /// <summary>
    /// Stores an instance of the PublishedHistoricalEventsType Object Type.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public class PublishedHistoricalEventsState : Opc.Ua.PublishedEventsState
    {
        #region Constructors
        /// <summary>
        /// Initializes the type with its default attribute values.
        /// </summary>
        public PublishedHistoricalEventsState(Opc.Ua.NodeState parent) : base(parent)
        {
        }
        
        /// <seealso cref="Opc.Ua.NodeState.GetDefaultTypeDefinitionId(Opc.Ua.NamespaceTable)"/>
        protected override Opc.Ua.NodeId GetDefaultTypeDefinitionId(Opc.Ua.NamespaceTable namespaceUris)
        {
            return Opc.Ua.NodeId.Create(1102u, "http://landalia.com/UA/Management/", namespaceUris);
        }
        
        /// <seealso cref="Opc.Ua.NodeState.Initialize(Opc.Ua.ISystemContext,Opc.Ua.NodeState)"/>
        protected override void Initialize(Opc.Ua.ISystemContext context)
        {
            Initialize(context, InitializationString);
            InitializeOptionalChildren(context);
        }
        
        /// <seealso cref="Opc.Ua.NodeState.Initialize(Opc.Ua.ISystemContext,Opc.Ua.NodeState)"/>
        protected override void Initialize(Opc.Ua.ISystemContext context, Opc.Ua.NodeState source)
        {
            InitializeOptionalChildren(context);
            base.Initialize(context, source);
        }
        
        /// <summary>
        /// Initializes the any option children defined for the instance.
        /// </summary>
        protected override void InitializeOptionalChildren(Opc.Ua.ISystemContext context)
        {
            base.InitializeOptionalChildren(context);
        }
        
        #region Initialization String
        private const string InitializationString =
           "AgAAAB4AAABodHRwOi8va3VrYS5jb20vVUEvTWFuYWdlbWVudC8fAAAAaHR0cDovL29wY2ZvdW5kYXRpb24ub3JnL1VBL0RJL/////8EYIACAQAAAAEAJQAAAFB1Ymxpc2hlZEhpc3RvcmljYWxFdmVudHNUeXBlSW5zdGFuY2UBAU4EAQFOBE4EAAD/////BgAAABVgiQoCAAAAAAAUAAAAQ29uZmlndXJhdGlvblZlcnNpb24BAak7AC4ARKk7AAABAAE5/////wEB/////wAAAAAVYIkKAgAAAAAADwAAAERhdGFTZXRNZXRhRGF0YQEBqjsALgBEqjsAAAEAuzj/////AQH/////AAAAABVgyQoCAAAAEwAAAFB1YlN1YkV2ZW50Tm90aWZpZXIAAA0AAABFdmVudE5vdGlmaWVyAQGyOwAuAESyOwAAABH/////AQH/////AAAAABdgiQoCAAAAAAAOAAAAU2VsZWN0ZWRGaWVsZHMBAbM7AC4ARLM7AAABAFkCAQAAAAEAAAAAAAAAAQH/////AAAAABVgiQoCAAAAAAAGAAAARmlsdGVyAQG0OwAuAES0OwAAAQBKAv////8BAf////8AAAAANWCJCgIAAAABAAoAAABEYXlzVG9QYXN0AQG4OwMAAAAAFwAAAEFtb3VudCBvZiBoaXN0b3J5IGRhdGEuAC4ARLg7AAAABv////8BAf////8AAAAA";
        #endregion
        #endregion
        
        #region Public Properties
        /// <remarks />
        public Opc.Ua.PropertyState<int> DaysToPast
        {
            get
            {
                return m_daysToPast;
            }
            
            set
            {
                if (!Object.ReferenceEquals(m_daysToPast, value))
                {
                    ChangeMasks |= Opc.Ua.NodeStateChangeMasks.Children;
                }
                
                m_daysToPast = value;
            }
        }
        #endregion
        
        #region Overridden Methods
        /// <summary>
        /// Populates a list with the children that belong to the node.
        /// </summary>
        /// <remarks>
        /// This method should be overriden by any subclass of NodeState to mamke
        /// it easy to enumerate the children without knowing their
        /// detailed type information.
        /// </remarks>
        public override void GetChildren(
            Opc.Ua.ISystemContext context,
            IList<Opc.Ua.BaseInstanceState> children)
        {
            if (m_daysToPast != null)
            {
                children.Add(m_daysToPast);
            }
            
            base.GetChildren(context, children);
        }
        
        /// <summary>
        /// Finds the child with the specified browse name.
        /// </summary>
        /// <remarks>
        /// This method is overridden by child types that support instance declarations.
        /// </remarks>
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
                case "DaysToPast":
                {
                    if (createOrReplace)
                    {
                        if (DaysToPast == null)
                        {
                            if (replacement == null)
                            {
                                DaysToPast = new Opc.Ua.PropertyState<int>(this);
                            }
                            else
                            {
                                DaysToPast = (Opc.Ua.PropertyState<int>)replacement;
                            }
                        }
                    }
                    
                    instance = DaysToPast;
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
        private Opc.Ua.PropertyState<int> m_daysToPast;
        #endregion
    }
    #endif
    #endregion
}
