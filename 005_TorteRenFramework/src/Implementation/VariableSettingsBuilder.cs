/*
 * Collects the fields of a CreateVariableSettings object for one variable node, taking its value
 * either from a VariableBinding or from a static Variant, and optionally from a template
 * VariableNode. Calls must come in order: a From overload first, then optionally UseTemplate, then
 * the With* methods. The first With* call that runs CheckInitialized sets configChecked, and after
 * that From and UseTemplate refuse to run. Build checks the settings, fills in derived fields
 * through BuildWithBinding or BuildWithValue, and hands the object back through Reset. Reset also
 * gives the builder a fresh settings object so it can be used again.
 */
using System;
using System.Linq;
using TorteRen.Core.Trace;
using TorteRen.Framework.Binding;
using ModuleInfo = TorteRen.Framework.TraceModule.ModuleInfo;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.Implementation
{
    /// <summary>
    /// This class should be used to build the settings object for a variable node.
    /// It is recommended to use this class, because it is checking the dynamic dependencies automatically.
    /// </summary>
    public sealed class VariableSettingsBuilder
    {
        /// <summary>
        /// Gives the default namespace index, the server namespace table for turning
        /// ExpandedNodeIds into NodeIds, and new node ids.
        /// </summary>
        private readonly IFrameworkNodeManager nodeManager;
        private VariableBinding binding;
        /// <summary>
        /// Set by CheckInitialized; once true, From and UseTemplate throw, which keeps the source
        /// and template calls at the start of the sequence.
        /// </summary>
        private bool configChecked;
        private VariableNode fromTypeDefinition;
        private bool fromValueInitialized;
        /// <summary>
        /// Used only as the expected call order in error messages.
        /// </summary>
        private readonly string seqString = "\"builder.From(?).UseTemplate(?).WithParentId(?)[. ...] \"";
        /// <summary>
        /// This initializer does not set the undefined ValueType marker; the constructor calls
        /// Reset, which replaces this object with one that does.
        /// </summary>
        private CreateVariableSettings settings = new CreateVariableSettings();


        /// <summary>
        /// Initializes a new instance of the <see cref="VariableSettingsBuilder"/> class.
        /// </summary>
        /// <param name="nodeManager">The node manager.</param>
        /// <exception cref="System.ArgumentNullException">nodeManager</exception>
        public VariableSettingsBuilder(IFrameworkNodeManager nodeManager)
        {
            this.nodeManager = nodeManager ?? throw new ArgumentNullException(nameof(nodeManager));
            // Reset sets ValueType to uint.MaxValue on the new settings; Build and WithUpdateType
            // read that value as "no update type chosen yet".
            this.Reset();
        }

        /// <summary>
        /// Builds the finial settings object.
        /// </summary>
        /// <returns>The built create variable settings.</returns>
        public CreateVariableSettings Build()
        {
            // Throws if neither a source nor a template was given, and locks the From and
            // UseTemplate calls.
            this.CheckInitialized();

            // the builder itself is checking the minimum initialization
            if ((this.settings as CreateNodeSettings).ParentNodeId == null)
                throw new ArgumentNullException("ParentNodeId");

            // uint.MaxValue is the marker from Reset. From(Variant) sets 0, From(binding) copies
            // the binding's UpdateType, and WithUpdateType sets it directly, so this only fails
            // when none of them ran.
            if (this.settings.ValueType == uint.MaxValue)
                throw new ArgumentOutOfRangeException("ValueType", "Value must not be undefined!");

            if (this.fromValueInitialized && this.binding != null)
                throw new InvalidOperationException("Defining both, Value and VariableBinding is not supported!");

            // The binding path also uses ValueType to choose between a one-time value and a live
            // binding; the static path only needs the names and type ids filled in.
            if (this.binding != null)
                this.BuildWithBinding();
            else
                this.BuildWithValue();

            // Returns the finished settings and puts a new default object in the builder, so later
            // calls never change what was returned.
            return this.Reset();
        }

        /// <summary>
        /// Defines the initial data binding
        /// </summary>
        public VariableSettingsBuilder From(VariableBinding variableBinding)
        {
            // Each builder holds at most one source: one binding or one value.
            if (this.binding != null)
                throw new InvalidOperationException("The binding is already defined!");

            if (this.fromValueInitialized)
                throw new InvalidOperationException("Defining both, Value and VariableBinding is not supported!");

            if (this.configChecked)
                throw new InvalidOperationException(
                    $"Definition of the variableBinding has to be done at the begin of the sequence {this.seqString} !");

            // The null check comes after the state checks, so a wrong call order is reported
            // before a null argument.
            this.binding = variableBinding ?? throw new ArgumentNullException(nameof(variableBinding));

            // The browse name is required here because BuildWithBinding builds the default
            // QualifiedName from the binding's names.
            if (string.IsNullOrEmpty(this.binding.BrowseName))
                throw new ArgumentException($"The binding {this.binding} has no name!", nameof(binding));


            //Apply settings
            this.settings.ValueType = (uint) this.binding.UpdateType;
            // The TimeSpan becomes a double in milliseconds, for example 250 ms gives 250.0;
            // UseTemplate and CalculateMinimumSamplingInterval compare against this number.
            this.settings.MinimumSamplingInterval = this.binding.MinimumSamplingInterval.TotalMilliseconds;
            // This is the upper limit for access; BuildWithBinding later ANDs the final level with
            // the binding's level again.
            this.settings.AccessLevel = (byte) this.binding.AccessLevel;
            return this;
        }

        /// <summary>
        /// Defines the initial static value
        /// </summary>
        public VariableSettingsBuilder From(Variant value, bool writable = false)
        {
            if (this.fromValueInitialized)
                throw new InvalidOperationException("The value is already defined");

            if (this.binding != null)
                throw new InvalidOperationException("Defining both Value an VariableBinding is not supported");

            if (this.configChecked)
                throw new InvalidOperationException(
                    $"Definition of the value has to be done at the begin of the sequence {this.seqString} !");

            //Apply Settings
            this.settings.Value = value;
            // 0 passes the undefined check in Build; in BuildWithBinding it would mean "read the
            // value once", but here the value itself is stored.
            this.settings.ValueType = 0u;
            this.settings.ValueRank = value.ValueRank;
            // Dimensions are copied only for arrays and matrices; for example, a 2x3 matrix gives
            // {2, 3} and a scalar leaves ArrayDimensions unset.
            if (value.IsArray || value.IsMatrix)
                this.settings.ArrayDimensions = new UInt32Collection(value.Dimensions.Select(i => (uint) i));

            this.settings.DataType = TypeUtils.GetDataTypeId(value.TypeInfo);
            // Under the OPC UA AccessLevel bits, 1 is CurrentRead and 3 is CurrentRead plus
            // CurrentWrite.
            this.settings.AccessLevel = writable ? (byte) 3 : (byte) 1;
            this.fromValueInitialized = true;

            return this;
        }

        /// <summary>
        /// Defines the type of the variable which will be created
        /// </summary>
        public VariableSettingsBuilder UseTemplate(VariableNode templateVariableNode)
        {
            if (this.fromTypeDefinition != null)
                throw new InvalidOperationException("The template is already defined!");


            // A template only adds to a source that already exists, so From must run first.
            if (!this.fromValueInitialized && this.binding == null)
                throw new InvalidOperationException(
                    $"Definition of templateVariableNode has to be done after the initialization of the source: {this.seqString} !");

            if (this.configChecked)
                throw new InvalidOperationException(
                    $"Definition of templateVariableNode has to be done at the beginning of the sequence {this.seqString} !");

            // Every field below replaces what From set, including DataType, ValueRank and
            // AccessLevel from a Variant.
            this.fromTypeDefinition = templateVariableNode ??
                                      throw new ArgumentNullException(nameof(templateVariableNode));

            //Apply settings 
            this.settings.BrowseName = this.fromTypeDefinition.BrowseName;
            this.settings.DisplayName = this.fromTypeDefinition.DisplayName;
            this.settings.TypeDefinitionId = this.fromTypeDefinition.TypeDefinitionId;
            this.settings.DataType = this.fromTypeDefinition.DataType;
            this.settings.ValueRank = this.fromTypeDefinition.ValueRank;
            this.settings.ArrayDimensions = this.fromTypeDefinition.ArrayDimensions;
            this.settings.ModellingRuleId = this.fromTypeDefinition.ModellingRuleId;
            // The template's interval is used only when the current one is below 0.01 ms. For
            // example, a binding interval of 0 takes the template value, while 100 keeps 100.
            this.settings.MinimumSamplingInterval = this.settings.MinimumSamplingInterval < 0.01
                ? this.fromTypeDefinition.MinimumSamplingInterval
                : this.settings.MinimumSamplingInterval;
            // For bindings this is narrowed later by ANDing it with the binding's access level in
            // BuildWithBinding.
            this.settings.AccessLevel = this.fromTypeDefinition.AccessLevel;
            return this;
        }

        /// <summary>
        /// Defines the browse name
        /// </summary>
        /// <exception cref="InvalidOperationException">The browseName is already defined</exception>
        public VariableSettingsBuilder WithBrowseName(string browseName)
        {
            // This also locks From and UseTemplate, so the browse name must come after the source
            // and the template.
            this.CheckInitialized();

            if (browseName == null)
                throw new ArgumentNullException(nameof(browseName));

            // A template has already set BrowseName, so this throws after UseTemplate.
            if (this.settings.BrowseName != null)
                throw new InvalidOperationException("The qualifiedBrowseName is already defined");

            // The name is always placed in the node manager's default namespace.
            this.settings.BrowseName = new QualifiedName(browseName, this.nodeManager.DefaultNamespaceIndex);
            return this;
        }

        /// <summary>
        /// Defines the data type
        /// </summary>
        /// <exception cref="InvalidOperationException">The DataType is already defined</exception>
        public VariableSettingsBuilder WithDataType(ExpandedNodeId dataTypeNodeId)
        {
            // No CheckInitialized call, so this does not lock the sequence; BuildWithBinding also
            // calls it to fill in a missing data type.
            if (dataTypeNodeId == null)
                throw new ArgumentNullException(nameof(dataTypeNodeId));

            if (this.settings.DataType != null)
                throw new InvalidOperationException("The DataType is already defined");

            // A conversion that returns null, for example for an unknown namespace, is reported as
            // a null argument.
            this.settings.DataType = dataTypeNodeId.ToNodeId(this.nodeManager.Server.NamespaceUris) ??
                                     throw new ArgumentNullException(nameof(dataTypeNodeId));

            // For bindings, rank and dimensions come from the binding and replace any earlier
            // values.
            if (this.binding != null)
            {
                this.settings.ValueRank = this.binding.GetValueRank();
                this.settings.ArrayDimensions = this.binding.GetArrayDimensions();
            }

            return this;
        }

        /// <summary>
        /// Defines the data type
        /// </summary>
        /// <exception cref="System.ArgumentNullException">dataType</exception>
        /// <exception cref="System.InvalidOperationException">The DataType is already defined!</exception>
        public VariableSettingsBuilder WithDataType(Type dataType)
        {
            if (dataType == null)
                throw new ArgumentNullException(nameof(dataType));

            if (this.settings.DataType != null)
                throw new InvalidOperationException("The DataType is already defined!");

            // Unlike the ExpandedNodeId overload, a null conversion result is stored without an
            // error, and ArrayDimensions is left unchanged.
            this.settings.DataType = dataType.GetDataTypeId().ToNodeId(this.nodeManager.Server.NamespaceUris);
            this.settings.ValueRank = TypeUtils.GetValueRank(dataType);
            return this;
        }

        /// <summary>
        /// Defines the node id of the parent item
        /// </summary>
        /// <exception cref="InvalidOperationException">The parentNodeId is already defined</exception>
        /// <exception cref="ArgumentNullException">parentNodeId</exception>
        public VariableSettingsBuilder WithParentId(ExpandedNodeId parentNodeId)
        {
            this.CheckInitialized();

            // Each parent can be set once; Build requires it, and GetRequestedNodeId uses it.
            if (this.settings.ParentNodeId != null)
                throw new InvalidOperationException("The parentNodeId is already defined");

            this.settings.ParentNodeId = parentNodeId.ToNodeId(this.nodeManager.Server.NamespaceUris) ??
                                         throw new ArgumentNullException(nameof(parentNodeId));

            // Marks the parent as the owner of the new variable node.
            this.settings.ParentAsOwner = true;
            return this;
        }

        /// <summary>
        /// Defines the initial update strategy
        /// </summary>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// updateType;Value should be defined in the
        /// UpdateType enum.
        /// </exception>
        public VariableSettingsBuilder WithUpdateType(UpdateType updateType)
        {
            // Rejects numeric casts that match no enum member before the Undefined check.
            if (!Enum.IsDefined(typeof(UpdateType), updateType))
                throw new ArgumentOutOfRangeException(nameof(updateType),
                    "Value should be defined in the UpdateType enum.");

            if (updateType == UpdateType.Undefined)
                throw new ArgumentOutOfRangeException("updateType", "Value must not be undefined!");

            this.CheckInitialized();

            // Only logs when a defined update type, such as the one copied in From(binding), is
            // replaced by a different one; the new value still wins.
            if (this.settings.ValueType != uint.MaxValue && this.settings.ValueType != (uint) updateType)
                LandaliaLoggerTemplate<ModuleInfo>.Debug(
                    $"The update type {(UpdateType) this.settings.ValueType} was overridden with {updateType}.");

            this.settings.ValueType = (uint) updateType;
            return this;
        }

        /// <summary>
        /// Defines the type of the created variable.
        /// </summary>
        /// <param name="variableTypeNodeId">The new variable type node</param>
        /// <param name="allowOverride">If set to true allows to override existing value.</param>
        public VariableSettingsBuilder WithVariableTypeId(ExpandedNodeId variableTypeNodeId, bool allowOverride = false)
        {
            if (variableTypeNodeId == null)
                throw new ArgumentNullException(nameof(variableTypeNodeId));

            // With allowOverride the call neither checks the source nor locks the sequence, and it
            // may replace an existing id.
            if (!allowOverride)
                this.CheckInitialized();

            if (this.settings.TypeDefinitionId != null && !allowOverride)
                throw new InvalidOperationException("The TypeDefinitionId is already defined");

            this.settings.TypeDefinitionId = variableTypeNodeId.ToNodeId(this.nodeManager.Server.NamespaceUris) ??
                                             throw new ArgumentNullException(nameof(variableTypeNodeId));

            return this;
        }

        /// <summary>
        /// Despite its name, BuildWithValue also uses this.
        /// </summary>
        private static NodeId FindVariableTypeIdForBinding(ExpandedNodeId opcVariableTypeId, NodeId opcDataTypeId,
            NamespaceTable namespaceUris)
        {
            if (opcDataTypeId == null)
                throw new ArgumentNullException(nameof(opcDataTypeId));

            if (namespaceUris == null)
                throw new ArgumentNullException(nameof(namespaceUris));

            // An explicit variable type wins. Otherwise the known variable type for the data type
            // is looked up and mapped through the namespace table.
            return opcVariableTypeId == null
                ? VariableHelper.GetKnownVariableTypeId(opcDataTypeId).ToNodeId(namespaceUris)
                : opcVariableTypeId.ToNodeId(namespaceUris);
        }

        private void BuildWithBinding()
        {
            // The browse name is set before the node id below because GetRequestedNodeId depends
            // on it.
            var defaultNamespace = this.nodeManager.DefaultNamespaceIndex;
            if (this.binding == null)
                throw new InvalidOperationException("The binding must be initialized!");

            //If not defined set the  browseName from binding 
            if (this.settings.BrowseName == null)
                this.settings.BrowseName = !string.IsNullOrEmpty(this.binding.AbsoluteName.NamespaceUri)
                    ? this.binding.AbsoluteName.ToQualifiedName(this.nodeManager.Server.NamespaceUris)
                    : new QualifiedName(this.binding.AbsoluteName.Name, defaultNamespace);

            if (this.settings.DisplayName == null)
                this.settings.DisplayName = this.binding.DisplayName;

            //With fallback 
            this.settings.RequestedNodeId = this.binding.NodeId ?? (this.binding.NodeId = GetRequestedNodeId());

            //If defined use the one from template
            if (this.fromTypeDefinition != null)
            {
                // An explicit Description wins over the template's; both are passed through
                // FormatDescription with the binding.
                this.settings.Description = VariableHelper.FormatDescription(this.binding,
                    this.settings.Description ?? this.fromTypeDefinition.Description);
                // The template's TypeDefinitionId is set again here, which undoes any
                // WithVariableTypeId call made after UseTemplate.
                this.settings.ReferenceTypeId = this.fromTypeDefinition.GetVariableReferenceTypeId();
                this.settings.TypeDefinitionId = this.fromTypeDefinition.TypeDefinitionId;
            }
            else
            {
                this.settings.Description = VariableHelper.FormatDescription(this.binding, this.settings.Description);

                //Find dataType based on binding 
                if (this.settings.DataType == null)
                {
                    if (this.binding == null)
                        throw new InvalidOperationException(
                            $"No DataType is defined and the binding {this.binding} doesn't include a variableInfo!");

                    // A generic OPC type's DataTypeId is preferred over the binding's source CLR
                    // type.
                    if (this.binding.GenericOpcType != null)
                        this.WithDataType(this.binding.GenericOpcType.DataTypeId);
                    else this.WithDataType(this.binding.SourceDataType);
                }

                // This runs after the data type is resolved, because the data type is needed to
                // look up a variable type when none was set.
                this.settings.TypeDefinitionId = FindVariableTypeIdForBinding(
                    this.settings.TypeDefinitionId,
                    this.settings.DataType,
                    this.nodeManager.Server.NamespaceUris);

                this.settings.ReferenceTypeId = this.settings.TypeDefinitionId.GetVariableReferenceTypeId();
                this.settings.ArrayDimensions = this.settings.ArrayDimensions ?? this.binding.GetArrayDimensions();
                // Without a template, there is no modelling rule.
                this.settings.ModellingRuleId = null;
                this.settings.MinimumSamplingInterval =
                    this.CalculateMinimumSamplingInterval(this.settings.MinimumSamplingInterval,
                        this.binding.MinimumSamplingInterval);
            }

            // Bitwise AND keeps only rights that both sides grant; for example, 3 from a template
            // and 1 from the binding gives 1.
            this.settings.AccessLevel &= (byte) this.binding.AccessLevel;


            // ValueType 0 stores a snapshot read from the binding with no node data attached; any
            // other update type leaves Value null and attaches the binding as node and value data.
            if (this.settings.ValueType == 0u)
            {
                //Use binding value as soft check
                this.settings.Value = this.binding.ReadValue(TimeSpan.MinValue).WrappedValue;
                (this.settings as CreateNodeSettings).NodeData = null;
                this.settings.ValueData = null;
            }
            else
            {
                this.settings.Value = Variant.Null;
                (this.settings as CreateNodeSettings).NodeData = this.binding;
                this.settings.ValueData = this.binding;
            }

            // Checked last because the name may come from the binding or the template instead of
            // WithBrowseName.
            if (string.IsNullOrWhiteSpace(this.settings.BrowseName?.Name))
                throw new ArgumentException("The BrowseName is not initialized!", nameof(CreateNodeSettings.BrowseName));
        }

        private void BuildWithValue()
        {
            // With a static value, the name must come from WithBrowseName or from a template.
            if (string.IsNullOrWhiteSpace(this.settings.BrowseName?.Name))
                throw new ArgumentException("The BrowseName is not initialized!", nameof(CreateNodeSettings.BrowseName));

            if (!this.fromValueInitialized)
                throw new InvalidOperationException($"The Variable {this.settings.BrowseName} is not complete initialized !");

            //If not present use the name as display name
            if (this.settings.DisplayName == null)
                this.settings.DisplayName = (LocalizedText) this.settings.BrowseName?.Name;

            // Unlike the binding path, a new node id is requested on every build.
            this.settings.RequestedNodeId = GetRequestedNodeId();

            //If defined use the one from template
            if (this.fromTypeDefinition != null)
            {
                // The cast to object makes this a reference null check and not any overloaded
                // equality.
                if ((object) this.settings.Description == null)
                    this.settings.Description = this.fromTypeDefinition.Description;

                this.settings.ReferenceTypeId = this.fromTypeDefinition.GetVariableReferenceTypeId();
                // With a template, the TypeDefinitionId and the other fields from UseTemplate are
                // kept as they are.
                return;
            }

            //Find or use the DataType ID of the static value 
            this.settings.TypeDefinitionId = FindVariableTypeIdForBinding(
                this.settings.TypeDefinitionId,
                this.settings.DataType,
                this.nodeManager.Server.NamespaceUris);

            this.settings.ReferenceTypeId = this.settings.TypeDefinitionId.GetVariableReferenceTypeId();
        }

        private double CalculateMinimumSamplingInterval(double settingsMinimumSamplingInterval,
            TimeSpan sourceMinimumSamplingInterval)
        {
            // A negative setting means undefined and takes the source value. Otherwise the larger
            // value wins; for example, a setting of 100 and a source of 250 ms gives 250.
            if (!(settingsMinimumSamplingInterval < 0)) //overridden
                return Math.Max(settingsMinimumSamplingInterval, sourceMinimumSamplingInterval.TotalMilliseconds);
            //undefined
            
            return sourceMinimumSamplingInterval.TotalMilliseconds;
        }

        private void CheckInitialized()
        {
            // A template alone would pass this check, but UseTemplate already requires a source.
            if (this.binding == null && this.fromTypeDefinition == null && !this.fromValueInitialized)
                throw new InvalidOperationException(
                    "The builder must initialized with at least one call of UseTemplate(binding),  From and/or UseTemplate(variableNode)");
            this.configChecked = true;
        }

        private NodeId GetRequestedNodeId()
        {
            // Depends on ParentNodeId and BrowseName being set already; the casts reach the base
            // settings types that hold those fields.
            return this.nodeManager.CreateNextNodeId((this.settings as CreateNodeSettings).ParentNodeId,
                (this.settings as CreateInstanceSettings).BrowseName, NodeClass.Variable,
                this.nodeManager.DefaultNamespaceIndex);
        }

        private CreateVariableSettings Reset()
        {
            // Clears all source and sequence state, so the next build starts from the From step.
            this.binding = null;
            this.fromTypeDefinition = null;
            this.fromValueInitialized = false;
            this.configChecked = false;
            var result = this.settings;
            //At least support undefined 
            this.settings = new CreateVariableSettings {ValueType = uint.MaxValue};
            return result;
        }
    }
}
