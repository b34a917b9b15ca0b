using System.Reactive.Subjects;
using NormeTra.UaBase;

namespace TorteRen.Framework
{
    using System;
    using System.Collections.Generic;

    using Binding;
    using DataInfo;
    using DataSource;
    using DataSource.Variable;

    /// <summary>
    /// Central lookup that routes addresses to their data sources and builds variable bindings with
    /// read and write conversions.
    /// </summary>
    public interface IDataSourceRepository
    {
        /// <summary>
        /// Creates a binding based on a variable info.
        /// Primarily used by data sources, not for our purposes.
        /// </summary>
        /// <param name="variableInfo">Variable info containing the value or a virtual value</param>
        /// <param name="convertReadFunc">Convert the unwrapped read value to another type</param>
        /// <typeparam name="TOut">Type of the converted value</typeparam>
        VariableBinding CreateBinding<TOut>(IVariableInfo variableInfo, Func<Variant, TOut> convertReadFunc);

        /// <summary>
        /// Creates a binding based on a variable info.
        /// Primarily used by data sources, not for our purposes.
        /// </summary>
        /// <param name="variableInfo">Variable info containing the value or a virtual value</param>
        /// <param name="convertReadFunc">Convert the unwrapped read value to another type</param>
        /// <param name="browseName">Browse name of the created variable</param>
        /// <typeparam name="TOut">Type of the converted value</typeparam>
        VariableBinding CreateBinding<TOut>(IVariableInfo variableInfo, Func<Variant, TOut> convertReadFunc, string browseName);

        /// <summary>
        /// Creates a binding based on a variable info with custom corresponding write conversion function.
        /// Primarily used by data sources, not for our purposes.
        /// </summary>
        /// <param name="variableInfo">Variable info containing the value or a virtual value</param>
        /// <param name="convertReadFunc">Convert the unwrapped read value to another type</param>
        /// <param name="convertWriteFunc">Convert the value to a raw value type (no IDataValue)</param>
        /// <typeparam name="TOut">Type of the converted value</typeparam>
        VariableBinding CreateBinding<TOut>(IVariableInfo variableInfo, Func<Variant, TOut> convertReadFunc, Func<TOut, Variant> convertWriteFunc);

        /// <summary>
        /// Creates a binding based on a variable info with custom corresponding write conversion function.
        /// Primarily used by data sources, not for our purposes.
        /// </summary>
        /// <param name="variableInfo">Variable info containing the value or a virtual value</param>
        /// <param name="convertReadFunc">Convert the unwrapped read value to another type</param>
        /// <param name="convertWriteFunc">Convert the value to a raw value type (no IDataValue)</param>
        /// <param name="browseName">Browse name of the created variable</param>
        /// <typeparam name="TOut">Type of the converted value</typeparam>
        VariableBinding CreateBinding<TOut>(IVariableInfo variableInfo, Func<Variant, TOut> convertReadFunc, Func<TOut, Variant> convertWriteFunc, string browseName);

        /// <summary>
        /// Creates a binding with a custom select function for reads
        /// </summary>
        /// <param name="createValueFunc">Create function, is used for every read</param>
        /// <param name="browseName">Browse name of the binding</param>
        /// <param name="defaultValue">Default value, that is used when create function throws exceptions</param>
        /// <typeparam name="TOut">Type of the value returned by the create function</typeparam>

        VariableBinding CreateBinding<TOut>(Func<TOut> createValueFunc, string browseName, TOut defaultValue);

        /// <summary>
        /// Convenience function that creates a binding that always returns one constant value
        /// </summary>
        /// <param name="constantValue">Value to return</param>
        /// <param name="browseName">Browse name of the binding</param>
        /// <typeparam name="TOut">Type of the value returned</typeparam>
        VariableBinding CreateBinding<TOut>(TOut constantValue, string browseName);

        /// <summary>
        /// Resolves the address through the data source that owns it.
        /// </summary>
        IDataInfo Get(DataAddress address);

        VariableBinding GetBinding(DataAddress address);
        VariableBinding GetBinding(DataAddress address, string browseName);
        /// <summary>
        /// This conversion works on the whole source value, timestamp and status included, not only
        /// on the unwrapped variant.
        /// </summary>
        VariableBinding GetBinding<TOut>(DataAddress address, Func<DataSourceValue, DataSourceValue> convertReadFunc);
        VariableBinding GetBinding<TOut>(DataAddress address, Func<DataSourceValue, DataSourceValue> convertReadFunc, string browseName);
        VariableBinding GetBinding<TOut>(DataAddress address, Func<Variant, TOut> convertReadFunc);
        VariableBinding GetBinding<TOut>(DataAddress address, Func<Variant, TOut> convertReadFunc, string browseName);
        /// <summary>
        /// Bindings with only a read function cannot convert back; give a write function for
        /// variables that accept writes.
        /// </summary>
        VariableBinding GetBinding<TOut>(DataAddress address, Func<Variant, TOut> convertReadFunc, Func<TOut, Variant> convertWriteFunc);
        VariableBinding GetBinding<TOut>(DataAddress address, Func<Variant, TOut> convertReadFunc, Func<TOut, Variant> convertWriteFunc, string browseName);

        IDataSource GetDataSource(DataAddress address);
        IDataSource GetDataSource(SourceProfile profile);

        IVariableInfo GetVariable(DataAddress address);

        /// <summary>
        /// Returns the variable source for a profile so that variables can be added to it at run
        /// time.
        /// </summary>
        IVariableSource GetVariableSource<TProfile>(TProfile profile) where TProfile : VariableSourceProfile;

        IEnumerable<IDataInfo> Query(DataAddress startAddress, Int32 maxDepth);

        IObservable<DataSourceChange> WatchStructureChanges(DataAddress root, DataSourceChangeTypes changeTypes, String filter, Boolean includeSubdirectories);
    }
}
