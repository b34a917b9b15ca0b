/*
 * Exposes one value of type T as a virtual variable, either as a fixed constant or as a value
 * computed by a delegate. Both constructors build the data info in a static helper before the base
 * constructor runs, so the initial value is set at construction. In the delegate form, the
 * delegate is called once there and the default is used if it throws. After that, reads either
 * call the delegate again or return the inner info's last value, and both conversion directions
 * pass values through unchanged.
 */
using System;
using System.Threading.Tasks;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.SourceProfiles;
using NormeTra.UaBase;

namespace TorteRen.Framework.Binding
{
    public class InlineBinding<T> : VariableBinding
    {

        private readonly IClock clock;
        private readonly Func<T> createValue;

        /// <summary>
        /// Only this constant form can be made writable; the delegate form passes false for
        /// writability.
        /// </summary>
        public InlineBinding(T value, string browseName, IClock clock, bool isWriteAble = false) : base(CreateDataInfoForConstant(value, clock, browseName, isWriteAble))
        {
            if (browseName == null)
            {
                throw new ArgumentNullException(nameof(browseName));
            }
            this.clock = clock ?? throw new ArgumentNullException(nameof(clock));
        }

        /// <summary>
        /// createValue is stored so that each later read evaluates it again, and a non-null
        /// createValue is what sends ReadAsync down the delegate path.
        /// </summary>
        public InlineBinding(Func<T> createValue, string browseName, T defaultValue, IClock clock)
            : base(CreateVirtualVariableDataInfo(createValue, browseName, defaultValue, clock))
        {
            this.createValue = createValue;
            this.clock = clock ?? throw new ArgumentNullException(nameof(clock));
        }

        public override Variant InitialValue => InnerVariableInfo.InitialValue;

        /// <summary>
        /// The binding reports itself as the root, so a walk towards the root variable stops here.
        /// </summary>
        public override IVariableInfo GetRootVariableInfo()
        {
            return this;
        }

        public override DataSourceValue ConvertFromSource(DataSourceValue dataSourceValue)
        {
            return dataSourceValue;
        }

        public override DataValue ConvertToSource(DataValue value)
        {
            return value;
        }

        public override async Task<DataSourceValue> ReadAsync(object callerState, TimeSpan maxAge)
        {
            DataValue dataValue;
            if (createValue != null)
            {
                // The delegate runs on the thread pool, so a slow delegate does not block the
                // caller's thread. Its result is typed from T and stamped with clock.UtcNow at the
                // moment of evaluation.
                dataValue = await Task.Run(() =>
                {
                    try
                    {
                        return new DataValue(new Variant(createValue(), TypeInfo.Construct(typeof(T))), clock.UtcNow);
                    }
                    catch (Exception ex)
                    {
                        // A throwing delegate does not fault the read; the exception becomes a bad
                        // status code of the value with the current time.
                        return new DataValue(new StatusCode(ex, 0x80010000, "Inline reader failed!")) { SourceTimestamp = clock.UtcNow };
                    }
                });
            }
            else
            {
                dataValue = InnerVariableInfo.GetLastValue(callerState).DataValue;
            }
            return new DataSourceValue(this, dataValue, callerState);
        }

        private static VirtualVariableDataInfo CreateDataInfoForConstant(T value, IClock clock, string browseName, bool isWriteAble)
        {
            // The address comes from the virtual-variable profile, using "@" and the browse name,
            // and the variant's type is built from typeof(T).
            return new VirtualVariableDataInfo(
                VirtualVariableSourceProfile.Instance.CreateAddress("@", browseName, ""),
                VirtualVariableSourceProfile.Instance,
                new Variant(value, TypeInfo.Construct(typeof(T))),
                typeof(T), clock, isWriteAble);
        }

        /// <summary>
        /// For example, if nextValueFunc throws here, a warning naming T and browseName is logged
        /// and defaultValue becomes the initial value, yet later reads still call nextValueFunc
        /// each time.
        /// </summary>
        private static VirtualVariableDataInfo CreateVirtualVariableDataInfo(Func<T> nextValueFunc, string browseName, T defaultValue, IClock clock)
        {
            Variant dataValueVariant;
            try
            {
                var currentValue = nextValueFunc();
                dataValueVariant = new Variant(currentValue, TypeInfo.Construct(typeof(T)));
            }
            catch (Exception ex)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(ex, $"Create Value func of type {typeof(T)} for {browseName} failed!");
                dataValueVariant = new Variant(defaultValue, TypeInfo.Construct(typeof(T)));
            }
            return new VirtualVariableDataInfo(
                VirtualVariableSourceProfile.Instance.CreateAddress("@", browseName, ""),
                VirtualVariableSourceProfile.Instance, dataValueVariant, typeof(T), clock, false);
        }

    }
}
