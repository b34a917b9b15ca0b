using System;
using System.Collections.Generic;

namespace Landalia.UaLandaliaManagement
{
    #region PublishedFilesState Class
    #if (!OPCUA_EXCLUDE_PublishedFilesState)
    /// <summary>
    /// Stores an instance of the PublishedFilesType Object Type.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public class PublishedFilesState : Opc.Ua.PublishedDataSetState
    {
        #region Constructors
        /// <summary>
        /// Initializes the type with its default attribute values.
        /// </summary>
        public PublishedFilesState(Opc.Ua.NodeState parent) : base(parent)
        {
        }
        
        /// <seealso cref="Opc.Ua.NodeState.GetDefaultTypeDefinitionId(Opc.Ua.NamespaceTable)"/>
        protected override Opc.Ua.NodeId GetDefaultTypeDefinitionId(Opc.Ua.NamespaceTable namespaceUris)
        {
            return Opc.Ua.NodeId.Create(1101u, "http://landalia.com/UA/Management/", namespaceUris);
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
           "AgAAAB4AAABodHRwOi8va3VrYS5jb20vVUEvTWFuYWdlbWVudC8fAAAAaHR0cDovL29wY2ZvdW5kYXRpb24ub3JnL1VBL0RJL/////8EYIACAQAAAAEAGgAAAFB1Ymxpc2hlZEZpbGVzVHlwZUluc3RhbmNlAQFNBAEBTQRNBAAA/////wsAAAAVYIkKAgAAAAAAFAAAAENvbmZpZ3VyYXRpb25WZXJzaW9uAQFQOwAuAERQOwAAAQABOf////8BAf////8AAAAAFWCJCgIAAAAAAA8AAABEYXRhU2V0TWV0YURhdGEBAVE7AC4ARFE7AAABALs4/////wEB/////wAAAAAVYIkKAgAAAAEACwAAAERpcmVjdG9yeUlkAQFZOwAuAERZOwAAABH/////AQH/////AAAAABVgiQoCAAAAAQAIAAAARmlsZU5hbWUBAVo7AC4ARFo7AAAADP////8BAf////8AAAAAFWCJCgIAAAABABQAAABUcmFuc21pc3Npb25JbnRlcnZhbAEBWzsALgBEWzsAAAAL/////wEB/////wAAAAAVYIkKAgAAAAEAEwAAAFRyYW5zbWl0T25seUNoYW5nZXMBAVw7AC4ARFw7AAAAAf////8BAf////8AAAAAFWCJCgIAAAABABMAAABUcmFuc21pdEF0TGVhc3RPbmNlAQFdOwAuAERdOwAAAAH/////AQH/////AAAAABVgiQoCAAAAAQAWAAAAVHJhbnNtaXRPbmx5TmV3ZXN0RmlsZQEBXjsALgBEXjsAAAAB/////wEB/////wAAAAAVYIkKAgAAAAEADQAAAEhhc2hBbGdvcml0aG0BAV87AC4ARF87AAAADP////8BAf////8AAAAAFWCJCgIAAAABABAAAABDb21wcmVzc1N0cmF0ZWd5AQFgOwAuAERgOwAAAQFXPf////8BAf////8AAAAAFWCJCgIAAAABAAkAAABDaHVua1NpemUBAWE7AC4ARGE7AAAABv////8BAf////8AAAAA";
        #endregion
        #endregion
        
        #region Public Properties
        /// <remarks />
        public Opc.Ua.PropertyState<Opc.Ua.NodeId> DirectoryId
        {
            get
            {
                return m_directoryId;
            }
            
            set
            {
                if (!Object.ReferenceEquals(m_directoryId, value))
                {
                    ChangeMasks |= Opc.Ua.NodeStateChangeMasks.Children;
                }
                
                m_directoryId = value;
            }
        }
        
        /// <remarks />
        public Opc.Ua.PropertyState<string> FileName
        {
            get
            {
                return m_fileName;
            }
            
            set
            {
                if (!Object.ReferenceEquals(m_fileName, value))
                {
                    ChangeMasks |= Opc.Ua.NodeStateChangeMasks.Children;
                }
                
                m_fileName = value;
            }
        }
        
        /// <remarks />
        public Opc.Ua.PropertyState<double> TransmissionInterval
        {
            get
            {
                return m_transmissionInterval;
            }
            
            set
            {
                if (!Object.ReferenceEquals(m_transmissionInterval, value))
                {
                    ChangeMasks |= Opc.Ua.NodeStateChangeMasks.Children;
                }
                
                m_transmissionInterval = value;
            }
        }
        
        /// <remarks />
        public Opc.Ua.PropertyState<bool> TransmitOnlyChanges
        {
            get
            {
                return m_transmitOnlyChanges;
            }
            
            set
            {
                if (!Object.ReferenceEquals(m_transmitOnlyChanges, value))
                {
                    ChangeMasks |= Opc.Ua.NodeStateChangeMasks.Children;
                }
                
                m_transmitOnlyChanges = value;
            }
        }
        
        /// <remarks />
        public Opc.Ua.PropertyState<bool> TransmitAtLeastOnce
        {
            get
            {
                return m_transmitAtLeastOnce;
            }
            
            set
            {
                if (!Object.ReferenceEquals(m_transmitAtLeastOnce, value))
                {
                    ChangeMasks |= Opc.Ua.NodeStateChangeMasks.Children;
                }
                
                m_transmitAtLeastOnce = value;
            }
        }
        
        /// <remarks />
        public Opc.Ua.PropertyState<bool> TransmitOnlyNewestFile
        {
            get
            {
                return m_transmitOnlyNewestFile;
            }
            
            set
            {
                if (!Object.ReferenceEquals(m_transmitOnlyNewestFile, value))
                {
                    ChangeMasks |= Opc.Ua.NodeStateChangeMasks.Children;
                }
                
                m_transmitOnlyNewestFile = value;
            }
        }
        
        /// <remarks />
        public Opc.Ua.PropertyState<string> HashAlgorithm
        {
            get
            {
                return m_hashAlgorithm;
            }
            
            set
            {
                if (!Object.ReferenceEquals(m_hashAlgorithm, value))
                {
                    ChangeMasks |= Opc.Ua.NodeStateChangeMasks.Children;
                }
                
                m_hashAlgorithm = value;
            }
        }
        
        /// <remarks />
        public Opc.Ua.PropertyState<Landalia.UaLandaliaManagement.CompressionStrategy> CompressStrategy
        {
            get
            {
                return m_compressStrategy;
            }
            
            set
            {
                if (!Object.ReferenceEquals(m_compressStrategy, value))
                {
                    ChangeMasks |= Opc.Ua.NodeStateChangeMasks.Children;
                }
                
                m_compressStrategy = value;
            }
        }
        
        /// <remarks />
        public Opc.Ua.PropertyState<int> ChunkSize
        {
            get
            {
                return m_chunkSize;
            }
            
            set
            {
                if (!Object.ReferenceEquals(m_chunkSize, value))
                {
                    ChangeMasks |= Opc.Ua.NodeStateChangeMasks.Children;
                }
                
                m_chunkSize = value;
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
            if (m_directoryId != null)
            {
                children.Add(m_directoryId);
            }
            
            if (m_fileName != null)
            {
                children.Add(m_fileName);
            }
            
            if (m_transmissionInterval != null)
            {
                children.Add(m_transmissionInterval);
            }
            
            if (m_transmitOnlyChanges != null)
            {
                children.Add(m_transmitOnlyChanges);
            }
            
            if (m_transmitAtLeastOnce != null)
            {
                children.Add(m_transmitAtLeastOnce);
            }
            
            if (m_transmitOnlyNewestFile != null)
            {
                children.Add(m_transmitOnlyNewestFile);
            }
            
            if (m_hashAlgorithm != null)
            {
                children.Add(m_hashAlgorithm);
            }
            
            if (m_compressStrategy != null)
            {
                children.Add(m_compressStrategy);
            }
            
            if (m_chunkSize != null)
            {
                children.Add(m_chunkSize);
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
                case "DirectoryId":
                {
                    if (createOrReplace)
                    {
                        if (DirectoryId == null)
                        {
                            if (replacement == null)
                            {
                                DirectoryId = new Opc.Ua.PropertyState<Opc.Ua.NodeId>(this);
                            }
                            else
                            {
                                DirectoryId = (Opc.Ua.PropertyState<Opc.Ua.NodeId>)replacement;
                            }
                        }
                    }
                    
                    instance = DirectoryId;
                    break;
                }
                
                case "FileName":
                {
                    if (createOrReplace)
                    {
                        if (FileName == null)
                        {
                            if (replacement == null)
                            {
                                FileName = new Opc.Ua.PropertyState<string>(this);
                            }
                            else
                            {
                                FileName = (Opc.Ua.PropertyState<string>)replacement;
                            }
                        }
                    }
                    
                    instance = FileName;
                    break;
                }
                
                case "TransmissionInterval":
                {
                    if (createOrReplace)
                    {
                        if (TransmissionInterval == null)
                        {
                            if (replacement == null)
                            {
                                TransmissionInterval = new Opc.Ua.PropertyState<double>(this);
                            }
                            else
                            {
                                TransmissionInterval = (Opc.Ua.PropertyState<double>)replacement;
                            }
                        }
                    }
                    
                    instance = TransmissionInterval;
                    break;
                }
                
                case "TransmitOnlyChanges":
                {
                    if (createOrReplace)
                    {
                        if (TransmitOnlyChanges == null)
                        {
                            if (replacement == null)
                            {
                                TransmitOnlyChanges = new Opc.Ua.PropertyState<bool>(this);
                            }
                            else
                            {
                                TransmitOnlyChanges = (Opc.Ua.PropertyState<bool>)replacement;
                            }
                        }
                    }
                    
                    instance = TransmitOnlyChanges;
                    break;
                }
                
                case "TransmitAtLeastOnce":
                {
                    if (createOrReplace)
                    {
                        if (TransmitAtLeastOnce == null)
                        {
                            if (replacement == null)
                            {
                                TransmitAtLeastOnce = new Opc.Ua.PropertyState<bool>(this);
                            }
                            else
                            {
                                TransmitAtLeastOnce = (Opc.Ua.PropertyState<bool>)replacement;
                            }
                        }
                    }
                    
                    instance = TransmitAtLeastOnce;
                    break;
                }
                
                case "TransmitOnlyNewestFile":
                {
                    if (createOrReplace)
                    {
                        if (TransmitOnlyNewestFile == null)
                        {
                            if (replacement == null)
                            {
                                TransmitOnlyNewestFile = new Opc.Ua.PropertyState<bool>(this);
                            }
                            else
                            {
                                TransmitOnlyNewestFile = (Opc.Ua.PropertyState<bool>)replacement;
                            }
                        }
                    }
                    
                    instance = TransmitOnlyNewestFile;
                    break;
                }
                
                case "HashAlgorithm":
                {
                    if (createOrReplace)
                    {
                        if (HashAlgorithm == null)
                        {
                            if (replacement == null)
                            {
                                HashAlgorithm = new Opc.Ua.PropertyState<string>(this);
                            }
                            else
                            {
                                HashAlgorithm = (Opc.Ua.PropertyState<string>)replacement;
                            }
                        }
                    }
                    
                    instance = HashAlgorithm;
                    break;
                }
                
                case "CompressStrategy":
                {
                    if (createOrReplace)
                    {
                        if (CompressStrategy == null)
                        {
                            if (replacement == null)
                            {
                                CompressStrategy = new Opc.Ua.PropertyState<Landalia.UaLandaliaManagement.CompressionStrategy>(this);
                            }
                            else
                            {
                                CompressStrategy = (Opc.Ua.PropertyState<Landalia.UaLandaliaManagement.CompressionStrategy>)replacement;
                            }
                        }
                    }
                    
                    instance = CompressStrategy;
                    break;
                }
                
                case "ChunkSize":
                {
                    if (createOrReplace)
                    {
                        if (ChunkSize == null)
                        {
                            if (replacement == null)
                            {
                                ChunkSize = new Opc.Ua.PropertyState<int>(this);
                            }
                            else
                            {
                                ChunkSize = (Opc.Ua.PropertyState<int>)replacement;
                            }
                        }
                    }
                    
                    instance = ChunkSize;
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
        private Opc.Ua.PropertyState<Opc.Ua.NodeId> m_directoryId;
        private Opc.Ua.PropertyState<string> m_fileName;
        private Opc.Ua.PropertyState<double> m_transmissionInterval;
        private Opc.Ua.PropertyState<bool> m_transmitOnlyChanges;
        private Opc.Ua.PropertyState<bool> m_transmitAtLeastOnce;
        private Opc.Ua.PropertyState<bool> m_transmitOnlyNewestFile;
        private Opc.Ua.PropertyState<string> m_hashAlgorithm;
        private Opc.Ua.PropertyState<Landalia.UaLandaliaManagement.CompressionStrategy> m_compressStrategy;
        private Opc.Ua.PropertyState<int> m_chunkSize;
        #endregion
    }
    #endif
    #endregion
}
