namespace Landalia.UaLandaliaManagement {
    using System.Collections.Generic;
    using Opc.Ua;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public class PublishedTriggeredFilesState : PublishedDataSetState {
        
        #region Constructors
        /// <remarks />
        public PublishedTriggeredFilesState(NodeState parent) : 
                base(parent) {
        }
        #endregion
        
        #region IStateInstance Members
        /// <remarks />
        protected override NodeId GetDefaultTypeDefinitionId(NamespaceTable namespaceUris) {
            return Opc.Ua.NodeId.Create(Landalia.UaLandaliaManagement.Objects.ObjectTypes.PublishedTriggeredFilesType, Landalia.UaLandaliaManagement.Namespaces.UaLandaliaManagement, namespaceUris);
        }
        
        /// <remarks />
        protected override void Initialize(ISystemContext context) {
            base.Initialize(context, InitializationString);
            InitializeOptionalChildren(context);
        }
        
        /// <remarks />
        protected override void Initialize(ISystemContext context, NodeState source) {
            InitializeOptionalChildren(context);
            base.Initialize(context, source);
        }
        
        /// <remarks />
        protected override void InitializeOptionalChildren(ISystemContext context) {
            base.InitializeOptionalChildren(context);
            if ((this.InputArguments != null)) {
                this.InputArguments.Initialize(context, InputArguments_InitializationString);
            }
        }
        #endregion

        #region Public Properties
        /// <remarks />
        public PropertyState<NodeId> StateMachineId {
            get {
                return this.m_stateMachineId;
            }
            
            set {
                if ((this.m_stateMachineId != value)) {
                    this.ChangeMasks |= NodeStateChangeMasks.Children;
                }
                this.m_stateMachineId = value;
            }
        }
        
        /// <remarks />
        public PropertyState<NodeId> TriggerMethodId {
            get {
                return this.m_triggerMethodId;
            }
            
            set {
                if ((this.m_triggerMethodId != value)) {
                    this.ChangeMasks |= NodeStateChangeMasks.Children;
                }
                this.m_triggerMethodId = value;
            }
        }
        
        /// <remarks />
        public PropertyState<object[]> InputArguments {
            get {
                return this.m_inputArguments;
            }
            
            set {
                if ((this.m_inputArguments != value)) {
                    this.ChangeMasks |= NodeStateChangeMasks.Children;
                }
                this.m_inputArguments = value;
            }
        }
        
        /// <remarks />
        public PropertyState<string> HashAlgorithm {
            get {
                return this.m_hashAlgorithm;
            }
            
            set {
                if ((this.m_hashAlgorithm != value)) {
                    this.ChangeMasks |= NodeStateChangeMasks.Children;
                }
                this.m_hashAlgorithm = value;
            }
        }
        
        /// <remarks />
        public PropertyState<CompressionStrategy> CompressStrategy {
            get {
                return this.m_compressStrategy;
            }
            
            set {
                if ((this.m_compressStrategy != value)) {
                    this.ChangeMasks |= NodeStateChangeMasks.Children;
                }
                this.m_compressStrategy = value;
            }
        }
        
        /// <remarks />
        public PropertyState<int> ChunkSize {
            get {
                return this.m_chunkSize;
            }
            
            set {
                if ((this.m_chunkSize != value)) {
                    this.ChangeMasks |= NodeStateChangeMasks.Children;
                }
                this.m_chunkSize = value;
            }
        }
        
        /// <remarks />
        public PropertyState<double> TriggerInterval {
            get {
                return this.m_triggerInterval;
            }
            
            set {
                if ((this.m_triggerInterval != value)) {
                    this.ChangeMasks |= NodeStateChangeMasks.Children;
                }
                this.m_triggerInterval = value;
            }
        }
        
        /// <remarks />
        public PropertyState<int> RetryCount {
            get {
                return this.m_retryCount;
            }
            
            set {
                if ((this.m_retryCount != value)) {
                    this.ChangeMasks |= NodeStateChangeMasks.Children;
                }
                this.m_retryCount = value;
            }
        }
        
        /// <remarks />
        public PropertyState<double> RetryDelay {
            get {
                return this.m_retryDelay;
            }
            
            set {
                if ((this.m_retryDelay != value)) {
                    this.ChangeMasks |= NodeStateChangeMasks.Children;
                }
                this.m_retryDelay = value;
            }
        }
        
        /// <remarks />
        public PropertyState<bool> DeleteAfterTransfer {
            get {
                return this.m_deleteAfterTransfer;
            }
            
            set {
                if ((this.m_deleteAfterTransfer != value)) {
                    this.ChangeMasks |= NodeStateChangeMasks.Children;
                }
                this.m_deleteAfterTransfer = value;
            }
        }
        #endregion
        
        #region Overridden Methods
        /// <remarks />
        public override void GetChildren(ISystemContext context, IList<BaseInstanceState> children) {
            if ((this.m_stateMachineId != null)) {
                children.Add(this.m_stateMachineId);
            }
            
            if ((this.m_triggerMethodId != null)) {
                children.Add(this.m_triggerMethodId);
            }
            
            if ((this.m_inputArguments != null)) {
                children.Add(this.m_inputArguments);
            }
            
            if ((this.m_hashAlgorithm != null)) {
                children.Add(this.m_hashAlgorithm);
            }
            
            if ((this.m_compressStrategy != null)) {
                children.Add(this.m_compressStrategy);
            }
            
            if ((this.m_chunkSize != null)) {
                children.Add(this.m_chunkSize);
            }
            
            if ((this.m_triggerInterval != null)) {
                children.Add(this.m_triggerInterval);
            }
            
            if ((this.m_retryCount != null)) {
                children.Add(this.m_retryCount);
            }
            
            if ((this.m_retryDelay != null)) {
                children.Add(this.m_retryDelay);
            }
            
            if ((this.m_deleteAfterTransfer != null)) {
                children.Add(this.m_deleteAfterTransfer);
            }
            
            base.GetChildren(context, children);
        }
        
        /// <remarks />
        protected override BaseInstanceState FindChild(ISystemContext context, QualifiedName browseName, bool createOrReplace, BaseInstanceState replacement) {
            if (QualifiedName.IsNull(browseName)) {
                return null;
            }
            BaseInstanceState instance = null;
            switch (browseName.Name) {
                case "StateMachineId": {
                    if ((createOrReplace && (this.StateMachineId == null))) {
                        if ((replacement == null)) {
                            this.StateMachineId = new PropertyState<NodeId>(this);
                        }
                        else {
                            this.StateMachineId = ((PropertyState<NodeId>)(replacement));
                        }
                    }
                    instance = this.StateMachineId;
                    break;
                }

                case "TriggerMethodId": {
                    if ((createOrReplace && (this.TriggerMethodId == null))) {
                        if ((replacement == null)) {
                            this.TriggerMethodId = new PropertyState<NodeId>(this);
                        }
                        else {
                            this.TriggerMethodId = ((PropertyState<NodeId>)(replacement));
                        }
                    }
                    instance = this.TriggerMethodId;
                    break;
                }

                case "InputArguments": {
                    if ((createOrReplace && (this.InputArguments == null))) {
                        if ((replacement == null)) {
                            this.InputArguments = new PropertyState<object[]>(this);
                        }
                        else {
                            this.InputArguments = ((PropertyState<object[]>)(replacement));
                        }
                    }
                    instance = this.InputArguments;
                    break;
                }

                case "HashAlgorithm": {
                    if ((createOrReplace && (this.HashAlgorithm == null))) {
                        if ((replacement == null)) {
                            this.HashAlgorithm = new PropertyState<string>(this);
                        }
                        else {
                            this.HashAlgorithm = ((PropertyState<string>)(replacement));
                        }
                    }
                    instance = this.HashAlgorithm;
                    break;
                }

                case "CompressStrategy": {
                    if ((createOrReplace && (this.CompressStrategy == null))) {
                        if ((replacement == null)) {
                            this.CompressStrategy = new PropertyState<CompressionStrategy>(this);
                        }
                        else {
                            this.CompressStrategy = ((PropertyState<CompressionStrategy>)(replacement));
                        }
                    }
                    instance = this.CompressStrategy;
                    break;
                }

                case "ChunkSize": {
                    if ((createOrReplace && (this.ChunkSize == null))) {
                        if ((replacement == null)) {
                            this.ChunkSize = new PropertyState<int>(this);
                        }
                        else {
                            this.ChunkSize = ((PropertyState<int>)(replacement));
                        }
                    }
                    instance = this.ChunkSize;
                    break;
                }

                case "TriggerInterval": {
                    if ((createOrReplace && (this.TriggerInterval == null))) {
                        if ((replacement == null)) {
                            this.TriggerInterval = new PropertyState<double>(this);
                        }
                        else {
                            this.TriggerInterval = ((PropertyState<double>)(replacement));
                        }
                    }
                    instance = this.TriggerInterval;
                    break;
                }

                case "RetryCount": {
                    if ((createOrReplace && (this.RetryCount == null))) {
                        if ((replacement == null)) {
                            this.RetryCount = new PropertyState<int>(this);
                        }
                        else {
                            this.RetryCount = ((PropertyState<int>)(replacement));
                        }
                    }
                    instance = this.RetryCount;
                    break;
                }

                case "RetryDelay": {
                    if ((createOrReplace && (this.RetryDelay == null))) {
                        if ((replacement == null)) {
                            this.RetryDelay = new PropertyState<double>(this);
                        }
                        else {
                            this.RetryDelay = ((PropertyState<double>)(replacement));
                        }
                    }
                    instance = this.RetryDelay;
                    break;
                }

                case "DeleteAfterTransfer": {
                    if ((createOrReplace && (this.DeleteAfterTransfer == null))) {
                        if ((replacement == null)) {
                            this.DeleteAfterTransfer = new PropertyState<bool>(this);
                        }
                        else {
                            this.DeleteAfterTransfer = ((PropertyState<bool>)(replacement));
                        }
                    }
                    instance = this.DeleteAfterTransfer;
                    break;
                }
            }
            if ((instance != null)) {
                return instance;
            }
            return base.FindChild(context, browseName, createOrReplace, replacement);
        }
        #endregion
        
        #region Private Fields
        private const string InputArguments_InitializationString = "AgAAAB4AAABodHRwOi8va3VrYS5jb20vVUEvTWFuYWdlbWVudC8fAAAAaHR0cDovL29wY2ZvdW5kYXRpb24ub3JnL1VBL0RJL/////83YIkKAgAAAAEADgAAAElucHV0QXJndW1lbnRzAQELPAMAAAAAmgAAAEFycmF5IG9mIHRo" +
            "ZSBUcmlnZ2VyTWV0aG9kcyBpbnB1dCBhcmd1bWVudHMuIFRoZSBudW1iZXIgYW5kIHRoZSBEYXRhVHlwZSBvZiB0aGUgYXJndW1lbnRzIG11c3QgZXhhY3RseSBtYXRjaCB0aGUgSW5wdX" +
            "RBcmd1bWVudHMgZGVjbGFyYXRpb24gb2YgdGhlIG1ldGhvZC4ALgBECzwAAAAYAQAAAAEAAAAAAAAAAQH////" +
            "/AAAAAA==";
        
        private const string InitializationString = "AgAAAB4AAABodHRwOi8va3VrYS5jb20vVUEvTWFuYWdlbWVudC8fAAAAaHR0cDovL29wY2ZvdW5kYXRpb24ub3JnL1VBL0RJL/////8EYIACAQAAAAEAIwAAAFB1Ymxpc2hlZFRyaWdnZXJlZEZpbGVzVHlwZUluc3RhbmNlAQFPBAEBTwRPBAAA/////wwAAAAVYIkKAgAAAAAAFAAAAENvbmZpZ3VyYXRpb25WZXJzaW9uAQEAPAAuAEQAPAAAAQABOf////8BAf////8AAAAAFWCJCgIAAAAAAA8AAABEYXRhU2V0TWV0YURhdGEBAQE8AC4ARAE8AAABALs4/////wEB/////wAAAAA1YIkKAgAAAAEADgAAAFN0YXRlTWFjaGluZUlkAQEJPAMAAAAAIgAAAE5vZGVJZCBvZiB0aGUgU3RhdGVNYWNoaW5lIG9iamVjdC4ALgBECTwAAAAR/////wEB/////wAAAAA1YIkKAgAAAAEADwAAAFRyaWdnZXJNZXRob2RJZAEBCjwDAAAAAD0AAABOb2RlSWQgb2YgdGhlIE1ldGhvZCB0byBjYWxsIGZvciB0cmlnZ2VyIHRoZSBkYXRhIGdlbmVyYXRpb24uAC4ARAo8AAAAEf////8BAf////8AAAAAN2CJCgIAAAABAA4AAABJbnB1dEFyZ3VtZW50cwEBCzwDAAAAAJoAAABBcnJheSBvZiB0aGUgVHJpZ2dlck1ldGhvZHMgaW5wdXQgYXJndW1lbnRzLiBUaGUgbnVtYmVyIGFuZCB0aGUgRGF0YVR5cGUgb2YgdGhlIGFyZ3VtZW50cyBtdXN0IGV4YWN0bHkgbWF0Y2ggdGhlIElucHV0QXJndW1lbnRzIGRlY2xhcmF0aW9uIG9mIHRoZSBtZXRob2QuAC4ARAs8AAAAGAEAAAABAAAAAAAAAAEB/////wAAAAAVYIkKAgAAAAEADQAAAEhhc2hBbGdvcml0aG0BAQw8AC4ARAw8AAAADP////8BAf////8AAAAAFWCJCgIAAAABABAAAABDb21wcmVzc1N0cmF0ZWd5AQENPAAuAEQNPAAAAQFXPf////8BAf////8AAAAAFWCJCgIAAAABAAkAAABDaHVua1NpemUBAQ48AC4ARA48AAAABv////8BAf////8AAAAANWCJCgIAAAABAA8AAABUcmlnZ2VySW50ZXJ2YWwBAQ88AwAAAABKAQAASW50ZXJ2YWwgYmV0d2VlbiB0d28gY2FsbHMgb2YgdGhlIHRyaWdnZXIgbWV0aG9kIGluIG1pbGxpc2Vjb25kcy4gVGhlIHZlcnkgZmlyc3QgY2FsbCBpcyBhcyBlYXJseSBhcyBwb3NzaWJsZS4gCiAgICAgICAgICBUaGUgbGFzdCB0cmlnZ2VyIHRpbWUgaXMgc3RvcmVkIGFuZCB0YWtlbiBpbnRvIGFjY291bnQgZm9yIGEgcmVzdGFydCBvZiB0aGUgcHVibGlzaGVyLgogICAgICAgICAgVGhlIGludGVydmFsIGRlZmluZXMgdGhlIGRpc3RhbmNlIGJldHdlZW4gdHdvIHRyaWdnZXIgY2FsbHMsIHJlZ2FyZGxlc3Mgb2YgaG93IGxvbmcgaXQgdGFrZXMgdG8gZ2V0IHRoZSByZXN1bHQuAC4ARA88AAAAC/////8BAf////8AAAAANWCJCgIAAAABAAoAAABSZXRyeUNvdW50AQEQPAMAAAAAlQAAAElmIHRoZSB0cmlnZ2VyIG1ldGhvZCByZXR1cm5zIGFuIGVycm9yIGNvbmRpdGlvbiwgdGhlIGNhbGwgY2FuIGJlIHJlcGVhdGVkIHNldmVyYWwgdGltZXMuIFJldHJ5Q291bnQgc3BlY2lmaWVzIGhvdyBvZnRlbiB0aGUgY2FsbCBzaG91bGQgYmUgcmVwZWF0ZWQuAC4ARBA8AAAABv////8BAf////8AAAAANWCJCgIAAAABAAoAAABSZXRyeURlbGF5AQERPAMAAAAAlAAAAFJldHJ5RGVsYXkgaXMgdGhlIGRlbGF5IGluIG1pbGxpc2Vjb25kcyBhZnRlciBhbiBlcnJvciBiZWZvcmUgYW5vdGhlciBhdHRlbXB0IGlzIHN0YXJ0ZWQuIFRoZXJlIGlzIG5vIHdhaXRpbmcgZm9yIHZhbHVlcyBsZXNzIHRoYW4gb3IgZXF1YWwgdG8gemVyby4ALgBEETwAAAAL/////wEB/////wAAAAA1YIkKAgAAAAEAEwAAAERlbGV0ZUFmdGVyVHJhbnNmZXIBARI8AwAAAABHAAAASW5kaWNhdGVzIGlmIHRoZSByZXN1bHQgZmlsZSBzaG91bGQgYmUgZGVsZXRlZCBhZnRlciB0aGUgZmlsZSB0cmFuc2Zlci4ALgBEEjwAAAAB/////wEB/////wAAAAA=";
        
        private PropertyState<NodeId> m_stateMachineId;
        
        private PropertyState<NodeId> m_triggerMethodId;
        
        private PropertyState<object[]> m_inputArguments;
        
        private PropertyState<string> m_hashAlgorithm;
        
        private PropertyState<CompressionStrategy> m_compressStrategy;
        
        private PropertyState<int> m_chunkSize;
        
        private PropertyState<double> m_triggerInterval;
        
        private PropertyState<int> m_retryCount;
        
        private PropertyState<double> m_retryDelay;
        
        private PropertyState<bool> m_deleteAfterTransfer;
        #endregion
    }
    
    /// <summary>
    ///  The base type information for a File transfer service location.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public class FileLocationState : FolderState {
        
        #region Constructors
        /// <remarks />
        public FileLocationState(NodeState parent) : 
                base(parent) {
        }
        #endregion
        
        #region IStateInstance Members
        /// <remarks />
        protected override NodeId GetDefaultTypeDefinitionId(NamespaceTable namespaceUris) {
            return Opc.Ua.NodeId.Create(Landalia.UaLandaliaManagement.Objects.ObjectTypes.FileLocationType, Landalia.UaLandaliaManagement.Namespaces.UaLandaliaManagement, namespaceUris);
        }
        
        /// <remarks />
        protected override void Initialize(ISystemContext context) {
            Initialize(context, InitializationString);
            InitializeOptionalChildren(context);
        }
        
        /// <remarks />
        protected override void Initialize(ISystemContext context, NodeState source) {
            InitializeOptionalChildren(context);
            base.Initialize(context, source);
        }
        
        /// <remarks />
        protected override void InitializeOptionalChildren(ISystemContext context) {
            base.InitializeOptionalChildren(context);
        }
        #endregion

        #region Public Properties
        /// <remarks />
        public AddFileLocationByPathMethodState AddFileLocationByPath {
            get {
                return this.m_addFileLocationByPathMethod;
            }
            
            set {
                if ((this.m_addFileLocationByPathMethod != value)) {
                    this.ChangeMasks |= NodeStateChangeMasks.Children;
                }
                this.m_addFileLocationByPathMethod = value;
            }
        }
        
        /// <remarks />
        public AddFileLocationByNodeIdMethodState AddFileLocationByNodeId {
            get {
                return this.m_addFileLocationByNodeIdMethod;
            }
            
            set {
                if ((this.m_addFileLocationByNodeIdMethod != value)) {
                    this.ChangeMasks |= NodeStateChangeMasks.Children;
                }
                this.m_addFileLocationByNodeIdMethod = value;
            }
        }
        
        /// <remarks />
        public DeleteFileLocationMethodState DeleteFileLocation {
            get {
                return this.m_deleteFileLocationMethod;
            }
            
            set {
                if ((this.m_deleteFileLocationMethod != value)) {
                    this.ChangeMasks |= NodeStateChangeMasks.Children;
                }
                this.m_deleteFileLocationMethod = value;
            }
        }
        #endregion
        
        #region Overridden Methods
        /// <remarks />
        public override void GetChildren(ISystemContext context, IList<BaseInstanceState> children) {
            if ((this.m_addFileLocationByPathMethod != null)) {
                children.Add(this.m_addFileLocationByPathMethod);
            }
            
            if ((this.m_addFileLocationByNodeIdMethod != null)) {
                children.Add(this.m_addFileLocationByNodeIdMethod);
            }
            
            if ((this.m_deleteFileLocationMethod != null)) {
                children.Add(this.m_deleteFileLocationMethod);
            }
            
            base.GetChildren(context, children);
        }
        
        /// <remarks />
        protected override BaseInstanceState FindChild(ISystemContext context, QualifiedName browseName, bool createOrReplace, BaseInstanceState replacement) {
            if (QualifiedName.IsNull(browseName)) {
                return null;
            }
            BaseInstanceState instance = null;
            switch (browseName.Name) {
                case "AddFileLocationByPath": {
                    if ((createOrReplace && (this.AddFileLocationByPath == null))) {
                        if ((replacement == null)) {
                            this.AddFileLocationByPath = new AddFileLocationByPathMethodState(this);
                        }
                        else {
                            this.AddFileLocationByPath = ((AddFileLocationByPathMethodState)(replacement));
                        }
                    }
                    instance = this.AddFileLocationByPath;
                    break;
                }

                case "AddFileLocationByNodeId": {
                    if ((createOrReplace && (this.AddFileLocationByNodeId == null))) {
                        if ((replacement == null)) {
                            this.AddFileLocationByNodeId = new AddFileLocationByNodeIdMethodState(this);
                        }
                        else {
                            this.AddFileLocationByNodeId = ((AddFileLocationByNodeIdMethodState)(replacement));
                        }
                    }
                    instance = this.AddFileLocationByNodeId;
                    break;
                }

                case "DeleteFileLocation": {
                    if ((createOrReplace && (this.DeleteFileLocation == null))) {
                        if ((replacement == null)) {
                            this.DeleteFileLocation = new DeleteFileLocationMethodState(this);
                        }
                        else {
                            this.DeleteFileLocation = ((DeleteFileLocationMethodState)(replacement));
                        }
                    }
                    instance = this.DeleteFileLocation;
                    break;
                }
            }
            if ((instance != null)) {
                return instance;
            }
            return base.FindChild(context, browseName, createOrReplace, replacement);
        }
        #endregion
        
        #region Private Fields
        private const string InitializationString = "AgAAAB4AAABodHRwOi8va3VrYS5jb20vVUEvTWFuYWdlbWVudC8fAAAAaHR0cDovL29wY2ZvdW5kYXRpb24ub3JnL1VBL0RJL/////8EYIACAQAAAAEAGAAAAEZpbGVMb2NhdGlvblR5cGVJbnN0YW5jZQEB7QMBAe0D7QMAAP////8DAAAAJGGCCgQAAAABABUAAABBZGRGaWxlTG9jYXRpb25CeVBhdGgBARQ8AwAAAABRAAAARGVj" +
            "bGFyYXRpb24gb2YgdGhlICJBZGRGaWxlTG9jYXRpb25CeVBhdGhUeXBlIiBtZXRob2QgdG8gYWRkIGEgbmV3IGZpbGUgbG9jYXRpb24uAC8BARQ8FDwAAAEB" +
            "/////wEAAAAXYKkKAgAAAAAADgAAAElucHV0QXJndW1lbnRzAQEVPAAuAEQVPAAAlgQAAAABACoBAUsAAAAMAAAATG9jYXRpb25OYW1lAAz/////AAAAAAMA" +
            "AAAAKAAAAFVzZXIgZGVmaW5lZCBuYW1lIGZvciB0aGUgZmlsZSBsb2NhdGlvbi4BACoBAWQAAAAEAAAAUGF0aAAM/////wAAAAADAAAAAEkAAABUaGUg" +
            "cGF0aCB0byB0aGUgZmlsZSBkaXJlY3RvcnkuIEl0IG11c3QgdGFrZSB0aGUgZm9ybSAiZmlsZTovL2hvc3QvcGF0aCIuAQAqAQFRAAAACAAAAFVzZXJO" +
            "YW1lAAz/////AAAAAAMAAAAAMgAAAFRoZSBVc2VyTmFtZSB1c2VkIHRvIGxvZyBpbiB0byB0aGUgZmlsZSBkaXJlY3RvcnkuAQAqAQFRAAAACAAAAFBh" +
            "c3N3b3JkAAz/////AAAAAAMAAAAAMgAAAFRoZSBQYXNzd29yZCB1c2VkIHRvIGxvZyBpbiB0byB0aGUgZmlsZSBkaXJlY3RvcnkuAQAoAQEAAAABAAAA" +
            "AAAAAAEB/////wAAAAAkYYIKBAAAAAEAFwAAAEFkZEZpbGVMb2NhdGlvbkJ5Tm9kZUlkAQEXPAMAAAAATwAAAERlY2xhcmF0aW9uIG9mIHRoZSAiQWRkRmls" +
            "ZUxvY2F0aW9uQnlOb2RlSWQiIG1ldGhvZCB0byBhZGQgYSBuZXcgZmlsZSBsb2NhdGlvbi4ALwEBFzwXPAAAAQH/////AQAAABdgqQoCAAAAAAAOAAAASW5w" +
            "dXRBcmd1bWVudHMBARg8AC4ARBg8AACWBAAAAAEAKgEBSwAAAAwAAABMb2NhdGlvbk5hbWUADP////8AAAAAAwAAAAAoAAAAVXNlciBkZWZpbmVkIG5hbWUg" +
            "Zm9yIHRoZSBmaWxlIGxvY2F0aW9uLgEAKgEBrwAAABEAAABOb2RlV2l0aFBhdGhWYWx1ZQAR/////wAAAAADAAAAAIcAAABBIE5vZGVJZCBvZiBhIFZhcmlh" +
            "YmxlTm9kZSB3aXRoIERhdGFUeXBlIHN0cmluZyB0aGF0IGNvbnRhaW5zIHRoZSBwYXRoIHRvIHRoZSBmaWxlIGRpcmVjdG9yeS4gSXQgbXVzdCB0YWtlIHRo" +
            "ZSBmb3JtICJmaWxlOi8vaG9zdC9wYXRoIi4BACoBAVEAAAAIAAAAVXNlck5hbWUADP////8AAAAAAwAAAAAyAAAAVGhlIFVzZXJOYW1lIHVzZWQgdG8gbG9n" +
            "IGluIHRvIHRoZSBmaWxlIGRpcmVjdG9yeS4BACoBAVEAAAAIAAAAUGFzc3dvcmQADP////8AAAAAAwAAAAAyAAAAVGhlIFBhc3N3b3JkIHVzZWQgdG8gbG9n" +
            "IGluIHRvIHRoZSBmaWxlIGRpcmVjdG9yeS4BACgBAQAAAAEAAAAAAAAAAQH/////AAAAACRhggoEAAAAAQASAAAARGVsZXRlRmlsZUxvY2F0aW9uAQEaPAMA" +
            "AAAASQAAAERlY2xhcmF0aW9uIG9mIHRoZSAiRGVsZXRlRmlsZUxvY2F0aW9uIiBtZXRob2QgdG8gZGVsZXRlIGEgZmlsZSBsb2NhdGlvbi4ALwEBGjwaPAAA" +
            "AQH/////AQAAABdgqQoCAAAAAAAOAAAASW5wdXRBcmd1bWVudHMBARs8AC4ARBs8AACWAQAAAAEAKgEBSwAAAAwAAABMb2NhdGlvbk5hbWUADP////8AAAAA" +
            "AwAAAAAoAAAAVGhlIG5hbWUgb2YgdGhlIGZpbGUgbG9jYXRpb24gdG8gZGVsZXRlLgEAKAEBAAAAAQAAAAAAAAABAf////8AAAAA";
            
            private AddFileLocationByPathMethodState m_addFileLocationByPathMethod;
            
            private AddFileLocationByNodeIdMethodState m_addFileLocationByNodeIdMethod;
            
            private DeleteFileLocationMethodState m_deleteFileLocationMethod;
            #endregion
    }
    
    #region AddFileLocationByPathMethodState Class
    #if (!OPCUA_EXCLUDE_AddFileLocationByPathMethodState)
        /// <remarks />
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Opc.Ua.ModelCompiler", "1.0.0.0")]
        public class AddFileLocationByPathMethodState : MethodState {
            
            #region Constructors
            /// <remarks />
            public AddFileLocationByPathMethodState(NodeState parent) : 
                    base(parent) {
            }
            #endregion
            
            #region Private Fields
            private const string InitializationString = "AgAAAB4AAABodHRwOi8va3VrYS5jb20vVUEvTWFuYWdlbWVudC8fAAAAaHR0cDovL29wY2ZvdW5kYXRpb24ub3JnL1VBL0RJL/////8kYYIKBAAAAAEAGQAAAEFkZEZpbGVMb2NhdGlvbkJ5UGF0aFR5cGUBAR08AwAAAABRAAAARGVjbGFyYXRpb24gb2YgdGhlICJBZGRGaWxlTG9jYXRpb25CeVBhdGhUeXBlIiBtZXRob2QgdG8gYWRkIGEgbmV3IGZpbGUgbG9jYXRpb24uAC8BAR08HTwAAAEB/////wEAAAAXYKkKAgAAAAAADgAAAElucHV0QXJndW1lbnRzAQEePAAuAEQePAAAlgQAAAABACoBAUsAAAAMAAAATG9jYXRpb25OYW1lAAz/////AAAAAAMAAAAAKAAAAFVzZXIgZGVmaW5lZCBuYW1lIGZvciB0aGUgZmlsZSBsb2NhdGlvbi4BACoBAWQAAAAEAAAAUGF0aAAM/////wAAAAADAAAAAEkAAABUaGUgcGF0aCB0byB0aGUgZmlsZSBkaXJlY3RvcnkuIEl0IG11c3QgdGFrZSB0aGUgZm9ybSAiZmlsZTovL2hvc3QvcGF0aCIuAQAqAQFRAAAACAAAAFVzZXJOYW1lAAz/////AAAAAAMAAAAAMgAAAFRoZSBVc2VyTmFtZSB1c2VkIHRvIGxvZyBpbiB0byB0aGUgZmlsZSBkaXJlY3RvcnkuAQAqAQFRAAAACAAAAFBhc3N3b3JkAAz/////AAAAAAMAAAAAMgAAAFRoZSBQYXNzd29yZCB1c2VkIHRvIGxvZyBpbiB0byB0aGUgZmlsZSBkaXJlY3RvcnkuAQAoAQEAAAABAAAAAAAAAAEB/////wAAAAA=";

	public AddFileLocationByPathMethodStateMethodCallHandler OnCall;
            #endregion
            
            #region Public Methods
            /// <remarks />
            /// <param name="parent"></param>
            public static NodeState Construct(NodeState parent) {
                return new AddFileLocationByPathMethodState(parent);
            }
            
            /// <remarks />
            protected override void Initialize(ISystemContext context) {
                this.Initialize(context, InitializationString);
                this.InitializeOptionalChildren(context);
            }
            
            /// <remarks />
            protected override void InitializeOptionalChildren(ISystemContext context) {
                base.InitializeOptionalChildren(context);
            }

	        /// <summary>
	        /// Invokes the method and returns any output.
	        /// </summary>
	        ///  <param name="_context">The context.</param>
	        /// <param name="_objectId">The object id.</param>
	        /// <param name="_inputArguments">The input arguments.</param>
	        /// <param name="_outputArguments">The output arguments.</param>
	        /// <returns>The call result.</returns>
	        protected override ServiceResult Call(
	            ISystemContext _context,
	            NodeId _objectId,
	            IList<object> _inputArguments,
	            IList<object> _outputArguments)
	        {
		        if (OnCall == null)
		        {
			        return base.Call(_context, _objectId, _inputArguments, _outputArguments);
		        }
		        
		        ServiceResult _result = null;
		
		        // all arguments must be provided.
		        
		        string locationName = (string)_inputArguments[0];
		        string path = (string)_inputArguments[1];
		        string userName = (string)_inputArguments[2];
		        string password = (string)_inputArguments[3];
		
		        if (OnCall != null)
		        {
			        _result = OnCall(_context, this, _objectId, locationName, path, userName, password);
		        }
		
		        return _result;
	        }
            #endregion
        }
    #endif
    #endregion
}
