using System;
using System.Threading.Tasks;
using JetBrains.Annotations;
using TorteRen.Core.Trace;
using NormeTra.UaBase;
using NormeTra.UaServer;
using Log = TorteRen.Core.Trace.LandaliaLoggerTemplate<TorteRen.Framework.TraceModule.ModuleInfo>;
using AccessLevel = NormeTra.UaBase.AccessLevel;

namespace TorteRen.Framework.NullObjects
{
    /// <summary>
    /// Null implementation for a <see cref="IStructureProvider"/>.
    /// Is used if no other implementation is configured.
    /// </summary>
    [UsedImplicitly]
    public sealed class NullStructureProvider : IStructureProvider
    {
        /// <summary>
        /// Initializes an instance of the <see cref="NullStructureProvider"/> class.
        /// </summary>
        public NullStructureProvider()
        {
            // The warning is logged on construction, so each instance is announced once, even if
            // none of its methods run.
            Log.Warning($"The {nameof(NullStructureProvider)} is used! If this is not intended, check your configuration.");
        }

        /// <inheritdoc />
        public void BeforeReconfig()
        {
        }

        /// <inheritdoc />
        public string DisplayName => nameof(NullStructureProvider);

        /// <inheritdoc />
        public void AfterReconfig()
        {
        }

        /// <inheritdoc />
        public void Shutdown()
        {
        }

        /// <inheritdoc />
        public void Startup(IStructureProviderManager nodeManager)
        {
            // The manager argument is validated here even though it is not used, so a null
            // argument fails at startup.
            if (nodeManager == null)
            {
                throw new ArgumentNullException(nameof(nodeManager));
            }          
        }

        /// <inheritdoc />
        public Task CreateAsync()
        {
            // The started and finished entries are logged back to back, so the trace shows a
            // provider run that created nothing.
            Log.ProgramFlow($"{DisplayName} started.");

            Log.ProgramFlow($"{DisplayName} finished.");

            return Task.CompletedTask;
        }
    }
}
