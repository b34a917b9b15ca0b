using NormeTra.UaBase;

namespace Landalia.UaLandaliaRobotics
{
    #region FileResultStateMachineModel Class
    #if (!OPCUA_EXCLUDE_FileResultStateMachineModel)
    /// <summary>
    /// Stores an instance of the FileResultStateMachineType ObjectType.
    /// </summary>
    [UaTypeDefinition(NodeId=1009, NamespaceUri="http://landalia.com/UA/Robotics/")]
    public class FileResultStateMachineModel : NormeTra.UaServer.FiniteStateMachineModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the object with default values.
        /// </summary>
        public FileResultStateMachineModel() : this(null)
        {
        }
        
        /// <summary>
        /// Initializes the object with specified values.
        /// </summary>
        public FileResultStateMachineModel(FileResultStateMachineModel template) : base(template)
        {   
            if (template != null)
            {
                ResultId = (NormeTra.UaBase.NodeId)((NormeTra.UaBase.NodeId)template.ResultId?.Clone());
            }
        }
        #endregion
        
        #region Public Methods
        #endregion
        
        #region Public Properties
        /// <summary>
        /// A reference to the ResultId.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri="http://landalia.com/UA/Robotics/")]
        public NormeTra.UaBase.NodeId ResultId { get; set; }
        #endregion
        
        #region Private Fields
        #endregion
    }
    #endif
    #endregion
    
    #region KRCDiagStateMachineModel Class
    #if (!OPCUA_EXCLUDE_KRCDiagStateMachineModel)
    /// <summary>
    /// Stores an instance of the KRCDiagStateMachineType ObjectType.
    /// </summary>
    [UaTypeDefinition(NodeId=1007, NamespaceUri="http://landalia.com/UA/Robotics/")]
    public class KRCDiagStateMachineModel : FileResultStateMachineModel, NormeTra.UaServer.IMethodDispatcher
    {
        #region Constructors
        /// <summary>
        /// Initializes the object with default values.
        /// </summary>
        public KRCDiagStateMachineModel() : this(null)
        {
        }
        
        /// <summary>
        /// Initializes the object with specified values.
        /// </summary>
        public KRCDiagStateMachineModel(KRCDiagStateMachineModel template) : base(template)
        {   
        }
        #endregion
        
        #region IMethodDispatcher Members
        
        /// <summary>
        /// Returns a dispatcher for the method.
        /// </summary>
        public virtual NormeTra.UaServer.CallMethodEventHandler GetMethodDispatcher(NormeTra.UaServer.RequestContext context, NormeTra.UaBase.NodeId objectId, NormeTra.UaBase.NodeId methodId)
        {
            return DispatchMethod;
        }
        
        /// <summary>
        /// Handles the DispatchMethod requests for the type.
        /// </summary>
        public virtual NormeTra.UaBase.StatusCode DispatchMethod(
            NormeTra.UaServer.RequestContext context,
            NormeTra.UaServer.MethodHandle methodHandle,
            System.Collections.Generic.IList<NormeTra.UaBase.Variant> inputArguments,
            System.Collections.Generic.List<NormeTra.UaBase.StatusCode> inputArgumentResults,
            System.Collections.Generic.List<NormeTra.UaBase.Variant> outputArguments)
        {
            var methods = KRCDiagStateMachineMethods;
            
            if (methods == null)
            {
                methods = this as IKRCDiagStateMachineMethods;
            }
            
            if (methods == null)
            {
                return NormeTra.UaBase.StatusCodes.BadUserAccessDenied;
            }
    
            if (methodHandle.MethodDeclarationId == new NormeTra.UaBase.ExpandedNodeId(15701, @"http://landalia.com/UA/Robotics/").ToNodeId(context.NamespaceUris))
            {
                var result = methods.Start(context, this);
                result.IsGood();
                return result;
            }
    
            return NormeTra.UaBase.StatusCodes.BadMethodInvalid;
        }
        #endregion
        
        #region Public Methods
        #endregion
        
        #region Public Properties
        /// <summary>
        /// A reference to the KRCDiagStateMachineMethods.
        /// </summary>
        public IKRCDiagStateMachineMethods KRCDiagStateMachineMethods { get; set; }
        #endregion
        
        #region Private Fields
        
        #endregion
    }
    #endif
    #endregion
    
    #region TraceStateMachineModel Class
    #if (!OPCUA_EXCLUDE_TraceStateMachineModel)
    /// <summary>
    /// Stores an instance of the TraceStateMachineType ObjectType.
    /// </summary>
    [UaTypeDefinition(NodeId=1008, NamespaceUri="http://landalia.com/UA/Robotics/")]
    public class TraceStateMachineModel : FileResultStateMachineModel, NormeTra.UaServer.IMethodDispatcher
    {
        #region Constructors
        /// <summary>
        /// Initializes the object with default values.
        /// </summary>
        public TraceStateMachineModel() : this(null)
        {
        }
        
        /// <summary>
        /// Initializes the object with specified values.
        /// </summary>
        public TraceStateMachineModel(TraceStateMachineModel template) : base(template)
        {   
            if (template != null)
            {
                Configuration = (string)((string)template.Configuration?.Clone());
                CurrentMode = (string)((string)template.CurrentMode?.Clone());
                DropFolderName = (string)((string)template.DropFolderName?.Clone());
                Name = (string)((string)template.Name?.Clone());
            }
        }
        #endregion
        
        #region IMethodDispatcher Members
        
        /// <summary>
        /// Returns a dispatcher for the method.
        /// </summary>
        public virtual NormeTra.UaServer.CallMethodEventHandler GetMethodDispatcher(NormeTra.UaServer.RequestContext context, NormeTra.UaBase.NodeId objectId, NormeTra.UaBase.NodeId methodId)
        {
            return DispatchMethod;
        }
        
        /// <summary>
        /// Handles the DispatchMethod requests for the type.
        /// </summary>
        public virtual NormeTra.UaBase.StatusCode DispatchMethod(
            NormeTra.UaServer.RequestContext context,
            NormeTra.UaServer.MethodHandle methodHandle,
            System.Collections.Generic.IList<NormeTra.UaBase.Variant> inputArguments,
            System.Collections.Generic.List<NormeTra.UaBase.StatusCode> inputArgumentResults,
            System.Collections.Generic.List<NormeTra.UaBase.Variant> outputArguments)
        {
            var methods = TraceStateMachineMethods;
            
            if (methods == null)
            {
                methods = this as ITraceStateMachineMethods;
            }
            
            if (methods == null)
            {
                return NormeTra.UaBase.StatusCodes.BadUserAccessDenied;
            }
    
            if (methodHandle.MethodDeclarationId == new NormeTra.UaBase.ExpandedNodeId(15738, @"http://landalia.com/UA/Robotics/").ToNodeId(context.NamespaceUris)) 
            {
                var result = methods.Start(context, this, 
                      (string)((inputArguments[0].IsNull)?null:inputArguments[0].ToString()),
                      (string)((inputArguments[1].IsNull)?null:inputArguments[1].ToString()),
                      (string)((inputArguments[2].IsNull)?null:inputArguments[2].ToString()));
                result.IsGood();
                return result;
            }
    
            if (methodHandle.MethodDeclarationId == new NormeTra.UaBase.ExpandedNodeId(15741, @"http://landalia.com/UA/Robotics/").ToNodeId(context.NamespaceUris)) 
            {
                var result = methods.Stop(context, this);
                result.IsGood();
                return result;
            }
    
            if (methodHandle.MethodDeclarationId == new NormeTra.UaBase.ExpandedNodeId(15744, @"http://landalia.com/UA/Robotics/").ToNodeId(context.NamespaceUris)) 
            {
                var result = methods.Trigger(context, this);
                result.IsGood();
                return result;
            }
    
            return NormeTra.UaBase.StatusCodes.BadMethodInvalid;
        }
        #endregion
        
        #region Public Methods
        #endregion
        
        #region Public Properties
        /// <summary>
        /// A reference to the TraceStateMachineMethods.
        /// </summary>
        public ITraceStateMachineMethods TraceStateMachineMethods { get; set; }
        /// <summary>
        /// A reference to the Configuration.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri="http://landalia.com/UA/Robotics/")]
        public string Configuration { get; set; }
        
        /// <summary>
        /// A reference to the CurrentMode.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri="http://landalia.com/UA/Robotics/")]
        public string CurrentMode { get; set; }
        
        /// <summary>
        /// A reference to the DropFolderName.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri="http://landalia.com/UA/Robotics/")]
        public string DropFolderName { get; set; }
        
        /// <summary>
        /// A reference to the Name.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri="http://landalia.com/UA/Robotics/")]
        public string Name { get; set; }
        #endregion
        
        #region Private Fields
        
        #endregion
    }
    #endif
    #endregion
    
    #region NetworkConnectionPointModel Class
    #if (!OPCUA_EXCLUDE_NetworkConnectionPointModel)
    /// <summary>
    /// Stores an instance of the NetworkConnectionPointType ObjectType.
    /// </summary>
    [UaTypeDefinition(NodeId=1012, NamespaceUri="http://landalia.com/UA/Robotics/")]
    public class NetworkConnectionPointModel : OpcFoundation.UaDi.ConnectionPointModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the object with default values.
        /// </summary>
        public NetworkConnectionPointModel() : this(null)
        {
        }
        
        /// <summary>
        /// Initializes the object with specified values.
        /// </summary>
        public NetworkConnectionPointModel(NetworkConnectionPointModel template) : base(template)
        {   
            if (template == null)
            {
                NetworkAddress = new OpcFoundation.UaDi.FunctionalGroupModel();
            }
            else
            {                NetworkAddress = new OpcFoundation.UaDi.FunctionalGroupModel(template.NetworkAddress);
            }
            if (template == null)
            {
                ParameterSet = new NormeTra.UaServer.BaseObjectModel();
            }
            else
            {                ParameterSet = new NormeTra.UaServer.BaseObjectModel(template.ParameterSet);
            }
        }
        #endregion
        
        #region Public Methods
        #endregion
        
        #region Public Properties
        /// <summary>
        /// A reference to the NetworkAddress.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri="http://opcfoundation.org/UA/DI/")]
        public new OpcFoundation.UaDi.FunctionalGroupModel NetworkAddress { get => base.NetworkAddress; set => base.NetworkAddress = value; }
        /// <summary>
        /// A reference to the ParameterSet.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri="http://opcfoundation.org/UA/DI/")]
        public new NormeTra.UaServer.BaseObjectModel ParameterSet { get => base.ParameterSet; set => base.ParameterSet = value; }
        #endregion
        
        #region Private Fields
        #endregion
    }
    #endif
    #endregion
    
    #region IntegrationInfoModel Class
    #if (!OPCUA_EXCLUDE_IntegrationInfoModel)
    /// <summary>
    /// Stores an instance of the IntegrationInfoType ObjectType.
    /// </summary>
    [UaTypeDefinition(NodeId=1003, NamespaceUri="http://landalia.com/UA/Robotics/")]
    public class IntegrationInfoModel : OpcFoundation.UaDi.TopologyElementModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the object with default values.
        /// </summary>
        public IntegrationInfoModel() : this(null)
        {
        }
        
        /// <summary>
        /// Initializes the object with specified values.
        /// </summary>
        public IntegrationInfoModel(IntegrationInfoModel template) : base(template)
        {   
            if (template != null)
            {
                if (template.Name != null)
                {
                    Name = (string)((string)template.Name.Clone());
                }
            }
            if (template == null)
            {
                ParameterSet = new NormeTra.UaServer.BaseObjectModel();
            }
            else
            {                ParameterSet = new NormeTra.UaServer.BaseObjectModel(template.ParameterSet);
            }
        }
        #endregion
        
        #region Public Methods
        #endregion
        
        #region Public Properties
        /// <summary>
        /// A reference to the Name.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri="http://landalia.com/UA/Robotics/")]
        public string Name { get; set; }
        /// <summary>
        /// A reference to the ParameterSet.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri="http://opcfoundation.org/UA/DI/")]
        public new NormeTra.UaServer.BaseObjectModel ParameterSet { get => base.ParameterSet; set => base.ParameterSet = value; }
        #endregion
        
        #region Private Fields
        #endregion
    }
    #endif
    #endregion
    
    #region AcknowledgeableNotificationModel Class
    #if (!OPCUA_EXCLUDE_AcknowledgeableNotificationModel)
    /// <summary>
    /// Stores an instance of the AcknowledgeableNotificationType ObjectType.
    /// </summary>
    [UaTypeDefinition(NodeId=1013, NamespaceUri="http://landalia.com/UA/Robotics/")]
    public class AcknowledgeableNotificationModel : NormeTra.UaServer.AcknowledgeableConditionModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the object with default values.
        /// </summary>
        public AcknowledgeableNotificationModel() : this(null)
        {
        }
        
        /// <summary>
        /// Initializes the object with specified values.
        /// </summary>
        public AcknowledgeableNotificationModel(AcknowledgeableNotificationModel template) : base(template)
        {   
            m_FieldHandles = (template != null)?template.m_FieldHandles:null;
            
            if (template != null)
            {
                BlockReaction = (string)((string)template.BlockReaction?.Clone());
                NotificationCategory = (string)((string)template.NotificationCategory?.Clone());
                NotificationId = (string)((string)template.NotificationId?.Clone());
                Parameter = (string[])((string[])template.Parameter?.Clone());
                StopReaction = (string)((string)template.StopReaction?.Clone());
            }
        }
        #endregion
        
        #region Public Methods
        
        /// <summary>
        /// Updates the message model with the contents of the event.
        /// </summary>
        public override void UpdateEvent(NormeTra.UaServer.GenericEvent e)
        {
            base.UpdateEvent(e);
            
            if (m_FieldHandles == null)
            {
                m_FieldHandles = new FieldHandle();
            }
            
            if (m_FieldHandles.BlockReaction == 0)
            {
                string browsePath = NormeTra.UaBase.AbsoluteName.ToString(new NormeTra.UaBase.AbsoluteName("BlockReaction", "http://landalia.com/UA/Robotics/"), e.Manager.NamespaceUris);
                m_FieldHandles.BlockReaction = e.Manager.CreateFieldHandle(browsePath);
            }
            
            if (e.Manager.IsSubscribed(m_FieldHandles.BlockReaction))
            {
                e.Set(m_FieldHandles.BlockReaction, BlockReaction);
            }
            
            if (m_FieldHandles.NotificationCategory == 0)
            {
                string browsePath = NormeTra.UaBase.AbsoluteName.ToString(new NormeTra.UaBase.AbsoluteName("NotificationCategory", "http://landalia.com/UA/Robotics/"), e.Manager.NamespaceUris);
                m_FieldHandles.NotificationCategory = e.Manager.CreateFieldHandle(browsePath);
            }
            
            if (e.Manager.IsSubscribed(m_FieldHandles.NotificationCategory))
            {
                e.Set(m_FieldHandles.NotificationCategory, NotificationCategory);
            }
            
            if (m_FieldHandles.NotificationId == 0)
            {
                string browsePath = NormeTra.UaBase.AbsoluteName.ToString(new NormeTra.UaBase.AbsoluteName("NotificationId", "http://landalia.com/UA/Robotics/"), e.Manager.NamespaceUris);
                m_FieldHandles.NotificationId = e.Manager.CreateFieldHandle(browsePath);
            }
            
            if (e.Manager.IsSubscribed(m_FieldHandles.NotificationId))
            {
                e.Set(m_FieldHandles.NotificationId, NotificationId);
            }
            
            if (m_FieldHandles.Parameter == 0)
            {
                string browsePath = NormeTra.UaBase.AbsoluteName.ToString(new NormeTra.UaBase.AbsoluteName("Parameter", "http://landalia.com/UA/Robotics/"), e.Manager.NamespaceUris);
                m_FieldHandles.Parameter = e.Manager.CreateFieldHandle(browsePath);
            }
            
            if (e.Manager.IsSubscribed(m_FieldHandles.Parameter))
            {
                e.Set(m_FieldHandles.Parameter, new NormeTra.UaBase.Variant(Parameter));
            }
            
            if (m_FieldHandles.StopReaction == 0)
            {
                string browsePath = NormeTra.UaBase.AbsoluteName.ToString(new NormeTra.UaBase.AbsoluteName("StopReaction", "http://landalia.com/UA/Robotics/"), e.Manager.NamespaceUris);
                m_FieldHandles.StopReaction = e.Manager.CreateFieldHandle(browsePath);
            }
            
            if (e.Manager.IsSubscribed(m_FieldHandles.StopReaction))
            {
                e.Set(m_FieldHandles.StopReaction, StopReaction);
            }
        }
        #endregion
        
        #region Public Properties
        /// <summary>
        /// A reference to the BlockReaction.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri="http://landalia.com/UA/Robotics/")]
        public string BlockReaction { get; set; }
        
        /// <summary>
        /// A reference to the NotificationCategory.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri="http://landalia.com/UA/Robotics/")]
        public string NotificationCategory { get; set; }
        
        /// <summary>
        /// A reference to the NotificationId.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri="http://landalia.com/UA/Robotics/")]
        public string NotificationId { get; set; }
        
        /// <summary>
        /// A reference to the Parameter.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri="http://landalia.com/UA/Robotics/")]
        public string[] Parameter { get; set; }
        
        /// <summary>
        /// A reference to the StopReaction.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri="http://landalia.com/UA/Robotics/")]
        public string StopReaction { get; set; }
        #endregion
        
        #region Private Fields
        private class FieldHandle
        {
            public int BlockReaction;
            public int NotificationCategory;
            public int NotificationId;
            public int Parameter;
            public int StopReaction;
        }
        
        private FieldHandle m_FieldHandles;
        #endregion
    }
    #endif
    #endregion
    
    #region NotificationConditionModel Class
    #if (!OPCUA_EXCLUDE_NotificationConditionModel)
    /// <summary>
    /// Stores an instance of the NotificationConditionType ObjectType.
    /// </summary>
    [UaTypeDefinition(NodeId=1001, NamespaceUri="http://landalia.com/UA/Robotics/")]
    public class NotificationConditionModel : NormeTra.UaServer.ConditionModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the object with default values.
        /// </summary>
        public NotificationConditionModel() : this(null)
        {
        }
        
        /// <summary>
        /// Initializes the object with specified values.
        /// </summary>
        public NotificationConditionModel(NotificationConditionModel template) : base(template)
        {   
            m_FieldHandles = (template != null)?template.m_FieldHandles:null;
            
            if (template != null)
            {
                BlockReaction = (string)((string)template.BlockReaction?.Clone());
                NotificationCategory = (string)((string)template.NotificationCategory?.Clone());
                NotificationId = (string)((string)template.NotificationId?.Clone());
                Parameter = (string[])((string[])template.Parameter?.Clone());
                StopReaction = (string)((string)template.StopReaction?.Clone());
                TranslationKey = (string)((string)template.TranslationKey?.Clone());
            }
        }
        #endregion
        
        #region Public Methods
        
        /// <summary>
        /// Updates the condition model with the contents of the event.
        /// </summary>
        public override void UpdateEvent(NormeTra.UaServer.GenericEvent e)
        {
            base.UpdateEvent(e);
            
            if (m_FieldHandles == null)
            {
                m_FieldHandles = new FieldHandle();
            }
            
            if (m_FieldHandles.BlockReaction == 0)
            {
                string browsePath = NormeTra.UaBase.AbsoluteName.ToString(new NormeTra.UaBase.AbsoluteName("BlockReaction", "http://landalia.com/UA/Robotics/"), e.Manager.NamespaceUris);
                m_FieldHandles.BlockReaction = e.Manager.CreateFieldHandle(browsePath);
            }
            
            if (e.Manager.IsSubscribed(m_FieldHandles.BlockReaction))
            {
                e.Set(m_FieldHandles.BlockReaction, BlockReaction);
            }
            
            if (m_FieldHandles.NotificationCategory == 0)
            {
                string browsePath = NormeTra.UaBase.AbsoluteName.ToString(new NormeTra.UaBase.AbsoluteName("NotificationCategory", "http://landalia.com/UA/Robotics/"), e.Manager.NamespaceUris);
                m_FieldHandles.NotificationCategory = e.Manager.CreateFieldHandle(browsePath);
            }
            
            if (e.Manager.IsSubscribed(m_FieldHandles.NotificationCategory))
            {
                e.Set(m_FieldHandles.NotificationCategory, NotificationCategory);
            }
            
            if (m_FieldHandles.NotificationId == 0)
            {
                string browsePath = NormeTra.UaBase.AbsoluteName.ToString(new NormeTra.UaBase.AbsoluteName("NotificationId", "http://landalia.com/UA/Robotics/"), e.Manager.NamespaceUris);
                m_FieldHandles.NotificationId = e.Manager.CreateFieldHandle(browsePath);
            }
            
            if (e.Manager.IsSubscribed(m_FieldHandles.NotificationId))
            {
                e.Set(m_FieldHandles.NotificationId, NotificationId);
            }
            
            if (m_FieldHandles.Parameter == 0)
            {
                string browsePath = NormeTra.UaBase.AbsoluteName.ToString(new NormeTra.UaBase.AbsoluteName("Parameter", "http://landalia.com/UA/Robotics/"), e.Manager.NamespaceUris);
                m_FieldHandles.Parameter = e.Manager.CreateFieldHandle(browsePath);
            }
            
            if (e.Manager.IsSubscribed(m_FieldHandles.Parameter))
            {
                e.Set(m_FieldHandles.Parameter, new NormeTra.UaBase.Variant(Parameter));
            }
            
            if (m_FieldHandles.StopReaction == 0)
            {
                string browsePath = NormeTra.UaBase.AbsoluteName.ToString(new NormeTra.UaBase.AbsoluteName("StopReaction", "http://landalia.com/UA/Robotics/"), e.Manager.NamespaceUris);
                m_FieldHandles.StopReaction = e.Manager.CreateFieldHandle(browsePath);
            }
            
            if (e.Manager.IsSubscribed(m_FieldHandles.StopReaction))
            {
                e.Set(m_FieldHandles.StopReaction, StopReaction);
            }
            
            if (m_FieldHandles.TranslationKey == 0)
            {
                string browsePath = NormeTra.UaBase.AbsoluteName.ToString(new NormeTra.UaBase.AbsoluteName("TranslationKey", "http://landalia.com/UA/Robotics/"), e.Manager.NamespaceUris);
                m_FieldHandles.TranslationKey = e.Manager.CreateFieldHandle(browsePath);
            }
            
            if (e.Manager.IsSubscribed(m_FieldHandles.TranslationKey))
            {
                e.Set(m_FieldHandles.TranslationKey, TranslationKey);
            }
        }
        
        /// <summary>
        /// Disables the condition.
        /// </summary>
        /// <param name="context">The context.</param>
        public override NormeTra.UaBase.StatusCode Disable(NormeTra.UaServer.RequestContext context)
        {
            var result = base.Disable(context);
            
            if (result.IsGood())
            {
                EnabledState.EffectiveTransitionTime = Time;
            }
            
            return result;
        }
        
        /// <summary>
        /// Enables the condition.
        /// </summary>
        /// <param name="context">The context.</param>
        public override NormeTra.UaBase.StatusCode Enable(NormeTra.UaServer.RequestContext context)
        {
            var result = base.Enable(context);
            
            if (result.IsGood())
            {
                EnabledState.EffectiveTransitionTime = Time;
            }
            
            return result;
        }
        #endregion
        
        #region Public Properties
        /// <summary>
        /// A reference to the BlockReaction.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri="http://landalia.com/UA/Robotics/")]
        public string BlockReaction { get; set; }
        
        /// <summary>
        /// A reference to the NotificationCategory.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri="http://landalia.com/UA/Robotics/")]
        public string NotificationCategory { get; set; }
        
        /// <summary>
        /// A reference to the NotificationId.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri="http://landalia.com/UA/Robotics/")]
        public string NotificationId { get; set; }
        
        /// <summary>
        /// A reference to the Parameter.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri="http://landalia.com/UA/Robotics/")]
        public string[] Parameter { get; set; }
        
        /// <summary>
        /// A reference to the StopReaction.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri="http://landalia.com/UA/Robotics/")]
        public string StopReaction { get; set; }
        
        /// <summary>
        /// A reference to the TranslationKey.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri="http://landalia.com/UA/Robotics/")]
        public string TranslationKey { get; set; }
        #endregion
        
        #region Private Fields
        private class FieldHandle
        {
            public int BlockReaction;
            public int NotificationCategory;
            public int NotificationId;
            public int Parameter;
            public int StopReaction;
            public int TranslationKey;
        }
        
        private FieldHandle m_FieldHandles;
        #endregion
    }
    #endif
    #endregion
    
    #region NotificationModel Class
    #if (!OPCUA_EXCLUDE_NotificationModel)
    /// <summary>
    /// Stores an instance of the NotificationType ObjectType.
    /// </summary>
    [UaTypeDefinition(NodeId=1000, NamespaceUri="http://landalia.com/UA/Robotics/")]
    public class NotificationModel : NormeTra.UaServer.BaseEventModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the object with default values.
        /// </summary>
        public NotificationModel() : this(null)
        {
        }
        
        /// <summary>
        /// Initializes the object with specified values.
        /// </summary>
        public NotificationModel(NotificationModel template) : base(template)
        {   
            m_FieldHandles = (template != null)?template.m_FieldHandles:null;
            
            if (template != null)
            {
                NotificationCategory = (string)((string)template.NotificationCategory?.Clone());
                NotificationId = (string)((string)template.NotificationId?.Clone());
                Parameter = (string[])((string[])template.Parameter?.Clone());
                TranslationKey = (string)((string)template.TranslationKey?.Clone());
            }
        }
        #endregion
        
        #region Public Methods
        
        /// <summary>
        /// Updates the message model with the contents of the event.
        /// </summary>
        public override void UpdateEvent(NormeTra.UaServer.GenericEvent e)
        {
            base.UpdateEvent(e);
            
            if (m_FieldHandles == null)
            {
                m_FieldHandles = new FieldHandle();
            }
            
            if (m_FieldHandles.NotificationCategory == 0)
            {
                string browsePath = NormeTra.UaBase.AbsoluteName.ToString(new NormeTra.UaBase.AbsoluteName("NotificationCategory", "http://landalia.com/UA/Robotics/"), e.Manager.NamespaceUris);
                m_FieldHandles.NotificationCategory = e.Manager.CreateFieldHandle(browsePath);
            }
            
            if (e.Manager.IsSubscribed(m_FieldHandles.NotificationCategory))
            {
                e.Set(m_FieldHandles.NotificationCategory, NotificationCategory);
            }
            
            if (m_FieldHandles.NotificationId == 0)
            {
                string browsePath = NormeTra.UaBase.AbsoluteName.ToString(new NormeTra.UaBase.AbsoluteName("NotificationId", "http://landalia.com/UA/Robotics/"), e.Manager.NamespaceUris);
                m_FieldHandles.NotificationId = e.Manager.CreateFieldHandle(browsePath);
            }
            
            if (e.Manager.IsSubscribed(m_FieldHandles.NotificationId))
            {
                e.Set(m_FieldHandles.NotificationId, NotificationId);
            }
            
            if (m_FieldHandles.Parameter == 0)
            {
                string browsePath = NormeTra.UaBase.AbsoluteName.ToString(new NormeTra.UaBase.AbsoluteName("Parameter", "http://landalia.com/UA/Robotics/"), e.Manager.NamespaceUris);
                m_FieldHandles.Parameter = e.Manager.CreateFieldHandle(browsePath);
            }
            
            if (e.Manager.IsSubscribed(m_FieldHandles.Parameter))
            {
                e.Set(m_FieldHandles.Parameter, new NormeTra.UaBase.Variant(Parameter));
            }
            
            if (m_FieldHandles.TranslationKey == 0)
            {
                string browsePath = NormeTra.UaBase.AbsoluteName.ToString(new NormeTra.UaBase.AbsoluteName("TranslationKey", "http://landalia.com/UA/Robotics/"), e.Manager.NamespaceUris);
                m_FieldHandles.TranslationKey = e.Manager.CreateFieldHandle(browsePath);
            }
            
            if (e.Manager.IsSubscribed(m_FieldHandles.TranslationKey))
            {
                e.Set(m_FieldHandles.TranslationKey, TranslationKey);
            }
        }
        #endregion
        
        #region Public Properties
        /// <summary>
        /// A reference to the NotificationCategory.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri="http://landalia.com/UA/Robotics/")]
        public string NotificationCategory { get; set; }
        
        /// <summary>
        /// A reference to the NotificationId.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri="http://landalia.com/UA/Robotics/")]
        public string NotificationId { get; set; }
        
        /// <summary>
        /// A reference to the Parameter.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri="http://landalia.com/UA/Robotics/")]
        public string[] Parameter { get; set; }
        
        /// <summary>
        /// A reference to the TranslationKey.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri="http://landalia.com/UA/Robotics/")]
        public string TranslationKey { get; set; }
        #endregion
        
        #region Private Fields
        private class FieldHandle
        {
            public int NotificationCategory;
            public int NotificationId;
            public int Parameter;
            public int TranslationKey;
        }
        
        private FieldHandle m_FieldHandles;
        #endregion
    }
    #endif
    #endregion
    
    #region ResultTransitionEventModel Class
    #if (!OPCUA_EXCLUDE_ResultTransitionEventModel)
    /// <summary>
    /// Stores an instance of the ResultTransitionEventType ObjectType.
    /// </summary>
    [UaTypeDefinition(NodeId=1010, NamespaceUri="http://landalia.com/UA/Robotics/")]
    public class ResultTransitionEventModel : NormeTra.UaServer.TransitionEventModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the object with default values.
        /// </summary>
        public ResultTransitionEventModel() : this(null)
        {
        }
        
        /// <summary>
        /// Initializes the object with specified values.
        /// </summary>
        public ResultTransitionEventModel(ResultTransitionEventModel template) : base(template)
        {   
            m_FieldHandles = (template != null)?template.m_FieldHandles:null;
            
            if (template != null)
            {
                ResultId = (NormeTra.UaBase.NodeId)((NormeTra.UaBase.NodeId)template.ResultId?.Clone());
            }
        }
        #endregion
        
        #region Public Methods
        
        /// <summary>
        /// Updates the message model with the contents of the event.
        /// </summary>
        public override void UpdateEvent(NormeTra.UaServer.GenericEvent e)
        {
            base.UpdateEvent(e);
            
            if (m_FieldHandles == null)
            {
                m_FieldHandles = new FieldHandle();
            }
            
            if (m_FieldHandles.ResultId == 0)
            {
                string browsePath = NormeTra.UaBase.AbsoluteName.ToString(new NormeTra.UaBase.AbsoluteName("ResultId", "http://landalia.com/UA/Robotics/"), e.Manager.NamespaceUris);
                m_FieldHandles.ResultId = e.Manager.CreateFieldHandle(browsePath);
            }
            
            if (e.Manager.IsSubscribed(m_FieldHandles.ResultId))
            {
                e.Set(m_FieldHandles.ResultId, ResultId);
            }
        }
        #endregion
        
        #region Public Properties
        /// <summary>
        /// A reference to the ResultId.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri="http://landalia.com/UA/Robotics/")]
        public NormeTra.UaBase.NodeId ResultId { get; set; }
        #endregion
        
        #region Private Fields
        private class FieldHandle
        {
            public int ResultId;
        }
        
        private FieldHandle m_FieldHandles;
        #endregion
    }
    #endif
    #endregion
    
    #region KRCDiagResultTransitionEventModel Class
    #if (!OPCUA_EXCLUDE_KRCDiagResultTransitionEventModel)
    /// <summary>
    /// Stores an instance of the KRCDiagResultTransitionEventType ObjectType.
    /// </summary>
    [UaTypeDefinition(NodeId=1011, NamespaceUri="http://landalia.com/UA/Robotics/")]
    public class KRCDiagResultTransitionEventModel : ResultTransitionEventModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the object with default values.
        /// </summary>
        public KRCDiagResultTransitionEventModel() : this(null)
        {
        }
        
        /// <summary>
        /// Initializes the object with specified values.
        /// </summary>
        public KRCDiagResultTransitionEventModel(KRCDiagResultTransitionEventModel template) : base(template)
        {   
            m_FieldHandles = (template != null)?template.m_FieldHandles:null;
        }
        #endregion
        
        #region Public Methods
        
        /// <summary>
        /// Updates the message model with the contents of the event.
        /// </summary>
        public override void UpdateEvent(NormeTra.UaServer.GenericEvent e)
        {
            base.UpdateEvent(e);
            
            if (m_FieldHandles == null)
            {
                m_FieldHandles = new FieldHandle();
            }
        }
        #endregion
        
        #region Public Properties
        #endregion
        
        #region Private Fields
        private class FieldHandle
        {
        }
        
        private FieldHandle m_FieldHandles;
        #endregion
    }
    #endif
    #endregion
    
    #region TraceResultTransitionEventModel Class
    #if (!OPCUA_EXCLUDE_TraceResultTransitionEventModel)
    /// <summary>
    /// Stores an instance of the TraceResultTransitionEventType ObjectType.
    /// </summary>
    [UaTypeDefinition(NodeId=1002, NamespaceUri="http://landalia.com/UA/Robotics/")]
    public class TraceResultTransitionEventModel : ResultTransitionEventModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the object with default values.
        /// </summary>
        public TraceResultTransitionEventModel() : this(null)
        {
        }
        
        /// <summary>
        /// Initializes the object with specified values.
        /// </summary>
        public TraceResultTransitionEventModel(TraceResultTransitionEventModel template) : base(template)
        {   
            m_FieldHandles = (template != null)?template.m_FieldHandles:null;
        }
        #endregion
        
        #region Public Methods
        
        /// <summary>
        /// Updates the message model with the contents of the event.
        /// </summary>
        public override void UpdateEvent(NormeTra.UaServer.GenericEvent e)
        {
            base.UpdateEvent(e);
            
            if (m_FieldHandles == null)
            {
                m_FieldHandles = new FieldHandle();
            }
        }
        #endregion
        
        #region Public Properties
        #endregion
        
        #region Private Fields
        private class FieldHandle
        {
        }
        
        private FieldHandle m_FieldHandles;
        #endregion
    }
    #endif
    #endregion
}
