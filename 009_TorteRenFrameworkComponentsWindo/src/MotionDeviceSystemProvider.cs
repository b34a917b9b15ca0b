/*
 * Binds parameters of the MotionDeviceSystem node to external data: the cell name, description and
 * id come from a registry key, and the brake-test values come from XML configuration files.
 * CreateAsync times the work and runs CreateInternal on a thread-pool task, logging and swallowing
 * any exception so the returned task still completes normally. Most bindings go through
 * TryBindParameterSetVariable into the ParameterSet node, while the component name is bound on the
 * MotionDeviceSystem node itself. The KrcAxes values are bound only when the environment's KSS
 * version is at least 8.5.
 */
using TorteRen.Core.Trace;
using TorteRen.Framework.Binding;
using TorteRen.Framework.Components.Windows.Registry;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.Implementation;
using TorteRen.Framework.SourceProfiles;
using Landalia.UaLandaliaRobotics;
using System;
using System.Threading.Tasks;
using NormeTra.UaBase;
using JetBrains.Annotations;
using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Core.Time;
using ObjectIds = Landalia.UaLandaliaRobotics.ObjectIds;

namespace TorteRen.Framework.Components.Windows.KSS
{
    /// <summary>
    /// Provides the motion device system parameters
    /// from the registry and the configuration files.
    /// </summary>
    [UsedImplicitly]
    public class MotionDeviceSystemProvider : InMemoryStructureProvider
    {
        /// <summary>
        /// Registry key from which CellName, CellDescription and CellId are read through
        /// WinRegistrySourceProfile addresses.
        /// </summary>
        private static readonly string DeviceInfoPath = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion\LandaliaDeviceInfo";
        private readonly IEnvironment environment;


        /// <summary>Initializes a new instance of the <see cref="MotionDeviceSystemProvider" /> class.</summary>
        /// <param name="dataSourceRepository">Repository for data source interaction.</param>
        /// <param name="clock">The system clock.</param>
        /// <param name="configuration">Contains the module configuration.</param>
        /// <param name="environment">The environment.</param>
        public MotionDeviceSystemProvider(
            [NotNull] IDataSourceRepository dataSourceRepository,
            [NotNull] IClock clock,
            IEnvironment environment,
            [CanBeNull] TelbeliaComponentConfig configuration)
            : base(dataSourceRepository, clock, configuration)
        {
            this.environment = environment;
        }

        /// <inheritdoc />
        public override Task CreateAsync()
        {
            // Started before Task.Run, so the logged duration includes the time spent waiting for
            // a thread-pool thread.
            var sw = this.Clock.StartNewStopwatch();
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(this.DisplayName + " started.", this.GetType().Name + ".CreateAsync");

            return Task.Run(() =>
                {
                    try
                    {
                        // An exception here leaves any bindings made before it in place; the
                        // remaining bindings are skipped.
                        this.CreateInternal();
                    }
                    catch(Exception e)
                    {
                        // Logged and swallowed, so the task never faults and callers cannot see
                        // the failure.
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(e, "Fatal error in " + this.DisplayName + "!");
                    }
                    finally
                    {
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"{this.DisplayName} finished {sw.ElapsedMilliseconds}[ms].", this.GetType().Name + ".CreateAsync");
                    }
                });
        }

       
        private void CreateInternal()
        {
            var dataSourceRepository = this.DataSourceRepository;
            var winSource = WinRegistrySourceProfile.Instance;
            var xmlSource = XmlVariableSourceProfile.Instance;

            ObjectNode parameterSetNode = this.GetParameterSetNode(ObjectIds.DeviceSet_MotionDeviceSystem);

            this.TryBindParameterSetVariable(parameterSetNode, dataSourceRepository.GetBinding(winSource.CreateAddress(DeviceInfoPath, "CellName"), "Name"));
            this.TryBindParameterSetVariable(parameterSetNode, dataSourceRepository.GetBinding(winSource.CreateAddress(DeviceInfoPath, "CellDescription"), "Description"));
            this.TryBindParameterSetVariable(parameterSetNode, dataSourceRepository.GetBinding(winSource.CreateAddress(DeviceInfoPath, "CellId"), "Id"));

            // The same CellName value is bound a second time, as ComponentName on the
            // MotionDeviceSystem node rather than in its ParameterSet; it is skipped when the
            // repository returns no binding.
            VariableBinding componentNameBinding = dataSourceRepository.GetBinding(winSource.CreateAddress(DeviceInfoPath, "CellName"), "ComponentName");
            if (componentNameBinding != null)
            {
                this.BindVariable(ObjectIds.DeviceSet_MotionDeviceSystem.ToNodeId(this.NodeManager.Server.NamespaceUris), componentNameBinding, true);
            }

            // Resolved in the user configuration folder. The XPath reads the Value attribute of
            // the MasterCRC CRC entry named BrakeTestConfiguration as a string.
            var critParamsPath = this.environment.GetFileInfo(KnownFolder.UserConfiguration, "Common/CritParams.xml").FullName;
            this.TryBindParameterSetVariable(parameterSetNode,
                dataSourceRepository.GetBinding(xmlSource.CreateAddress(critParamsPath, "BrakeTestCheckSum", "xp=string(/CritParams/MasterCRC/CRC[@Name=\"BrakeTestConfiguration\"]/@Value)")));
            // Both sides are compared as System.Version: "8.5" and "8.5.0" pass, "8.4.9" does not.
            // A KssVersion that cannot be parsed throws, and the exception is caught in
            // CreateAsync.
            if (new Version(this.environment.KssVersion) >= new Version(8, 5))
            {
                var krcAxesCpPath = this.environment.GetFileInfo(KnownFolder.UserConfiguration, "Common/Mada/KrcAxes.xml").FullName;
                // The converter turns the attribute into a bool: only a value equal to "true"
                // gives true, so "True" or an empty value gives false.
                this.TryBindParameterSetVariable(parameterSetNode,
                    dataSourceRepository.GetBinding(xmlSource.CreateAddress(krcAxesCpPath, "BrakeTestActivated", "xp=string(KRCAxes/Braketest/@Activated)"),
                        val => val.Value.Equals(@"true")));
                // Read as a string through the XPath string() function, with no converter, unlike
                // BrakeTestActivated.
                this.TryBindParameterSetVariable(parameterSetNode,
                    dataSourceRepository.GetBinding(xmlSource.CreateAddress(krcAxesCpPath, "BrakeTestCycleTime", "xp=string(KRCAxes/Braketest/@TestCycleTime)")));
            }

        }
    }
}
