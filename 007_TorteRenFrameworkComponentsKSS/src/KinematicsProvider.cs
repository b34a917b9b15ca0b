/*
 * Builds OPC UA motion device nodes for the main robot kinematic and for any configured external
 * kinematics, using system variables read from the data source repository. CreateAsync runs on a
 * background task. GetMainKinematic reads $TRAFONAME[] and $NUM_AX and takes its axes from
 * GetAxisInfos, which filters them by $ACTIVE_AXIS_MASK. GetExternalKinematics reads $EX_KIN and
 * builds one KinematicInfo per usable entry from its $<name>_AX and $<name>_NAME[] variables. Each
 * result is passed to BindKinematic, which creates the device object and then adds its axes, power
 * trains and flange load in that order. Per-axis bit masks built by AxisMask are tested against
 * $BRAKE_SIG to derive each device's InControl value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using JetBrains.Annotations;
using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Framework;
using TorteRen.Framework.Binding;
using TorteRen.Framework.Components.KSS.KrlVariables;
using TorteRen.Framework.Components.KSS.MotionDevice;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.Object;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.Implementation;
using Landalia.UaLandaliaRobotics;
using OpcFoundation.UaMachinery;
using OpcFoundation.UaRobotics;
using NormeTra.UaBase;
using NormeTra.UaServer;
using ReferenceTypeIds = NormeTra.UaBase.ReferenceTypeIds;
using ObjectTypeIds = OpcFoundation.UaRobotics.ObjectTypeIds;
using AccessLevels = TorteRen.Framework.DataInfo.AccessLevels;

namespace TorteRen.Framework.Components.KSS
{
    /// <summary>
    /// Structure provider that creates and binds motion device, axis, power train, motor and load
    /// nodes in the node manager inherited from InMemoryStructureProvider.
    /// </summary>
    [JetBrains.Annotations.UsedImplicitly]
    public sealed class KinematicsProvider : InMemoryStructureProvider
    {
        /// <summary>
        /// Source of the KSS version string, files under KnownFolder.Mada, the company name and the
        /// hotline URL used by the bindings built here.
        /// </summary>
        private readonly IEnvironment environment;
        /// <summary>
        /// Used by BindKinematic to update permissions on every motion device node it creates.
        /// </summary>
        private readonly ITelbeliaUserAccessManager userAccessManager;

        /// <summary>
        /// Defines the data provider for NOT sourced motion device data.
        /// </summary>
        /// <param name="dataSourceRepository"></param>
        /// <param name="clock"></param>
        /// <param name="environment"></param>
        /// <param name="userAccessManager"></param>
        /// <param name="configuration"></param>
        public KinematicsProvider([NotNull] IDataSourceRepository dataSourceRepository, [NotNull] IClock clock,
            [NotNull] IEnvironment environment, ITelbeliaUserAccessManager userAccessManager, [CanBeNull] TelbeliaComponentConfig configuration)
            : base(dataSourceRepository, clock, configuration)
        {
            // The base constructor has already received these arguments by the time these checks
            // run, so they only guard the rest of this constructor.
            if (dataSourceRepository == null)
            {
                throw new ArgumentNullException(nameof(dataSourceRepository));
            }

            if (clock == null)
            {
                throw new ArgumentNullException(nameof(clock));
            }

            // Unlike userAccessManager, the environment is required and is checked before it is
            // stored.
            this.environment = environment ?? throw new ArgumentNullException(nameof(environment));
            this.userAccessManager = userAccessManager;
        }

        /// <summary>
        /// Starts timing before Task.Run, so the logged duration also includes the time the work
        /// waits to be scheduled. Any exception thrown while building or binding faults the
        /// returned task.
        /// </summary>
        public override Task CreateAsync()
        {
            var sw = Clock.StartNewStopwatch();
            LandaliaLogger.ProgramFlow($"{DisplayName} started.");
            return Task.Run(() =>
            {
                try
                {
                    // Null when $TRAFONAME[] or $NUM_AX cannot be read. External kinematics are
                    // still bound in that case.
                    var mainKinematic = GetMainKinematic();
                    if (mainKinematic != null)
                    {
                        BindKinematic(mainKinematic);
                    }

                    foreach (var extKin in GetExternalKinematics())
                    {
                        BindKinematic(extKin);
                    }
                }
                finally
                {
                    // Runs whether binding succeeds or throws, so the finish message and elapsed
                    // time are always logged.
                    LandaliaLogger.ProgramFlow($"{DisplayName} finished {sw.ElapsedMilliseconds}[ms].",
                        GetType().Name + ".CreateAsync");
                }
            });
        }

        /// <summary>
        /// Computes the bit mask from a axis structure information.
        /// </summary>
        /// <param name="axisStructureInfo"></param>
        /// <returns></returns>
        private static uint AxisMask(IEnumerable<AxisInfo> axisStructureInfo)
        {
            // ORs the bit of every axis onto a starting value of zero. For example, axes A1, A2
            // and E1 give 0x01 | 0x02 | 0x40 = 0x43. An empty sequence gives 0.
            return axisStructureInfo.Aggregate(0u, (current, info) => current | GetBit(info.AxId));
        }

        /// <summary>
        /// Converts given $<see cref="Axis_type"/> value into corresponding <see cref="AxisMotionProfileEnumeration"/>.
        /// </summary>
        /// <param name="argValue"></param>
        /// <returns></returns>
        private static AxisMotionProfileEnumeration ConvertToAxisProfile(int argValue)
        {
            // The raw integer is cast directly to the enum. Any value without a matching case,
            // named or not, reaches the default branch and throws.
            var axisType = (AxisInfo.AxisType) argValue;
            switch (axisType)
            {
                // Linear and Spindle both become LINEAR, Rotary and FinallyRotary both become
                // ROTARY, and only EndlessRotary becomes ROTARY_ENDLESS.
                case AxisInfo.AxisType.Linear:
                    return AxisMotionProfileEnumeration.LINEAR;
                case AxisInfo.AxisType.Spindle:
                    return AxisMotionProfileEnumeration.LINEAR;
                case AxisInfo.AxisType.Rotary:
                    return AxisMotionProfileEnumeration.ROTARY;
                case AxisInfo.AxisType.FinallyRotary:
                    return AxisMotionProfileEnumeration.ROTARY;
                case AxisInfo.AxisType.EndlessRotary:
                    return AxisMotionProfileEnumeration.ROTARY_ENDLESS;
                default:
                    throw new ArgumentOutOfRangeException(nameof(axisType), axisType, null);
            }
        }

        /// <summary>
        /// Converts a <see cref="Axis_ID"/> type into  corresponding <see cref="AxisInfo.KnownAxesIds"/>.
        /// </summary>
        /// <param name="variant"></param>
        /// <returns></returns>
        private static AxisInfo.KnownAxesIds EaxToKnownAxis(int variant)
        {
            // Maps 2 through 7 to E1 through E6, so a value of 4 gives E3. A value of 1 and every
            // unlisted value give None, which GetKnownAxesIds later drops.
            switch (variant) // E-Axis-System
            {
                case 1:
                    return AxisInfo.KnownAxesIds.None;
                case 2:
                    return AxisInfo.KnownAxesIds.E1;
                case 3:
                    return AxisInfo.KnownAxesIds.E2;
                case 4:
                    return AxisInfo.KnownAxesIds.E3;
                case 5:
                    return AxisInfo.KnownAxesIds.E4;
                case 6:
                    return AxisInfo.KnownAxesIds.E5;
                case 7:
                    return AxisInfo.KnownAxesIds.E6;
                default:
                    return AxisInfo.KnownAxesIds.None;
            }
        }

        /// <summary>
        /// Gets bit representation of given <see cref="AxisInfo.KnownAxesIds"/>.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        private static uint GetBit(AxisInfo.KnownAxesIds id)
        {
            // Gives each axis its own bit: A1 to A6 use bits 0 to 5, and E1 to E6 use bits 6 to
            // 11. For example, E3 is 0x100. Unknown and None give 0, so they leave a mask
            // unchanged.
            switch (id)
            {
                case AxisInfo.KnownAxesIds.A1:
                    return 0x01;
                case AxisInfo.KnownAxesIds.A2:
                    return 0x02;
                case AxisInfo.KnownAxesIds.A3:
                    return 0x04;
                case AxisInfo.KnownAxesIds.A4:
                    return 0x08;
                case AxisInfo.KnownAxesIds.A5:
                    return 0x10;
                case AxisInfo.KnownAxesIds.A6:
                    return 0x20;
                case AxisInfo.KnownAxesIds.E1:
                    return 0x40;
                case AxisInfo.KnownAxesIds.E2:
                    return 0x80;
                case AxisInfo.KnownAxesIds.E3:
                    return 0x100;
                case AxisInfo.KnownAxesIds.E4:
                    return 0x200;
                case AxisInfo.KnownAxesIds.E5:
                    return 0x400;
                case AxisInfo.KnownAxesIds.E6:
                    return 0x800;
                case AxisInfo.KnownAxesIds.Unknown:
                    return 0;
                case AxisInfo.KnownAxesIds.None:
                    return 0;
                default:
                    throw new ArgumentOutOfRangeException(nameof(id), id, null);
            }
        }

        /// <summary>
        /// Gets a dictionary with external kinematics where the <see cref="ExternalKinematic"/> present the kinematic id as <see cref="ESYS"/> and the <see cref="ESYS"/>
        /// gives the current system type.
        /// </summary>
        /// <param name="exKin"></param>
        /// <returns></returns>
        private static IDictionary<ExternalKinematic, ESYS> GetExternalKinematics(ComplexObject exKin)
        {
            // Returns an empty set when there is no type definition, so the caller can enumerate
            // the result without a null check.
            if (exKin.TypeDefinition == null)
            {
                return new Dictionary<ExternalKinematic, ESYS>();
            }

            // Parses each field name into ExternalKinematic and casts the field's integer value to
            // ESYS. Entries whose value is NONE or Unknown are dropped. A field name that
            // Enum.Parse cannot match makes it throw, and ToDictionary throws if two names parse
            // to the same key.
            var d = exKin.TypeDefinition.Fields.Select(field => new { key = ToEnum<ExternalKinematic>(field), value = (ESYS)exKin[field].ToInt32() })
                .Where(arg => arg.value != ESYS.NONE && arg.value != ESYS.Unknown).ToDictionary(arg => arg.key, arg => arg.value);
            return d;
        }

        /// <summary>
        /// Turns each field of an external axis structure into an axis id through EaxToKnownAxis
        /// and skips None. The result is evaluated lazily, each time it is enumerated.
        /// </summary>
        private static IEnumerable<AxisInfo.KnownAxesIds> GetKnownAxesIds(ComplexObject exKinStructure)
        {
            if (exKinStructure.TypeDefinition == null)
            {
                return Enumerable.Empty<AxisInfo.KnownAxesIds>();
            }

            return exKinStructure.TypeDefinition.Fields.Select(field => EaxToKnownAxis(exKinStructure[field].ToInt32()))
                .Where(id => id != AxisInfo.KnownAxesIds.None);
        }

        /// <summary>
        /// Matching ignores case unless told otherwise, so a field name such as "et1" still parses
        /// to ET1.
        /// </summary>
        private static T ToEnum<T>(string name, bool ignoreCase = true) where T : Enum
        {
            return (T) Enum.Parse(typeof(T), name, ignoreCase);
        }

        /// <summary>
        /// Creates the device object under the MotionDevices node, binds its own variables, and
        /// adds a Controls reference between the KRC controller node and the new device before it
        /// sets permissions.
        /// </summary>
        private void BindKinematic(KinematicInfo kinematicInfo)
        {
            var kinematikBrowseNode = NodeManager.CreateObject(Landalia.UaLandaliaRobotics.ObjectIds.DeviceSet_MotionDeviceSystem_MotionDevices, kinematicInfo.Name
                , ObjectTypeIds.MotionDeviceType, ReferenceTypeIds.HasComponent);
            BindVariables(kinematikBrowseNode, kinematicInfo);
            NodeManager.AddReference(NodeManager.Server.DefaultRequestContext, Landalia.UaLandaliaRobotics.ObjectIds.DeviceSet_MotionDeviceSystem_Controllers_KRC.ToNodeId(NodeManager.Server.NamespaceUris),
                OpcFoundation.UaRobotics.ReferenceTypeIds.Controls.ToNodeId(NodeManager.Server.NamespaceUris), false, kinematikBrowseNode.NodeId, true);

            userAccessManager.UpdatePermissions(kinematikBrowseNode, true);

            // The machinery link is added only when the component parameter enables it and the
            // kinematic reports Machine usage.
            if (Parameter.AddMachinery && kinematicInfo.ComponentType == KinematicInfo.ComponentUsage.Machine)
            {
                AddMachinery(kinematikBrowseNode, kinematicInfo);
            }

            // Axes, power trains and the flange load all depend on finding this child node. If it
            // is missing, the device keeps only the variables bound above.
            var axesRootNode = NodeManager.FindNodeIdByBrowsePath(kinematikBrowseNode.NodeId, new[] { "Axes" },
                7);
            if (axesRootNode == null)
            {
                LandaliaLogger.Error("Cannot bind axes of kinematic info " + kinematicInfo.Name + "! Axes node not found!");
                return;
            }

            // Maps each axis id to its new node so BindPowerTrain can add a Moves reference.
            // Dictionary.Add throws if two axes share an id.
            var axesDictionary = new Dictionary<int, NodeId>();
            foreach (var axData in kinematicInfo.Axes)
            {
                var axisNode = NodeManager.CreateObject(axesRootNode, axData.Name,
                    ObjectTypeIds.AxisType, ReferenceTypeIds.HasComponent);
                axesDictionary.Add((int) axData.AxId, axisNode.NodeId);
                BindVariables(axisNode, axData);
                // In GetAxisInfos, only the main robot's first three active axis positions get an
                // additional load.
                if (axData.AdditionalLoad != null)
                {
                    // The browse name is qualified with the Robotics namespace URI instead of the
                    // default namespace.
                    var additionalLoadNode = NodeManager.CreateObject(axisNode.NodeId, new AbsoluteName("AdditionalLoad", "http://opcfoundation.org/UA/Robotics/"),
                        ObjectTypeIds.LoadType, ReferenceTypeIds.HasComponent);
                    BindVariables(additionalLoadNode, axData.AdditionalLoad);
                }
            }

            // Runs after the axes loop so that axesDictionary already holds every axis a power
            // train can point to.
            foreach (var powerTrain in kinematicInfo.PowerTrains)
            {
                BindPowerTrain(kinematikBrowseNode, powerTrain, axesDictionary);
            }

            // GetMainKinematic and GetExternalMotionDeviceStructureInfo both set FlangeLoad, so
            // this early return applies only to KinematicInfo objects built elsewhere.
            if (kinematicInfo.FlangeLoad == null)
            {
                return;
            }

            var flangeLoadNode = NodeManager.CreateObject(kinematikBrowseNode.NodeId, kinematicInfo.FlangeLoad.Name,
                ObjectTypeIds.LoadType, ReferenceTypeIds.HasComponent);
            BindVariables(flangeLoadNode, kinematicInfo.FlangeLoad);
        }

        /// <summary>
        /// Adds an Organizes reference between the device node and the Machines folder, then fills
        /// the identification node returned by GetIdentificationNode.
        /// </summary>
        private void AddMachinery(Node kinematicNode, ComponentInfo kinematicInfo)
        {
            NodeManager.AddReference(NodeManager.Server.DefaultRequestContext, kinematicNode.NodeId,
                ReferenceTypeIds.Organizes, true,
                OpcFoundation.UaMachinery.ObjectIds.Machines.ToNodeId(NodeManager.Server.NamespaceUris), true);
            var identificationNode = GetIdentificationNode(kinematicNode.NodeId, kinematicInfo.ComponentType);

            // A product instance URI is bound only when both serial number and model exist. The
            // model value is read once, here, to build the prefix. Its leading '#' is trimmed and
            // its spaces become underscores, so a model text of "#KR 10" becomes "KR_10" in the
            // path.
            if (kinematicInfo.SerialNumber != null && kinematicInfo.Model != null)
            {
                var data = kinematicInfo.Model.ReadValue(TimeSpan.Zero);
                var p = new UriBuilder(Uri.UriSchemeHttp, string.Empty, 0,
                    $"landalia.example/{data.WrappedValue.ToLocalizedText().Text.TrimStart('#').Replace(" ", "_")}/").Uri.AbsoluteUri;
                // The binding appends the serial number's current text to the fixed prefix each
                // time it is evaluated.
                var productInstanceUri = DataSourceRepository.CreateBinding<string>(kinematicInfo.SerialNumber,
                    variant => p + variant.ToLocalizedText().Text, "ProductInstanceUri");
                BindVariable(identificationNode, productInstanceUri, false);
            }

            // Links the manufacturer, model, serial number and product code nodes as properties of
            // the identification node. The null-conditional operator passes a null NodeId for any
            // binding that is absent.
            NodeManager.AddReference(NodeManager.Server.DefaultRequestContext, identificationNode.NodeId,
                ReferenceTypeIds.HasProperty, false, kinematicInfo.Manufacturer?.NodeId, true);
            NodeManager.AddReference(NodeManager.Server.DefaultRequestContext, identificationNode.NodeId,
                ReferenceTypeIds.HasProperty, false, kinematicInfo.Model?.NodeId, true);
            NodeManager.AddReference(NodeManager.Server.DefaultRequestContext, identificationNode.NodeId,
                ReferenceTypeIds.HasProperty, false, kinematicInfo.SerialNumber?.NodeId, true);
            NodeManager.AddReference(NodeManager.Server.DefaultRequestContext, identificationNode.NodeId,
                ReferenceTypeIds.HasProperty, false, kinematicInfo.ProductCode?.NodeId, true);
        }

        /// <summary>
        /// Binds a power train of given kinematic axis to corresponding axis node in node manager.
        /// </summary>
        /// <param name="motionDeviceNode"></param>
        /// <param name="powerTrain"></param>
        /// <param name="axisDictionary"></param>
        private void BindPowerTrain(ObjectNode motionDeviceNode, PowerTrainInfo powerTrain,
            IReadOnlyDictionary<int, NodeId> axisDictionary)
        {
            // The PowerTrains child is looked up again for every power train. If it is missing, an
            // error is logged and the power train is skipped.
            var powerTrainRootNode = NodeManager.FindNodeIdByBrowsePath(motionDeviceNode.NodeId, new[] { "PowerTrains" },
                7);
            if (powerTrainRootNode == null)
            {
                LandaliaLogger.Error("Cannot bind powerTrain " + powerTrain.Name + "! PowerTrains Node node not found!");
                return;
            }

            var powerTrainNode = NodeManager.CreateObject(powerTrainRootNode, powerTrain.Name,
                ObjectTypeIds.PowerTrainType, ReferenceTypeIds.HasComponent);

            // Links the power train to the axis it moves. The dictionary indexer throws
            // KeyNotFoundException if that axis was not created in BindKinematic.
            NodeManager.AddReference(NodeManager.Server.DefaultRequestContext, powerTrainNode.NodeId,
                OpcFoundation.UaRobotics.ReferenceTypeIds.Moves.ToNodeId(NodeManager.Server.NamespaceUris), false, axisDictionary[(int) powerTrain.AxId], true);

            BindVariables(powerTrainNode, powerTrain);

            // The counter runs from 1, but ElementAt(i - 1) reads elements from 0 up to Count - 1.
            // Each motor gets its own node under the power train.
            for (var i = 1; i <= powerTrain.MotorInfos.Count; i++)
            {
                var motorInfo = powerTrain.MotorInfos.ElementAt(i - 1);
                var motorNode = NodeManager.CreateObject(powerTrainNode.NodeId, motorInfo.Name,
                    ObjectTypeIds.MotorType, ReferenceTypeIds.HasComponent);
                BindVariables(motorNode, motorInfo);
                // Matches the name "Robot" that GetMainKinematic gives the main kinematic, so only
                // that device's motors are added as machinery components.
                if (motionDeviceNode.BrowseName.Name == "Robot")
                {
                    AddMachineryComponent(motorInfo, motorNode, motionDeviceNode.NodeId);
                }
            }
        }

        /// <summary>
        /// Gets all axis of kinematic.
        /// </summary>
        /// <param name="numAxes"></param>
        /// <returns></returns>
        private IEnumerable<AxisInfo> GetAxisInfos(int numAxes)
        {
            // Reads axis types, maximum axis velocities and motor-to-axis ratios from the
            // controller's global system arrays. These arrays are indexed by axis position.
            var krlAxisSourceProfile = KrlVariableSourceProfile.Instance;
            var dsr = DataSourceRepository;
            var axisTypes = dsr.GetVariable(krlAxisSourceProfile.CreateAddress("@", "$AXIS_TYPE[]"))
                ?.InitialValue.ToInt32Array().Select(ConvertToAxisProfile).ToArray();
            var velMax = dsr.GetVariable(krlAxisSourceProfile.CreateAddress("@", "$VEL_AXIS_MA[]"))
                ?.InitialValue.ToDoubleArray();
            var ratMotAxArray = dsr.GetVariable(krlAxisSourceProfile.CreateAddress("@", "$RAT_MOT_AX[]"))?.InitialValue
                .ToExtensionObjectArray().Select(d => (RationalNumber) d.Body).ToArray();

            // If any of the three arrays is missing, no axes are produced. The log message names
            // only $AXIS_TYPE[], even when another array is the one missing.
            if (axisTypes == null || velMax == null || ratMotAxArray == null)
            {
                LandaliaLogger.Error("Cannot create axis infos the type information '$AXIS_TYPE[]' is missing!");
                return Array.Empty<AxisInfo>();
            }

            // The full paths of these two configuration files are passed to every AxisInfo built
            // below.
            var brakeTestConfig = environment.GetFileInfo(KnownFolder.Mada, "Common/Mada/KrcAxes.xml");
            var brakeTestConfigIni = environment.GetFileInfo(KnownFolder.Mada,
                "Common/Mada/MotionDrivers/mdrBrakeTest.ini");

            // Placing the mask in a one-element int array lets BitArray expose its 32 bits, with
            // the lowest bit at index 0. For example, a mask of 0x07 sets indexes 0 to 2 only. If
            // the variable is missing, the mask is 0 and no axis is added.
            var numActiveAxes = new[] { 0 };
            var activeAxes = dsr.GetVariable(krlAxisSourceProfile.CreateAddress("@", "$ACTIVE_AXIS_MASK"));
            numActiveAxes[0] = activeAxes?.InitialValue.ToInt32() ?? 0;
            var axisFlags = new BitArray(numActiveAxes);
            // Throws if KssVersion is not a parseable version string. The resulting version
            // decides the ">= 8.5" flag passed to each AxisInfo.
            var environmentVersion = new Version(environment.KssVersion);
            var axisInfos = new List<AxisInfo>();
            // Runs from index 0 up to but excluding Math.Min(6, numAxes), so up to six positions
            // are tested. For example, numAxes 6 checks indexes 0 to 5, where index 5 maps to
            // KnownAxesIds value 6.
            for (var axisIndex = 0; axisIndex < Math.Min(6, numAxes); axisIndex++)
            {
                var flag = axisFlags[axisIndex];
                if (flag)
                {
                    // The axis id is axisIndex + 1 cast to KnownAxesIds, and the member's text
                    // becomes the axis name. The same axisIndex selects the ratio, velocity and
                    // type from the system arrays.
                    var axisInfo = new AxisInfo(((AxisInfo.KnownAxesIds) (axisIndex + 1)).ToString(), dsr,
                        (AxisInfo.KnownAxesIds) (axisIndex + 1),
                        ratMotAxArray[axisIndex], velMax[axisIndex],
                        axisTypes[axisIndex],
                        brakeTestConfig.FullName, brakeTestConfigIni.FullName,
                        environmentVersion >= new Version(8, 5), Clock);
                    axisInfos.Add(axisInfo);

                    // Indexes 0, 1 and 2 read their additional load from $LOAD_A1_C, $LOAD_A2_C
                    // and $LOAD_A3_C.
                    if (axisIndex <= 2)
                    {
                        axisInfo.AdditionalLoad = new LoadInfo(dsr, "AdditionalLoad", $"$LOAD_A{axisIndex + 1}_C");
                    }
                }
            }

            return axisInfos;
        }

        /// <summary>
        /// Gets the external kinematic chain depending on values of $EX_KIN.
        /// </summary>
        /// <returns></returns>
        private IEnumerable<KinematicInfo> GetExternalKinematics()
        {
            var krlAxisSourceProfile = KrlVariableSourceProfile.Instance;
            // Null when $EX_KIN cannot be read, in which case no external kinematics are returned.
            var exKin = (ComplexObject) DataSourceRepository.GetVariable(krlAxisSourceProfile.CreateAddress("@", "$EX_KIN"))?.InitialValue.ToExtensionObject().Body;
            if (exKin == null)
            {
                return Array.Empty<KinematicInfo>();
            }

            var externalKinematics = GetExternalKinematics(exKin);

            // GetExternalMotionDeviceStructureInfo can return null for an entry. Such nulls are
            // dropped from the list and never reach BindKinematic.
            return externalKinematics.Where(d => d.Value != ESYS.Unknown).Select(GetExternalMotionDeviceStructureInfo)
                .Where(k => k != null).ToList();
        }

        /// <summary>
        /// Builds variable names from the entry key, so ET1 reads "$ET1_AX" and "$ET1_NAME[]".
        /// Returns null if either variable, or any of the three shared axis arrays, is missing.
        /// </summary>
        private KinematicInfo GetExternalMotionDeviceStructureInfo(KeyValuePair<ExternalKinematic, ESYS> extKinId)
        {
            var krlAxisSourceProfile = KrlVariableSourceProfile.Instance;
            var dsr = DataSourceRepository;
            var brakeTestConfig =
                environment.GetFileInfo(KnownFolder.Mada, "Common/Mada/KrcAxes.xml");
            var brakeTestConfigIni = environment.GetFileInfo(KnownFolder.Mada,
                "Common/Mada/MotionDrivers/mdrBrakeTest.ini");
            var exKinStructure = (ComplexObject) dsr.GetVariable(
                    krlAxisSourceProfile.CreateAddress("@", $"${extKinId.Key}_AX"))
                ?.InitialValue.ToExtensionObject().Body;
            var exKinName = (string) dsr.GetVariable(krlAxisSourceProfile.CreateAddress("@", $"${extKinId.Key}_NAME[]"))
                ?.InitialValue.Value;
            if (exKinStructure == null || exKinName == null)
            {
                return null;
            }

            var ratMotAxArray = dsr.GetVariable(krlAxisSourceProfile.CreateAddress("@", "$RAT_MOT_AX[]"))
                ?.InitialValue.ToExtensionObjectArray().Select(d => (RationalNumber) d.Body).ToArray();
            var velMax = dsr.GetVariable(krlAxisSourceProfile.CreateAddress("@", "$VEL_AXIS_MA[]"))
                ?.InitialValue.ToDoubleArray();
            var axisType = dsr.GetVariable(krlAxisSourceProfile.CreateAddress("@", "$AXIS_TYPE[]"))
                ?.InitialValue.ToInt32Array().Select(ConvertToAxisProfile).ToArray();

            if (ratMotAxArray == null || velMax == null || axisType == null)
            {
                return null;
            }

            var environmentVersion = new Version(environment.KssVersion);
            // The numeric value of each axis id minus one selects its element in the shared system
            // arrays, so the arrays must be long enough for the largest id present.
            var axisInfos = GetKnownAxesIds(exKinStructure).Select(axesId => new AxisInfo(axesId.ToString(), dsr,
                axesId,
                ratMotAxArray[(int) axesId - 1],
                velMax[(int) axesId - 1], axisType[(int) axesId - 1],
                brakeTestConfig.FullName, brakeTestConfigIni.FullName, environmentVersion >= new Version(8, 5),
                Clock)).ToArray();

            // Only this kinematic's own axes form the mask. For example, E1 and E2 give 0xC0: a
            // $BRAKE_SIG value of 0x40 makes InControl true, and 0x01 makes it false.
            var brakeMask = AxisMask(axisInfos);

            // External devices get empty serial, manufacturer and product code, use their name as
            // model and component name, and report category OTHER. IsRobRoot is true only for the
            // ERSYS system type.
            var extKin =
                new KinematicInfo(exKinName, false)
                {
                    SerialNumber = dsr.CreateBinding<string>(string.Empty, "SerialNumber"),
                    Manufacturer =
                        dsr.CreateBinding<LocalizedText>(string.Empty, "Manufacturer"),
                    Model =
                        dsr.CreateBinding<LocalizedText>(new LocalizedText(exKinName), "Model"),
                    ProductCode = dsr.CreateBinding<string>(string.Empty, "ProductCode"),
                    MotionDeviceCategory = dsr.CreateBinding<MotionDeviceCategoryEnumeration>(MotionDeviceCategoryEnumeration.OTHER, "MotionDeviceCategory"),
                    DeviceManual = dsr.CreateBinding<string>(environment.HotlineUrl, "DeviceManual"),
                    ComponentName = dsr.CreateBinding<LocalizedText>(new LocalizedText(exKinName), "ComponentName"),
                    OnPath = dsr.GetBinding(krlAxisSourceProfile.CreateAddress("@", "$ON_PATH"), "OnPath")?.MaskAccessLevel(AccessLevels.CurrentWrite),
                    InMotion = dsr.GetBinding(krlAxisSourceProfile.CreateAddress("@", "$PRO_MOVE"), "InMotion")?.MaskAccessLevel(AccessLevels.CurrentWrite),
                    SpeedOverride =
                        dsr.GetBinding<double>(krlAxisSourceProfile.CreateAddress("@", "$OV_ROB"),
                            v => Convert.ToDouble(v.Value), "SpeedOverride"),
                    InControl =
                        dsr.GetBinding(krlAxisSourceProfile.CreateAddress("@", "$BRAKE_SIG"),
                            v => ((int) v.Value & brakeMask) != 0, "InControl"),
                    IsRobRoot = dsr.CreateBinding<bool>(extKinId.Value == ESYS.ERSYS, "IsRobRoot")
                };

            // Creates one power train per axis, named "PT" plus the axis id text. Its final
            // argument is false here, while GetMainKinematic passes true.
            var powerTrains = axisInfos.Select(ai =>
                new PowerTrainInfo(ai.AxId, $"PT{ai.AxId}", dsr, environment, false)).ToArray();
            extKin.PowerTrains.AddRange(powerTrains);
            extKin.Axes.AddRange(axisInfos);
            // This flange load gets only a name, with no load variable behind it, unlike the main
            // robot's $LOAD_C.
            extKin.FlangeLoad = new LoadInfo("FlangeLoad");
            return extKin;
        }

        /// <summary>
        /// Gets the <see cref="KinematicInfo"/> of main robot kinematic.
        /// </summary>
        /// <returns></returns>
        private KinematicInfo GetMainKinematic()
        {
            var krlAxisSourceProfile = KrlVariableSourceProfile.Instance;
            var dsr = DataSourceRepository;

            // The transformation name supplies the model text and decides the manufacturer. The
            // axis count limits how many positions GetAxisInfos tests.
            var trafoName = dsr.GetVariable(krlAxisSourceProfile.CreateAddress("@", "$TRAFONAME[]"))?.InitialValue
                .ToString();
            var numAxes = dsr.GetVariable(krlAxisSourceProfile.CreateAddress("@", "$NUM_AX"))?.InitialValue.ToInt32();
            if (trafoName == null || !numAxes.HasValue)
            {
                return null;
            }

            var axisInfos = GetAxisInfos(numAxes.Value).ToList();
            // The mask covers the active main axes only, so InControl becomes true when any of
            // their bits is set in $BRAKE_SIG.
            var brakeMask = AxisMask(axisInfos);
            var info = new KinematicInfo("Robot", true)
            {
                SerialNumber = dsr.GetBinding(krlAxisSourceProfile.CreateAddress("@", "$KR_SERIALNO"),
                        value => $"{(int)value.Value}", "SerialNumber")
                    ?.MaskAccessLevel(AccessLevels.CurrentWrite),
                Manufacturer = dsr.CreateBinding<LocalizedText>(() => trafoName.StartsWith("#KR")? environment.CompanyName : string.Empty, "Manufacturer", string.Empty),
                Model = dsr.CreateBinding(new LocalizedText(trafoName), "Model"),
                ProductCode =dsr.CreateBinding<string>("", "ProductCode"),
                MotionDeviceCategory =
                    dsr.CreateBinding(MotionDeviceCategoryEnumeration.ARTICULATED_ROBOT, "MotionDeviceCategory"),
                DeviceManual = dsr.CreateBinding(environment.HotlineUrl, "DeviceManual"),
                ComponentName = dsr.GetBinding(krlAxisSourceProfile.CreateAddress("@", "$ROBNAME[]"),
                    ds => new LocalizedText((string) ds.Value), "ComponentName"),
                OnPath = dsr.GetBinding(krlAxisSourceProfile.CreateAddress("@", "$ON_PATH"), "OnPath")?.MaskAccessLevel(AccessLevels.CurrentWrite),
                InMotion = dsr.GetBinding(krlAxisSourceProfile.CreateAddress("@", "$PRO_MOVE"), "InMotion")?.MaskAccessLevel(AccessLevels.CurrentWrite),
                SpeedOverride =
                    dsr.GetBinding(krlAxisSourceProfile.CreateAddress("@", "$OV_ROB"),
                        v => Convert.ToDouble((int) v.Value), "SpeedOverride"),
                InControl =
                    dsr.GetBinding(krlAxisSourceProfile.CreateAddress("@", "$BRAKE_SIG"),
                        v => (v.ToInt32() & brakeMask) != 0, "InControl"),
                InitialOperation =
                    dsr.GetBinding(new DataAddress(new Uri(@"reg:/HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion#InitialOperationRdc")), "InitialOperation")?.MaskAccessLevel(AccessLevels.CurrentWrite)
            };

            // One power train per active axis, so PT names and Moves targets line up with the axes
            // added just below.
            var powerTrains = axisInfos.Select(ai =>
                new PowerTrainInfo(ai.AxId, $"PT{ai.AxId}", dsr, environment, true)).ToArray();
            info.PowerTrains.AddRange(powerTrains);
            info.Axes.AddRange(axisInfos);
            // The main robot's flange load is bound to the $LOAD_C system variable.
            info.FlangeLoad = new LoadInfo(dsr, "FlangeLoad", "$LOAD_C");
            return info;
        }

        /// <summary>
        /// System types stored in the $EX_KIN fields. Values are compared as raw integers: NONE is
        /// 1 and the members that follow count up by one, so ROBOT is 2 and ERSYS is 9.
        /// </summary>
        private enum ESYS
        {
            Unknown = -1,
            NONE = 1,
            ROBOT,
            EASYS,
            EBSYS,
            ECSYS,
            EDSYS,
            EESYS,
            EFSYS,
            ERSYS,
            CONVEYOR
        }

        /// <summary>
        /// Member names must match the $EX_KIN field names, ignoring case, because they are parsed
        /// from those names and reused to build variable names such as $ET1_AX.
        /// </summary>
        private enum ExternalKinematic
        {
            Unknown = -1,
            None,
            ET1,
            ET2,
            ET3,
            ET4,
            ET5,
            ET6
        }
    }
}
