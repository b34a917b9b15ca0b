/*
 * Loads the drive configuration of one axis and builds a motor description for each tool motor in
 * it. The constructor finds the axis's NGAxis XML through the environment, parses it together with
 * every motor file it names, then creates MotorInfo entries numbered Motor_1, Motor_2 and so on. A
 * missing axis file, a parse failure or a configuration without tool motors leaves MotorInfos
 * empty. Parse errors are logged and swallowed, while errors while creating motors are logged and
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Xml.Linq;
using JetBrains.Annotations;
using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.XmlSchemaTypes.MotorXsd;
using TorteRen.Core.Configuration.XmlSchemaTypes.NGAxisXsd;
using TorteRen.Core.Trace;
using TorteRen.Framework.DataInfo.Object;
using TorteRen.Framework.Implementation;
using NormeTra.UaBase;

namespace TorteRen.Framework.Components.KSS.MotionDevice
{
    [PublicAPI]
    public class PowerTrainInfo : ComponentInfo
    {
        private readonly IEnvironment environment;

        public PowerTrainInfo(AxisInfo.KnownAxesIds axesId, string browseName,
            IDataSourceRepository dataSourceRepository,
            IEnvironment environment, bool isMainKinematic = false)
            : base(axesId.ToString(), browseName)
        {
            // The environment must be stored before GetAxisConfig runs, because that method
            // resolves files through it.
            this.environment = environment;

            AxId = axesId;
            // Each motor receives the numeric value of the axis id, not its name.
            var axId = (int)axesId;
            AxisConfig = GetAxisConfig(axesId);

            try
            {
                var motorIdx = 1;
                // Returning here happens inside the try, so no warning is logged; a null
                // configuration (missing or unparsable file) or a null ToolMotor list just leaves
                // MotorInfos empty.
                if (AxisConfig?.ToolMotor == null)
                {
                    return;
                }

                foreach (var toolMotorType in AxisConfig.ToolMotor)
                {
                    var motor = new MotorInfo($"Motor_{motorIdx++}", dataSourceRepository,
                        toolMotorType, axId, isMainKinematic);
                    MotorInfos.Add(motor);
                }
            }
            catch (Exception ex)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(ex, $"Cannot initialize power train PT{axesId}!");
                throw;
            }
        }

        public AxisInfo.KnownAxesIds AxId { get; }
        public AxisConfig AxisConfig { get; }

        public List<MotorInfo> MotorInfos { get; } = new List<MotorInfo>();

        private AxisConfig GetAxisConfig(AxisInfo.KnownAxesIds axisId)
        {
            // The relative path uses the enum member name, so each axis id maps to its own XML
            // file under Mada/NGAxis; a null result means the file could not be selected.
            var ngAxisFile = environment.SelectKssConfigFile("Mada/NGAxis/" + axisId + ".xml");
            if (ngAxisFile == null)
            {
                return null;
            }

            try
            {
                var axisConfig = AxisConfig.Parse(XDocument.Load(ngAxisFile.FullName));

                if (axisConfig == null)
                {
                    return null;
                }

                axisConfig.XmlFile = ngAxisFile.FullName;

                if (axisConfig.ToolMotor != null)
                {
                    foreach (var motor in axisConfig.ToolMotor)
                    {
                        // Motors without a motor file are skipped, and a motor file the
                        // environment cannot find leaves that motor's MotorConfiguration unset
                        // without failing the axis.
                        if (string.IsNullOrEmpty(motor.MotorFile))
                        {
                            continue;
                        }

                        var motorFile = environment.SelectKssConfigFile(motor.MotorFile);
                        if (motorFile != null)
                        {
                            var motorConfig = MotorConfig.Parse(XDocument.Load(motorFile.FullName));
                            motorConfig.XmlFile = motorFile.FullName;
                            motor.MotorConfiguration = motorConfig;
                        }
                    }
                }

                return axisConfig;
            }
            catch (Exception ex)
            {
                // Any exception while loading the axis file or any motor file discards the whole
                // axis configuration, so the caller gets null and creates no motors.
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(ex, "Error parsing " + ngAxisFile.FullName + "!");
            }

            return null;
        }
    }
}
