/*
 * Models a PLCopen IEC 61131-3 configuration as an OPC UA object with access, configuration,
 * global and diagnostic variable groups, a resource container and a MethodSet child. Its
 * constructors build these children either empty or as copies of a template instance. Calls to
 * Start and Stop go through GetMethodDispatcher to DispatchMethod, which runs them on
 * CtrlConfigurationMethods when that property is set and otherwise on the built-in versions here,
 * which answer BadNotImplemented. SetMethodDispatchers must be called on a node manager to attach
 * this object to the MethodSet child node.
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
    /// Binds the class to type node 1001 in the PLCopen namespace, and each property marked
    /// UaInstanceDeclaration below is one of that type's child components.
    /// </summary>
    [UaTypeDefinition(NodeId = 1001, NamespaceUri = "http://PLCopen.org/OpcUa/IEC61131-3/")]
    public class CtrlConfigurationModel : DeviceModel, ICtrlConfigurationMethods, IMethodDispatcher
    {
        /// <summary>
        /// Runs only when CtrlConfigurationMethods is null or refers to this object, so a client
        /// calling Start gets BadNotImplemented until another implementation is assigned.
        /// </summary>
        public StatusCode MethodSet_Start(
            RequestContext context,
            CtrlConfigurationModel model
        )
        {
			// empty implementation
			return StatusCodes.BadNotImplemented;
		}

        public StatusCode MethodSet_Stop(
            RequestContext context,
            CtrlConfigurationModel model
        )
        {
			// empty implementation
			return StatusCodes.BadNotImplemented;
		}

        /// <summary>
        /// Chains to the template constructor with null, so a new instance gets fresh empty child
        /// groups.
        /// </summary>
        public CtrlConfigurationModel()
        : this(null)

        {        
        }
        
        /// <summary>
        /// Each child is built by passing the template's matching child to that child type's own
        /// constructor, so the new instance holds new child objects instead of the template's
        /// references.
        /// </summary>
        public CtrlConfigurationModel(CtrlConfigurationModel template)
        : base(template)
        
        {
            // On this path MethodSet is not created and stays null.
            if (template == null)
            {
                this.AccessVars = new FunctionalGroupModel();
                this.Configuration = new FunctionalGroupModel();
                this.ConfigVars = new FunctionalGroupModel();
                this.Diagnostic = new FunctionalGroupModel();
                this.GlobalVars = new FunctionalGroupModel();
                this.Resources = new ConfigurableObjectModel();
            }
            
            else
            {
                this.AccessVars = new FunctionalGroupModel(template.AccessVars);
                this.Configuration = new FunctionalGroupModel(template.Configuration);
                this.ConfigVars = new FunctionalGroupModel(template.ConfigVars);
                this.Diagnostic = new FunctionalGroupModel(template.Diagnostic);
                this.GlobalVars = new FunctionalGroupModel(template.GlobalVars);
                // This reads the template's own MethodSet property, which hides the base-class
                // MethodSet. A template without one leaves MethodSet null.
                if (template.MethodSet != null)
                {
	                this.MethodSet = new BaseObjectModel(template.MethodSet);
                }
                this.Resources = new ConfigurableObjectModel(template.Resources);
            }
        }
        
		#region Object Members

        [UaInstanceDeclaration(NamespaceUri = "http://PLCopen.org/OpcUa/IEC61131-3/")]
        public FunctionalGroupModel AccessVars { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://PLCopen.org/OpcUa/IEC61131-3/")]
        public FunctionalGroupModel Configuration { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://PLCopen.org/OpcUa/IEC61131-3/")]
        public FunctionalGroupModel ConfigVars { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://PLCopen.org/OpcUa/IEC61131-3/")]
        public FunctionalGroupModel Diagnostic { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://PLCopen.org/OpcUa/IEC61131-3/")]
        public FunctionalGroupModel GlobalVars { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://PLCopen.org/OpcUa/IEC61131-3/")]
        public BaseObjectModel MethodSet { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://PLCopen.org/OpcUa/IEC61131-3/")]
        public ConfigurableObjectModel Resources { get; set; }

        #endregion

		#region IMethodDispatcher Members
        
        // Defines dispatchers for methods according to the standard OPC UA alternative.

        public virtual CallMethodEventHandler GetMethodDispatcher(
            RequestContext context,
            NodeId objectId,
            NodeId methodId
        )
        {
            // Every object and method id gets the same handler, and the choice between Start and
            // Stop is made inside DispatchMethod by comparing declaration ids.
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
            // Overwrite this instance with the specific implementation of the ICtrlConfigurationMethods, otherwise use this instance.
            var instance = this.CtrlConfigurationMethods ?? this;
            
            if (instance == null)
            {
                return StatusCodes.BadUserAccessDenied;
            }
            
            // The method id is resolved against the request's namespace table, so the match holds
            // whatever index the PLCopen namespace has on this server.
            if (methodHandle.MethodDeclarationId.Equals(MethodIds.CtrlConfigurationType_MethodSet_Start.ToNodeId(context.NamespaceUris)))
            {
                StatusCode result = instance.MethodSet_Start(
                    context,
                    this
                );
                
                result.IsGood();
                return result;
            }
            
            if (methodHandle.MethodDeclarationId.Equals(MethodIds.CtrlConfigurationType_MethodSet_Stop.ToNodeId(context.NamespaceUris)))
            {
                StatusCode result = instance.MethodSet_Stop(
                    context,
                    this
                );
                
                result.IsGood();
                return result;
            }
            
            // Any method id other than Start or Stop ends here; for both handled methods
            // inputArguments are never read and outputArguments never filled.
            return StatusCodes.BadMethodInvalid;
        }
        #endregion

		/// <summary>
		/// Assigning another implementation sends Start and Stop to it, while the model argument it
		/// receives is still this object; leaving it null keeps the built-in versions.
		/// </summary>
		public ICtrlConfigurationMethods CtrlConfigurationMethods { get; set;}

		#region IMethodDispatcher Implementation
        
        public virtual void SetMethodDispatchers(BaseNodeManager nodeManager, NodeId nodeId)
		{
            // Stores this object as user data on the child named MethodSet under nodeId, with the
            // namespace index looked up from the server's table by the PLCopen URI.
            nodeManager.SetChildUserData(
			    nodeId, 
			    new QualifiedName("MethodSet", (ushort)nodeManager.Server.NamespaceUris.IndexOf("http://PLCopen.org/OpcUa/IEC61131-3/")), 
			    this);
		} 
		#endregion
    }
}
