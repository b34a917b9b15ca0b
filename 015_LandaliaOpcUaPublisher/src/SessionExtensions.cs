/*
 * Extension methods over an OPC UA client session that turn browse paths into node ids, read
 * attribute values, browse references with paging, filter references by type definition, and call
 * methods found by name. Path translation builds each path with GetBrowsePath and sends the whole
 * batch in one TranslateBrowsePath request. CallMethod resolves its object and method through
 * Translate, and SetConnectionStatus in turn relies on CallMethod. Reads funnel into Read, which
 * logs bad results and turns a thrown exception into one BadUnexpectedError value per request. The
 * FindMatching and FindAllMatched overloads all end in Browse and then filter what it returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorteRen.Core.Trace;
using Landalia.OpcUaPublisher.Core.PublishedDataSet;
using Landalia.OpcUaPublisher.Wrapper;
using JetBrains.Annotations;
using NormeTra.UaBase;
using NormeTra.UaClient;

namespace Landalia.OpcUaPublisher
{
  /// <summary>
  /// Stateless: the class holds no fields, so each method works only on the session and the
  /// arguments passed in.
  /// </summary>
  public static class SessionExtensions
  {
    /// <summary>
    /// Resolves each browse path, all starting from the same node, into a BrowsePathResult,
    /// returned in the same order as the paths. For example, paths [A] and [A, B] from root R give
    /// two results, for R/A and R/A/B. A disconnected session yields an empty list with a warning,
    /// not one failed result per path, so callers that index results by path position must check
    /// the count first.
    /// </summary>
    public static IEnumerable<BrowsePathResult> Translate(
      [NotNull] this IOpcSession session,
      [NotNull] NodeId startId,
      [NotNull] params IList<QualifiedName>[] browsePaths)
    {
      if (session == null)
      {
        throw new ArgumentNullException(nameof (session));
      }

      if (startId == null)
      {
        throw new ArgumentNullException(nameof (startId));
      }

      if (browsePaths == null)
      {
        throw new ArgumentNullException(nameof (browsePaths));
      }

      if (session.ConnectionStatus != ServerConnectionStatus.Connected)
      {
        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("Cannot call Translate because session is null or session is not connected.");
        return new List<BrowsePathResult>();
      }

      // An empty params array returns at once, skipping the server round trip.
      if (browsePaths.Length == 0)
      {
        return Array.Empty<BrowsePathResult>();
      }
      // All paths go to the server together in a single TranslateBrowsePath request.
      List<BrowsePath> browsePaths1 = browsePaths.Select(qName => {
                                                           return GetBrowsePath(startId, qName);
                                                         })
                                                 .ToList();

      return session.TranslateBrowsePath(browsePaths1);
    }

    /// <summary>
    /// Translates each path and reduces each result to a single NodeId, leaving null where the
    /// status is not good or there is no target. Because Translate returns nothing when
    /// disconnected, the array is then empty instead of the same length as browsePaths. There are
    /// no null checks here; Translate throws for null arguments.
    /// </summary>
    public static NodeId[] TranslateToNodeId(
      this IOpcSession session,
      NodeId startId,
      params IList<QualifiedName>[] browsePaths)
    {
      return Translate(session, startId, browsePaths)
              .Select(result => {
                        if (!result.StatusCode.IsGood())
                          return null;
                        // Only the first target is kept; any further matches for the same path are
                        // dropped.
                        return result.Targets.FirstOrDefault();
                      })
              .Select(target => {
                        // Targets carry expanded ids, so the session namespace table is needed to
                        // map them to local NodeIds; the null-conditional passes the nulls from
                        // the previous step straight through.
                        return target?.TargetId.ToNodeId(session.NamespaceUris);
                      })
              .ToArray();
    }

    /// <summary>
    /// Applies one relative path to many start nodes, giving one result per start node in input
    /// order, with null where translation failed or found no target. Empty start nodes, an empty
    /// path or a disconnected session all give an empty result.
    /// </summary>
    public static IEnumerable<NodeId> TranslateToNodeId(
      [NotNull] this IOpcSession session,
      [NotNull] IEnumerable<NodeId> startId,
      [NotNull] IList<QualifiedName> browsePath)
    {
      if (session == null)
      {
        throw new ArgumentNullException(nameof (session));
      }

      if (startId == null)
      {
        throw new ArgumentNullException(nameof (startId));
      }

      if (browsePath == null)
      {
        throw new ArgumentNullException(nameof (browsePath));
      }

      if (session.ConnectionStatus != ServerConnectionStatus.Connected)
      {
        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("Cannot call Translate because session is null or session is not connected.");
        return Array.Empty<NodeId>();
      }

      // Materialises the sequence once, reusing it when it is already an array, so it is not
      // enumerated again for the emptiness check and for building the paths.
      NodeId[] nodeIds = startId as NodeId[] ?? startId.ToArray();
      if (!((IEnumerable<NodeId>)nodeIds).Any())
      {
        return Array.Empty<NodeId>();
      }

      // An empty path returns nothing rather than echoing each start node back.
      if (browsePath.Count == 0)
      {
        return Array.Empty<NodeId>();
      }
      List<BrowsePath> browsePaths = nodeIds.Select(id => {
                                                      return GetBrowsePath(id, browsePath);
                                                    })
                                            .ToList();

      // Same reduction as the params overload: the first target of each good result, mapped
      // through the namespace table, otherwise null.
      return session.TranslateBrowsePath(browsePaths)
                    .Select(result => {
                              if (!result.StatusCode.IsGood())
                                return null;
                              return result.Targets.FirstOrDefault();
                            })
                    .Select(target => {
                              return target?.TargetId.ToNodeId(session.NamespaceUris);
                            })
                    .ToArray();
    }

    /// <summary>
    /// Reads a batch of attributes with max age 0 and both source and server timestamps, returning
    /// the server's DataValues. Bad results do not throw; they are logged together and returned as
    /// they are. If the call itself throws, the exception is logged and an array of the same length
    /// is returned with every entry set to BadUnexpectedError, so in that case position i still
    /// lines up with readValueIds[i].
    /// </summary>
    public static DataValue[] Read(
      [NotNull] this IOpcSession session,
      [NotNull] IList<ReadValueId> readValueIds)
    {
      if (session == null)
      {
        throw new ArgumentNullException(nameof (session));
      }

      if (readValueIds == null)
      {
        throw new ArgumentNullException(nameof (readValueIds));
      }

      // An empty list returns an empty array without a server call.
      if (readValueIds.Count == 0)
      {
        return Array.Empty<DataValue>();
      }
      try
      {
        // There is no connection check here; a failure of the call itself is handled by the catch
        // below.
        List<DataValue> datavalues = session.Read(
                                              readValueIds,
                                              0U,
                                              TimestampsToReturn.Both,
                                              new RequestSettings());
        if (datavalues.Any(d => {
                             return d.StatusCode.IsBad();
                           }))
        {
          // Pairs requests and results by position with Zip, so the log names each failing NodeId
          // next to its status; Zip stops at the shorter list if the counts differ.
          string str = string.Join(";", readValueIds.Zip(
                                                       datavalues,
                                                       (id, value) => {
                                                         return new {
                                                                      id,
                                                                      value,
                                                                    };
                                                       })
                                                     .Where(arg => {
                                                              return arg.value.StatusCode.IsBad();
                                                            })
                                                     .Select(arg => {
                                                               return string.Format("Id: {0} - {1}", (object) arg.id.NodeId, (object) arg.value.StatusCode);
                                                             }));
          LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("Reading of some variables failed. Variables: " + str + " ");
        }

        return datavalues.ToArray();
      }
      catch (Exception ex)
      {
        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(
                                                         string.Format(
                                                           "OpcUaClient ReadValue for nodeIds {0} failed: {1}",
                                                           (object) string.Join(
                                                                             ";",
                                                                             readValueIds.Select(d => {
                                                                                                   return string.Format("{0} \n", (object) d.NodeId);
                                                                                                 })),
                                                           (object) ex));
        // One placeholder per request keeps the result aligned with the input: three requests
        // whose read throws give three BadUnexpectedError values.
        return readValueIds.Select(id => {
                                     return new DataValue() {
                                                              StatusCode = StatusCodes.BadUnexpectedError,
                                                            };
                                   })
                           .ToArray();
      }
    }

    /// <summary>
    /// Reads the value of one node through ReadValue and returns it, logging a warning with the
    /// session name when the status is bad. First expects at least one entry; when the read throws,
    /// Read supplies one BadUnexpectedError entry, so that path still has one. A null session is
    /// rejected by ReadValue.
    /// </summary>
    public static DataValue ReadSingleValue(this IOpcSession session, NodeId nodeId)
    {
      DataValue dataValue = session.ReadValue(nodeId).First();
      if (dataValue.StatusCode.IsBad())
      {
        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(
                                                         string.Format(
                                                           "Failed to read {0} with statusCode {1} in session {2}",
                                                           (object) nodeId,
                                                           (object) dataValue.StatusCode,
                                                           (object) session.SessionName));
      }

      return dataValue;
    }

    /// <summary>
    /// Builds one ReadValueId per node with attribute id 13, the Value attribute in OPC UA
    /// numbering, and reads them through Read, so the results carry both timestamps and share its
    /// error handling. An empty array gives an empty result with no server call.
    /// </summary>
    public static DataValue[] ReadValue(
      [NotNull] this IOpcSession session,
      [NotNull] params NodeId[] nodeIds)
    {
      if (session == null)
      {
        throw new ArgumentNullException(nameof (session));
      }

      if (nodeIds == null)
      {
        throw new ArgumentNullException(nameof (nodeIds));
      }
      ReadValueId[] array = nodeIds.Select(id => {
                                             return new ReadValueId() {
                                                                        NodeId = id,
                                                                        AttributeId = 13U,
                                                                      };
                                           })
                                   .ToArray();

      return session.Read(array);
    }

    /// <summary>
    /// Finds an object and a method by name beneath root and invokes the method with the given
    /// arguments, returning the call status. Output arguments and per-argument results are
    /// discarded, so only the overall status reaches the caller.
    /// </summary>
    public static StatusCode CallMethod(
      [NotNull] this IOpcSession session,
      [NotNull] NodeId root,
      [NotNull] QualifiedName methodSource,
      [NotNull] QualifiedName methodName,
      [NotNull] List<Variant> inputArguments)
    {
      if (session == null)
      {
        throw new ArgumentNullException(nameof (session));
      }

      if (root == (NodeId) null)
      {
        throw new ArgumentNullException(nameof (root));
      }

      if (methodSource == (QualifiedName) null)
      {
        throw new ArgumentNullException(nameof (methodSource));
      }

      if (methodName == (QualifiedName) null)
      {
        throw new ArgumentNullException(nameof (methodName));
      }

      if (inputArguments == null)
      {
        throw new ArgumentNullException(nameof (inputArguments));
      }
      // Two paths go out in one request: [methodSource] resolves the object to call on, and
      // [methodSource, methodName] resolves the method beneath it. Result 0 is therefore the
      // object and result 1 the method.
      List<BrowsePathResult> source = session.Translate(
                                                root,
                                                (IList<QualifiedName>) new List<QualifiedName>() {
                                                                                                   methodSource,
                                                                                                 },
                                                (IList<QualifiedName>) new List<QualifiedName>() {
                                                                                                   methodSource,
                                                                                                   methodName,
                                                                                                 })
                                              .ToList();
      // Any count other than two, including the empty list Translate returns for a disconnected
      // session, or any bad status is treated as method not found and returns BadMethodInvalid
      // without calling the server.
      if (source.Count != 2 || source.Any(d => {
                                            return d.StatusCode.IsBad();
                                          }))
      {
        // First logs the identifiers of every target found, with paths separated by ';' and
        // targets within a path by ','.
        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(
                                                         string.Join(
                                                           ";",
                                                           source.Select(d => {
                                                                           return string.Join(
                                                                             ",",
                                                                             d.Targets.Select(a => {
                                                                                                return (object) a.TargetId.Identifier;
                                                                                              }));
                                                                         })) ?? "");
        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(
                                                         string.Format("Method not found. MethodName: {0}, ", (object) methodName) + string.Format(
                                                                                                                                               "methodSource: {0}, root: {1} ",
                                                                                                                                               (object) methodSource,
                                                                                                                                               (object) root) + string.Format(
                                                                                                                                                                              "browsePathResult: {0} ",
                                                                                                                                                                              (object) source.Count) + string.Format(
                                                                                                                                                                                                                     "StatusCode: {0}",
                                                                                                                                                                                                                     (object) source.FirstOrDefault()
                                                                                                                                                                                                                                   ?.StatusCode));
        return StatusCodes.BadMethodInvalid;
      }
      // Takes the first target of each path and maps it to a local NodeId through the namespace
      // table.
      NodeId nodeId1 = source[0].Targets[0].TargetId.ToNodeId(session.NamespaceUris);
      NodeId nodeId2 = source[1].Targets[0].TargetId.ToNodeId(session.NamespaceUris);
      // Logs the session user name with both resolved ids at program-flow level before the call.
      LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                                                       "Session CallMethod() identity: " + session.UserIdentity.UserName + " " + string.Format(
                                                                                                                                          "objectToCall: {0} methodToCall:{1}",
                                                                                                                                          (object) nodeId1,
                                                                                                                                          (object) nodeId2));

      return session.Call(
                   nodeId1,
                   nodeId2,
                   inputArguments,
                   out List<StatusCode> _,
                   out List<Variant> _);
    }

    /// <summary>
    /// Returns every reference of sourceNodeId whose type is referenceTypeId or one of its
    /// subtypes, in the given direction, gathering all continuation pages into one list before
    /// returning.
    /// </summary>
    public static IEnumerable<ReferenceDescription> Browse(
      [NotNull] this IOpcSession session,
      [NotNull] NodeId sourceNodeId,
      [NotNull] NodeId referenceTypeId,
      BrowseDirection browseDirection = BrowseDirection.Forward,
      BrowseResultMask resultMask = BrowseResultMask.All)
    {
      if (session == null)
      {
        throw new ArgumentNullException(nameof (session));
      }

      if (sourceNodeId == (NodeId) null)
      {
        throw new ArgumentNullException(nameof (sourceNodeId));
      }

      if (referenceTypeId == (NodeId) null)
      {
        throw new ArgumentNullException(nameof (referenceTypeId));
      }
      // Caps each request at 100 operations.
      RequestSettings requestSettings = new RequestSettings() {
                                                                MaxOperationsPerRequest = 100U,
                                                              };
      // Node class mask 1 limits targets to Object nodes under OPC UA's node class bits; the
      // result mask is the flags enum cast to its raw value.
      BrowseContext browseContext = new BrowseContext() {
                                                          BrowseDirection = browseDirection,
                                                          ReferenceTypeId = referenceTypeId,
                                                          IncludeSubtypes = true,
                                                          NodeClassMask = 1U,
                                                          ResultMask = (uint) resultMask,
                                                        };
      byte[] continuationPoint;
      List<ReferenceDescription> collection = session.Browse(
                                                        sourceNodeId,
                                                        browseContext,
                                                        requestSettings,
                                                        out continuationPoint);
      // Paging continues while the server hands back a non-empty continuation point; a null or
      // empty point ends the loop, and each page is appended in the order received.
      while (continuationPoint != null && continuationPoint.Length > 0)
      {
        List<ReferenceDescription> referenceDescriptionList = session.BrowseNext(
                                                                       ref continuationPoint);
        collection.AddRange((IEnumerable<ReferenceDescription>) referenceDescriptionList);
      }

      return (IEnumerable<ReferenceDescription>) collection;
    }

    /// <summary>
    /// Forward browse that keeps only references whose target type definition is one of typeIds; an
    /// empty typeIds gives an empty list.
    /// </summary>
    public static IList<ReferenceDescription> FindMatchingForward(
      this IOpcSession session,
      NodeId sourceNodeId,
      NodeId referenceTypeId,
      params NodeId[] typeIds)
    {
      return session.FindAllMatched(
                      sourceNodeId,
                      referenceTypeId,
                      (IEnumerable<NodeId>) typeIds,
                      BrowseDirection.Forward,
                      BrowseResultMask.All);
    }

    /// <summary>
    /// Same forward filter, starting from a node taken from an earlier browse result.
    /// </summary>
    public static IList<ReferenceDescription> FindMatchingForward(
      this IOpcSession session,
      ReferenceDescription sourceNodeReference,
      NodeId referenceTypeId,
      params NodeId[] typeIds)
    {
      return session.FindAllMatched(
                      sourceNodeReference,
                      referenceTypeId,
                      (IEnumerable<NodeId>) typeIds,
                      BrowseDirection.Forward,
                      BrowseResultMask.All);
    }

    /// <summary>
    /// Browses the inverse references of sourceNodeId, filtered by type definition in the same way.
    /// </summary>
    public static IList<ReferenceDescription> FindMatchingInverse(
      this IOpcSession session,
      NodeId sourceNodeId,
      NodeId referenceTypeId,
      params NodeId[] typeIds)
    {
      return session.FindAllMatched(
                      sourceNodeId,
                      referenceTypeId,
                      (IEnumerable<NodeId>) typeIds,
                      BrowseDirection.Inverse,
                      BrowseResultMask.All);
    }

    /// <summary>
    /// Inverse filter starting from a ReferenceDescription, such as one returned by an earlier
    /// browse.
    /// </summary>
    public static IList<ReferenceDescription> FindMatchingInverse(
      this IOpcSession session,
      ReferenceDescription sourceNodeId,
      NodeId referenceTypeId,
      params NodeId[] typeIds)
    {
      return session.FindAllMatched(
                      sourceNodeId,
                      referenceTypeId,
                      (IEnumerable<NodeId>) typeIds,
                      BrowseDirection.Inverse,
                      BrowseResultMask.All);
    }

    /// <summary>
    /// Converts the reference's expanded NodeId to a local one through the session namespace table,
    /// then delegates to the NodeId overload.
    /// </summary>
    public static IList<ReferenceDescription> FindAllMatched(
      this IOpcSession session,
      ReferenceDescription sourceNodeId,
      NodeId referenceTypeId,
      IEnumerable<NodeId> typeIds,
      BrowseDirection browseDirection,
      BrowseResultMask resultMask = BrowseResultMask.All)
    {
      return session.FindAllMatched(
                      sourceNodeId.NodeId.ToNodeId(session.NamespaceUris),
                      referenceTypeId,
                      typeIds,
                      browseDirection,
                      resultMask);
    }

    /// <summary>
    /// Browses all pages, then keeps each reference whose TypeDefinition, mapped through the
    /// namespace table, equals any of typeIds. For typeIds [T1, T2], a reference typed T2 is kept
    /// and one typed T3 is dropped. typeIds is enumerated once per reference, so a lazy sequence is
    /// evaluated again each time.
    /// </summary>
    public static IList<ReferenceDescription> FindAllMatched(
      this IOpcSession session,
      NodeId sourceNodeId,
      NodeId referenceTypeId,
      IEnumerable<NodeId> typeIds,
      BrowseDirection browseDirection,
      BrowseResultMask resultMask = BrowseResultMask.All)
    {
      return session.Browse(
                      sourceNodeId,
                      referenceTypeId,
                      browseDirection,
                      resultMask)
                    .Where(r => {
                             NodeId id = r.TypeDefinition.ToNodeId(session.NamespaceUris);
                             return typeIds.Any(t => {
                                                  // Compared through the virtual Equals, so matching
                                                  // follows NodeId's own equality.
                                                  return ((object) t).Equals((object) id);
                                                });
                           })
                    .ToList();
    }

    /// <summary>
    /// Sets or clears an error on the connection node by calling SetError or ResetError, found
    /// beneath its Status child. Apart from the argument checks, failures are logged as errors and
    /// never thrown.
    /// </summary>
    public static void SetConnectionStatus(
      [NotNull] this IOpcSession session,
      [NotNull] NodeId connectionId,
      bool error,
      string errorMessage = null)
    {
      if (session == null)
      {
        throw new ArgumentNullException(nameof (session));
      }

      if (connectionId == (NodeId) null)
      {
        throw new ArgumentNullException(nameof (connectionId));
      }
      // Status is looked up in namespace 0, while the method names use the session's
      // LandaliaManagementInstanceNamespaceIndex.
      QualifiedName methodSource = new QualifiedName("Status", (ushort) 0);
      QualifiedName qualifiedName = error
                                      ? new QualifiedName("SetError", session.LandaliaManagementInstanceNamespaceIndex)
                                      : new QualifiedName(
                                        "ResetError",
                                        session.LandaliaManagementInstanceNamespaceIndex);
      // SetError takes the message as its single argument, a null message included; ResetError
      // takes none.
      List<Variant> inputArguments = !error
                                       ? new List<Variant>()
                                       : new List<Variant>() {
                                                               new Variant(errorMessage),
                                                             };
      // The warning does not stop the method: CallMethod still runs and, since Translate returns
      // nothing when disconnected, ends with BadMethodInvalid, which is then logged below.
      if (session.ConnectionStatus != ServerConnectionStatus.Connected)
      {
        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(" cannot be called because session is not connected.");
      }
      LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info(
                                                error
                                                  ? string.Format(
                                                    " SetError: connectionId: {0} identity: {1} message: {2}",
                                                    (object) connectionId,
                                                    (object) session.UserIdentity.UserName,
                                                    (object) errorMessage)
                                                  : string.Format(
                                                    " ResetError: connectionId: {0} identity: {1}",
                                                    (object) connectionId,
                                                    (object) session.UserIdentity.UserName));
      StatusCode statusCode = session.CallMethod(
                                        connectionId,
                                        methodSource,
                                        qualifiedName,
                                        inputArguments);
      // Only bad statuses are logged; a good or uncertain status returns quietly.
      if (!statusCode.IsBad())
      {
        return;
      }

      LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(
                                                 string.Format(
                                                   "{0} failed: {1}",
                                                   (object) qualifiedName,
                                                   (object) statusCode.Message));
    }

    /// <summary>
    /// Two-step read: attribute 14 (DataType) of each variable gives the NodeId of its data type,
    /// then attribute 23 (DataTypeDefinition) of those types gives the definitions. Results follow
    /// variable order, with null where the definition is not an EnumDefinitionDataType, for example
    /// a structure type. Both server reads run before returning; only the final casting is
    /// deferred.
    /// </summary>
    public static IEnumerable<EnumDefinitionDataType> ReadEnumDefinitionDataTypes(
      [NotNull] this IOpcSession session,
      [NotNull] IEnumerable<PublishedVariableDefinition> variables)
    {
      if (session == null)
      {
        throw new ArgumentNullException(nameof (session));
      }

      if (variables == null)
      {
        throw new ArgumentNullException(nameof (variables));
      }
      List<ReadValueId> readValueIds1 = variables.Select(v => {
                                                           return new ReadValueId() {
                                                                                      NodeId = v.NodeId,
                                                                                      AttributeId = 14U,
                                                                                    };
                                                         })
                                                 .ToList();
      // Neither read asks for timestamps, since only the values are used.
      List<DataValue> dataValueArray = session.Read(
                                             (IList<ReadValueId>) readValueIds1,
                                             0U,
                                             TimestampsToReturn.Neither,
                                             new RequestSettings());
      // Each DataType value is converted to a NodeId to address the second read, so its results
      // pair with the variables by position.
      List<ReadValueId> readValueIds2 = ((IEnumerable<DataValue>) dataValueArray).Select(value => {
                                                                                          return new ReadValueId() {
                                                                                                                     NodeId = value.WrappedValue.ToNodeId(),
                                                                                                                     AttributeId = 23U,
                                                                                                                   };
                                                                                        })
                                                                                 .ToList();

      return ((IEnumerable<DataValue>) session.Read(
                                             (IList<ReadValueId>) readValueIds2,
                                             0U,
                                             TimestampsToReturn.Neither,
                                             new RequestSettings())).Select(
                                                                  dataValue => {
                                                                    // The definition arrives wrapped in an
                                                                    // ExtensionObject; any other value becomes null here
                                                                    // rather than throwing.
                                                                    return dataValue.Value as ExtensionObject;
                                                                  })
                                                                .Select(
                                                                  o => {
                                                                    return o?.Body as EnumDefinitionDataType
                                                                        ;
                                                                  });
    }

    /// <summary>
    /// Builds a relative path with one element per qualified name, each following hierarchical
    /// references or their subtypes in the forward direction. For names [A, B] from S the server
    /// resolves A under S, then B under A; an empty sequence gives a path with no elements.
    /// </summary>
    private static BrowsePath GetBrowsePath(
      NodeId startingNodeId,
      IEnumerable<QualifiedName> qNames)
    {
      BrowsePath browsePath = new BrowsePath() {
                                                 StartingNode = startingNodeId,
                                               };
      foreach (QualifiedName qualifiedName in qNames)
        browsePath.RelativePath.Elements.Add(
                                    new RelativePathElement() {
                                                                ReferenceTypeId = ReferenceTypeIds.HierarchicalReferences,
                                                                IncludeSubtypes = true,
                                                                IsInverse = false,
                                                                TargetName = qualifiedName,
                                                              });

      return browsePath;
    }
  }
}
