/*
 * Models a PLCopen IEC 61131-3 resource as an OPC UA object holding optional configuration,
 * diagnostic and global variable groups, a MethodSet child, and program and task containers. A new
 * instance creates only empty Programs and Tasks, while a template is copied child by child, with
 * the optional children copied just when the template has them. Start and Stop reach
 * DispatchMethod through GetMethodDispatcher and run on CtrlResourceMethods if set, or on the
 * built-in versions here, which return BadNotImplemented. SetMethodDispatchers attaches this
 * object to the MethodSet child node of a node manager.
 */
using System;
using System.Collections.Generic;
using NormeTra.UaBase;
using NormeTra.UaServer;
using OpcFoundation.UaDi;
using System.CodeDom.Compiler;

namespace TorteRen.ProConOS.PLCopen
{
    /// <summary>
    /// Ties the class to type node 1002 in the PLCopen namespace, with each UaInstanceDeclaration
    /// property below as a child component of that type.
    /// </summary>
    [UaTypeDefinition(NodeId = 1002, NamespaceUri = "http://PLCopen.org/OpcUa/IEC61131-3/")]
    public class CtrlResourceModel : DeviceModel, ICtrlResourceMethods, IMethodDispatcher
    {
        /// <summary>
        /// Used only while CtrlResourceMethods is null or points at this object, so Start answers
        /// BadNotImplemented until another implementation is assigned.
        /// </summary>
        public StatusCode MethodSet_Start(
            RequestContext context,
            CtrlResourceModel model
        )
        {
			// empty implementation
			return StatusCodes.BadNotImplemented;
		}

        public StatusCode MethodSet_Stop(
            RequestContext context,
            CtrlResourceModel model
        )
        {
			// empty implementation
			return StatusCodes.BadNotImplemented;
		}

        /// <summary>
        /// Passes null to the template constructor, which creates only the Programs and Tasks
        /// containers.
        /// </summary>
        public CtrlResourceModel()
        : this(null)

        {        
        }
        
        /// <summary>
        /// Configuration, Diagnostic, GlobalVars and MethodSet are copied only when the template
        /// has them, so a template built without a template leaves all four null in the copy too.
        /// </summary>
        public CtrlResourceModel(CtrlResourceModel template)
        : base(template)

        {
            if (template == null)
            {
                this.Programs = new ConfigurableObjectModel();
                this.Tasks = new ConfigurableObjectModel();
            }
            
            else
            {
                if (template.Configuration != null)
                {
	                this.Configuration = new FunctionalGroupModel(template.Configuration);
                }
                if (template.Diagnostic != null)
                {
	                this.Diagnostic = new FunctionalGroupModel(template.Diagnostic);
                }
                if (template.GlobalVars != null)
                {
	                this.GlobalVars = new FunctionalGroupModel(template.GlobalVars);
                }
                // This reads the MethodSet declared here, which hides the base-class MethodSet.
                if (template.MethodSet != null)
                {
	                this.MethodSet = new BaseObjectModel(template.MethodSet);
                }
                // Programs and Tasks are always rebuilt from the template's containers, which the
                // null-template path always creates.
                this.Programs = new ConfigurableObjectModel(template.Programs);
                this.Tasks = new ConfigurableObjectModel(template.Tasks);
            }
        }
        
		#region Object Members

        [UaInstanceDeclaration(NamespaceUri = "http://PLCopen.org/OpcUa/IEC61131-3/")]
        public FunctionalGroupModel Configuration { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://PLCopen.org/OpcUa/IEC61131-3/")]
        public FunctionalGroupModel Diagnostic { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://PLCopen.org/OpcUa/IEC61131-3/")]
        public FunctionalGroupModel GlobalVars { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://PLCopen.org/OpcUa/IEC61131-3/")]
        public BaseObjectModel MethodSet { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://PLCopen.org/OpcUa/IEC61131-3/")]
        public ConfigurableObjectModel Programs { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://PLCopen.org/OpcUa/IEC61131-3/")]
        public ConfigurableObjectModel Tasks { get; set; }

        #endregion

		#region IMethodDispatcher Members
        
        // Defines dispatchers for methods according to the standard OPC UA alternative.

        public virtual CallMethodEventHandler GetMethodDispatcher(
            RequestContext context,
            NodeId objectId,
            NodeId methodId
        )
        {
            // Returns one handler for any object and method id, leaving the choice between Start
            // and Stop to DispatchMethod.
            return DispatchMethod;
        }
        
        public virtual StatusCode DispatchMethod(
            RequestContext context,
            MethodHandle methodHandle,
            IList<Variant> inputArguments,
            List<StatusCode> inputArgumentResults,
            List<Variant> outputArguments
        )
        {
            // Overwrite this instance with the specific implementation of the ICtrlResourceMethods, otherwise use this instance.
            var instance = this.CtrlResourceMethods ?? this;
            
            if (instance == null)
            {
                return StatusCodes.BadUserAccessDenied;
            }
            
            // Converting with the request's namespace table makes the comparison independent of
            // the index the PLCopen namespace has on this server.
            if (methodHandle.MethodDeclarationId.Equals(MethodIds.CtrlResourceType_MethodSet_Start.ToNodeId(context.NamespaceUris)))
            {
                StatusCode result = instance.MethodSet_Start(
                    context,
                    this
                );
                
                result.IsGood();
                return result;
            }
            
            if (methodHandle.MethodDeclarationId.Equals(MethodIds.CtrlResourceType_MethodSet_Stop.ToNodeId(context.NamespaceUris)))
            {
                StatusCode result = instance.MethodSet_Stop(
                    context,
                    this
                );
                
                result.IsGood();
                return result;
            }
            
            // Reached for any method id other than Start or Stop; inputArguments and
            // outputArguments are not used by either handled method.
            return StatusCodes.BadMethodInvalid;
        }
        #endregion

		/// <summary>
		/// A non-null value takes over Start and Stop while still receiving this object as the
		/// model; null keeps the built-in versions.
		/// </summary>
		public ICtrlResourceMethods CtrlResourceMethods { get; set;}

		#region IMethodDispatcher Implementation
        
        public virtual void SetMethodDispatchers(BaseNodeManager nodeManager, NodeId nodeId)
		{
            // Attaches this object as user data to the MethodSet child of nodeId, its namespace
            // index found by looking up the PLCopen URI in the server's table.
            nodeManager.SetChildUserData(
			    nodeId, 
			    new QualifiedName("MethodSet", (ushort)nodeManager.Server.NamespaceUris.IndexOf("http://PLCopen.org/OpcUa/IEC61131-3/")), 
			    this);
		} 
		#endregion
    }
}
