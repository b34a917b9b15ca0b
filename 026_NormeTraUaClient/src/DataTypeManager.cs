/*
 * Resolves structured DataTypes on an OPC UA server into type descriptions, generic structure
 * types and decoded values, and caches the dictionaries and descriptions it reads. Each lookup is
 * a chain of Begin calls and callbacks that carries one state object from browse to translate to
 * read. Each synchronous method calls its Begin method and then its End method, which waits on
 * that state. The chains nest: a DataType lookup runs the encoding lookup, which may run the
 * dictionary read, and parsing runs the encoding lookup on a cache miss. Each callback abandons
 * its work if the manager's Session has changed since the start.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections.Generic;
using NormeTra.UaBase;

namespace NormeTra.UaClient
{ 
    /// <summary>
    /// Manages DataType Descriptions and Encodings.
    /// </summary>
    public class DataTypeManager : SessionMethodHelper
    {      
        #region Constructors
        /// <summary>
        /// Initializes the object.
        /// </summary>
        /// <param name="application">The application.</param>
        public DataTypeManager(ApplicationInstanceBase application) : base(application)
        {
            // The caches start empty and are filled only by AddDictionaryToCache and
            // AddDescriptionToCache. The description map holds each description twice, once under
            // its description node id and once under its encoding node id, so a lookup by either
            // id finds the same object.
            m_dictionaries = new Dictionary<ExpandedNodeId,DataTypeDictionary>();
            m_descriptions = new Dictionary<ExpandedNodeId, DataTypeDescription>();
            m_encodings = new Dictionary<ExpandedNodeId, DataTypeDescription>();
        }
        
        /// <summary>
        /// Initializes the object.
        /// </summary>
        /// <param name="session">The session.</param>
        public DataTypeManager(Session session) : base(session)
        {
            // These are the same empty caches as in the application constructor; only the base
            // initialisation differs.
            m_dictionaries = new Dictionary<ExpandedNodeId,DataTypeDictionary>();
            m_descriptions = new Dictionary<ExpandedNodeId, DataTypeDescription>();
            m_encodings = new Dictionary<ExpandedNodeId, DataTypeDescription>();
        }
        #endregion

        #region Class GetDictionaryAsyncState
        /// <summary>
        /// Stores the state of an asynchronous Method call.
        /// </summary>
        private class GetDictionaryAsyncState : AsyncResultBase
        {
            #region Public Members
            /// <summary>
            /// The Session used to call the service.
            /// </summary>
            public Session Session;

            /// <summary>
            /// The id of the Dictionary.
            /// </summary>
            public ExpandedNodeId DictionaryId;

            /// <summary>
            /// The TypeSystem found for the DataType Dictionary.
            /// </summary>
            public NodeId TypeSystemId;

            /// <summary>
            /// The stream being used to read the Dictionary data.
            /// </summary>
            public MemoryStream Stream;

            /// <summary>
            /// The current index into the value.
            /// </summary>
            public int Index;

            /// <summary>
            /// The block size being used to read the value.
            /// </summary>
            public int BlockSize;

            /// <summary>
            /// The Dictionary found.
            /// </summary>
            public DataTypeDictionary Dictionary;
            #endregion
            
            #region Constructors
            /// <summary>
            /// Initializes the object.
            /// </summary>
            public GetDictionaryAsyncState(AsyncCallback callback, object callbackData, int timeout) : 
                base(callback, callbackData, timeout)
            {
            }
            #endregion
        }
        #endregion

        #region GetAvailableDictionariesAsyncState Class

        /// <summary>
        /// Carries one GetAvailableDictionaries run through its browse, translate and read steps.
        /// Each step replaces AvailableDictionaries with a list that keeps only the dictionaries it
        /// could still resolve, so the list can only shrink after the browse fills it.
        /// </summary>
        private class GetAvailableDictionariesAsyncState : AsyncResultBase
        {
            #region Public Members
            /// <summary>
            /// The Session used to call the service.
            /// </summary>
            public Session Session;

            /// <summary>
            /// The id of the DataType TypeSystem.
            /// </summary>
            public NodeId TypeSystemId;

            /// <summary>
            /// The Dictionaries found.
            /// </summary>
            public List<DataTypeDictionaryIdentity> AvailableDictionaries;
            #endregion
            
            #region Constructors
            /// <summary>
            /// Initializes the object.
            /// </summary>
            public GetAvailableDictionariesAsyncState(AsyncCallback callback, object callbackData, int timeout) : 
                base(callback, callbackData, timeout)
            {
            }
            #endregion
        }
        #endregion

        #region Class GetDescriptionAsyncResult
        /// <summary>
        /// Stores the state of an asynchronous Method call.
        /// </summary>
        private class GetDescriptionFromEncodingAsyncState : AsyncResultBase
        {
            #region Public Members
            /// <summary>
            /// The Session used to call the service.
            /// </summary>
            public Session Session;

            /// <summary>
            /// Whether the cache should be used to find the Description or Dictionary.
            /// </summary>
            public bool DoNotUseCache;

            /// <summary>
            /// The DataTypeId identifying the DataType.
            /// </summary>
            public ExpandedNodeId DataTypeId;

            /// <summary>
            /// The BrowseName for the Encoding to return.
            /// </summary>
            public QualifiedName EncodingName;

            /// <summary>
            /// The EncodingId found for the DataType.
            /// </summary>
            public ExpandedNodeId EncodingId;

            /// <summary>
            /// The DescriptionId found for the Encoding.
            /// </summary>
            public NodeId DescriptionId;

            /// <summary>
            /// The DictionaryId found for the Description.
            /// </summary>
            public NodeId DictionaryId;

            /// <summary>
            /// The DataTypeDictionary found for the DataType.
            /// </summary>
            public DataTypeDictionary Dictionary;

            /// <summary>
            /// The DataTypeDescription found for the DataType.
            /// </summary>
            public DataTypeDescription Description;
            #endregion
            
            #region Constructors
            /// <summary>
            /// Initializes the object.
            /// </summary>
            public GetDescriptionFromEncodingAsyncState(AsyncCallback callback, object callbackData, int timeout) : 
                base(callback, callbackData, timeout)
            {
            }
            #endregion
        }
        #endregion

        #region ParseValueAsyncState Class

        /// <summary>
        /// Carries one ParseValue run. Description is either taken from the cache inside
        /// BeginParseValue or filled in when the nested encoding lookup completes. Result holds the
        /// decoded structure that EndParseValue returns.
        /// </summary>
        private class ParseValueAsyncState : AsyncResultBase
        {
            #region Public Members
            /// <summary>
            /// The Session used to call the service.
            /// </summary>
            public Session Session;

            /// <summary>
            /// The value to parse.
            /// </summary>
            public ExtensionObject Value;

            /// <summary>
            /// The DataTypeDescription found for the DataType.
            /// </summary>
            public DataTypeDescription Description;

            /// <summary>
            /// The result from the parse operation.
            /// </summary>
            public GenericEncodeableObject Result;
            #endregion
            
            #region Constructors
            /// <summary>
            /// Initializes the object.
            /// </summary>
            public ParseValueAsyncState(AsyncCallback callback, object callbackData, int timeout) : 
                base(callback, callbackData, timeout)
            {
            }
            #endregion
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Adds the dictionary to the cache.
        /// </summary>
        /// <param name="typeSystemId">The id of the TypeSystem to which the Dictionar belongs.</param>
        /// <param name="dictionaryId">The NodeId of the Variable or DataTypeDictionaryType Object.</param>
        /// <param name="schemaData">The data being stored.</param>
        /// <returns>The object created.</returns>
        public DataTypeDictionary AddDictionaryToCache(
            NodeId typeSystemId,
            ExpandedNodeId dictionaryId,
            byte[] schemaData)
        {
            // All three inputs are checked before any parsing starts, so a bad call never leaves a
            // partly built dictionary in the cache.
            if (NodeId.IsNull(typeSystemId))
            {
                throw new ArgumentNullException("typeSystemId");
            }

            if (NodeId.IsNull(dictionaryId))
            {
                throw new ArgumentNullException("dictionaryId");
            }

            // An empty byte array is rejected with the same ArgumentNullException as a null one.
            if ((schemaData == null) || (schemaData.Length == 0))
            {
                throw new ArgumentNullException("schemaData");
            }

            DataTypeDictionary dictionary = new DataTypeDictionary();
            dictionary.TypeSystemId = typeSystemId;
            dictionary.DictionaryId = dictionaryId;
            // The raw bytes are kept on the dictionary next to the parsed Schema that one of the
            // branches below sets.
            dictionary.SchemaData = schemaData;  

            // The stream wraps the same array that SchemaData holds. The using block disposes it
            // whichever parser runs, and also when a parser throws.
            MemoryStream stream = new MemoryStream(dictionary.SchemaData);
            
            using (stream)
            {
                // parse the type dictionary.
                if (dictionary.TypeSystemId == ObjectIds.OPCBinarySchema_TypeSystem)
                {
                    // OPC Binary dictionaries are XML documents deserialized into the
                    // OpcBinary.TypeDictionary object model. Their TargetNamespace becomes
                    // NamespaceUri. NewTypeFromDescription and Parse pair that URI with a type
                    // name to form the XmlQualifiedName they build.
                    XmlSerializer serializer = new XmlSerializer(typeof(OpcBinary.TypeDictionary));
                    OpcBinary.TypeDictionary typeDictionary = (OpcBinary.TypeDictionary)serializer.Deserialize(stream);
                    dictionary.NamespaceUri = typeDictionary.TargetNamespace;
                    dictionary.Schema = typeDictionary;
                }
                else if (dictionary.TypeSystemId == ObjectIds.XmlSchema_TypeSystem)
                {
                    // XML Schema dictionaries are read with DTD content ignored and with no
                    // XmlResolver, so no external document is loaded while reading. Because
                    // XmlSchema.Read gets no validation handler, schema errors surface as
                    // exceptions out of this method.
                    XmlReaderSettings settings = new XmlReaderSettings();
                    settings.DtdProcessing = DtdProcessing.Ignore;
                    settings.XmlResolver = null;
                    XmlSchema xmlSchema = XmlSchema.Read(XmlReader.Create(stream, settings), null);
                    dictionary.NamespaceUri = xmlSchema.TargetNamespace;
                    dictionary.Schema = xmlSchema;
                }
                else
                {
                    // Any other type system is refused before the cache is touched. This is the
                    // only write to m_dictionaries, so that map holds only OPC Binary or XML
                    // Schema dictionaries.
                    throw new ArgumentException("The type system is not supported.", "typeSystemId");
                }
            }

            // cache value.
            lock (m_lock)
            {
                // A relative id with a non-zero namespace index is rewritten to carry the
                // namespace URI, taken from the current session's table. For example, ns=3 with
                // NamespaceUris[3] equal to U becomes an id qualified by U. Keys then do not
                // depend on how one session numbers its namespaces. Index 0 and absolute ids are
                // stored as given.
                if (dictionaryId.NamespaceIndex != 0 && !dictionaryId.IsAbsolute)
                {                
                    // Without a session, or with an index past the end of the namespace table, the
                    // URI cannot be found. The call then fails after the schema has already been
                    // parsed, and nothing is cached.
                    if (this.Session == null || this.Session.NamespaceUris.Count <= dictionaryId.NamespaceIndex)
                    {
                        throw new ArgumentException("Cannot add a relative NodeId if there is no active Session.", "nodeId");
                    }

                    dictionaryId = new ExpandedNodeId(dictionaryId.IdType, dictionaryId.Identifier, this.Session.NamespaceUris[(int)dictionaryId.NamespaceIndex]);
                }

                // The indexer overwrites any earlier dictionary under the same key, so reading a
                // dictionary again replaces the cached copy.
                m_dictionaries[dictionaryId] = dictionary;
            }

            // return results.
            return dictionary;
        }

        /// <summary>
        /// Adds the description to the cache.
        /// </summary>
        /// <param name="nodeId">The NodeId of the DataType Description or Encoding.</param>
        /// <param name="description">The DataTypeDescription being stored.</param>
        private void AddDescriptionToCache(
            ExpandedNodeId nodeId,
            DataTypeDescription description)
        {
            // Descriptions are stored in m_descriptions under whatever id is passed. The encoding
            // lookup calls this once with the encoding id and once with the description id, so
            // both kinds of lookup reach the same object.
            if (NodeId.IsNull(nodeId))
            {
                throw new ArgumentNullException("descriptionId");
            }

            if (description == null)
            {
                throw new ArgumentNullException("description");
            }

            // cache value.
            lock (m_lock)
            {
                // Uses the same namespace normalisation as AddDictionaryToCache. The keys written
                // here therefore match the keys that FindDescriptionInCache and
                // FindEncodingInCache compute.
                if (nodeId.NamespaceIndex != 0 && !nodeId.IsAbsolute)
                {                
                    if (this.Session == null || this.Session.NamespaceUris.Count <= nodeId.NamespaceIndex)
                    {
                        throw new ArgumentException("Cannot add a relative NodeId if there is no active Session.", "nodeId");
                    }

                    nodeId = new ExpandedNodeId(nodeId.IdType, nodeId.Identifier, this.Session.NamespaceUris[(int)nodeId.NamespaceIndex]);
                }

                // Replaces any earlier description stored under the same key.
                m_descriptions[nodeId] = description;
            }            
        }

        /// <summary>
        /// Finds the dictionary if it cached.
        /// </summary>
        /// <param name="dictionaryId">The id of the dictionary.</param>
        /// <returns>The dictionary if it exists.</returns>
        public DataTypeDictionary FindDictionaryInCache(ExpandedNodeId dictionaryId)
        {
            // A null id is reported as a miss. The Find methods return null for any id they cannot
            // resolve instead of throwing as the Add methods do.
            if (NodeId.IsNull(dictionaryId))
            {
                return null;
            }

            DataTypeDictionary dictionary = null;

            lock (m_lock)
            {
                // The key is normalised exactly as AddDictionaryToCache does. If the namespace
                // index cannot be resolved against the current session, the lookup reports a miss
                // rather than throwing.
                if (dictionaryId.NamespaceIndex != 0 && !dictionaryId.IsAbsolute)
                {                
                    if (this.Session == null || this.Session.NamespaceUris.Count <= dictionaryId.NamespaceIndex)
                    {
                        return null;
                    }

                    dictionaryId = new ExpandedNodeId(dictionaryId.IdType, dictionaryId.Identifier, this.Session.NamespaceUris[(int)dictionaryId.NamespaceIndex]);
                }

                // On a miss, TryGetValue leaves dictionary null, so the early return gives the
                // same result as falling through.
                if (!m_dictionaries.TryGetValue(dictionaryId, out dictionary))
                {
                    return null;
                }
            }

            return dictionary;
        }

        /// <summary>
        /// Finds the description if it cached.
        /// </summary>
        /// <param name="descriptionId">The id of the description.</param>
        /// <returns>The description if it exists.</returns>
        public DataTypeDescription FindDescriptionInCache(ExpandedNodeId descriptionId)
        {
            // Works like FindDictionaryInCache, but searches the description map.
            if (NodeId.IsNull(descriptionId))
            {
                return null;
            }

            DataTypeDescription description = null;

            lock (m_lock)
            {
                // Uses the same normalisation as AddDescriptionToCache, so the id of a description
                // stored from the encoding chain is found under its namespace URI form.
                if (descriptionId.NamespaceIndex != 0 && !descriptionId.IsAbsolute)
                {                
                    if (this.Session == null || this.Session.NamespaceUris.Count <= descriptionId.NamespaceIndex)
                    {
                        return null;
                    }

                    descriptionId = new ExpandedNodeId(descriptionId.IdType, descriptionId.Identifier, this.Session.NamespaceUris[(int)descriptionId.NamespaceIndex]);
                }

                if (!m_descriptions.TryGetValue(descriptionId, out description))
                {
                    return null;
                }
            }

            return description;
        }

        /// <summary>
        /// Finds the encoding if it cached.
        /// </summary>
        /// <param name="encodingId">The id of the encoding.</param>
        /// <returns>The encoding if it exists.</returns>
        public DataTypeDescription FindEncodingInCache(ExpandedNodeId encodingId)
        {
            // Encodings are looked up in m_descriptions, which AddDescriptionToCache fills under
            // the encoding id. This method and FindDescriptionInCache therefore differ only in
            // which kind of id the caller passes.
            if (NodeId.IsNull(encodingId))
            {
                return null;
            }

            DataTypeDescription description = null;

            lock (m_lock)
            {
                // The namespace index is resolved against the current session. A relative encoding
                // id from a session that no longer exists can therefore miss even though the entry
                // was stored.
                if (encodingId.NamespaceIndex != 0 && !encodingId.IsAbsolute)
                {                
                    if (this.Session == null || this.Session.NamespaceUris.Count <= encodingId.NamespaceIndex)
                    {
                        return null;
                    }

                    encodingId = new ExpandedNodeId(encodingId.IdType, encodingId.Identifier, this.Session.NamespaceUris[(int)encodingId.NamespaceIndex]);
                }

                if (!m_descriptions.TryGetValue(encodingId, out description))
                {
                    return null;
                }
            }

            return description;
        }

        /// <summary>
        /// Creates a type based on the DataType and encoding.
        /// </summary>
        /// <param name="dataTypeId">The id of the DataType.</param>
        /// <param name="encodingName">The name of the encoding.</param>
        /// <param name="doNotUseCache">Do not use the cache when locating the Description or Dictionary.</param>
        /// <returns>The new type.</returns>
        public GenericStructureDataType NewTypeFromDataType(ExpandedNodeId dataTypeId, QualifiedName encodingName, bool doNotUseCache)
        {
            // Only the DataType id is required. A null encoding name falls back to the BrowseName
            // "Default Binary", the same default that BeginGetDescriptionFromDataType applies.
            if (NodeId.IsNull(dataTypeId))
            {
                throw new ArgumentNullException("dataTypeId");
            }

            if (QualifiedName.IsNull(encodingName))
            {
                encodingName = new QualifiedName("Default Binary");
            }

            // find the description.
            DataTypeDescription description = GetDescriptionFromDataType(dataTypeId, encodingName, doNotUseCache);
            // By this point the whole chain has finished: DataType to encoding, encoding to
            // description, description to dictionary. The structure type is then built from the
            // dictionary schema that the description carries.
            return NewTypeFromDescription(description);
        }

        /// <summary>
        /// Creates a type based on the DataType encoding.
        /// </summary>
        /// <param name="encodingId">The id of the DataType encoding.</param>
        /// <param name="doNotUseCache">Do not use the cache when locating the Description or Dictionary.</param>
        /// <returns>The new type.</returns>
        public GenericStructureDataType NewTypeFromEncoding(ExpandedNodeId encodingId, bool doNotUseCache)
        {
            // Starts from the encoding node directly, so there is no HasEncoding browse and no
            // encoding-name match.
            if (NodeId.IsNull(encodingId))
            {
                throw new ArgumentNullException("encodingId");
            }

            // find the description.
            DataTypeDescription description = GetDescriptionFromEncoding(encodingId, doNotUseCache);
            // The description returned by the lookup always carries its dictionary, and
            // NewTypeFromDescription needs both its TypeName and that dictionary.
            return NewTypeFromDescription(description);
        }

        /// <summary>
        /// Builds the named type from the schema of the description's dictionary. The branch is
        /// chosen by TypeSystemId, and inside it the schema object must have the matching runtime
        /// type. If it does not, genericType stays null and the structure check throws
        /// BadDecodingError.
        /// </summary>
        private GenericStructureDataType NewTypeFromDescription(DataTypeDescription description)
        {
            if (description.Dictionary.TypeSystemId == ObjectIds.OPCBinarySchema_TypeSystem)
            {
                GenericDataType genericType = null;

                // build the type.
                if (description.Dictionary.Schema is OpcBinary.TypeDictionary)
                {
                    // A builder made from one OPC Binary dictionary can be left with types that
                    // are referenced from other namespaces; those types are listed in
                    // UnknownTypes.
                    BinarySchemaBuilder builder = new BinarySchemaBuilder((OpcBinary.TypeDictionary)description.Dictionary.Schema);

                    if (builder.UnknownTypes != null && builder.UnknownTypes.Count > 0)
                    {
                        // Lists every OPC Binary dictionary on the server, keyed by namespace URI,
                        // so that each unknown type's namespace can be mapped to a dictionary to
                        // load. This makes blocking server calls from inside the method.
                        Dictionary<string, DataTypeDictionaryIdentity> dictionaries = GetAvailableDictionaries(ObjectIds.OPCBinarySchema_TypeSystem);
                        FetchUnknownTypes(builder, dictionaries, builder.UnknownTypes);
                        // The set is cleared once FetchUnknownTypes has added the referenced
                        // dictionaries to the builder.
                        builder.UnknownTypes.Clear();
                    }

                    // The type is found by qualified name: the description's TypeName inside the
                    // dictionary's target namespace.
                    genericType = builder.NewTypeFromDictionary(new XmlQualifiedName(description.TypeName, description.Dictionary.NamespaceUri));
                }

                // the type must be a structure.
                if (genericType == null || genericType.TypeClass != GenericDataTypeClass.Structured && genericType.TypeClass != GenericDataTypeClass.StructureWithOptionalFields && genericType.TypeClass != GenericDataTypeClass.Union && genericType.TypeClass != GenericDataTypeClass.OptionSet)
                {
                    // Only Structured, StructureWithOptionalFields, Union and OptionSet types pass
                    // the check above, because the result is cast to GenericStructureDataType
                    // next.
                    throw new StatusException(StatusCodes.BadDecodingError, "The type cannot be mapped to a known structure.");
                }

                // update node ids.
                GenericStructureDataType structureType = (GenericStructureDataType)genericType;
                // The builder knows only schema names, so the node ids are copied from the
                // description. This branch sets the binary encoding id, and the XML branch sets
                // the XML encoding id.
                structureType.DataTypeId = (ExpandedNodeId)description.DataTypeId;
                structureType.BinaryEncodingNodeId = (ExpandedNodeId)description.EncodingId;

                return structureType;
            }

            // Reached only when the dictionary is not OPC Binary. The XML branch mirrors the
            // binary one apart from the builder type.
            if (description.Dictionary.TypeSystemId == ObjectIds.XmlSchema_TypeSystem)
            {
                GenericDataType genericType = null;

                // build the type.
                if (description.Dictionary.Schema is XmlSchema)
                {
                    // This branch builds the type directly; it does not look up types from other
                    // dictionaries first.
                    XmlSchemaBuilder builder = new XmlSchemaBuilder((XmlSchema)description.Dictionary.Schema);
                    genericType = builder.NewTypeFromDictionary(new XmlQualifiedName(description.TypeName, description.Dictionary.NamespaceUri));
                }

                // the type must be a structure.
                if (genericType == null || genericType.TypeClass != GenericDataTypeClass.Structured && genericType.TypeClass != GenericDataTypeClass.StructureWithOptionalFields && genericType.TypeClass != GenericDataTypeClass.Union && genericType.TypeClass != GenericDataTypeClass.OptionSet)
                {
                    // This check is the same as the one in the binary branch, so an unknown name
                    // and a non-structure type give the same error.
                    throw new StatusException(StatusCodes.BadDecodingError, "The type cannot be mapped to a known structure.");
                }

                // update node ids.
                GenericStructureDataType structureType = (GenericStructureDataType)genericType;
                structureType.DataTypeId = (ExpandedNodeId)description.DataTypeId;
                // Only the XML encoding id is set here; BinaryEncodingNodeId keeps whatever the
                // builder gave it.
                structureType.XmlEncodingNodeId = (ExpandedNodeId)description.EncodingId;

                return structureType;
            }

            // Reached when the dictionary's type system is neither OPC Binary nor XML Schema.
            throw new StatusException(StatusCodes.BadDecodingError, "TypeSystem is not supported.");
        }

        /// <summary>
        /// Reads the dictionary from the Server.
        /// </summary>
        /// <param name="dictionaryId">The NodeId of the Variable or DataTypeDictionaryType Object.</param>
        /// <returns>The dictionary that was read.</returns>
        public DataTypeDictionary GetDictionary(ExpandedNodeId dictionaryId)
        {
            // Passes no callback and no callback data, so EndGetDictionary blocks until the browse
            // and every block read have finished.
            IAsyncResult result = BeginGetDictionary(dictionaryId, null, null);
            return EndGetDictionary(result);
        }

        /// <summary>
        /// Reads the dictionary from the Server.
        /// </summary>
        /// <param name="dictionaryId">The NodeId of the Variable or DataTypeDictionaryType Object.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="callbackData">The callback data.</param>
        /// <returns>The result object used to obtain the result.</returns>
        public IAsyncResult BeginGetDictionary(
            ExpandedNodeId dictionaryId, 
            AsyncCallback callback,
            object callbackData)
        {
            // A null id fails at once. Later failures complete the state with an error instead of
            // throwing from here.
            if (NodeId.IsNull(dictionaryId))
            {
                throw new ArgumentNullException("dictionaryId");
            }
            
            // initialize the state object.
            GetDictionaryAsyncState state = new GetDictionaryAsyncState(callback, callbackData, DefaultTimeout);
            // The state object travels through every callback as AsyncState. It collects
            // TypeSystemId, the read stream, the read position and finally the Dictionary.
            state.Session = this.Session;
            state.DictionaryId = dictionaryId;

            // When not connected, the connect callback issues the browse below. This method
            // returns before anything has been read.
            if (!IsConnected)
            {
                BeginConnect(OnGetDictionaryConnectComplete, state);
                // Session is captured again after BeginConnect. The callbacks compare it with
                // this.Session to detect a session switch.
                state.Session = this.Session;
                return state;
            }

            try
            {
                // browse the TypeSystem.
                BrowseDescription nodeToBrowse = new BrowseDescription();

                // The dictionary's parent is found by following HasComponent backwards.
                // TypeDefinition is requested so the browse result shows which parent is a
                // DataTypeSystemType. ToNodeId maps an absolute dictionary id back to a local
                // index through the current namespace table.
                nodeToBrowse.NodeId = state.DictionaryId.ToNodeId(this.Session.NamespaceUris);
                nodeToBrowse.ReferenceTypeId = ReferenceTypeIds.HasComponent;
                nodeToBrowse.IncludeSubtypes = false;
                nodeToBrowse.BrowseDirection = BrowseDirection.Inverse;
                // A NodeClassMask of zero does not filter targets by node class.
                nodeToBrowse.NodeClassMask = 0;
                nodeToBrowse.ResultMask = (uint)(BrowseResultMask.TypeDefinition);

                List<BrowseDescription> nodesToBrowse = new List<BrowseDescription>();
                nodesToBrowse.Add(nodeToBrowse);

                // make the call to the server.
                state.Session.BeginBrowseList(
                    null,
                    nodesToBrowse,
                    0,
                    base.DefaultRequestSettings,
                    OnGetDictionaryBrowseTypeSystemComplete,
                    state);
            }
            catch (Exception e)
            {
                // An error while building or sending the request faults the state.
                // EndGetDictionary then reports it, and this method does not throw.
                state.Fault(e);
            }

            // return state.
            return state;
        }

        /// <summary>
        /// Returns the result and completes the asynchronous operation.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        public DataTypeDictionary EndGetDictionary(IAsyncResult result)
        {
            // The cast result is only used after the type test below has passed.
            GetDictionaryAsyncState state = result as GetDictionaryAsyncState;

            // Any IAsyncResult that BeginGetDictionary did not create, including null, is rejected
            // with ArgumentNullException.
            if (!(result is GetDictionaryAsyncState))
            {
                throw new ArgumentNullException("result");
            }

            // wait for completion.
            GetDictionaryAsyncState.WaitForComplete(state);

            // return results.
            return state.Dictionary;
        }

        /// <summary>
        /// Resumes BeginGetDictionary after a connect by finishing the connect and issuing the same
        /// inverse HasComponent browse.
        /// </summary>
        private void OnGetDictionaryConnectComplete(IAsyncResult result)
        {
            GetDictionaryAsyncState state = (GetDictionaryAsyncState)result.AsyncState;

            try
            {
                // complete the connection..
                state.Session.EndConnect(result);

                // check if the connection switched to another session.
                if (state.Session != this.Session)
                {
                    // If the manager's Session was replaced while connecting, the work belongs to
                    // a session that is no longer current. The operation then ends with
                    // BadOperationAbandoned and no browse is sent.
                    state.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                // browse the TypeSystem.
                BrowseDescription nodeToBrowse = new BrowseDescription();

                // The dictionary id is converted only now, because the namespace table is known
                // only after the connect.
                nodeToBrowse.NodeId = state.DictionaryId.ToNodeId(this.Session.NamespaceUris);
                nodeToBrowse.ReferenceTypeId = ReferenceTypeIds.HasComponent;
                nodeToBrowse.IncludeSubtypes = false;
                nodeToBrowse.BrowseDirection = BrowseDirection.Inverse;
                nodeToBrowse.NodeClassMask = 0;
                nodeToBrowse.ResultMask = (uint)(BrowseResultMask.TypeDefinition);

                List<BrowseDescription> nodesToBrowse = new List<BrowseDescription>();
                nodesToBrowse.Add(nodeToBrowse);

                // make the call to the server.
                state.Session.BeginBrowseList(
                    null,
                    nodesToBrowse,
                    0,
                    DefaultRequestSettings,
                    OnGetDictionaryBrowseTypeSystemComplete,
                    state);
            }
            catch (Exception e)
            {
                state.Fault(e);
            }
        }

        /// <summary>
        /// Picks the type system from the inverse browse, records it on the state and starts the
        /// block-wise read of the dictionary value.
        /// </summary>
        private void OnGetDictionaryBrowseTypeSystemComplete(IAsyncResult result)
        {
            GetDictionaryAsyncState state = (GetDictionaryAsyncState)result.AsyncState;

            try
            {
                // end the operation.
                List<List<ReferenceDescription>> references = state.Session.EndBrowseList(result);

                // check if the connection switched to another session.
                if (state.Session != this.Session)
                {
                    // The session check runs after EndBrowseList, so the browse reply is consumed
                    // either way but not used.
                    state.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                // check for error.
                if (references == null || references.Count < 1)
                {
                    // One node was browsed, so a reply with no result list does not match the
                    // request.
                    state.Fault(StatusCodes.BadUnknownResponse);
                    return;
                }

                // find the dictionary.
                NodeId typeSystemId = null;

                foreach (ReferenceDescription reference in references[0])
                {
                    // References to nodes on other servers are skipped because they cannot be cast
                    // to a local NodeId.
                    if (reference.NodeId.IsAbsolute)
                    {
                        continue;
                    }

                    // The first local parent whose type definition is DataTypeSystemType is taken.
                    // Its id later decides which parser AddDictionaryToCache uses.
                    if (reference.TypeDefinition == ObjectTypeIds.DataTypeSystemType)
                    {
                        typeSystemId = (NodeId)reference.NodeId;
                        break;
                    }
                }

                if (typeSystemId == null)
                {
                    // A dictionary with no type system parent cannot be parsed, so the operation
                    // fails before any value is read.
                    state.Fault(new StatusCode(StatusCodes.BadNodeIdUnknown, "The DataType does not have TypeSystem."));
                    return;
                }

                state.TypeSystemId = typeSystemId;

                // read the dictionary.
                BeginGetDictionaryReadData(state);
            }
            catch (Exception e)
            {
                state.Fault(e);
            }
        }

        /// <summary>
        /// Reads one block of the dictionary's byte value per call. OnGetDictionaryReadDataComplete
        /// calls this again until a read returns no bytes. The first call sets up the stream, the
        /// block size and the start index; later calls reuse them from the state.
        /// </summary>
        private void BeginGetDictionaryReadData(GetDictionaryAsyncState ar)
        {
            try
            {
                if (ar.Stream == null)
                {
                    // The block size is copied onto the state once. Changing BlockSize during a
                    // read does not affect that read.
                    ar.BlockSize = BlockSize;

                    if (ar.BlockSize == 0)
                    {
                        // A BlockSize of zero means unset and is replaced by UInt16.MaxValue,
                        // which gives 65535 bytes per read.
                        ar.BlockSize = UInt16.MaxValue;
                    }

                    // The stream starts with a capacity of one block and grows as further blocks
                    // are written.
                    ar.Stream = new MemoryStream(ar.BlockSize);
                    ar.Index = 0;
                }

                List<ReadValueId> nodesToRead = new List<ReadValueId>();

                ReadValueId nodeToRead = new ReadValueId();
                // Each block read converts the id again with the current namespace table.
                nodeToRead.NodeId = ar.DictionaryId.ToNodeId(this.Session.NamespaceUris);
                nodeToRead.AttributeId = Attributes.Value;
                // The IndexRange is inclusive at both ends. With Index 0 and BlockSize 65535 the
                // first read asks for 0:65534 and the next for 65535:131069, so consecutive blocks
                // neither overlap nor leave a gap.
                nodeToRead.IndexRange = String.Format("{0}:{1}", ar.Index, ar.Index + ar.BlockSize-1);

                nodesToRead.Add(nodeToRead);

                // make the call to the server.
                ar.Session.BeginRead(
                    nodesToRead,
                    0,
                    OnGetDictionaryReadDataComplete,
                    ar);
            }
            catch (Exception e)
            {
                ar.Fault(e);
            }
        }

        /// <summary>
        /// Appends each returned block and asks for the next one. The first read that yields no
        /// byte array ends the loop, and the collected bytes are parsed and cached.
        /// </summary>
        private void OnGetDictionaryReadDataComplete(IAsyncResult result)
        {
            GetDictionaryAsyncState ar = (GetDictionaryAsyncState)result.AsyncState;

            try
            {
                // end the operation.
                List<DataValue> values = ar.Session.EndRead(result);

                // check if the connection switched to another session.
                if (ar.Session != this.Session)
                {
                    // A session switch between blocks abandons the whole read, and the bytes
                    // collected so far are discarded with the state.
                    ar.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                // check for error.
                if (values == null || values.Count < 1)
                {
                    // One node was read, so a reply with no values does not match the request.
                    ar.Fault(StatusCodes.BadUnknownResponse);
                    return;
                }

                // fetch the value.
                byte[] bytes = values[0].GetValue<byte[]>(null);

                // check for end of data.
                if (bytes != null) 
                {
                    // write to the stream.
                    ar.Stream.Write(bytes, 0, bytes.Length);

                    // get the next block.
                    ar.Index += ar.BlockSize;
                    // Index advances by the full BlockSize. The chain continues through the read
                    // callback rather than through a loop, so each block is a separate request.
                    BeginGetDictionaryReadData(ar);
                    return;
                }

                // close the stream and get the results.
                ar.Stream.Close();
                // MemoryStream.ToArray still works after Close, so the full content can be copied
                // out after the stream is closed.
                bytes = ar.Stream.ToArray();

                // add the dictionary to the cache.
                ar.Dictionary = AddDictionaryToCache(ar.TypeSystemId, ar.DictionaryId, bytes);

                // signal completion.
                ar.OperationCompleted();
            }
            catch (Exception e)
            {
                // A parse failure in AddDictionaryToCache, as well as a read failure, ends up here
                // as the fault of the operation.
                ar.Fault(e);
            }
        }

        /// <summary>
        /// Returns the dictionaries that are available on the server.
        /// </summary>
        /// <param name="typeSystemId">The type system id.</param>
        /// <returns>A list of available dictionaries for a type system.</returns>
        public Dictionary<string, DataTypeDictionaryIdentity> GetAvailableDictionaries(NodeId typeSystemId)
        {
            // Blocks until the browse, the translate and the read steps have all finished, then
            // returns the identities keyed by namespace URI.
            IAsyncResult result = BeginGetAvailableDictionaries(typeSystemId, null, null);
            return EndGetAvailableDictionaries(result);
        }

        /// <summary>
        /// Returns the dictionaries that are available on the server.
        /// </summary>
        /// <param name="typeSystemId">The type system id.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="callbackData">The callback data.</param>
        /// <returns>The result object used to obtain the result.</returns>
        public IAsyncResult BeginGetAvailableDictionaries(NodeId typeSystemId, AsyncCallback callback, object callbackData)
        {
            if (NodeId.IsNull(typeSystemId))
            {
                // This is the only argument check. The type system id is browsed as given, with no
                // namespace conversion.
                throw new ArgumentNullException("typeSystemId");
            }
            
            // initialize the state object.
            GetAvailableDictionariesAsyncState state = new GetAvailableDictionariesAsyncState(callback, callbackData, DefaultTimeout);
            state.Session = this.Session;
            state.TypeSystemId = typeSystemId;
            // Starts as an empty list, and each later step replaces it with the dictionaries that
            // are still usable.
            state.AvailableDictionaries = new List<DataTypeDictionaryIdentity>();
            
            if (!IsConnected)
            {
                // The connect callback issues the same forward browse as the code below.
                BeginConnect(OnGetAvailableDictionariesConnectComplete, state);
                state.Session = this.Session;
                return state;
            }

            try
            {
                // browse the TypeSystem.
                BrowseDescription nodeToBrowse = new BrowseDescription();

                // Browses the type system forward along HasComponent to its children, asking for
                // type definitions to tell dictionaries apart from other components.
                nodeToBrowse.NodeId = state.TypeSystemId;
                nodeToBrowse.ReferenceTypeId = ReferenceTypeIds.HasComponent;
                nodeToBrowse.IncludeSubtypes = false;
                nodeToBrowse.BrowseDirection = BrowseDirection.Forward;
                nodeToBrowse.NodeClassMask = 0;
                nodeToBrowse.ResultMask = (uint)(BrowseResultMask.TypeDefinition);

                List<BrowseDescription> nodesToBrowse = new List<BrowseDescription>();
                nodesToBrowse.Add(nodeToBrowse);

                // make the call to the server.
                state.Session.BeginBrowseList(
                    null,
                    nodesToBrowse,
                    0,
                    base.DefaultRequestSettings,
                    OnGetAvailableDictionariesBrowseTypeSystemComplete,
                    state);
            }
            catch (Exception e)
            {
                state.Fault(e);
            }

            // return state.
            return state;
        }

        /// <summary>
        /// Returns the result and completes the asynchronous operation.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        public Dictionary<string, DataTypeDictionaryIdentity> EndGetAvailableDictionaries(IAsyncResult result)
        {
            GetAvailableDictionariesAsyncState state = result as GetAvailableDictionariesAsyncState;

            if (!(result is GetAvailableDictionariesAsyncState))
            {
                // Any foreign or null result is rejected before waiting.
                throw new ArgumentNullException("result");
            }

            // wait for completion.
            GetAvailableDictionariesAsyncState.WaitForComplete(state);
            
            // return results.
            Dictionary<string,DataTypeDictionaryIdentity> dictionaries = new Dictionary<string,DataTypeDictionaryIdentity>();

            foreach (DataTypeDictionaryIdentity dictionary in state.AvailableDictionaries)
            {
                // Dictionaries are keyed by namespace URI, which is how FetchUnknownTypes maps an
                // unknown type's namespace to a dictionary. If two dictionaries share a URI, the
                // later one in the list wins.
                dictionaries[dictionary.NamespaceUri] = dictionary;
            }

            return dictionaries;
        }

        /// <summary>
        /// Resumes BeginGetAvailableDictionaries after a connect, then browses the type system's
        /// components as the direct path does.
        /// </summary>
        private void OnGetAvailableDictionariesConnectComplete(IAsyncResult result)
        {
            GetAvailableDictionariesAsyncState state = (GetAvailableDictionariesAsyncState)result.AsyncState;

            try
            {
                // complete the connection..
                state.Session.EndConnect(result);

                // check if the connection switched to another session.
                if (state.Session != this.Session)
                {
                    // A replaced session abandons the listing before any browse is sent.
                    state.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                // browse the TypeSystem.
                BrowseDescription nodeToBrowse = new BrowseDescription();

                nodeToBrowse.NodeId = state.TypeSystemId;
                nodeToBrowse.ReferenceTypeId = ReferenceTypeIds.HasComponent;
                nodeToBrowse.IncludeSubtypes = false;
                nodeToBrowse.BrowseDirection = BrowseDirection.Forward;
                nodeToBrowse.NodeClassMask = 0;
                nodeToBrowse.ResultMask = (uint)(BrowseResultMask.TypeDefinition);

                List<BrowseDescription> nodesToBrowse = new List<BrowseDescription>();
                nodesToBrowse.Add(nodeToBrowse);

                // make the call to the server.
                state.Session.BeginBrowseList(
                    null,
                    nodesToBrowse,
                    0,
                    DefaultRequestSettings,
                    OnGetAvailableDictionariesBrowseTypeSystemComplete,
                    state);
            }
            catch (Exception e)
            {
                state.Fault(e);
            }
        }

        /// <summary>
        /// Collects the local dictionary children of the type system, then starts the translate
        /// step that finds each one's NamespaceUri property.
        /// </summary>
        private void OnGetAvailableDictionariesBrowseTypeSystemComplete(IAsyncResult result)
        {
            GetAvailableDictionariesAsyncState state = (GetAvailableDictionariesAsyncState)result.AsyncState;

            try
            {
                // end the operation.
                List<List<ReferenceDescription>> references = state.Session.EndBrowseList(result);

                // check if the connection switched to another session.
                if (state.Session != this.Session)
                {
                    state.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                // check for error.
                if (references == null || references.Count < 1)
                {
                    // One node was browsed, so a reply with no result list does not match the
                    // request.
                    state.Fault(StatusCodes.BadUnknownResponse);
                    return;
                }

                // find the dictionary.
                List<DataTypeDictionaryIdentity> dictionaries = new List<DataTypeDictionaryIdentity>();

                foreach (ReferenceDescription reference in references[0])
                {
                    // Dictionaries on other servers are skipped because their ids cannot be cast
                    // to a local NodeId.
                    if (reference.NodeId.IsAbsolute)
                    {
                        continue;
                    }

                    // Only children typed DataTypeDictionaryType are kept. NamespaceUri stays null
                    // until the translate and read steps fill it.
                    if (reference.TypeDefinition == VariableTypeIds.DataTypeDictionaryType)
                    {
                        DataTypeDictionaryIdentity dictionary = new DataTypeDictionaryIdentity();
                        dictionary.TypeSystemId = state.TypeSystemId;
                        dictionary.DictionaryId = (NodeId)reference.NodeId;
                        dictionary.NamespaceUri = null;
                        dictionaries.Add(dictionary);
                    }
                }

                state.AvailableDictionaries = dictionaries;

                // read the namespace uri for the dictionary.
                BeginGetAvailableDictionariesTranslate(state);
            }
            catch (Exception e)
            {
                state.Fault(e);
            }
        }

        /// <summary>
        /// Builds one browse path per dictionary, from the dictionary node along HasProperty to a
        /// target named NamespaceUri. All paths go out in one TranslateBrowsePath call, so result
        /// ii belongs to AvailableDictionaries[ii].
        /// </summary>
        private void BeginGetAvailableDictionariesTranslate(GetAvailableDictionariesAsyncState ar)
        {
            try
            {
                List<BrowsePath> nodesToTranslate = new List<BrowsePath>();
              
                foreach (DataTypeDictionaryIdentity dictionary in ar.AvailableDictionaries)
                {
                    nodesToTranslate.Add(new BrowsePath{
                        StartingNode = (NodeId)dictionary.DictionaryId,
                        RelativePath = new RelativePath{
                        Elements = new RelativePathElementCollection(new RelativePathElement[]{
                                new RelativePathElement{
                                // Subtypes of HasProperty are not followed, and the target name
                                // "NamespaceUri" is converted to a QualifiedName in namespace 0.
                                ReferenceTypeId = ReferenceTypeIds.HasProperty,
                                IncludeSubtypes = false,
                                IsInverse = false,
                                TargetName = "NamespaceUri"}})}
                    });
                }

                // make the call to the server.
                ar.Session.BeginTranslateBrowsePath(
                    nodesToTranslate,
                    null,
                    OnGetAvailableDictionariesTranslateComplete,
                    ar);
            }
            catch (Exception e)
            {
                ar.Fault(e);
            }
        }

        /// <summary>
        /// Keeps only the dictionaries whose NamespaceUri property was found and queues a read of
        /// each property's value.
        /// </summary>
        private void OnGetAvailableDictionariesTranslateComplete(IAsyncResult result)
        {
            GetAvailableDictionariesAsyncState ar = (GetAvailableDictionariesAsyncState)result.AsyncState;

            try
            {
                // end the operation.
                List<BrowsePathResult> paths = ar.Session.EndTranslateBrowsePath(result);

                // check if the connection switched to another session.
                if (ar.Session != this.Session)
                {
                    ar.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                // check for error.
                if (paths == null || paths.Count < 1)
                {
                    // An empty reply fails the operation even when the request itself had no paths
                    // because no dictionary was found.
                    ar.Fault(StatusCodes.BadUnknownResponse);
                    return;
                }

                List<ReadValueId> nodesToRead = new List<ReadValueId>();
                List<DataTypeDictionaryIdentity> dictionaries = new List<DataTypeDictionaryIdentity>();

                for (int ii = 0; ii < paths.Count; ii++)
                {
                    BrowsePathResult path = paths[ii];

                    // Paths with a bad status are skipped, and so is their dictionary, instead of
                    // failing the whole operation.
                    if (path.StatusCode.IsBad())
                    {
                        continue;
                    }

                    if (path.Targets == null || path.Targets.Count == 0)
                    {
                        continue;
                    }

                    // A RemainingPathIndex below UInt32.MaxValue means the path was only partly
                    // followed. Such a target is not the property itself.
                    if (path.Targets[0].RemainingPathIndex < UInt32.MaxValue)
                    {
                        continue;
                    }

                    // A property on another server cannot be read through a local NodeId, so its
                    // dictionary is dropped.
                    if (path.Targets[0].TargetId.IsAbsolute)
                    {
                        continue;
                    }

                    nodesToRead.Add(new ReadValueId{
                        NodeId = (NodeId)path.Targets[0].TargetId,
                        AttributeId = Attributes.Value});
                    
                    // The dictionary at ii is added together with its read request, which keeps
                    // the two lists aligned. OnGetAvailableDictionariesReadComplete relies on
                    // value ii belonging to dictionary ii.
                    dictionaries.Add(ar.AvailableDictionaries[ii]);
                }

                ar.AvailableDictionaries = dictionaries;

                // When there is no property to read, the operation completes with an empty list
                // instead of sending an empty read.
                if (nodesToRead.Count > 0)
                {
                    // make the call to the server.
                    ar.Session.BeginRead(
                        nodesToRead,
                        0,
                        OnGetAvailableDictionariesReadComplete,
                        ar);
                    return;
                }

                // signal completion.
                ar.OperationCompleted();
            }
            catch (Exception e)
            {
                ar.Fault(e);
            }
        }
        
        /// <summary>
        /// Copies each property value onto its dictionary identity and keeps only the identities
        /// that received a string.
        /// </summary>
        private void OnGetAvailableDictionariesReadComplete(IAsyncResult result)
        {
            GetAvailableDictionariesAsyncState ar = (GetAvailableDictionariesAsyncState)result.AsyncState;

            try
            {
                // end the operation.
                List<DataValue> values = ar.Session.EndRead(result);

                // check if the connection switched to another session.
                if (ar.Session != this.Session)
                {
                    ar.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                // check for error.
                if (values == null || values.Count < 1)
                {
                    // An empty reply fails the operation, although some dictionaries were already
                    // matched.
                    ar.Fault(StatusCodes.BadUnknownResponse);
                    return;
                }

                List<DataTypeDictionaryIdentity> dictionaries = new List<DataTypeDictionaryIdentity>();

                for (int ii = 0; ii < values.Count; ii++)
                {
                    String namespaceUri = values[ii].GetValue<String>(null);

                    // Dictionaries whose value is not a string are dropped, so every identity
                    // returned has a NamespaceUri to be keyed by.
                    if (namespaceUri != null)
                    {
                        ar.AvailableDictionaries[ii].NamespaceUri = namespaceUri;
                        dictionaries.Add(ar.AvailableDictionaries[ii]);
                    }
                }

                ar.AvailableDictionaries = dictionaries;

                // signal completion.
                ar.OperationCompleted();
            }
            catch (Exception e)
            {
                ar.Fault(e);
            }
        }
        
        /// <summary>
        /// Returns metadata about how a DataType is represented as a specific encoding.
        /// </summary>
        /// <param name="encodingId">The encoding id.</param>
        /// <param name="doNotUseCache">Do not use the cache when locating the Description or Dictionary.</param>
        /// <returns>Metadata about how a DataType is represented as a specific encoding.</returns>
        public DataTypeDescription GetDescriptionFromEncoding(ExpandedNodeId encodingId, bool doNotUseCache)
        {
            // Blocks until the encoding lookup has finished, which may include reading the whole
            // dictionary from the server.
            IAsyncResult result = BeginGetDescriptionFromEncoding(encodingId, doNotUseCache, null, null);
            return EndGetDescriptionFromEncoding(result);
        }

        /// <summary>
        /// Returns metadata about how a DataType is represented as a specific encoding.
        /// </summary>
        /// <param name="encodingId">The encoding id.</param>
        /// <param name="doNotUseCache">Do not use the cache when locating the Description or Dictionary.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="callbackData">The callback data.</param>
        /// <returns>The result object used to obtain the result.</returns>
        public IAsyncResult BeginGetDescriptionFromEncoding(
            ExpandedNodeId encodingId, 
            bool doNotUseCache,
            AsyncCallback callback,
            object callbackData)
        {
            if (NodeId.IsNull(encodingId))
            {
                throw new ArgumentNullException("dataTypeId");
            }
            
            // initialize the state object.
            GetDescriptionFromEncodingAsyncState state = new GetDescriptionFromEncodingAsyncState(callback, callbackData, DefaultTimeout);

            state.Session = this.Session;
            state.DoNotUseCache = doNotUseCache;
            state.EncodingId = encodingId;

            // With the cache enabled, a hit on the encoding id completes the operation inside this
            // call, and no server call is made.
            if (!doNotUseCache)
            {
                state.Description = FindEncodingInCache(encodingId);

                if (state.Description != null)
                {
                    state.OperationCompleted();
                    return state;
                }
            }

            // When not connected, the connect callback issues the same HasDescription browse as
            // below.
            if (!IsConnected)
            {
                BeginConnect(OnGetDescriptionFromEncodingConnectComplete, state);
                state.Session = this.Session;
                return state;
            }

            try
            {
                // find the HasDescription references.
                BrowseDescription nodeToBrowse = new BrowseDescription();

                // HasDescription from the encoding node leads to the DataType Description
                // variable. The ResultMask is zero because only the target node id is used.
                nodeToBrowse.NodeId = encodingId.ToNodeId(this.Session.NamespaceUris);
                nodeToBrowse.ReferenceTypeId = ReferenceTypeIds.HasDescription;
                nodeToBrowse.IncludeSubtypes = false;
                nodeToBrowse.BrowseDirection = BrowseDirection.Forward;
                nodeToBrowse.NodeClassMask = 0;
                nodeToBrowse.ResultMask = 0;

                List<BrowseDescription> nodesToBrowse = new List<BrowseDescription>();
                nodesToBrowse.Add(nodeToBrowse);

                // make the call to the server.
                state.Session.BeginBrowseList(
                    null,
                    nodesToBrowse,
                    0,
                    base.DefaultRequestSettings,
                    OnGetDescriptionFromEncodingBrowseDescriptionComplete,
                    state);
            }
            catch (Exception e)
            {
                // Request-building errors fault the state. EndGetDescriptionFromEncoding then
                // reports them.
                state.Fault(e);
            }

            // return state.
            return state;
        }

        /// <summary>
        /// Returns the result and completes the asynchronous operation.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        public DataTypeDescription EndGetDescriptionFromEncoding(IAsyncResult result)
        {
            GetDescriptionFromEncodingAsyncState state = result as GetDescriptionFromEncodingAsyncState;

            if (!(result is GetDescriptionFromEncodingAsyncState))
            {
                // Any foreign or null result is rejected before waiting.
                throw new ArgumentNullException("result");
            }

            // wait for completion.
            GetDescriptionFromEncodingAsyncState.WaitForComplete(state);

            // return results.
            return state.Description;
        }

        /// <summary>
        /// Resumes BeginGetDescriptionFromEncoding after a connect. The encoding cache is not
        /// checked again here, because it was checked before connecting.
        /// </summary>
        private void OnGetDescriptionFromEncodingConnectComplete(IAsyncResult result)
        {
            GetDescriptionFromEncodingAsyncState state = (GetDescriptionFromEncodingAsyncState)result.AsyncState;

            try
            {
                // complete the connection..
                state.Session.EndConnect(result);

                // check if the connection switched to another session.
                if (state.Session != this.Session)
                {
                    // A replaced session abandons the lookup before any browse is sent.
                    state.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                // read the encoding
                // find the HasDescription references.
                BrowseDescription nodeToBrowse = new BrowseDescription();

                nodeToBrowse.NodeId = state.EncodingId.ToNodeId(this.Session.NamespaceUris);
                nodeToBrowse.ReferenceTypeId = ReferenceTypeIds.HasDescription;
                nodeToBrowse.IncludeSubtypes = false;
                nodeToBrowse.BrowseDirection = BrowseDirection.Forward;
                nodeToBrowse.NodeClassMask = 0;
                nodeToBrowse.ResultMask = 0;

                List<BrowseDescription> nodesToBrowse = new List<BrowseDescription>();
                nodesToBrowse.Add(nodeToBrowse);

                // make the call to the server.
                state.Session.BeginBrowseList(
                    null,
                    nodesToBrowse,
                    0,
                    DefaultRequestSettings,
                    OnGetDescriptionFromEncodingBrowseDescriptionComplete,
                    state);
            }
            catch (Exception e)
            {
                state.Fault(e);
            }
        }

        /// <summary>
        /// Takes the first local description target. It then tries the cache by description id
        /// before browsing for the dictionary that contains the description.
        /// </summary>
        private void OnGetDescriptionFromEncodingBrowseDescriptionComplete(IAsyncResult result)
        {
            GetDescriptionFromEncodingAsyncState state = (GetDescriptionFromEncodingAsyncState)result.AsyncState;

            try
            {
                // end the operation.
                List<List<ReferenceDescription>> references = state.Session.EndBrowseList(result);

                // check if the connection switched to another session.
                if (state.Session != this.Session)
                {
                    state.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                // check for error.
                if (references == null || references.Count < 1)
                {
                    // One node was browsed, so an empty reply does not match the request.
                    state.Fault(StatusCodes.BadUnknownResponse);
                    return;
                }

                // find the DataTypeDescription.
                NodeId descriptionId = null;

                foreach (ReferenceDescription reference in references[0])
                {
                    if (reference.NodeId.IsAbsolute)
                    {
                        continue;
                    }

                    // Any local target is accepted, because the browse already limited references
                    // to HasDescription.
                    descriptionId = (NodeId)reference.NodeId;
                    break;
                }

                if (descriptionId == null)
                {
                    // An encoding without a description cannot be mapped to a type name, so the
                    // operation fails here.
                    state.Fault(new StatusCode(StatusCodes.BadNodeIdUnknown, "The Encoding does not have a DataType Description."));
                    return;
                }

                state.DescriptionId = descriptionId;

                // check the cache.
                if (!state.DoNotUseCache)
                {
                    // A description that is already cached under its own id is also stored under
                    // this encoding id. The next lookup for this encoding then succeeds in
                    // BeginGetDescriptionFromEncoding without any browse.
                    state.Description = FindDescriptionInCache((ExpandedNodeId)state.DescriptionId);
                    
                    if (state.Description != null)
                    {
                        state.Dictionary = state.Description.Dictionary;
                        AddDescriptionToCache(state.EncodingId, state.Description);
                        state.OperationCompleted();
                        return;
                    }
                }

                // find the DataTypeDictionary.
                BrowseDescription nodeToBrowse = new BrowseDescription();

                // The dictionary is the parent of the description and is reached by following
                // HasComponent backwards.
                nodeToBrowse.NodeId = descriptionId;
                nodeToBrowse.ReferenceTypeId = ReferenceTypeIds.HasComponent;
                nodeToBrowse.IncludeSubtypes = false;
                nodeToBrowse.BrowseDirection = BrowseDirection.Inverse;
                nodeToBrowse.NodeClassMask = 0;
                nodeToBrowse.ResultMask = 0;

                List<BrowseDescription> nodesToBrowse = new List<BrowseDescription>();
                nodesToBrowse.Add(nodeToBrowse);

                // make the call to the server.
                state.Session.BeginBrowseList(
                    null,
                    nodesToBrowse,
                    0,
                    DefaultRequestSettings,
                    OnGetDescriptionFromEncodingBrowseDictionaryComplete,
                    state);
            }
            catch (Exception e)
            {
                state.Fault(e);
            }
        }

        /// <summary>
        /// Takes the first local parent as the dictionary, then reads the description variable's
        /// value, which names the type inside that dictionary.
        /// </summary>
        private void OnGetDescriptionFromEncodingBrowseDictionaryComplete(IAsyncResult result)
        {
            GetDescriptionFromEncodingAsyncState state = (GetDescriptionFromEncodingAsyncState)result.AsyncState;

            try
            {
                // end the operation.
                List<List<ReferenceDescription>> references = state.Session.EndBrowseList(result);

                // check if the connection switched to another session.
                if (state.Session != this.Session)
                {
                    state.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                // check for error.
                if (references == null || references.Count < 1)
                {
                    // One node was browsed, so an empty reply does not match the request.
                    state.Fault(StatusCodes.BadUnknownResponse);
                    return;
                }

                // find the DataTypeDictionary.
                NodeId dictionaryId = null;

                foreach (ReferenceDescription reference in references[0])
                {
                    if (reference.NodeId.IsAbsolute)
                    {
                        continue;
                    }

                    // The parent's type definition is not checked; the first local HasComponent
                    // parent counts as the dictionary.
                    dictionaryId = (NodeId)reference.NodeId;
                    break;
                }

                if (dictionaryId == null)
                {
                    // Without a containing dictionary there is no schema to build from, so the
                    // lookup stops before reading the description.
                    state.Fault(new StatusCode(StatusCodes.BadNodeIdUnknown, "The DataType Description does not have a DataType Dictionary."));
                    return;
                }

                state.DictionaryId = dictionaryId;

                // create the read request.
                List<ReadValueId> nodesToRead = new List<ReadValueId>();

                ReadValueId nodeToRead = new ReadValueId();
                // The read targets the description, not the dictionary. The dictionary id is only
                // kept for the later BeginGetDictionary call.
                nodeToRead.NodeId = state.DescriptionId;
                nodeToRead.AttributeId = Attributes.Value;

                nodesToRead.Add(nodeToRead);

                // make the call to the server.
                state.Session.BeginRead(
                    nodesToRead,
                    0,
                    TimestampsToReturn.Neither,
                    DefaultRequestSettings,
                    OnGetDescriptionFromEncodingReadDescriptionComplete,
                    state);
            }
            catch (Exception e)
            {
                state.Fault(e);
            }
        }

        /// <summary>
        /// Turns the description value into a type name and creates the DataTypeDescription. It
        /// then attaches a dictionary, taken from the cache or read from the server, and stores the
        /// result under both the encoding id and the description id.
        /// </summary>
        private void OnGetDescriptionFromEncodingReadDescriptionComplete(IAsyncResult result)
        {
            GetDescriptionFromEncodingAsyncState state = (GetDescriptionFromEncodingAsyncState)result.AsyncState;

            try
            {
                // end the operation.
                List<DataValue> values = state.Session.EndRead(result);

                // check if the connection switched to another session.
                if (state.Session != this.Session)
                {
                    state.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                // check for error.
                if (values == null || values.Count < 1)
                {
                    state.Fault(StatusCodes.BadUnknownResponse);
                    return;
                }

                // check the status code.
                if (values[0].StatusCode.IsBad())
                {
                    // A bad status on the value is passed on with its own code and a fixed
                    // message.
                    state.Fault(new StatusCode(values[0].StatusCode.Code, "Could not read the DataType Description value."));
                    return;
                }

                // fetch the value.
                string typeName = values[0].GetValue<String>(null);

                // A null or empty value cannot name a type, so the lookup fails with
                // BadUnexpectedError.
                if (String.IsNullOrEmpty(typeName))
                {
                    state.Fault(new StatusCode(StatusCodes.BadUnexpectedError, "The DataType Description value is NULL."));
                    return;
                }

                // A value such as //xs:element[@name='Foo'] is reduced to the bare name. The text
                // after "@name" is "='Foo']". The scan finds '=' at position 0 and leaves
                // "'Foo']". The quote is ', and the next ' is at 4, so typeName becomes
                // Substring(1, 3), which is Foo.
                int index = typeName.IndexOf("@name");

                // Because the test is index > 0, a value that starts with "@name" is left
                // unchanged. A value without "@name" is used whole as the type name.
                if (index > 0)
                {
                    string name = typeName.Substring(index+5).Trim();

                    // Only the first '=' after "@name" is used. The loop stops after handling it,
                    // whether or not a closing quote was found.
                    for (int ii = 0; ii < name.Length; ii++)
                    {
                        if (name[ii] == '=')
                        {
                            name = name.Substring(ii+1).Trim();
                            // The first character after '=' is taken as the quote, and the name
                            // runs up to the next occurrence of that same character. If none
                            // follows, typeName keeps the full value.
                            char ch = name[0];
                            
                            for (int jj = 1; jj < name.Length; jj++)
                            {
                                if (name[jj] == ch)
                                {
                                    typeName = name.Substring(1, jj-1);
                                    break;
                                }
                            }

                            break;
                        }
                    }
                }

                // A relative encoding id is made absolute and then converted back with the current
                // namespace table, so the description's EncodingId is a local id for this session.
                ExpandedNodeId encodingId = state.EncodingId;

                if (encodingId.NamespaceIndex != 0 && !encodingId.IsAbsolute)
                {
                    encodingId = NodeId.ToAbsoluteNodeId((NodeId)encodingId, this.Session.NamespaceUris);
                }

                // create the description.
                state.Description = new DataTypeDescription();
                // Only the DataType path sets DataTypeId on its own state. A state created here
                // leaves it null, so the description's DataTypeId stays null until
                // EndGetDescriptionFromDataType sets it.
                state.Description.DataTypeId = (state.DataTypeId != null) ? state.DataTypeId.ToNodeId(this.Session.NamespaceUris) : null;
                state.Description.EncodingId = encodingId.ToNodeId(this.Session.NamespaceUris);
                state.Description.TypeName = typeName;

                if (!state.DoNotUseCache)
                {
                    // check if the dictionary is already cached.
                    state.Dictionary = FindDictionaryInCache((ExpandedNodeId)state.DescriptionId);

                    // When a cached dictionary is found, the description is completed and cached
                    // without a dictionary read.
                    if (state.Dictionary != null)
                    {
                        state.Description.Dictionary = state.Dictionary;
                        AddDescriptionToCache(state.EncodingId, state.Description);                        
                        AddDescriptionToCache((ExpandedNodeId)state.DescriptionId, state.Description);
                        state.OperationCompleted();
                        return;
                    }
                }

                // get the dictionary from the server.
                BeginGetDictionary((ExpandedNodeId)state.DictionaryId, OnGetDescriptionFromEncodingGetDictionaryComplete, state);
            }
            catch (Exception e)
            {
                // Any exception from parsing the type name or building the description faults the
                // lookup.
                state.Fault(e);
            }
        }

        /// <summary>
        /// Completes the encoding lookup once the nested dictionary read has ended, then attaches
        /// the dictionary and caches the description under both ids.
        /// </summary>
        private void OnGetDescriptionFromEncodingGetDictionaryComplete(IAsyncResult result)
        {
            GetDescriptionFromEncodingAsyncState state = (GetDescriptionFromEncodingAsyncState)result.AsyncState;

            try
            {
                // result is the inner dictionary state, and its AsyncState is this outer state,
                // which was passed as callbackData. EndGetDictionary waits on the inner state and
                // returns its Dictionary.
                state.Dictionary = EndGetDictionary(result);

                if (state.Dictionary == null)
                {
                    // A finished read that produced no dictionary is reported as an unexpected
                    // response.
                    state.Fault(StatusCodes.BadUnknownResponse);
                    return;
                }

                state.Description.Dictionary = state.Dictionary;
                AddDescriptionToCache(state.EncodingId, state.Description);
                AddDescriptionToCache((ExpandedNodeId)state.DescriptionId, state.Description);
                state.OperationCompleted();
            }
            catch (Exception e)
            {
                state.Fault(e);
            }
        }

        /// <summary>
        /// Returns metadata about how a DataType is represented as a specific encoding.
        /// </summary>
        /// <param name="dataTypeId">The id of the DataType.</param>
        /// <param name="encodingName">The name of the DataType encoding.</param>
        /// <param name="doNotUseCache">Do not use the cache when locating the Description or Dictionary.</param>
        /// <returns>Metadata about how a DataType is represented as a specific encoding.</returns>
        public DataTypeDescription GetDescriptionFromDataType(
            ExpandedNodeId dataTypeId, 
            QualifiedName encodingName, 
            bool doNotUseCache)
        {
            // Blocks until both the DataType browse and the nested encoding lookup have finished.
            IAsyncResult result = BeginGetDescriptionFromDataType(dataTypeId, encodingName, doNotUseCache, null, null);
            return EndGetDescriptionFromDataType(result);
        }

        /// <summary>
        /// Returns metadata about how a DataType is represented as a specific encoding.
        /// </summary>
        /// <param name="dataTypeId">The id of the DataType.</param>
        /// <param name="encodingName">The name of the DataType encoding.</param>
        /// <param name="doNotUseCache">Do not use the cache when locating the Description or Dictionary.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="callbackData">The callback data.</param>
        /// <returns>The result object used to obtain the result.</returns>
        public IAsyncResult BeginGetDescriptionFromDataType(
            ExpandedNodeId dataTypeId, 
            QualifiedName encodingName, 
            bool doNotUseCache, 
            AsyncCallback callback,
            object callbackData)
        {
            if (NodeId.IsNull(dataTypeId))
            {
                throw new ArgumentNullException("dataTypeId");
            }
            
            // initialize the state object.
            GetDescriptionFromEncodingAsyncState state = new GetDescriptionFromEncodingAsyncState(callback, callbackData, DefaultTimeout);
            state.Session = this.Session;
            state.DoNotUseCache = doNotUseCache;
            state.DataTypeId = dataTypeId;
            // An absent encoding name defaults to "Default Binary", the BrowseName that the
            // encoding browse is matched against.
            state.EncodingName = (QualifiedName.IsNull(encodingName)) ? new QualifiedName("Default Binary") : encodingName;

            if (!IsConnected)
            {
                // The connect callback issues the same HasEncoding browse as the code below.
                BeginConnect(OnGetDescriptionFromDataTypeConnectComplete, state);
                state.Session = this.Session;
                return state;
            }

            try
            {
                // find the HasEncoding references.
                BrowseDescription nodeToBrowse = new BrowseDescription();

                // HasEncoding references from the DataType lead to its encoding nodes. BrowseName
                // is requested because the encoding is chosen by name.
                nodeToBrowse.NodeId = dataTypeId.ToNodeId(this.Session.NamespaceUris);
                nodeToBrowse.ReferenceTypeId = ReferenceTypeIds.HasEncoding;
                nodeToBrowse.IncludeSubtypes = false;
                nodeToBrowse.BrowseDirection = BrowseDirection.Forward;
                nodeToBrowse.NodeClassMask = 0;
                nodeToBrowse.ResultMask = (uint)BrowseResultMask.BrowseName;

                List<BrowseDescription> nodesToBrowse = new List<BrowseDescription>();
                nodesToBrowse.Add(nodeToBrowse);

                // make the call to the server.
                state.Session.BeginBrowseList(
                    null,
                    nodesToBrowse,
                    0,
                    DefaultRequestSettings,
                    OnGetDescriptionFromDataTypeBrowseEncodingComplete,
                    state);
            }
            catch (Exception e)
            {
                state.Fault(e);
            }

            // return state.
            return state;
        }

        /// <summary>
        /// Returns the result and completes the asynchronous operation.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        public DataTypeDescription EndGetDescriptionFromDataType(IAsyncResult result)
        {
            GetDescriptionFromEncodingAsyncState state = result as GetDescriptionFromEncodingAsyncState;

            // This End method tests the cast result. A null or foreign result is therefore
            // rejected in the same way as in the other End methods.
            if (state == null)
            {
                throw new ArgumentNullException("result");
            }

            // wait for completion.
            GetDescriptionFromEncodingAsyncState.WaitForComplete(state);
            // The Description came from the nested encoding lookup, which had no DataType id. The
            // id is set on it here, converted with the current namespace table.
            state.Description.DataTypeId = state.DataTypeId.ToNodeId(this.Session.NamespaceUris);
            return state.Description;
        }

        /// <summary>
        /// Resumes BeginGetDescriptionFromDataType after a connect and browses the DataType's
        /// encodings.
        /// </summary>
        private void OnGetDescriptionFromDataTypeConnectComplete(IAsyncResult result)
        {
            GetDescriptionFromEncodingAsyncState state = (GetDescriptionFromEncodingAsyncState)result.AsyncState;

            try
            {
                // complete the connection..
                state.Session.EndConnect(result);

                // check if the connection switched to another session.
                if (state.Session != this.Session)
                {
                    // A replaced session abandons the lookup before any browse is sent.
                    state.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                // find the HasEncoding references.
                BrowseDescription nodeToBrowse = new BrowseDescription();

                nodeToBrowse.NodeId = state.DataTypeId.ToNodeId(this.Session.NamespaceUris);
                nodeToBrowse.ReferenceTypeId = ReferenceTypeIds.HasEncoding;
                nodeToBrowse.IncludeSubtypes = false;
                nodeToBrowse.BrowseDirection = BrowseDirection.Forward;
                nodeToBrowse.NodeClassMask = 0;
                nodeToBrowse.ResultMask = (uint)BrowseResultMask.BrowseName;

                List<BrowseDescription> nodesToBrowse = new List<BrowseDescription>();
                nodesToBrowse.Add(nodeToBrowse);

                // make the call to the server.
                state.Session.BeginBrowseList(
                    null,
                    nodesToBrowse,
                    0,
                    DefaultRequestSettings,
                    OnGetDescriptionFromDataTypeBrowseEncodingComplete,
                    state);
            }
            catch (Exception e)
            {
                state.Fault(e);
            }
        }

        /// <summary>
        /// Picks the encoding whose BrowseName matches, records it on the state and starts the
        /// nested encoding lookup.
        /// </summary>
        private void OnGetDescriptionFromDataTypeBrowseEncodingComplete(IAsyncResult result)
        {
            GetDescriptionFromEncodingAsyncState state = (GetDescriptionFromEncodingAsyncState)result.AsyncState;

            try
            {
                // end the operation.
                List<List<ReferenceDescription>> references = state.Session.EndBrowseList(result);

                // check if the connection switched to another session.
                if (state.Session != this.Session)
                {
                    state.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                // check for error.
                if (references == null || references.Count < 1 || references[0] == null)
                {
                    // This check also rejects a null first result list, which the other browse
                    // callbacks do not test.
                    state.Fault(StatusCodes.BadUnknownResponse);
                    return;
                }

                // find the encoding.
                NodeId encodingId = null;

                foreach (ReferenceDescription reference in references[0])
                {
                    if (reference.NodeId.IsAbsolute)
                    {
                        continue;
                    }

                    // The first local encoding whose BrowseName equals the requested EncodingName
                    // is used.
                    if (reference.BrowseName == state.EncodingName)
                    {
                        encodingId = (NodeId)reference.NodeId;
                        break;
                    }
                }

                if (encodingId == null)
                {
                    state.Fault(new StatusCode(StatusCodes.BadNodeIdUnknown, "The DataType does not have a DefaultBinary Encoding."));
                    return;
                }

                // The nested lookup gets its own state. This state is passed as callbackData and
                // returns as AsyncState in the callback, and the DoNotUseCache choice is handed on
                // to it.
                state.EncodingId = encodingId;

                // get the description.
                BeginGetDescriptionFromEncoding(encodingId, state.DoNotUseCache, OnGetDescriptionFromDataTypeGetDescriptionFromEncodingComplete, state);
            }
            catch (Exception e)
            {
                state.Fault(e);
            }
        }

        /// <summary>
        /// Finishes the DataType lookup by taking the description from the nested encoding lookup.
        /// </summary>
        private void OnGetDescriptionFromDataTypeGetDescriptionFromEncodingComplete(IAsyncResult result)
        {
            GetDescriptionFromEncodingAsyncState state = (GetDescriptionFromEncodingAsyncState)result.AsyncState;

            try
            {
                // This waits on the inner state and rethrows through the catch below if the inner
                // lookup failed.
                DataTypeDescription description = EndGetDescriptionFromEncoding(result);

                // check if the connection switched to another session.
                if (state.Session != this.Session)
                {
                    state.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                // The description is stored without its DataType id, which
                // EndGetDescriptionFromDataType adds afterwards.
                state.Description = description;
                state.OperationCompleted();
            }
            catch (Exception e)
            {
                state.Fault(e);
            }
        }
        
        /// <summary>
        /// Parses a structured value using the DataType Description of its encoding.
        /// </summary>
        /// <param name="value">The encodeable object containing the value.</param>
        /// <returns>The parsed value.</returns>
        public GenericEncodeableObject ParseValue(ExtensionObject value)
        {
            // Blocks until the value is decoded, which can include resolving its encoding and
            // reading its dictionary from the server.
            IAsyncResult result = BeginParseValue(value, null, null);
            return EndParseValue(result);
        }

        /// <summary>
        /// Parses a structured value using the DataType Description of its encoding.
        /// </summary>
        /// <param name="value">The encodeable object containing the value.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="callbackData">The callback data.</param>
        /// <returns>The result object used to obtain the result.</returns>
        public IAsyncResult BeginParseValue(
            ExtensionObject value,
            AsyncCallback callback,
            object callbackData)
        {
            // A null ExtensionObject is rejected before any state is created.
            if (ExtensionObject.IsNull(value))
            {
                throw new ArgumentNullException("value");
            }
            
            // initialize the state object.
            ParseValueAsyncState state = new ParseValueAsyncState(callback, callbackData, DefaultTimeout);

            state.Session = this.Session;
            state.Value = value;

            DataTypeDescription description = null;

            lock (m_lock)
            {
                // The cache is checked directly with the value's TypeId, which is the encoding id
                // of the encoded body. On a hit, parsing runs synchronously inside this method.
                if (!m_descriptions.TryGetValue(value.TypeId, out description))
                {
                    description = null;
                }
            }

            state.Description = description;

            if (description == null)
            {
                // On a miss, the encoding lookup runs with the cache enabled, and parsing happens
                // in its callback.
                BeginGetDescriptionFromEncoding(value.TypeId, false, OnParseValueGetDescriptionComplete, state);
                return state;
            }

            try
            {
                state.Result = Parse(state.Description, state.Value);
                state.OperationCompleted();
            }
            catch (Exception e)
            {
                // Decode errors during a synchronous parse fault the state, so EndParseValue
                // reports them.
                state.Fault(e);
            }

            // return state.
            return state;
        }

        /// <summary>
        /// Returns the result and completes the asynchronous operation.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        public GenericEncodeableObject EndParseValue(IAsyncResult result)
        {
            ParseValueAsyncState state = result as ParseValueAsyncState;

            if (!(result is ParseValueAsyncState))
            {
                // Any foreign or null result is rejected before waiting.
                throw new ArgumentNullException("result");
            }

            // wait for completion.
            ParseValueAsyncState.WaitForComplete(state);

            // return results.
            return state.Result;
        }
        
        /// <summary>
        /// Takes the description from the nested encoding lookup and decodes the stored value with
        /// it.
        /// </summary>
        private void OnParseValueGetDescriptionComplete(IAsyncResult result)
        {
            ParseValueAsyncState state = (ParseValueAsyncState)result.AsyncState;

            try
            {
                DataTypeDescription description = EndGetDescriptionFromEncoding(result);

                // check if the connection switched to another session.
                if (state.Session != this.Session)
                {
                    state.Fault(StatusCodes.BadOperationAbandoned);
                    return;
                }

                state.Description = description;                
                // Parsing runs in the callback, so decode errors fault this state through the
                // catch below.
                state.Result = Parse(state.Description, state.Value);
                state.OperationCompleted();
            }
            catch (Exception e)
            {
                state.Fault(e);
            }
        }

        /// <summary>
        /// Loads the dictionaries that define the unknown types into the builder, then recurses on
        /// the types those dictionaries leave unknown in turn. Each map entry is replaced by the
        /// loaded DataTypeDictionary, and a namespace whose entry already holds one is skipped.
        /// Each dictionary is therefore read at most once per call tree, and dictionaries that
        /// refer to each other do not recurse forever.
        /// </summary>
        private void FetchUnknownTypes(
            BinarySchemaBuilder builder,
            Dictionary<string, DataTypeDictionaryIdentity> dictionaries,
            HashSet<XmlQualifiedName> unknownTypes)
        {
            foreach (XmlQualifiedName unknownType in unknownTypes)
            {
                DataTypeDictionaryIdentity dictionaryIdentity = null;

                if (!dictionaries.TryGetValue(unknownType.Namespace, out dictionaryIdentity))
                {
                    // A type whose namespace has no dictionary on the server stops the whole build
                    // with BadTypeDefinitionInvalid.
                    throw new StatusException(StatusCodes.BadTypeDefinitionInvalid, String.Format("{0} definition could not be found.", unknownType));
                }

                if (!(dictionaryIdentity is DataTypeDictionary))
                {
                    // GetDictionary blocks until the block-wise read has finished, and it also
                    // stores the dictionary in m_dictionaries.
                    DataTypeDictionary dictionary = GetDictionary(dictionaryIdentity.DictionaryId);
                    dictionaries[dictionaryIdentity.NamespaceUri] = dictionary;
                    // AddDictionary returns the types that the new dictionary itself leaves
                    // unresolved, and the recursion resolves them in turn.
                    var additionalUnknownTypes = builder.AddDictionary((OpcBinary.TypeDictionary)dictionary.Schema);
                    FetchUnknownTypes(builder, dictionaries, additionalUnknownTypes);
                }
            }
        }

        /// <summary>
        /// Follows the same procedure as the binary overload, but for an XML Schema builder and
        /// XmlSchema dictionaries.
        /// </summary>
        private void FetchUnknownTypes(
            XmlSchemaBuilder builder,
            Dictionary<string, DataTypeDictionaryIdentity> dictionaries,
            HashSet<XmlQualifiedName> unknownTypes)
        {
            foreach (XmlQualifiedName unknownType in unknownTypes)
            {
                DataTypeDictionaryIdentity dictionaryIdentity = null;

                if (!dictionaries.TryGetValue(unknownType.Namespace, out dictionaryIdentity))
                {
                    throw new StatusException(StatusCodes.BadTypeDefinitionInvalid, String.Format("{0} definition could not be found.", unknownType));
                }

                if (!(dictionaryIdentity is DataTypeDictionary))
                {
                    DataTypeDictionary dictionary = GetDictionary(dictionaryIdentity.DictionaryId);
                    dictionaries[dictionaryIdentity.NamespaceUri] = dictionary;
                    var additionalUnknownTypes = builder.AddDictionary((XmlSchema)dictionary.Schema);
                    FetchUnknownTypes(builder, dictionaries, additionalUnknownTypes);
                }
            }
        }

        /// <summary>
        /// Decodes an ExtensionObject body into a GenericEncodeableObject. On every call the type
        /// is built again from the description's dictionary, and referenced dictionaries are loaded
        /// as needed.
        /// </summary>
        private GenericEncodeableObject Parse(DataTypeDescription description, ExtensionObject value)
        {
            if (ExtensionObject.IsNull(value))
            {
                throw new ArgumentNullException("value");
            }

            // check if the result has already been decoded.
            if (value.Body is GenericEncodeableObject)
            {
                // A body that is already decoded is returned unchanged, and the description is not
                // used.
                return (GenericEncodeableObject)value.Body;
            }

            if (description.Dictionary.TypeSystemId == ObjectIds.OPCBinarySchema_TypeSystem)
            {
                // get the encoded bytes.
                byte[] bytes = value.Body as byte[];

                // OPC Binary decoding needs the raw bytes. Any other body type fails with
                // BadDecodingError.
                if (bytes == null)
                {
                    throw new StatusException(StatusCodes.BadDecodingError, "Cannot decode am OPC Binary value which is not a byte[].");
                }

                GenericDataType genericType = null;

                // build the type.
                if (description.Dictionary.Schema is OpcBinary.TypeDictionary)
                {
                    BinarySchemaBuilder builder = new BinarySchemaBuilder();
                    // SetDictionary returns the types the dictionary references but does not
                    // define. They are loaded before the type is built.
                    var unknownTypes = builder.SetDictionary((OpcBinary.TypeDictionary)description.Dictionary.Schema);

                    if (unknownTypes.Count > 0)
                    {
                        // Listing the dictionaries makes blocking server calls, and it happens
                        // only when some referenced type is missing.
                        Dictionary<string, DataTypeDictionaryIdentity> dictionaries = GetAvailableDictionaries(ObjectIds.OPCBinarySchema_TypeSystem);
                        FetchUnknownTypes(builder, dictionaries, unknownTypes);
                    }

                    genericType = builder.NewTypeFromDictionary(new XmlQualifiedName(description.TypeName, description.Dictionary.NamespaceUri));
                }

                // the type must be a structure.
                if (genericType == null || genericType.TypeClass != GenericDataTypeClass.Structured && genericType.TypeClass != GenericDataTypeClass.StructureWithOptionalFields && genericType.TypeClass != GenericDataTypeClass.Union && genericType.TypeClass != GenericDataTypeClass.OptionSet)
                {
                    // A missing or non-structure type stops decoding before the body is read.
                    throw new StatusException(StatusCodes.BadDecodingError, "The type cannot be mapped to a known structure.");
                }

                // create the decoder.
                // update node ids.
                GenericStructureDataType structureType = (GenericStructureDataType)genericType;
                ExpandedNodeId encodingId = value.TypeId;
                // The encoding id recorded on the type is taken from the value itself, not from
                // the description.
                structureType.BinaryEncodingNodeId = encodingId;

                GenericEncodeableObject result;

                // The decoder reads the raw body with the global message context, and the using
                // block disposes it once the structure has been read.
                using (BinaryDecoder decoder = new BinaryDecoder(bytes, MessageContext.GlobalContext))
                {
                    // read the structure.
                    result = (GenericEncodeableObject)decoder.ReadGenericEncodeable(null, structureType);
                }

                return result;
            }

            if (description.Dictionary.TypeSystemId == ObjectIds.XmlSchema_TypeSystem)
            {
                // get the encoded xml.
                XmlString xml = value.Body as XmlString;

                if (xml == null)
                {
                    // XML decoding needs an XmlString body. Any other body type fails with
                    // BadDecodingError.
                    throw new StatusException(StatusCodes.BadDecodingError, "Cannot decode am XML value which is not a XmlElement.");
                }

                GenericDataType genericType = null;

                // build the type.
                if (description.Dictionary.Schema is XmlSchema)
                {
                    XmlSchemaBuilder builder = new XmlSchemaBuilder();
                    // XML Schema dictionaries also report types from other namespaces, which are
                    // loaded through the XML overload of FetchUnknownTypes.
                    var unknownTypes = builder.SetDictionary((XmlSchema)description.Dictionary.Schema);

                    if (unknownTypes.Count > 0)
                    {
                        Dictionary<string, DataTypeDictionaryIdentity> dictionaries = GetAvailableDictionaries(ObjectIds.XmlSchema_TypeSystem);
                        FetchUnknownTypes(builder, dictionaries, unknownTypes);
                    }

                    genericType = builder.NewTypeFromDictionary(new XmlQualifiedName(description.TypeName, description.Dictionary.NamespaceUri));
                }

                // the type must be a structure.
                if (genericType == null || genericType.TypeClass != GenericDataTypeClass.Structured && genericType.TypeClass != GenericDataTypeClass.StructureWithOptionalFields && genericType.TypeClass != GenericDataTypeClass.Union && genericType.TypeClass != GenericDataTypeClass.OptionSet)
                {
                    throw new StatusException(StatusCodes.BadDecodingError, "The type cannot be mapped to a known structure.");
                }

                // create the decoder.
                // update node ids.
                GenericStructureDataType structureType = (GenericStructureDataType)genericType;
                ExpandedNodeId encodingId = value.TypeId;
                // As in the binary branch, the encoding id comes from the value's TypeId.
                structureType.XmlEncodingNodeId = encodingId;

                GenericEncodeableObject result;

                using (XmlDecoder decoder = new XmlDecoder(xml, MessageContext.GlobalContext))
                {
                    // read the structure.
                    result = (GenericEncodeableObject)decoder.ReadGenericEncodeable(null, structureType);
                }

                return result;
            }

            // Reached when the dictionary's type system is neither of the two that are decoded
            // above.
            throw new StatusException(StatusCodes.BadDecodingError, "TypeSystem is not supported.");
        }
        #endregion

        #region Private Fields
        /// <summary>
        /// Guards m_dictionaries and m_descriptions. Every read and write of those maps in this
        /// class happens inside a lock on this object.
        /// </summary>
        private object m_lock = new object();
        /// <summary>
        /// Keyed by dictionary node id. A relative id with a non-zero namespace index is stored in
        /// its namespace URI form.
        /// </summary>
        private Dictionary<ExpandedNodeId,DataTypeDictionary> m_dictionaries;
        /// <summary>
        /// Holds each description under both its description node id and its encoding node id,
        /// normalised in the same way as the dictionary keys.
        /// </summary>
        private Dictionary<ExpandedNodeId, DataTypeDescription> m_descriptions;
        private Dictionary<ExpandedNodeId, DataTypeDescription> m_encodings;
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the block size to use when reading a Dictionary.
        /// </summary>
        /// <value>The size of the block.</value>
        public int BlockSize { get; set; }
        #endregion
    }
}
