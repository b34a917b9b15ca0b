/*
 * Exposes a JSON-backed variable structure in an OPC UA address space and lets clients add and
 * delete its entries at runtime through node methods. StartupInternal supplies default parameters
 * when none are given. GetOrCreateRootNode then looks up the JSON variable source and, if it
 * exists, stores a method dispatcher in the root node's UserData. The dispatcher routes each call
 * by its method declaration id to an add, delete or delete-by-node-id handler. Each handler
 * changes the JSON source first and then creates or removes the matching address-space node
 * through the provider.
 */
using System;
using System.Threading.Tasks;
using JetBrains.Annotations;
using TorteRen.Core.Trace;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.Implementation;
using TorteRen.Framework.SourceProfiles;
using NormeTra.UaBase;
using NormeTra.UaServer;
using ObjectIds = Landalia.UaLandaliaRobotics.ObjectIds;
using MethodIds = Landalia.UaLandaliaRobotics.MethodIds;
using TorteRen.Core.Time;
using System.Collections.Generic;
using System.Linq;

namespace TorteRen.Framework.Components
{
	/// <summary>
	/// The JetBrains attribute tells code analysis that the type is used even though no direct
	/// constructor call appears.
	/// </summary>
	[UsedImplicitly]
    public class CustomerInfoDataSetProvider : InMemoryVariablesStructureProvider
    {
        /// <summary>
        /// All dependencies go to the base unchanged; this subclass keeps no extra state of its
        /// own.
        /// </summary>
        public CustomerInfoDataSetProvider(IDataSourceRepository dataSourceRepository, IClock clock, TelbeliaComponentConfig configuration)
            : base(dataSourceRepository, clock, configuration)
        {
        }

        /// <summary>
        /// Runs the base root creation first and only adds behaviour on top. The dispatcher is
        /// bound to the root node's browse name, which later prefixes every address the add and
        /// delete methods build.
        /// </summary>
        protected override ObjectNode GetOrCreateRootNode(string browseName, ExpandedNodeId parentNodeId)
        {
            // get or create root node
            var node = base.GetOrCreateRootNode(browseName, parentNodeId);

            // get json variable source
            var source = DataSourceRepository.GetVariableSource(JsonDataSetSourceProfile.Instance);
            // With no JSON source registered, the node is still returned, but without a dispatcher
            // set here; only a warning is logged.
            if (source != null)
            {
                // register method dispatcher
                node.UserData = new CustomerInfoMethodDispatcher(NodeManager, this, node.BrowseName.Name, source);
            }
            else
            {
                // The message interpolates the profile instance, so its string form names the
                // missing source.
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning($"The variable source {JsonDataSetSourceProfile.Instance} is not available!");
            }

            // return node
            return node;
        }

        /// <summary>
        /// Configuration is checked before anything else, because the defaults below are built from
        /// it. A non-null defaultParameter is passed through as is and is not merged with these
        /// defaults.
        /// </summary>
        protected override void StartupInternal(TorteRen.Framework.Implementation.StructureParameter defaultParameter)
        {
            // evaluate
            if (Configuration == null)
                throw new ArgumentNullException(nameof(Configuration));

            // set new default configuration parameter
            var parameter = defaultParameter;
            // The defaults are a 200 ms minimum sampling interval, writable variables, and the
            // browse name "CustomerInfo" under the CustomerInfo object. The start path is the JSON
            // address of the same name. DeleteCustomInfoByNodeId later requires deleted entries to
            // lie below this StartPath.
            if (defaultParameter == null)
            {
                // create parameters
                parameter = new VariableStructureParameter(Configuration)
                {
                    MinimumSamplingInterval = TimeSpan.FromMilliseconds(200),
                    Writable = true,
                    StartPath = JsonDataSetSourceProfile.Instance.CreateAddress("CustomerInfo").Uri,
                    BrowseName = "CustomerInfo",
                    ParentNodeId = ObjectIds.DeviceSet_MotionDeviceSystem_CustomerInfo
                };
            }

            // call base
            base.StartupInternal(parameter);
        }

        /// <summary>
        /// Implementation class to dispatch node methods to the appropriate properties and functions
        /// </summary>
        private sealed class CustomerInfoMethodDispatcher : IMethodDispatcher
        {
            /// <summary>
            /// The same source the root node found; every add, lookup and delete in this class goes
            /// through it.
            /// </summary>
            private readonly IVariableSource jsonDataSetSource;
            /// <summary>
            /// The root node's browse name. The validators prefix it to every address, e.g.
            /// "/CustomerInfo/..." with the default parameters.
            /// </summary>
            private readonly string nodeName;
            /// <summary>
            /// Used to create or remove address-space nodes after the source has changed, and to
            /// read StartPath and DisplayName.
            /// </summary>
            private readonly CustomerInfoDataSetProvider structureProvider;

            /// <summary>
            /// Every dependency is required; a null throws at construction rather than failing
            /// later inside a method call.
            /// </summary>
            public CustomerInfoMethodDispatcher(IFrameworkNodeManager nodeManager, CustomerInfoDataSetProvider structureProvider, string node, IVariableSource variableSource)
            {
                // evluate
                this.structureProvider = structureProvider ?? throw new ArgumentNullException(nameof(structureProvider));
                this.nodeName = node ?? throw new ArgumentNullException(nameof(node));
                this.NodeManager = nodeManager ?? throw new ArgumentNullException(nameof(nodeManager));
                this.jsonDataSetSource = variableSource ?? throw new ArgumentNullException(nameof(variableSource));
            }

            /// <summary>
            /// The three method ids are resolved once against this request's namespace table, and
            /// the returned handler then compares each call's MethodDeclarationId with them. Each
            /// handler's task is waited on through Result, so the handler yields a plain status
            /// code. Any other method gets BadMethodInvalid.
            /// </summary>
            CallMethodEventHandler IMethodDispatcher.GetMethodDispatcher(RequestContext requestContext, NodeId objectId, NodeId methodId)
            {
                // preconvert all nodeIds for comparison
                var addNodeId = MethodIds.DeviceSet_MotionDeviceSystem_CustomerInfo_Add.ToNodeId(requestContext.NamespaceUris);
                var deleteNodeId = MethodIds.DeviceSet_MotionDeviceSystem_CustomerInfo_Delete.ToNodeId(requestContext.NamespaceUris);
                var deleteByIdNodeId = MethodIds.DeviceSet_MotionDeviceSystem_CustomerInfo_DeleteByNodeId.ToNodeId(requestContext.NamespaceUris);

                // return method async
                return (context, methodHandle, inputArguments, inputArgumentResults, outputArguments) =>
                {
                    // delegate calls
                    if (methodHandle.MethodDeclarationId.Equals(addNodeId))
                    {
                        // On success the add handler writes the new node's id into
                        // outputArguments[0].
                        return this.AddCustomInfo(inputArguments, inputArgumentResults, outputArguments).Result;
                    }

                    // delegate calls
                    if (methodHandle.MethodDeclarationId.Equals(deleteNodeId))
                    {
                        return this.DeleteCustomInfo(inputArguments, inputArgumentResults).Result;
                    }

                    // delegate calls
                    if (methodHandle.MethodDeclarationId.Equals(deleteByIdNodeId))
                    {
                        return this.DeleteCustomInfoByNodeId(inputArguments, inputArgumentResults).Result;
                    }

                    // unknown method
                    return StatusCodes.BadMethodInvalid;
                };
            }
            
            /// <summary>
            /// Used only by DeleteCustomInfoByNodeId, for the in-memory node lookup and the
            /// server's reverse browse paths.
            /// </summary>
            private IFrameworkNodeManager NodeManager { get; }

            #region methods

            /// <summary>
            /// Returns null both for a null variant and for a value that is not a string, because
            /// of the as cast. Callers therefore treat a wrongly typed argument the same as a
            /// missing one.
            /// </summary>
            private static string GetStringValue(Variant argument)
            {
                if (!argument.IsNull)
                    return argument.Value as string;
                return null;
            }

            /// <summary>
            /// Validates the arguments into a JSON address, adds the variable to the source,
            /// creates the matching node through the provider and returns its NodeId. Validation
            /// failures arrive as StatusException and are returned as their own status.
            /// NotImplementedException maps to BadNotImplemented and anything else to
            /// BadInternalError; both are logged and none propagate.
            /// </summary>
            private async Task<StatusCode> AddCustomInfo(IList<Variant> inputArguments, IList<StatusCode> inputArgumentsResults, IList<Variant> outputArguments)
            {
                try
                {
                    // validate arguments
                    string value;
                    var address = ValidateAddArguments(inputArguments, inputArgumentsResults, out value);

                    // try to add value
                    var result = await this.jsonDataSetSource.AddVariable(address, value);
                    // A null result means the source added nothing, so no node is created.
                    if (result == null)
                    {
                        return StatusCodes.BadInternalError;
                    }

                    // create new node
                    var newNode = this.structureProvider.CreateNode(result);

                    // add variant result
                    outputArguments[0] = new Variant(newNode.NodeId);

                    // created
                    return StatusCodes.Good;
                }
                catch (StatusException statusException)
                {
                    // return status
                    return statusException.StatusCode;
                }
                catch(System.NotImplementedException nie)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(nie, $"Can not add variable to structure provider: {this.structureProvider.DisplayName}!");
                    return StatusCodes.BadNotImplemented;
                }
                catch (Exception e)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(e, $"Can not add variable to structure provider: {this.structureProvider.DisplayName}!");
                    return StatusCodes.BadInternalError;
                }
            }

            /// <summary>
            /// Validates the arguments into an address, looks it up, and deletes it as a variable
            /// or a folder depending on its type. The provider's DeleteNode status becomes the call
            /// result. Unlike AddCustomInfo, non-status exceptions are logged and rethrown wrapped
            /// in a StatusException rather than returned.
            /// </summary>
            private async Task<StatusCode> DeleteCustomInfo(IList<Variant> inputArguments, IList<StatusCode> inputArgumentResults)
			{
				try
				{
                    // validate arguments
                    var address = ValidateDeleteStructureArguments(inputArguments, inputArgumentResults);

                    // get info
                    var dataInfo = this.jsonDataSetSource.Get(address);

					// try to get info
					IDataInfo removedDataInfo = null;
					// If Get returns null or an info that is neither a variable nor a folder,
					// removedDataInfo stays null and the call ends with BadNotFound.
					if (dataInfo is IVariableInfo v)
					{
						// try to delete
						removedDataInfo = await this.jsonDataSetSource.DeleteVariable(v.Address);
                    }
					else if (dataInfo is IFolderInfo f)
					{
						// try to delete
						removedDataInfo = await this.jsonDataSetSource.DeleteFolder(f.Address);
					}

					// evaluate if we found anything
					if (removedDataInfo == null)
					{
						return StatusCodes.BadNotFound;
					}

                    // delete opc ua node by nodeId
                    return this.structureProvider.DeleteNode(removedDataInfo);
                }
				catch (StatusException statusException)
				{
					// return status
					return statusException.StatusCode;
				}
				catch (System.NotImplementedException nie)
				{
					LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error($"DeleteCustomInfo failed: {nie}");
					throw new StatusException(nie, StatusCodes.BadNotImplemented);
				}
				catch (Exception ex)
				{
					LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error($"DeleteCustomInfo failed: {ex}");
					throw new StatusException(ex, StatusCodes.BadInternalError);
				}
			}

			/// <summary>
			/// Deletes by the NodeId of an existing node instead of by path. The node must be an
			/// in-memory InstanceNode with exactly one reverse browse path from the CustomerInfo
			/// object, and its data address must lie below the provider's StartPath. Only then is
			/// the JSON entry removed and, if anything was removed, its node deleted.
			/// </summary>
			private async Task<StatusCode> DeleteCustomInfoByNodeId(IList<Variant> inputArguments, IList<StatusCode> inputArgumentResults)
			{

                // validate arguments
                if (inputArguments[0].IsNull || inputArguments[0].DataType != BuiltInType.NodeId)
                {
                    // The argument must be a non-null NodeId variant; otherwise the argument gets
                    // BadTypeMismatch and the call gets BadInvalidArgument.
                    inputArgumentResults[0] = StatusCodes.BadTypeMismatch;
                    return StatusCodes.BadInvalidArgument;
                }
				
				// get node 
				var node = this.NodeManager.FindInMemoryNode(inputArguments[0].ToNodeId()) as InstanceNode;
				// The lookup also yields null when the node exists but is not an InstanceNode, so
				// both cases report BadNodeIdUnknown.
				if (node == null)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error($"Specified NodeId {inputArguments[0].ToNodeId()} does not exist.");
                    inputArgumentResults[0] = StatusCodes.BadNodeIdUnknown;
                    return StatusCodes.BadNodeIdUnknown;                    
				}

                // get reverse paths
                var paths = this.NodeManager.Server.GetReverseBrowsePaths(ObjectIds.DeviceSet_MotionDeviceSystem_CustomerInfo.ToNodeId(this.NodeManager.Server.NamespaceUris), node.NodeId);

                // evaluate if we found only one path
                if(paths.Count == 0 || paths.Count > 1)
                {
                    // No path means the node is not reachable from the CustomerInfo object.
                    // Several paths are rejected too, because the address below is built from a
                    // single path.
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error($"Specified NodeId {inputArguments[0].ToNodeId()} does not reference to a valid customerInfo node!");
                    inputArgumentResults[0] = StatusCodes.BadInvalidArgument;
                    return StatusCodes.BadInvalidArgument;
                }

                // check if we already have a valid data info
                if (!(node.UserData is IDataInfo info))
                {
                    // create root path
                    var rootPath = $"/{string.Join("/", paths[0].Select(d => d.Name))}";

                    // create address
                    var dataAddress = JsonDataSetSourceProfile.Instance.CreateAddress(rootPath);

                    // and get
                    var possibleNodeInfo = this.jsonDataSetSource.Get(dataAddress);

                    // use info
                    if (possibleNodeInfo != null)
                    {
                        // Used only when the node carries no IDataInfo in UserData. The address is
                        // then rebuilt from the path's segment names, e.g. segments "A" and "B"
                        // give "/A/B", and the JSON source must know that address.
                        info = possibleNodeInfo;
                    }
                    else
                    {
                        // node can not be deleted
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error($"Specified NodeId {inputArguments[0].ToNodeId()} does not reference a valid customerInfo node!");
                        inputArgumentResults[0] = StatusCodes.BadInvalidArgument;
                        return StatusCodes.BadInvalidArgument;
                    }
                }

                // check some things
                var structurePath = this.structureProvider.Parameter.StartPath?.AbsolutePath;
                // A prefix test on the absolute paths. It fails when the provider has no
                // StartPath, so nothing can be deleted without one.
                if (structurePath == null || !info.Address.AbsolutePath.StartsWith(structurePath))
                {
                    // node can not be deleted
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error($"Specified NodeId {inputArguments[0].ToNodeId()} does not reference a valid customer variable! Only variables below {structurePath} are valid!");
                    inputArgumentResults[0] = StatusCodes.BadInvalidArgument;
                    return StatusCodes.BadInvalidArgument;
                }

                // Folders and variables use different delete calls. The node is removed only when
                // the source actually removed something. DeleteNode's status is not used here; the
                // result depends only on whether the source removed an entry.
                try
                {
                    IDataInfo removedDataInfo = null;
                    if (info is IFolderInfo f)
					{
                        // try to delete
                        removedDataInfo = await this.jsonDataSetSource.DeleteFolder(info.Address);
                        if (removedDataInfo != null)
                        {
                            // delete opc ua node by nodeId
                            this.structureProvider.DeleteNode(removedDataInfo);
                        }
                    }
                    else if (info is IVariableInfo v)
					{
                        // try to delete
                        removedDataInfo = await this.jsonDataSetSource.DeleteVariable(info.Address);
                        if (removedDataInfo != null)
                        {
                            // delete opc ua node by nodeId
                            this.structureProvider.DeleteNode(removedDataInfo);
                        }
                    }

					// ok
					return (removedDataInfo != null) ? StatusCodes.Good : StatusCodes.BadNotFound;
                }
                catch (StatusException statusException)
                {
                    // return status
                    return statusException.StatusCode;
                }
                catch (System.NotImplementedException nie)
                {
                    // Same logging and wrapping as in DeleteCustomInfo, so callers see a
                    // StatusException with BadNotImplemented or BadInternalError.
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error($"DeleteCustomInfo failed: {nie}");
                    throw new StatusException(nie, StatusCodes.BadNotImplemented);
                }
                catch (Exception ex)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error($"DeleteCustomInfo failed: {ex}");
                    throw new StatusException(ex, StatusCodes.BadInternalError);
                }
            }

            /// <summary>
            /// Expects the arguments browse path, relative path and value. The browse path is
            /// trimmed of slashes and spaces at both ends and the relative path of whitespace; the
            /// value is kept as is. At least one path is required, the browse path must have no
            /// empty segments, and a relative path and a value must come together. Example:
            /// "/Line1/", "Speed", "5" gives the address "/CustomerInfo/Line1" with relative path
            /// "Speed".
            /// </summary>
            private DataAddress ValidateAddArguments(IList<Variant> inputArguments, IList<StatusCode> inputArgumentResults, out string value)
            {
                // check browse path
                string browsePath = GetStringValue(inputArguments[0])?.Trim('/', ' ');

                // check realtive path
                string relativePath = GetStringValue(inputArguments[1])?.Trim();

                // get value
                value = GetStringValue(inputArguments[2]);

                // evaluate if at least one is available
                if (string.IsNullOrEmpty(browsePath) && string.IsNullOrEmpty(relativePath))
                {
                    inputArgumentResults[0] = StatusCodes.BadInvalidArgument;
                    inputArgumentResults[1] = StatusCodes.BadInvalidArgument;
                    // The per-argument results are set before throwing, so the client can see
                    // which argument failed while the thrown status becomes the call result.
                    throw new StatusException(StatusCodes.BadInvalidArgument);
                }

                // evaluate if browse path contains empty segments
                if (!string.IsNullOrEmpty(browsePath) && browsePath.IndexOf("//", StringComparison.InvariantCulture) > -1)
                {
                    inputArgumentResults[0] = StatusCodes.BadInvalidArgument;
                    throw new StatusException(StatusCodes.BadInvalidArgument);
                }

                // evaluate if value is empty but realtivepath is available
                if (!string.IsNullOrEmpty(relativePath) && string.IsNullOrEmpty(value))
                {
                    // A relative path without a value is rejected and the fault is flagged on the
                    // value argument.
                    inputArgumentResults[2] = StatusCodes.BadInvalidArgument;
                    throw new StatusException(StatusCodes.BadInvalidArgument);
                }

                // evaluate if relativePath is still empty 
                if (string.IsNullOrEmpty(relativePath) && !string.IsNullOrEmpty(value))
                {
                    // A value without a relative path is rejected and the fault is flagged on the
                    // relative path argument.
                    inputArgumentResults[1] = StatusCodes.BadInvalidArgument;
                    throw new StatusException(StatusCodes.BadInvalidArgument);
                }

                // return arguments
                return JsonDataSetSourceProfile.Instance.CreateAddress($"/{this.nodeName}/{browsePath}", relativePath, "");
            }

            /// <summary>
            /// Applies the same emptiness and double-slash checks as the add validator, but trims
            /// nothing and takes no value. With a null relative path the address is built from the
            /// browse path alone, e.g. "Line1" gives "/CustomerInfo/Line1". An empty but non-null
            /// relative path still takes the three-part form.
            /// </summary>
            private DataAddress ValidateDeleteStructureArguments(IList<Variant> inputArguments, IList<StatusCode> inputArgumentResults)
            {
				// get browse path
				String browsePath = GetStringValue(inputArguments[0]);

                // get realtive path
                String relativePath = GetStringValue(inputArguments[1]);

                // throw error if at least one is not available
                if (string.IsNullOrEmpty(browsePath) && string.IsNullOrEmpty(relativePath))
				{
                    inputArgumentResults[0] = StatusCodes.BadInvalidArgument;
                    inputArgumentResults[1] = StatusCodes.BadInvalidArgument;
                    // Both path arguments are flagged because neither one alone was usable.
                    throw new StatusException(StatusCodes.BadInvalidArgument);
                }

                // evaluate if browse path contains empty segments
                if (!string.IsNullOrEmpty(browsePath) && browsePath.IndexOf("//", StringComparison.InvariantCulture) > -1)
                {
                    inputArgumentResults[0] = StatusCodes.BadInvalidArgument;
                    throw new StatusException(StatusCodes.BadInvalidArgument);
                }

                // return realtive address
                if (relativePath == null)
					return JsonDataSetSourceProfile.Instance.CreateAddress($"/{this.nodeName}/{browsePath}");

                // return address with root path
                return JsonDataSetSourceProfile.Instance.CreateAddress($"/{this.nodeName}/{browsePath}", relativePath, "");
            }

            #endregion
        }
    }    
}
