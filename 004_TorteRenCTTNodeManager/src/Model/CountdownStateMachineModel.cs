/*
 * Adds a countdown Value to a finite state machine model and routes calls of its five program
 * methods to a handler. GetMethodDispatcher hands every call to DispatchMethod. DispatchMethod
 * uses the CountdownStateMachineMethods handler, or the model itself if it implements that
 * interface, and matches the called method declaration against five fixed ids.
 */
using System.Collections.Generic;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.CTT.NodeManager.Model
{
	/// <summary>
	/// ObjectType CountdownStateMachineModel (a program state machine whose Value counts down while it runs)
	/// </summary>
	[UaTypeDefinition(NodeId=1007u, NamespaceUri="http://www.normetra.com/DemoServer/")]
	public class CountdownStateMachineModel : FiniteStateMachineModel, IMethodDispatcher
	{
		#region Constructor
		public CountdownStateMachineModel() : this(null)
		{
		}

		/// <summary>
		/// A null template leaves Value at zero; otherwise the countdown value is copied from the
		/// template.
		/// </summary>
		public CountdownStateMachineModel(CountdownStateMachineModel template) : base(template)
		{
			if (template != null)
			{
				this.Value = template.Value;
			}
		}
		#endregion

		#region Public Properties
		[UaInstanceDeclaration(NamespaceUri="http://www.normetra.com/DemoServer/")]
		public uint Value { get; set; }
		#endregion

		#region IMethodDispatcher Members
		public virtual CallMethodEventHandler GetMethodDispatcher(RequestContext context, NodeId objectId, NodeId methodId)
		{
			return DispatchMethod;
		}

		public virtual StatusCode DispatchMethod(
			RequestContext context,
			MethodHandle methodHandle,
			IList<Variant> inputArguments,
			List<StatusCode> inputArgumentResults,
			List<Variant> outputArguments)
		{
			// If no handler is set and the model has no implementation of its own, every call is
			// refused with BadUserAccessDenied.
			ICountdownStateMachineMethods instance = this.CountdownStateMachineMethods ?? this as ICountdownStateMachineMethods;

			if (instance == null)
			{
				return StatusCodes.BadUserAccessDenied;
			}

			// The context must be a ServerContext, or the cast throws. Its namespace table turns
			// each expanded id into a node id for this server before the ids are compared.
			NamespaceTable namespaceUris = ((ServerContext)context).NamespaceUris;
			if (methodHandle.MethodDeclarationId == new ExpandedNodeId(7003u, "http://www.normetra.com/DemoServer/").ToNodeId(namespaceUris))
			{
				return instance.Halt(context, this);
			}
			if (methodHandle.MethodDeclarationId == new ExpandedNodeId(7004u, "http://www.normetra.com/DemoServer/").ToNodeId(namespaceUris))
			{
				return instance.Reset(context, this);
			}
			if (methodHandle.MethodDeclarationId == new ExpandedNodeId(7005u, "http://www.normetra.com/DemoServer/").ToNodeId(namespaceUris))
			{
				return instance.Resume(context, this);
			}
			if (methodHandle.MethodDeclarationId == new ExpandedNodeId(7006u, "http://www.normetra.com/DemoServer/").ToNodeId(namespaceUris))
			{
				return instance.Start(context, this);
			}
			if (methodHandle.MethodDeclarationId == new ExpandedNodeId(7007u, "http://www.normetra.com/DemoServer/").ToNodeId(namespaceUris))
			{
				return instance.Suspend(context, this);
			}
			// A method declaration that matches none of the five ids returns BadMethodInvalid.
			return StatusCodes.BadMethodInvalid;
		}

		// An optional external handler for the program methods; it takes precedence over the model's own implementation.
		public ICountdownStateMachineMethods CountdownStateMachineMethods { get; set; }
		#endregion
	}
}
