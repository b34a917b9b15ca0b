using System.Collections.Generic;
using System.Threading.Tasks;
using TorteRen.Core.Trace;
using TorteRen.Framework.DataSource.Variable;
using Log = TorteRen.Core.Trace.LandaliaLoggerTemplate<TorteRen.Framework.TraceModule.ModuleInfo>;

namespace TorteRen.Framework.NullObjects
{
    /// <summary>
    /// The NullObjectPattern for an <see cref="IVariableWriter{TProfile}"/>.
    /// </summary>
    /// <typeparam name="TProfile">The profile type.</typeparam>
    public sealed class NullVariableWriter<TProfile> : IVariableWriter<TProfile> where TProfile : VariableSourceProfile, new()
    {
        /// <summary>
        /// The instance of the null-object. 
        /// </summary>
        public static IVariableWriter<TProfile> Instance { get; } = new NullVariableWriter<TProfile>();

        /// <summary>
        /// The profile of the <see cref="IVariableWriter{TProfile}"/>.
        /// </summary>
        private static readonly TProfile SourceProfile = new TProfile();

        /// <inheritdoc />
        public TProfile Profile => SourceProfile;

        /// <inheritdoc />
        public Task WriteAsync(WriteParameter writeParameter)
        {
            // The warning is logged on every write call, not once, because each call discards the
            // data.
            Log.Warning($"The {TraceHelper.GetFormattedName(GetType())} is used! If this is not intended, check your configuration.");

            // The write is dropped but completes successfully, so callers see no error.
            return Task.CompletedTask;
        }

        /// <inheritdoc />
        public Task WriteAsync(IEnumerable<WriteParameter> writeParameters)
        {
            // One warning per batch call, whatever the number of parameters, including an empty
            // batch.
            Log.Warning($"The {TraceHelper.GetFormattedName(GetType())} is used! If this is not intended, check your configuration.");          

            return Task.CompletedTask;
        }
    }
}
