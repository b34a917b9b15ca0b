/*
 * Holds the model classes that mirror OPC UA object and variable types as C# properties. Each
 * class is tied to a type definition node id by its attribute, and each exposed child is marked as
 * an instance declaration. Every parameterless constructor passes a null template to the template
 * constructor. A null template leaves defaults, or creates fresh child models where a class owns
 * one. A non-null template has its values copied and its reference-typed values cloned or rebuilt,
 * so a new instance shares few mutable objects with its template. Two classes route UA method
 * calls to a handler interface, and the two published-data-set classes turn their settings into an
 * ExtensionObject and back.
 */
namespace Landalia.UaLandaliaManagement
{
    using System;
    using System.Collections.Generic;
    using NormeTra.UaBase;
    using NormeTra.UaServer;

    using TorteRen.Core.Time;
    using TorteRen.Framework.Components;
    
    /// <summary>
    /// Folder type with no members of its own; both constructors only pass the template to
    /// FolderModel, so any copying of children happens there.
    /// </summary>
    [UaTypeDefinitionAttribute(NodeId = 1003u, NamespaceUri = "http://landalia.com/UA/Management/")]
    public class VariablesFolderModel : FolderModel 
    {   
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="VariablesFolderModel"/> class.
        /// </summary>
        public VariablesFolderModel():this(null)
        {
        }
                
        /// <summary>
        /// Initializes a new instance of the <see cref="VariablesFolderModel"/> class.
        /// </summary>
        public VariablesFolderModel(VariablesFolderModel template):base(template) 
        {
        }
        #endregion
        
        #region Public Methods
        #endregion
    }

    /// <summary>
    /// File type that adds two timestamps to FileModel; both are DateTime values, so copying them
    /// copies the value itself.
    /// </summary>
    [UaTypeDefinitionAttribute(NodeId = 1002u, NamespaceUri = "http://landalia.com/UA/Management/")]
    public class LandaliaFileModel : FileModel 
    {   
        #region Properties
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public DateTime CreationTime { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public DateTime LastWriteTime { get; set; }
        #endregion
        
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="LandaliaFileModel"/> class.
        /// </summary>
        public LandaliaFileModel():this(null)
        {
        }
                
        /// <summary>
        /// Initializes a new instance of the <see cref="LandaliaFileModel"/> class.
        /// </summary>
        public LandaliaFileModel(LandaliaFileModel template):base(template) 
        {
            // With a null template both timestamps keep default(DateTime), which is
            // DateTime.MinValue, until a caller sets them.
            if (template != null)
            {
                CreationTime = template.CreationTime;
                LastWriteTime = template.LastWriteTime;
            }
        }
        #endregion
        
        #region Public Methods
        #endregion
    }

    /// <summary>
    /// Software type that re-exposes the inherited ParameterSet under the DI namespace attribute
    /// and adds a Description string in the management namespace.
    /// </summary>
    [UaTypeDefinitionAttribute(NodeId = 1004u, NamespaceUri = "http://landalia.com/UA/Management/")]
    public class LandaliaSoftwareModel: OpcFoundation.UaDi.SoftwareModel
    {   
        #region Properties
        /// <summary>
        /// The 'new' modifier hides the base property but adds no storage of its own. Reads and
        /// writes go to base.ParameterSet, so code using either the base type or this type sees the
        /// same object; only the attribute differs.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://opcfoundation.org/UA/DI/")]
        public new BaseObjectModel ParameterSet
        {
            get
            {
                return base.ParameterSet;
            }

            set
            {
                base.ParameterSet = value;
            }
        }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public string Description { get; set; }
        #endregion
        
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="LandaliaSoftwareModel"/> class.
        /// </summary>
        public LandaliaSoftwareModel():this(null)
        {
        }
                
        /// <summary>
        /// Initializes a new instance of the <see cref="LandaliaSoftwareModel"/> class.
        /// </summary>
        public LandaliaSoftwareModel(LandaliaSoftwareModel template):base(template) 
        {
            // The template path runs after base(template), so the ParameterSet set here replaces
            // whatever the base constructor left in it. A null template gets an empty parameter
            // set, so an instance built through either public constructor starts with a non-null
            // ParameterSet.
            if (template == null)
            {
                ParameterSet = new BaseObjectModel();
            }
            else
            {
                // String.Clone returns the same string instance; strings cannot change, so the new
                // model shares the text without being affected by later changes to the template.
                Description = (template.Description == null)?null:(string)template.Description.Clone();
                // The parameter set is rebuilt through the BaseObjectModel copy constructor
                // instead of being assigned, so the new software model does not hold the
                // template's parameter set object.
                ParameterSet = new BaseObjectModel(template.ParameterSet);
            }
        }
        #endregion
        
        #region Public Methods
        #endregion
    }

    /// <summary>
    /// Operating system type built the same way as the software type above, with a Memory value in
    /// place of Description.
    /// </summary>
    [UaTypeDefinitionAttribute(NodeId = 1001u, NamespaceUri = "http://landalia.com/UA/Management/")]
    public class OperatingSystemModel : OpcFoundation.UaDi.SoftwareModel
    {   
        #region Properties
        /// <summary>
        /// The DI namespace is redeclared here as in LandaliaSoftwareModel. Storage is still the
        /// base ParameterSet.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://opcfoundation.org/UA/DI/")]
        public new BaseObjectModel ParameterSet
        {
            get
            {
                return base.ParameterSet;
            }

            set
            {
                base.ParameterSet = value;
            }
        }

        /// <summary>
        /// Unsigned 64-bit value that starts at 0 when no template is given and is copied by value
        /// otherwise.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public ulong Memory { get; set; }
        #endregion
        
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="OperatingSystemModel"/> class.
        /// </summary>
        public OperatingSystemModel():this(null)
        {
        }
                
        /// <summary>
        /// Initializes a new instance of the <see cref="OperatingSystemModel"/> class.
        /// </summary>
        public OperatingSystemModel(OperatingSystemModel template):base(template) 
        {
            // Same two paths as in the software type: a fresh empty parameter set without a
            // template, and a copied Memory and a rebuilt parameter set with one.
            if (template == null)
            {
                ParameterSet = new BaseObjectModel();
            }
            else
            {
                Memory = template.Memory;
                ParameterSet = new BaseObjectModel(template.ParameterSet);
            }
        }
        #endregion
        
        #region Public Methods
        #endregion
    }

    /// <summary>
    /// Configuration folder type with no own members; construction is left to FolderModel.
    /// </summary>
    [UaTypeDefinitionAttribute(NodeId = 1006u, NamespaceUri = "http://landalia.com/UA/Management/")]
    public class ConfigurationModel : FolderModel 
    {   
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationModel"/> class.
        /// </summary>
        public ConfigurationModel():this(null)
        {
        }
                
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationModel"/> class.
        /// </summary>
        public ConfigurationModel(ConfigurationModel template):base(template) 
        {
        }
        #endregion
        
        #region Public Methods
        #endregion
    }

    /// <summary>
    /// Folder type that serves three UA methods (add a file location by node id, add one by path,
    /// delete one). It does so by handing each call to an IFileLocationMethods implementation found
    /// at call time.
    /// </summary>
    [UaTypeDefinitionAttribute(NodeId = 1005u, NamespaceUri = "http://landalia.com/UA/Management/")]
    public class FileLocationModel : FolderModel, IMethodDispatcher
    {   
        #region Public Properties
        /// <summary>
        /// Handler for the three methods. It can be set or replaced at any time because
        /// DispatchMethod reads it again on every call; when it is null, DispatchMethod falls back
        /// to the model itself if a subclass implements the interface.
        /// </summary>
        public IFileLocationMethods FileLocationMethods { get; set; }
        #endregion
        
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="FileLocationModel"/> class.
        /// </summary>
        public FileLocationModel():this(null)
        {
        }
                
        /// <summary>
        /// Initializes a new instance of the <see cref="FileLocationModel"/> class.
        /// </summary>
        public FileLocationModel(FileLocationModel template):base(template) 
        {
        }
        #endregion
        
        #region Public Methods
        /// <summary>
        /// Returns the method dispatcher for the specified request and method id. 
        /// </summary>
        public virtual CallMethodEventHandler GetMethodDispatcher(RequestContext context, NodeId objectId, NodeId methodId)
        {
            // One delegate serves every object and method id; objectId and methodId are ignored
            // here, and the method is chosen inside DispatchMethod from the method handle.
            return DispatchMethod;                
        }

        /// <summary>
        /// Calls the method on the object.
        /// </summary>
        public virtual StatusCode DispatchMethod(
            RequestContext context,
            MethodHandle methodHandle,
            IList<Variant> inputArguments,
            List<StatusCode> inputArgumentResults,
            List<Variant> outputArguments)
        {
            // Resolution order: the assigned handler first, then this instance cast to the
            // interface; the 'as' cast yields null instead of throwing when the class does not
            // implement it.
            IFileLocationMethods methods = FileLocationMethods;
            
            if (methods == null)
            {
                methods = this as IFileLocationMethods;
            }
            
            if (methods == null)
            {
                // The handler check comes before any method id comparison, so without a handler
                // even an unknown method id answers BadUserAccessDenied rather than
                // BadMethodInvalid.
                return StatusCodes.BadUserAccessDenied;
            }
            
            // Each expected method id is built as an ExpandedNodeId with the management namespace
            // URI and converted with the request's namespace table. The namespace index in a
            // NodeId depends on that table, so a fixed NodeId could not be compared reliably.
            if (methodHandle.MethodDeclarationId.Equals(new ExpandedNodeId(15383u, "http://landalia.com/UA/Management/").ToNodeId(context.NamespaceUris)))
            {
                // Arguments are read by position: 0, 2 and 3 become strings, with a null variant
                // passed on as null instead of being converted, and 1 is read as a NodeId. The
                // handler's status code becomes the call result, and outputArguments and
                // inputArgumentResults are left as they came in.
                StatusCode result = methods.AddFileLocationByNodeId(context,this,(inputArguments[0].IsNull)?null:inputArguments[0].ToString(), inputArguments[1].ToNodeId(), (inputArguments[2].IsNull)?null:inputArguments[2].ToString(), (inputArguments[3].IsNull)?null:inputArguments[3].ToString());
                result.IsGood();
                return result;
            }
            
            
            if (methodHandle.MethodDeclarationId.Equals(new ExpandedNodeId(15380u, "http://landalia.com/UA/Management/").ToNodeId(context.NamespaceUris)))
            {
                // Same four-argument layout as the node id variant, except that argument 1 is also
                // read as a string; each null variant becomes a null string.
                StatusCode result = methods.AddFileLocationByPath(context,this,(inputArguments[0].IsNull)?null:inputArguments[0].ToString(), (inputArguments[1].IsNull)?null:inputArguments[1].ToString(), (inputArguments[2].IsNull)?null:inputArguments[2].ToString(), (inputArguments[3].IsNull)?null:inputArguments[3].ToString());
                result.IsGood();
                return result;
            }
            
            
            if (methodHandle.MethodDeclarationId.Equals(new ExpandedNodeId(15386u, "http://landalia.com/UA/Management/").ToNodeId(context.NamespaceUris)))
            {
                // Only argument 0 is read, as a string or null; any further input arguments are
                // ignored.
                StatusCode result = methods.DeleteFileLocation(context,this,(inputArguments[0].IsNull)?null:inputArguments[0].ToString());
                result.IsGood();
                return result;
            }
            
            // Reached only when a handler exists and the method id matched none of the three
            // declarations.
            return StatusCodes.BadMethodInvalid;
        }   
        #endregion
    }

    /// <summary>
    /// Variable type whose value is a DeviationDataType, with the statistics, engineering units and
    /// histogram bins exposed as separate children.
    /// </summary>
    [UaTypeDefinitionAttribute(NodeId = 15680u, NamespaceUri = "http://landalia.com/UA/Management/")]
    public class DeviationVariableModel : BaseDataVariableModel 
    {   
        #region Properties
        /// <summary>
        /// IsValue marks this property as the variable's value. The getter is a typed view that
        /// casts base.Value, and the setter writes to base.Value, so both properties always hold
        /// the same value.
        /// </summary>
        [UaInstanceDeclaration(IsValue = true, NamespaceUri = "http://landalia.com/UA/Management/")]
        public DeviationDataType Value
        {
            get
            {
                return (DeviationDataType)base.Value;
            }

            set
            {
                base.Value = value;
            }
        }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public double MeasurementTime { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public double Mean { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public double Variance { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public double StdDeviation { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public long Min { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public long Max { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public long Count { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public EUInformation EngineeringUnits { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public HistogramBinDataTyp[] Histogram { get; set; }
        #endregion
        
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviationVariableModel"/> class.
        /// </summary>
        public DeviationVariableModel():this(null)
        {
        }
                
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviationVariableModel"/> class.
        /// </summary>
        public DeviationVariableModel(DeviationVariableModel template):base(template) 
        {
            // With a null template every statistic stays at 0 and the units and histogram stay
            // null; with a template the numbers are copied and the two reference-typed children
            // are cloned.
            if (template != null)
            {
                MeasurementTime = template.MeasurementTime;
                Mean = template.Mean;
                Variance = template.Variance;
                StdDeviation = template.StdDeviation;
                Min = template.Min;
                Max = template.Max;
                Count = template.Count;
                EngineeringUnits = (template.EngineeringUnits == null)?null:(EUInformation)template.EngineeringUnits.Clone();
                // Array.Clone makes a shallow copy: the new array is separate, so resizing or
                // replacing slots does not touch the template's array, but its slots hold the same
                // element values the template's slots held.
                Histogram = (template.Histogram == null)?null:(HistogramBinDataTyp[])template.Histogram.Clone();
            }
        }
        #endregion
        
        #region Public Methods
        #endregion
    }

    /// <summary>
    /// Variable type whose value is a NumberOfOperationsDataType, with totals and per-second rates
    /// for operations and errors exposed as children.
    /// </summary>
    [UaTypeDefinitionAttribute(NodeId = 15674u, NamespaceUri = "http://landalia.com/UA/Management/")]
    public class NumberOfOperationsVariableModel : BaseDataVariableModel 
    {   
        #region Properties
        /// <summary>
        /// Same typed view over base.Value as in the deviation variable: the getter casts and the
        /// setter stores into the base.
        /// </summary>
        [UaInstanceDeclaration(IsValue = true, NamespaceUri = "http://landalia.com/UA/Management/")]
        public NumberOfOperationsDataType Value
        {
            get
            {
                return (NumberOfOperationsDataType)base.Value;
            }

            set
            {
                base.Value = value;
            }
        }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public double MeasurementTime { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public long Count { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public double CountPerSecond { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public long Error { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public double ErrorPerSecond { get; set; }
        #endregion
        
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="NumberOfOperationsVariableModel"/> class.
        /// </summary>
        public NumberOfOperationsVariableModel():this(null)
        {
        }
                
        /// <summary>
        /// Initializes a new instance of the <see cref="NumberOfOperationsVariableModel"/> class.
        /// </summary>
        public NumberOfOperationsVariableModel(NumberOfOperationsVariableModel template):base(template) 
        {
            // Only the five numeric children are copied; the value itself is left to the base copy
            // constructor.
            if (template != null)
            {
                MeasurementTime = template.MeasurementTime;
                Count = template.Count;
                CountPerSecond = template.CountPerSecond;
                Error = template.Error;
                ErrorPerSecond = template.ErrorPerSecond;
            }
        }
        #endregion
        
        #region Public Methods
        #endregion
    }

    /// <summary>
    /// Diagnostics counter that owns a number-of-operations variable and serves one UA method,
    /// Reset. The parameterless constructor casts null to this type because null would also fit the
    /// protected IClock constructor, and the cast picks the template constructor.
    /// </summary>
    [UaTypeDefinitionAttribute(NodeId = 1054u, NamespaceUri = "http://landalia.com/UA/Management/")]
    public class AggregationNumberOfOperationsCounterModel : DiagnosticsCounterModel, IMethodDispatcher
    {   
        #region Properties
        /// <summary>
        /// Child variable owned by this counter; each constructor assigns a new instance, so two
        /// counters never start out sharing one.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public NumberOfOperationsVariableModel Value { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="AggregationNumberOfOperationsCounterModel"/> class.
        /// </summary>
        public AggregationNumberOfOperationsCounterModel():this((AggregationNumberOfOperationsCounterModel)null) 
        {            
        }
                
        /// <summary>
        /// Initializes a new instance of the <see cref="AggregationNumberOfOperationsCounterModel"/> class.
        /// </summary>
        public AggregationNumberOfOperationsCounterModel(AggregationNumberOfOperationsCounterModel template):base(template) 
        {
            // When the template is given, its Value is passed to the variable's copy constructor.
            // That constructor treats a null argument like no template, so Value is non-null after
            // either branch.
            if (template == null)
            {
                Value = new NumberOfOperationsVariableModel();
            }
            else
            {
                Value = new NumberOfOperationsVariableModel(template.Value);
            }
        }
        #endregion
        
        #region Public Methods
        /// <summary>
        /// Returns the method dispatcher for the specified request and method id. 
        /// </summary>
        public virtual CallMethodEventHandler GetMethodDispatcher(RequestContext context, NodeId objectId, NodeId methodId)
        {
            // Returns DispatchMethod for every object and method id, as in the file location
            // folder.
            return DispatchMethod;                
        }

        /// <summary>
        /// Calls the method on the object.
        /// </summary>
        public virtual StatusCode DispatchMethod(
            RequestContext context,
            MethodHandle methodHandle,
            IList<Variant> inputArguments,
            List<StatusCode> inputArgumentResults,
            List<Variant> outputArguments)
        {
            // Uses the assigned handler if there is one, otherwise this instance if a subclass
            // implements the interface.
            IAggregationNumberOfOperationsCounterMethods methods = AggregationNumberOfOperationsCounterMethods;
            
            if (methods == null)
            {
                methods = this as IAggregationNumberOfOperationsCounterMethods;
            }
            
            if (methods == null)
            {
                // With no handler, every method id answers BadUserAccessDenied, because this check
                // runs before the id comparison.
                return StatusCodes.BadUserAccessDenied;
            }
            
            // The Reset declaration id is resolved through the request's namespace table, as in
            // the file location folder. Reset takes no input arguments, so inputArguments is not
            // read, and the handler's status is returned as the call result.
            if (methodHandle.MethodDeclarationId.Equals(new ExpandedNodeId(15614u, "http://landalia.com/UA/Management/").ToNodeId(context.NamespaceUris)))
            {
                StatusCode result = methods.Reset(context,this);
                result.IsGood();
                return result;
            }
            
            // Any method id other than Reset ends here once a handler exists.
            return StatusCodes.BadMethodInvalid;
        }   
        #endregion

        #region Public Properties
        /// <summary>
        /// Handler read anew on each DispatchMethod call, so setting it later takes effect on the
        /// next call.
        /// </summary>
        public IAggregationNumberOfOperationsCounterMethods AggregationNumberOfOperationsCounterMethods { get; set; }
        #endregion
        
        #region Protected Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="AggregationNumberOfOperationsCounterModel"/> class.
        /// </summary>
        protected AggregationNumberOfOperationsCounterModel(IClock clock) : base(clock) 
        {
            // This path does not go through the template constructor, so it must create Value
            // itself; the clock is handed to the base and the remaining properties keep their
            // defaults.
            Value = new NumberOfOperationsVariableModel();
        }
        #endregion
    }

    /// <summary>
    /// Diagnostics counter that owns a deviation variable and adds histogram settings and a window
    /// size; it has no method dispatch.
    /// </summary>
    [UaTypeDefinitionAttribute(NodeId = 1055u, NamespaceUri = "http://landalia.com/UA/Management/")]
    public class AverageDeviationsCounterModel : DiagnosticsCounterModel 
    {   
        #region Properties
        /// <summary>
        /// A byte, so the bin count can only be 0 to 255.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public byte HistogramBinNumber { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public double WindowSize { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public DeviationVariableModel Value { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public NormeTra.UaBase.Range HistogramRange { get; set; }
        #endregion
        
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="AverageDeviationsCounterModel"/> class.
        /// </summary>
        public AverageDeviationsCounterModel():this((AverageDeviationsCounterModel)null) 
        {            
        }
                
        /// <summary>
        /// Initializes a new instance of the <see cref="AverageDeviationsCounterModel"/> class.
        /// </summary>
        public AverageDeviationsCounterModel(AverageDeviationsCounterModel template):base(template) 
        {
            // Without a template only Value is created; HistogramBinNumber and WindowSize stay 0
            // and HistogramRange stays null.
            if (template == null)
            {
                Value = new DeviationVariableModel();
            }
            else
            {
                HistogramBinNumber = template.HistogramBinNumber;
                WindowSize = template.WindowSize;
                // Passing template.Value even when it is null still yields a fresh default
                // variable, because the deviation variable's copy constructor skips copying for a
                // null template.
                Value = new DeviationVariableModel(template.Value);
                // The range is cloned so the new counter does not share the template's Range
                // object; a null range stays null.
                HistogramRange = (template.HistogramRange == null)?null:(NormeTra.UaBase.Range)template.HistogramRange.Clone();
            }
        }
        #endregion
        
        #region Public Methods
        #endregion

        #region Protected Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="AverageDeviationsCounterModel"/> class.
        /// </summary>
        protected AverageDeviationsCounterModel(IClock clock) : base(clock) 
        {
            // Same reason as in the aggregation counter: the clock path skips the template
            // constructor, so Value is created here.
            Value = new DeviationVariableModel();
        }
        #endregion
    }

    /// <summary>
    /// Diagnostics counter that owns a number-of-operations variable and a window size, with no
    /// method dispatch.
    /// </summary>
    [UaTypeDefinitionAttribute(NodeId = 1056u, NamespaceUri = "http://landalia.com/UA/Management/")]
    public class AverageNumberOfOperationsCounterModel : DiagnosticsCounterModel 
    {   
        #region Properties
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public double WindowSize { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public NumberOfOperationsVariableModel Value { get; set; }
        #endregion
        
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="AverageNumberOfOperationsCounterModel"/> class.
        /// </summary>
        public AverageNumberOfOperationsCounterModel():this((AverageNumberOfOperationsCounterModel)null) 
        {            
        }
                
        /// <summary>
        /// Initializes a new instance of the <see cref="AverageNumberOfOperationsCounterModel"/> class.
        /// </summary>
        public AverageNumberOfOperationsCounterModel(AverageNumberOfOperationsCounterModel template):base(template) 
        {
            // Without a template only Value is created and WindowSize stays 0; with one,
            // WindowSize is copied and Value is rebuilt from the template's variable.
            if (template == null)
            {
                Value = new NumberOfOperationsVariableModel();
            }
            else
            {
                WindowSize = template.WindowSize;
                Value = new NumberOfOperationsVariableModel(template.Value);
            }
        }
        #endregion
        
        #region Public Methods
        #endregion

        #region Protected Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="AverageNumberOfOperationsCounterModel"/> class.
        /// </summary>
        protected AverageNumberOfOperationsCounterModel(IClock clock) : base(clock) 
        {
            // Creates Value because this constructor does not run the template path.
            Value = new NumberOfOperationsVariableModel();
        }
        #endregion
    }

    /// <summary>
    /// Published data set that describes files to transmit. It can be built by copying a template
    /// or, through the protected constructor, from a PublishedFilesDataType together with a name
    /// and a configuration file name. GetDataSetSource turns the properties back into that data
    /// type wrapped in an ExtensionObject.
    /// </summary>
    [UaTypeDefinitionAttribute(NodeId = 1101u, NamespaceUri = "http://landalia.com/UA/Management/")]
    public class PublishedFilesModel : PublishedDataSetModel, ILandaliaPublishedDataSetModel
    {   
        #region Public Properties
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public NormeTra.UaBase.NodeId DirectoryId { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public string FileName { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public double TransmissionInterval { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public bool TransmitOnlyNewestFile { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public bool TransmitOnlyChanges { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public bool TransmitAtLeastOnce { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public string HashAlgorithm { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public int ChunkSize { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public CompressionStrategy CompressStrategy { get; set; }
        #endregion
        
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="PublishedFilesModel"/> class.
        /// </summary>
        public PublishedFilesModel():this(null)
        {
        }
                
        /// <summary>
        /// Initializes a new instance of the <see cref="PublishedFilesModel"/> class.
        /// </summary>
        public PublishedFilesModel(PublishedFilesModel template):base(template) 
        {
            if (template != null)
            {
                // The node id is cloned so the new model does not share the template's NodeId
                // object; the two strings are cloned too, which for strings returns the same
                // instance.
                DirectoryId = (template.DirectoryId==null)?null:(NormeTra.UaBase.NodeId)template.DirectoryId.Clone();
                FileName = (template.FileName==null)?null:(string)template.FileName.Clone();
                TransmissionInterval = template.TransmissionInterval;
                TransmitOnlyNewestFile = template.TransmitOnlyNewestFile;
                TransmitOnlyChanges = template.TransmitOnlyChanges;
                TransmitAtLeastOnce = template.TransmitAtLeastOnce;
                HashAlgorithm = (template.HashAlgorithm==null)?null:(string)template.HashAlgorithm.Clone();
                ChunkSize = template.ChunkSize;
                // CompressionStrategy is assigned directly, as is every field here that is not
                // cloned.
                CompressStrategy = template.CompressStrategy;
            }
        }
        #endregion
        
        #region Public Methods
        #endregion
        
        #region Protected Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="PublishedFilesModel"/> class.
        /// </summary>
        protected PublishedFilesModel(
            string name,
            PublishedFilesDataType filesDataType,
            string configFileName)
        {
            // Nothing is chained here, so the base type's parameterless constructor runs first.
            // Name has no setter and can only be assigned in a constructor; among the constructors
            // shown, only this one assigns it.
            Name = name;
            ConfigFileName = configFileName;
            
            // Each field of the data type maps to the property of the same name; reference-typed
            // values are cloned, and the null-conditional form gives null for a missing string
            // just like the explicit check does for the node id.
            DirectoryId = (filesDataType.DirectoryId==null)?null:(NormeTra.UaBase.NodeId)filesDataType.DirectoryId.Clone();
            FileName = (string)filesDataType.FileName?.Clone();
            TransmissionInterval = filesDataType.TransmissionInterval;
            TransmitOnlyNewestFile = filesDataType.TransmitOnlyNewestFile;
            TransmitOnlyChanges = filesDataType.TransmitOnlyChanges;
            TransmitAtLeastOnce = filesDataType.TransmitAtLeastOnce;
            HashAlgorithm = (string)filesDataType.HashAlgorithm?.Clone();
            ChunkSize = filesDataType.ChunkSize;
            CompressStrategy = filesDataType.CompressStrategy;
        }
        #endregion
        #region ILandaliaPublishedDataSetModel Members

        /// <summary>
        /// ConfigFileName is settable after construction, while Name is fixed once a constructor
        /// has run.
        /// </summary>
        public string ConfigFileName { get; set; }

        public string Name { get;  }

        /// <summary>
        /// Explicit interface implementation: the base DataSetMetaData is visible under this name
        /// only through an interface-typed reference.
        /// </summary>
        NormeTra.UaBase.DataSetMetaDataType ILandaliaPublishedDataSetModel.DataSetMetaData => base.DataSetMetaData;

        /// <summary>
        /// Builds a new data type from the current properties, cloning the node id and strings, and
        /// tags it with the default binary encoding id. Its fields match the ones the protected
        /// constructor reads, so the settings survive a trip through this method and back.
        /// </summary>
        public NormeTra.UaBase.ExtensionObject GetDataSetSource()
        {
            return new NormeTra.UaBase.ExtensionObject(
                ObjectIds.PublishedFilesDataType_Encoding_DefaultBinary,
                new PublishedFilesDataType
                {
                    ChunkSize = this.ChunkSize,
                    CompressStrategy = this.CompressStrategy,
                    DirectoryId = (NormeTra.UaBase.NodeId)this.DirectoryId?.Clone(),
                    FileName = (string)this.FileName?.Clone(),
                    HashAlgorithm = (string)this.HashAlgorithm?.Clone(),
                    TransmissionInterval = this.TransmissionInterval,
                    TransmitAtLeastOnce = this.TransmitAtLeastOnce,
                    TransmitOnlyChanges = this.TransmitOnlyChanges,
                    TransmitOnlyNewestFile = this.TransmitOnlyNewestFile
                });
        }
        #endregion
    }

    /// <summary>
    /// Published data set for files sent on a trigger: it holds the state machine and trigger
    /// method ids, the method's input arguments, and retry and delete settings. It follows the same
    /// two construction paths and the same conversion back to its data type as the published files
    /// model.
    /// </summary>
    [UaTypeDefinitionAttribute(NodeId = 1103u, NamespaceUri = "http://landalia.com/UA/Management/")]
    public class PublishedTriggeredFilesModel : PublishedDataSetModel, ILandaliaPublishedDataSetModel
    {   
        #region Properties
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public int ChunkSize { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public CompressionStrategy CompressStrategy { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public string HashAlgorithm { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public double TriggerInterval { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public NormeTra.UaBase.NodeId StateMachineId { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public NormeTra.UaBase.NodeId TriggerMethodId { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public NormeTra.UaBase.Variant[] InputArguments { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public int RetryCount { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public double RetryDelay { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public bool DeleteAfterTransfer { get; set; }
        #endregion
        
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="PublishedTriggeredFilesModel"/> class.
        /// </summary>
        public PublishedTriggeredFilesModel():this(null)
        {
        }
                
        /// <summary>
        /// Initializes a new instance of the <see cref="PublishedTriggeredFilesModel"/> class.
        /// </summary>
        public PublishedTriggeredFilesModel(PublishedTriggeredFilesModel template):base(template) 
        {
            if (template != null)
            {
                ChunkSize = template.ChunkSize;
                CompressStrategy = template.CompressStrategy;
                // The two node ids are cloned so the copy does not share NodeId objects with the
                // template, and the string clone returns the same instance.
                HashAlgorithm = (template.HashAlgorithm==null)?null:(string)template.HashAlgorithm.Clone();
                TriggerInterval = template.TriggerInterval;
                StateMachineId = (template.StateMachineId==null)?null:(NormeTra.UaBase.NodeId)template.StateMachineId.Clone();
                TriggerMethodId = (template.TriggerMethodId==null)?null:(NormeTra.UaBase.NodeId)template.TriggerMethodId.Clone();
                // The argument array is assigned only when the template has one; otherwise it
                // keeps its default of null. Array.Clone copies the slots, so the elements
                // themselves are not cloned.
                if (template.InputArguments!=null) {this.InputArguments=(NormeTra.UaBase.Variant[])template.InputArguments.Clone();}
                RetryCount = template.RetryCount;
                RetryDelay = template.RetryDelay;
                DeleteAfterTransfer = template.DeleteAfterTransfer;
            }
        }
        #endregion
        
        #region Public Methods
        #endregion

        #region Protected Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="PublishedTriggeredFilesModel"/> class.
        /// </summary>
        protected PublishedTriggeredFilesModel(
            string name,
            [JetBrains.Annotations.NotNull] PublishedTriggeredFilesDataType filesDataType,
            string configFileName)
        {
            // Throws ArgumentNullException before any field is read, so a null data type never
            // leaves a partly filled model.
            if (filesDataType == null) throw new ArgumentNullException(nameof(filesDataType));

            Name = name;
            ConfigFileName = configFileName;

            ChunkSize = filesDataType.ChunkSize;
            CompressStrategy = filesDataType.CompressStrategy;
            // The hash algorithm string is assigned without Clone; because strings cannot change,
            // this has the same effect as the clone used in the template path.
            HashAlgorithm = filesDataType.HashAlgorithm;
            TriggerInterval = filesDataType.TriggerInterval;
            StateMachineId = (NormeTra.UaBase.NodeId)filesDataType.StateMachineId?.Clone();
            TriggerMethodId = (NormeTra.UaBase.NodeId)filesDataType.TriggerMethodId?.Clone();
            // ToArray copies the collection into a new array, so later changes to the data type's
            // collection do not reach this model; a null collection gives a null array.
            InputArguments = filesDataType.InputArguments?.ToArray();
            RetryCount = filesDataType.RetryCount;
            RetryDelay = filesDataType.RetryDelay;
            DeleteAfterTransfer = filesDataType.DeleteAfterTransfer;
        }
        #endregion 

        #region ILandaliaPublishedDataSetModel members

        public string ConfigFileName { get; set; }

        public string Name { get;  }

        NormeTra.UaBase.DataSetMetaDataType ILandaliaPublishedDataSetModel.DataSetMetaData => base.DataSetMetaData;

        public NormeTra.UaBase.ExtensionObject GetDataSetSource()
        {
            // Assembles a new data type from the current properties with the triggered-files
            // default binary encoding id. The node ids are cloned, and the argument array is
            // copied and converted back to a VariantCollection by the explicit cast.
            return new NormeTra.UaBase.ExtensionObject(
                ObjectIds.PublishedTriggeredFilesDataType_Encoding_DefaultBinary,
                new PublishedTriggeredFilesDataType
                {
                    ChunkSize = this.ChunkSize,
                    CompressStrategy = this.CompressStrategy,
                    HashAlgorithm = this.HashAlgorithm,
                    TriggerInterval = this.TriggerInterval,
                    StateMachineId = (NormeTra.UaBase.NodeId)this.StateMachineId?.Clone(),
                    TriggerMethodId = (NormeTra.UaBase.NodeId)this.TriggerMethodId?.Clone(),
                    InputArguments = (NormeTra.UaBase.VariantCollection)(this.InputArguments?.Clone() as NormeTra.UaBase.Variant[]),
                    RetryCount = this.RetryCount,
                    RetryDelay = this.RetryDelay,
                    DeleteAfterTransfer = this.DeleteAfterTransfer
                });
        }

        #endregion
    }

    /// <summary>
    /// Published events type that adds a DaysToPast count; everything else is inherited from
    /// PublishedEventsModel.
    /// </summary>
    [UaTypeDefinitionAttribute(NodeId = 1102u, NamespaceUri = "http://landalia.com/UA/Management/")]
    public class PublishedHistoricalEventsModel : PublishedEventsModel 
    {   
        #region Properties
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public int DaysToPast { get; set; }
        #endregion
        
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="PublishedHistoricalEventsModel"/> class.
        /// </summary>
        public PublishedHistoricalEventsModel():this(null) 
        {            
        }
                
        /// <summary>
        /// Initializes a new instance of the <see cref="PublishedHistoricalEventsModel"/> class.
        /// </summary>
        public PublishedHistoricalEventsModel(PublishedHistoricalEventsModel template):base(template) 
        {
            // Only DaysToPast is copied here; the inherited event settings are left to the base
            // copy constructor, and with a null template DaysToPast stays 0.
            if (template != null)
            {
                DaysToPast = template.DaysToPast;
            }
        }
        #endregion
        
        #region Public Methods
        #endregion
    }
}
