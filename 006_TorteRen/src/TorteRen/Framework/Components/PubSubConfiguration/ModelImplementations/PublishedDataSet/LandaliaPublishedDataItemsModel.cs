using System;
using System.Collections.Generic;
using System.Linq;
using TorteRen.Core.Trace;
using TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration;
using TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration.Json;
using TorteRen.Framework.Implementation;
using Landalia.OpcUaModel;
using Newtonsoft.Json;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.Components.PubSubConfiguration.ModelImplementations.PublishedDataSet
{
    public class LandaliaPublishedDataItemsModel : PublishedDataItemsModel, IPublishedDataItemsMethods, ILandaliaPublishedDataSetModel
    {
        private readonly bool isGenericConfig;

        private readonly IPubSubSaveTimer saveTimer;

        private bool isInitialized;

        public LandaliaPublishedDataItemsModel(string name, bool isGenericConfig, string configFileName,
            IPubSubSaveTimer saveTimer, IFrameworkNodeManager nodeManager)
        {
            this.NodeManager = nodeManager;
            this.Name = name;
            this.saveTimer = saveTimer;
            this.isInitialized = false;
            this.isGenericConfig = isGenericConfig;
            this.ConfigFileName = configFileName;
        }

        public string ConfigFileName
        {
            get;

            set;
        }

        public string Name { get; }

        public ExtensionObject GetDataSetSource()
        {
            return new ExtensionObject(ObjectIds.PublishedDataItemsDataType_Encoding_DefaultBinary, new PublishedDataItemsDataType { PublishedData = this.PublishedData });
        }

        public StatusCode AddVariables(RequestContext context, PublishedDataItemsModel model, ConfigurationVersionDataType configurationVersion, string[] fieldNameAliases, bool[] promotedFields, PublishedVariableDataType[] variablesToAdd, out ConfigurationVersionDataType newConfigurationVersion, out StatusCode[] addResults)
        {
            // initializes the array of addResults
            addResults = new StatusCode[variablesToAdd.Length];
            // variable to hold the new value of the ConfigVersion until it can be set into ConfigVersion
            newConfigurationVersion = (ConfigurationVersionDataType)this.ConfigurationVersion.Clone();

            // ConfigurationVersion shall match current configuration.
            if (!this.ConfigurationVersion.IsEqual(configurationVersion))
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("ConfigurationVersion does not match current ConfigurationVersion");
                return (uint)StatusCodes.BadInvalidState;
            }

            // Check if parameters are consistent.
            if (promotedFields.Length != variablesToAdd.Length || variablesToAdd.Length != fieldNameAliases?.Length)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("Length of FieldNameAliases, promotedFields and variablesToAdd shall be equal.");
                return (uint)StatusCodes.BadInvalidArgument;
            }

            // check if variablesToAdd is empty and return proper StatusCode if yes
            if (variablesToAdd.Length == 0)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("Parameter VariablesToAdd is empty.");

                return (uint)StatusCodes.BadNothingToDo;
            }

            List<PublishedVariableDataType> tmpVariableDataTypesToAdd = new List<PublishedVariableDataType>();
            // iterate through all variables to validate them and add them
            for (int i = 0; i < variablesToAdd.Length; i++)
            {
                NodeMetadata metadata = this.NodeManager.Server.GetNodeMetadata(variablesToAdd[i].PublishedVariable);

                if (metadata == null)
                {
                    // An unknown node is reported per item and skipped; the call as a whole still
                    // returns Good and still bumps the version even if every item failed.
                    addResults[i] = (uint)StatusCodes.BadNodeIdUnknown;
                    continue;
                }

                LandaliaFieldMetaData metaData = new LandaliaFieldMetaData
                {
                    ArrayDimensions = context.Server.InternalClient.ReadAttribute<uint[]>(context, variablesToAdd[i].PublishedVariable, (uint)Attributes.ArrayDimensions, Array.Empty<uint>()),
                    BuiltInType = (byte)TypeUtils.GetBuiltInType(metadata.DataTypeId),
                    ValueRank = metadata.ValueRank,
                    DataType = metadata.DataTypeId,
                    Name = fieldNameAliases[i],
                    Description = context.Server.InternalClient.ReadAttribute<string>(context, variablesToAdd[i].PublishedVariable,
                        (uint)Attributes.Description, ""),
                    DataSetFieldId = Guid.NewGuid(),
                    FieldFlags = promotedFields[i] ? DataSetFieldFlags.PromotedField : DataSetFieldFlags.None
                };

                // Each accepted variable adds one field at the end, keeping Fields aligned with
                // PublishedData by position; rejected variables add neither.
                this.DataSetMetaData.Fields.Add(metaData);
                tmpVariableDataTypesToAdd.Add(variablesToAdd[i]);

                addResults[i] = (uint)StatusCodes.Good;
            }

            // put into Array at last for posibility of faster results
            this.PublishedData = this.PublishedData.Concat(tmpVariableDataTypesToAdd).ToArray();

            //  Server shall increment MinorVersion of ConfigurationVersion when adding variables to configuration unless it was changed to zero.
            //  - (The selection to use a version value ofzero forPublishConfigurationand ConfigurationVersion MinorVersion
            //    indicates that the PublishConfiguration does not support versioning.This can be required when the
            //    PublishConfiguration is changed in a way that breaks backward compatibility, such as when fields are rearranged
            //    or data types are changed.)
            //  Server shall not change the ConfigurationVersion while there are pending RepublishRequests.
            this.DataSetMetaData.ConfigurationVersion = newConfigurationVersion.SetMinorConfigurationVersion();
            // put into ConfigurationVersion at last because old is checked in call
            this.ConfigurationVersion = newConfigurationVersion;

            // save configuration in JSON file
            this.saveTimer.StartSaveTimer();

            return (uint)StatusCodes.Good;
        }

        public StatusCode RemoveVariables(RequestContext context, PublishedDataItemsModel model, ConfigurationVersionDataType configurationVersion, uint[] variablesToRemove, out ConfigurationVersionDataType newConfigurationVersion, out StatusCode[] removeResults)
        {
            // ConfigurationVersion shall match current configuration.
            removeResults = new StatusCode[variablesToRemove.Length];
            // variable to hold the new value of the ConfigVersion until it can be set into ConfigVersion
            newConfigurationVersion = (ConfigurationVersionDataType)this.ConfigurationVersion.Clone();

            if (!this.ConfigurationVersion.IsEqual(configurationVersion))
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("ConfigurationVersion does not match current ConfigurationVersion");
                return (uint)StatusCodes.BadInvalidState;
            }

            // check if variablesToRemove is empty and return proper StatusCode if yes
            if (variablesToRemove.Length == 0)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("Parameter VariablesToAdd is empty.");

                return (uint)StatusCodes.BadNothingToDo;
            }

            // Indices in VariablesToRemove(uint[]) shall be unique; reject request if this is not the case.
            if (variablesToRemove.Length != variablesToRemove.Distinct().Count())
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("Duplicate indices in VariablesToRemove");
                return (uint)StatusCodes.BadInvalidArgument;
            }

            List<uint> idxOfUnExistingVars = new List<uint>();
            bool removed = false;
            List<PublishedVariableDataType> publishedVariableDataTypes = new List<PublishedVariableDataType>(this.PublishedData);
            // Indices are removed highest first so that each RemoveAt leaves the positions of the
            // lower indices still to be removed unchanged; e.g. removing {1, 3} from five items
            // drops 3 then 1, whereas ascending order would drop 1 and then the item originally at
            // 4.
            foreach (uint index in variablesToRemove.OrderByDescending((u) => u))
            {
                int intIndex = Convert.ToInt32(index);

                // check if index is not out of bounds of this.PublishedData
                if (index < this.PublishedData.Length)
                {
                    publishedVariableDataTypes.RemoveAt(intIndex);
                    // PublishedData and DataSetMetaData.Fields are kept index-aligned, so the
                    // field at the same position is removed together with the variable.
                    this.DataSetMetaData.Fields.RemoveAt(intIndex);
                    removed = true;
                }
                else
                {
                    // if index is out of bounds remember it to set its statusCode afterwards
                    idxOfUnExistingVars.Add(index);
                }

            }

            foreach (var uIndex in idxOfUnExistingVars)
            {
                // Indices are unique, so IndexOf maps an out-of-range index back to its single
                // position in the request; results for removed indices keep their default value.
                List<uint> variableIndexList = new List<uint>(variablesToRemove);
                int iIndex = variableIndexList.IndexOf(uIndex);

                // since in OPC UA Nodeset there does not exist a BadRangeIndex code get always BadInvalidParameterStatusCode
                removeResults[iIndex] = (uint)StatusCodes.BadInvalidArgument;
            }

            //only increment counter if elements were removed
            if (removed)
            {
                // The configuration version is only updated after the array is replaced, so
                // readers never see a new version with old data.
                this.PublishedData = publishedVariableDataTypes.ToArray();
                //  Server shall increment MinorVersion of ConfigurationVersion when removing variables from configuration.
                //  - (The selection to use a version value ofzero forPublishConfigurationand ConfigurationVersion MinorVersion
                //    indicates that the PublishConfiguration does not support versioning.This can be required when the
                //    PublishConfiguration is changed in a way that breaks backward compatibility, such as when fields are rearranged
                //    or data types are changed.)
                //  Server shall not change the ConfigurationVersion while there are pending RepublishRequests.
                this.DataSetMetaData.ConfigurationVersion = newConfigurationVersion.SetConfigurationVersion();
                this.ConfigurationVersion = newConfigurationVersion;
            }

            // save configuration in JSON file
            this.saveTimer.StartSaveTimer();

            return (uint)StatusCodes.Good;
        }

        /// <summary>
        /// Gets or sets the used configuration for the generic model
        /// </summary>
        public PubSubDataSet GenericDataSet { get; set; }

        private IFrameworkNodeManager NodeManager
        {
            get;
        }

        public override DataValue GetValue(IMapperContext context, ModelMapping mapping)
        {
            // The generic configuration is built lazily on the first value read, since the node
            // manager and its address space must be available for browsing.
            if (!this.isInitialized && this.isGenericConfig)
            {
                this.Init();
                this.isInitialized = true;
            }

            return base.GetValue(context, mapping);
        }

        private void Init()
        {
            if (this.GenericDataSet is PubSubDataItemsDataSet dataSet)
            {
                PublishedDataSetDataType publishedDataSet = GetPublishedDataItemsFromConfig(dataSet, this.NodeManager);

                if (publishedDataSet.DataSetSource == null)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info("Error in configuration!!");
                    return;
                }

                // This replaces any PublishedData, metadata and version set before the first read.
                this.PublishedData = ((PublishedDataItemsDataType)publishedDataSet.DataSetSource.Body).PublishedData.ToArray();
                this.DataSetMetaData = publishedDataSet.DataSetMetaData;
                this.ConfigurationVersion = publishedDataSet.DataSetMetaData.ConfigurationVersion;

                return;
            }

            // Reached when GenericDataSet is null or not a data-items set; the model then keeps
            // its current contents.
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info("Error in configuration!!");
        }

        private static PublishedDataSetDataType GetPublishedDataItemsFromConfig(PubSubDataItemsDataSet dataSet, IFrameworkNodeManager nodeManager)
        {
            PublishedDataSetDataType publishedDataSet = new PublishedDataSetDataType();

            // Without a name the returned set has no metadata or source, so the caller in Init
            // keeps the model's current contents.
            if (dataSet.Name is null)
            {
                return publishedDataSet;
            }

            publishedDataSet.Name = dataSet.Name;

            if (!dataSet.DataPoints.Any())
            {
                return publishedDataSet;
            }

            DataSetMetaDataType dataSetMetaData = new DataSetMetaDataType { Name = dataSet.Name };
            // The version is set only on this freshly created metadata, which Init then copies
            // into ConfigurationVersion.
            dataSetMetaData.ConfigurationVersion.SetConfigurationVersion();

            PublishedDataItemsDataType publishedDataItems = new PublishedDataItemsDataType();

            foreach (PubSubDataPoint dataPoint in dataSet.DataPoints)
            {
                string publishedName = dataPoint.PublishedName?.Trim() ?? string.Empty;
                string source = dataPoint.Source?.Trim();

                IList<DataSetParseNode> parseResult = GetDataSetParseNodes(dataSet, nodeManager, source);

                if (!parseResult.Any())
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("no nodes found for DataPoint path: " + source);
                    continue;
                }

                // The counter runs per data point, so "#" numbering restarts at 1 for every
                // configured path; e.g. "Axis#" over three matches gives Axis1, Axis2, Axis3.
                int varNameIndexCounter = 1;
                bool isIndexed = publishedName.Contains('#');

                foreach (DataSetParseNode currentNode in parseResult)
                {
                    NodeMetadata nodeMetadata =
                        nodeManager.Server.GetNodeMetadata(currentNode.CurrentNode);

                    if (nodeMetadata == null)
                    {
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("Configured PubSubDataItem is not a variable or could not be found. " +
                            $"PublishedName:{publishedName} " +
                            $"Source:{dataPoint.Source} " +
                            $"NodeId: {currentNode.CurrentNode.Identifier}"
                            );

                        continue;
                    }

                    publishedDataItems.PublishedData.Add(new PublishedVariableDataType
                    {
                        PublishedVariable = currentNode.CurrentNode,
                        AttributeId = Attributes.Value,
                        SamplingIntervalHint = dataPoint.SamplingInterval.TotalMilliseconds > 0
                            ? dataPoint.SamplingInterval.TotalMilliseconds
                            : dataSet.DefaultSamplingInterval.TotalMilliseconds
                    });

                    string realName = publishedName;
                    if (isIndexed)
                    {
                        realName = realName.Replace("#", varNameIndexCounter.ToString());
                        varNameIndexCounter++;
                    }

                    // Each "+" path segment contributes one parameter in path order, so "{1}"
                    // takes the display name matched by the first "+", "{2}" the second, and so
                    // on.
                    int paramIdx = 1;
                    foreach (string param in currentNode.Parameters)
                    {
                        realName = realName.Replace("{" + paramIdx.ToString() + "}", param);
                        paramIdx++;
                    }

                    // Fields here carry only name and data type, unlike those added through
                    // AddVariables.
                    dataSetMetaData.Fields.Add(new LandaliaFieldMetaData
                    {
                        Name = realName,
                        DataType = nodeMetadata.DataTypeId,
                        FieldFlags = DataSetFieldFlags.None
                    });
                }
            }

            publishedDataSet.DataSetMetaData = dataSetMetaData;
            publishedDataSet.DataSetSource = new ExtensionObject(publishedDataItems);

            return publishedDataSet;
        }

        private static IList<DataSetParseNode> GetDataSetParseNodes(PubSubDataItemsDataSet dataSet, IFrameworkNodeManager nodeManager, string source)
        {
            NodeId entryNodeId;

            // hint provided to override default (DMS) root node ID
            if (source?.StartsWith("/") == true)
            {
                entryNodeId = ObjectIds.RootFolder;
                source = source.Substring(1);
            }
            else
            {
                entryNodeId = Landalia.UaLandaliaRobotics.ObjectIds.DeviceSet_MotionDeviceSystem.ToNodeId(nodeManager.Server.NamespaceUris);
            }

            BrowseDescription browseDescription = new BrowseDescription
            {
                NodeId = null,
                BrowseDirection = BrowseDirection.Forward,
                IncludeSubtypes = true,
                ReferenceTypeId = ReferenceTypeIds.HierarchicalReferences,
                ResultMask = (uint)BrowseResultMask.All,
                NodeClassMask = (uint)NodeClass.Variable | (uint)NodeClass.Object
            };

            IList<DataSetParseNode> parseResult = new List<DataSetParseNode> {
                new DataSetParseNode(entryNodeId)
            };

            // A null source leaves no segments, so the result is just the entry node itself.
            string[] variablePathItems = source?.Split('/') ?? Array.Empty<string>();

            foreach (string pathItem in variablePathItems)
            {
                // Each path segment replaces the current set of candidate nodes with their
                // matching children, walking the tree one level per segment.
                DataSetParseNode[] elementsInLastRange = parseResult.ToArray();
                parseResult = new List<DataSetParseNode>();
                foreach (DataSetParseNode curDataSetEl in elementsInLastRange)
                {
                    browseDescription.NodeId = curDataSetEl.CurrentNode;
                    List<ReferenceDescription> refrenceDescription = nodeManager.Server.InternalClient.Browse(
                        nodeManager.Server.DefaultRequestContext, null, browseDescription);

                    // "+" is a wildcard that keeps every child of every candidate and records the
                    // child's display name as a parameter.
                    if (pathItem == "+")
                    {
                        foreach (ReferenceDescription foundReference in refrenceDescription)
                        {
                            // The parent's parameters are passed to each new node so that names
                            // collected at earlier levels carry down the path.
                            DataSetParseNode newEl = new DataSetParseNode(foundReference.NodeId.ToNodeId(nodeManager.Server.NamespaceUris), curDataSetEl.Parameters);

                            newEl.Parameters.Add(foundReference.DisplayName.Text);

                            parseResult.Add(newEl);
                        }
                    }
                    else
                    {
                        // parse path (if contained, set proper namespace)
                        QualifiedName elementFilter = QualifiedName.Parse(pathItem, dataSet.Namespaces,
                            nodeManager.Server.NamespaceUris);

                        // select only matching nodes
                        DataSetParseNode newEl = refrenceDescription.Where(rd =>
                            elementFilter.IsSame(rd, true)).Select(
                            rd => new DataSetParseNode(rd.NodeId.ToNodeId(nodeManager.Server.NamespaceUris), curDataSetEl.Parameters)
                            ).FirstOrDefault();

                        if (newEl != null)
                        {
                            parseResult.Add(newEl);
                        }
                    }

                }
            }

            return parseResult;
        }

        DataSetMetaDataType ILandaliaPublishedDataSetModel.DataSetMetaData
        {
            get => base.DataSetMetaData;
        }
    }
}
