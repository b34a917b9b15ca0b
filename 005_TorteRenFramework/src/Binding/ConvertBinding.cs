/*
 * Wraps a variable binding so that values read from the source pass through a caller-supplied
 * conversion to TOut, and written values pass through an optional reverse conversion. Either
 * constructor builds the single read delegate that ConvertFromSource calls before rewrapping its
 * result with this binding as owner. Without a write conversion, CurrentWrite is masked, the Write
 * capability is dropped, CanBeWrite reports false and ConvertToSource answers BadNotWritable.
 */
using System;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource.Variable;
using NormeTra.UaBase;
using AccessLevels = TorteRen.Framework.DataInfo.AccessLevels;

namespace TorteRen.Framework.Binding
{
    public class ConvertBinding<TOut> : VariableBinding
    {
        /// <summary>
        /// Set by both constructors, either taken as given or built around a Variant-to-TOut
        /// function.
        /// </summary>
        private readonly Func<DataSourceValue, DataSourceValue> convertRead;
        /// <summary>
        /// Null when the first constructor is used or the argument is omitted; that null is what
        /// disables writing in CanBeWrite and ConvertToSource.
        /// </summary>
        private readonly Func<TOut, Variant> convertWrite;

        /// <summary>
        /// Create conversion binding with user defined conversion function for read access.
        /// </summary>
        /// <param name="variableInfo">source engineering unit binding</param>
        /// <param name="convertRead">user defined conversion function</param>
        public ConvertBinding(IVariableInfo variableInfo, Func<DataSourceValue, DataSourceValue> convertRead)
            : base(variableInfo)
        {
            this.convertRead = convertRead ?? throw new ArgumentNullException(nameof(convertRead));

            SourceDataType = typeof(TOut);

            MaskedAccessLevels = AccessLevels.CurrentWrite;

            Capabilities = base.Capabilities & ~SourceProfile.SourceCapabilities.Write;
        }


        /// <summary>
        /// Create conversion binding with user defined conversion functions, for read and write access.
        /// </summary>
        /// <param name="variableInfo">source engineering unit binding</param>
        /// <param name="convertReadFunc">user defined conversion function for read access</param>
        /// <param name="convertWrite">user defined conversion function for write access</param>
        public ConvertBinding(IVariableInfo variableInfo, Func<Variant, TOut> convertReadFunc,
            Func<TOut, Variant> convertWrite = null)
            : base(variableInfo)
        {
            if (convertReadFunc == null)
            {
                throw new ArgumentNullException(nameof(convertReadFunc));
            }

            SourceDataType = typeof(TOut);
            this.convertWrite = convertWrite;
            var typeOut = typeof(TOut);
            convertRead = dataSourceValue =>
            {
                // Bad statuses pass through without calling the conversion, still owned by the
                // incoming binding until ConvertFromSource rewraps them.
                if (dataSourceValue.DataValue.StatusCode.IsBad()) return dataSourceValue;

                // A null value whose status is not bad becomes BadWaitingForInitialData instead of
                // reaching the conversion function.
                if (dataSourceValue.DataValue.WrappedValue.IsNull)
                {
                    return new DataSourceValue(this, new DataValue(StatusCodes.BadWaitingForInitialData),
                        dataSourceValue.CallerState);
                }

                TOut convValue;
                try
                {
                    convValue = convertReadFunc(dataSourceValue.DataValue.WrappedValue);
                }
                catch (Exception)
                {
                    // Any exception from the user conversion is reported as BadInternalError, so a
                    // failed conversion surfaces as a status rather than propagating.
                    return new DataSourceValue(this, new DataValue(StatusCodes.BadInternalError),
                        dataSourceValue.CallerState);
                }

                // The converted value is typed as TOut, keeps the source timestamp and copies the
                // original status, so an uncertain but not bad reading stays uncertain after
                // conversion.
                var dataValue = new DataValue(new Variant(convValue, TypeInfo.Construct(typeOut)),
                    dataSourceValue.DataValue.SourceTimestamp)
                {
                    StatusCode = dataSourceValue.DataValue.StatusCode
                };

                return new DataSourceValue(this, dataValue, dataSourceValue.CallerState);
            };
            if (convertWrite == null)
            {
                MaskedAccessLevels = AccessLevels.CurrentWrite;

                // no convertion Function defined for write access and therefore no write allowed
                Capabilities = base.Capabilities & ~SourceProfile.SourceCapabilities.Write;
            }
            else
            {
                Capabilities = base.Capabilities;
            }
        }

        #region IVariableInfo Override Methodes

        /// <inheritdoc />
        public override bool CanBeWrite => base.CanBeWrite && convertWrite != null;

        /// <inheritdoc />
        public override SourceProfile.SourceCapabilities Capabilities { get; }

        #endregion

        /// <inheritdoc />
        public override DataSourceValue ConvertFromSource(DataSourceValue dataSourceValue)
        {
            // The result is rebuilt with this binding as owner because the pass-through branches
            // of the read delegate return the incoming value unchanged.
            var innerDataSourceValue = convertRead(dataSourceValue);
            return new DataSourceValue(this, innerDataSourceValue.DataValue,
                innerDataSourceValue.CallerState);
        }

        /// <inheritdoc />
        public override DataValue ConvertToSource(DataValue value)
        {
            if (convertWrite != null)
            {
                // The written value must hold a TOut; anything else makes the cast throw before
                // the conversion runs.
                return new DataValue(convertWrite((TOut) value.Value), value.SourceTimestamp);
            }

            // no convertion Function defined for write access and therefore no write allowed
            return new DataValue(StatusCodes.BadNotWritable);
        }

        /// <inheritdoc />
        public override VariableBinding[] GetElementBindings(ExpandedNodeId parentVariableTypeId) =>
            Array.Empty<VariableBinding>();
    }
}
