using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TorteRen.Framework.Binding;
using TorteRen.Framework.DataSource.Variable;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.DataInfo
{
    /// <summary>
    /// Describes a variable node: access rights, type, shape, engineering units and read, write and
    /// watch operations.
    /// </summary>
    public interface IVariableInfo : IDataInfo
    {
        /// <summary>
        /// Gets the read write access.
        /// </summary>
        /// <value>The read write access.</value>
        AccessLevels AccessLevel { get; }
        /// <summary>
        /// Whether the value may be read in chunks, for example in parts of an array.
        /// </summary>
        bool CanBeChunkRead { get; }
        bool CanBeRead { get; }
        bool CanBeWrite { get; }
        SourceProfile.SourceCapabilities Capabilities { get; }

        /// <summary>
        /// Gets the dimensions.
        /// </summary>
        /// <value>The dimensions.</value>
        uint[] Dimensions { get; }

        /// <summary>
        /// Gets the engineering unit.
        /// </summary>
        /// <value>The engineering unit.</value>
        IDictionary<string, EUInformation> EngineeringUnits { get; }

        /// <summary>
        /// Generic OPC type used when the variable's data type is not a well known one.
        /// </summary>
        GenericDataType GenericOpcType { get; }

        /// <summary>
        /// Gets the type and initial value of the node.
        /// </summary>
        /// <value>The type and initial value of the node.</value>
        Variant InitialValue { get; }

       
        /// <summary>
        /// When true, Dimensions and StartIndex describe the array shape.
        /// </summary>
        bool IsArray { get; }

        /// <summary>
        /// Gets the minimum sampling interval.
        /// </summary>
        /// <value>The minimum sampling interval.</value>
        TimeSpan MinimumSamplingInterval { get; }

        /// <summary>
        /// Gets the owner or source data type.
        /// </summary>
        /// <value>The type of the source data.</value>
        Type SourceDataType { get; }

        /// <summary>
        /// Gets the start index.
        /// </summary>
        /// <value>The start index.</value>
        uint StartIndex { get; }

        /// <summary>
        /// Creates the binding that connects this variable to its node; the overload sets the
        /// browse name.
        /// </summary>
        VariableBinding CreateBinding();
        VariableBinding CreateBinding(string browseName);
        ExpandedNodeId GetDataType();
        ExpandedNodeId GetDataType(Type elementType);
        /// <summary>
        /// GetInnerVariableInfo and GetRootVariableInfo walk a nested variable info down to its
        /// inner level or up to its root.
        /// </summary>
        IVariableInfo GetInnerVariableInfo();
        /// <summary>
        /// Returns the last known value without reading the source; callerState is passed through
        /// for the caller.
        /// </summary>
        DataSourceValue GetLastValue(object callerState);
        IVariableInfo GetRootVariableInfo();

        /// <summary>
        /// Returns the VariableType for a variableInfo, for typed arrays we need to specify additional
        /// arguments to the NodeId reader so it returns the array version of a VariableType.
        /// </summary>
        /// <see cref="M:NormeTra.UaBase.NodeIds.WellKnown.GetVariableTypeId(NormeTra.UaBase.WellKnownDataTypes,NormeTra.UaBase.WellKnownSimpleTypes)" />
        /// <example>
        /// <code>
        /// 		var variableType = dataSource.GetVariableType(typeof(string));
        /// </code>
        /// </example>
        /// <returns>The ExpandedNodeId from the VariableType<see cref="ExpandedNodeId" />.</returns>
        ExpandedNodeId GetVariableType();

        /// <summary>
        /// Returns the VariableType for a variableInfo, for typed arrays we need to specify additional
        /// arguments to the NodeId reader so it returns the array version of a VariableType.
        /// </summary>
        /// <see cref="M:NormeTra.UaBase.NodeIds.WellKnown.GetVariableTypeId(NormeTra.UaBase.WellKnownDataTypes,NormeTra.UaBase.WellKnownSimpleTypes)" />
        /// <example>
        /// <code>
        /// 		var variableType = dataSource.GetVariableType(typeof(string));
        /// </code>
        /// </example>
        /// <param name="elementType">Type of the element.</param>
        /// <returns>The ExpandedNodeId from the VariableType<see cref="ExpandedNodeId" />.</returns>
        ExpandedNodeId GetVariableType(Type elementType);

        /// <summary>
        /// maxAge bounds how old a cached value may be before the source has to be read again.
        /// </summary>
        Task<DataSourceValue> ReadAsync(object callerState, TimeSpan maxAge);

        /// <summary>
        /// Returns an observable DataSourceValue provider to watch changes.
        /// </summary>
        /// <returns>
        ///     The <see cref="IObservable{T}" />.
        /// </returns>
        IObservable<DataSourceValue> WatchChanges();

        /// <summary>
        /// numericRange limits the write to part of an array; elementName picks a named element and
        /// defaults to null.
        /// </summary>
        Task<StatusCode> WriteAsync(DataValue value, NumericRange numericRange, string elementName = null);
        Task<StatusCode> WriteAsync(WriteParameter writeParameter);
    }
}
