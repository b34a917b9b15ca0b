using System.Collections.Generic;
using TorteRen.Framework.Binding;
using TorteRen.Framework.DataInfo.Object;
using OpcFoundation.UaRobotics;

namespace TorteRen.Framework.Components.KSS.MotionDevice
{
    /// <summary>
    /// Groups the axes and power trains of one kinematic. The lists are filled by the caller after
    /// construction.
    /// </summary>
    public class KinematicInfo : ComponentInfo
    {
        public readonly List<AxisInfo> Axes;
        public readonly List<PowerTrainInfo> PowerTrains;

        public KinematicInfo(string name, bool isMachine = false) : base(name, name)
        {
            Axes = new List<AxisInfo>();
            PowerTrains = new List<PowerTrainInfo>();
            // A kinematic with isMachine (the robot's main arm) is a machine, any other a machinery
            // component.
            ComponentType = isMachine ? ComponentUsage.Machine : ComponentUsage.MachineryComponent;
        }

        public LoadInfo FlangeLoad { get; set; }

        /// <summary>
        /// Indicates which KRC began the synchronization of the external kinematics and was therefore assigned control of the external kinematics.
        /// </summary>
        public VariableBinding InControl
        {
            get => Parameter.TryGetValue("InControl", out var binding) ? binding : null;
            set
            {
                if (value != null)
                    Parameter["InControl"] = value;
            }
        }

        /// <summary>
        /// Value of the system variable $EX_AX_INITMOVE. It specifies whether it is possible to move to home position after a restart of KRC.
        /// </summary>
        public VariableBinding InitialOperation
        {
            get => Parameter.TryGetValue("InitialOperation", out var binding) ? binding : null;
            set
            {
                if (value != null)
                    Parameter["InitialOperation"] = value;
            }
        }

        /// <summary>
        /// Shows whether or not extended kinematics is moving (possibly regardless of an orientation program!)
        /// </summary>
        public VariableBinding InMotion
        {
            get => Parameter.TryGetValue("InMotion", out var binding) ? binding : null;
            set
            {
                if (value != null)
                    Parameter["InMotion"] = value;
            }
        }

        /// <summary>
        /// Unlike most members here, setters in this class also ignore null, so an unavailable
        /// source never replaces an existing binding.
        /// </summary>
        public VariableBinding IsRobRoot

        {
            get => Parameter.TryGetValue("IsRobRoot", out var binding) ? binding : null;
            set
            {
                if (value != null)
                    Parameter["IsRobRoot"] = value;
            }
        }

        public VariableBinding MotionDeviceCategory
        {
            get => Properties.TryGetValue("MotionDeviceCategory", out var binding) ? binding : null;
            set
            {
                if (value != null)
                    Properties["MotionDeviceCategory"] = value;
            }
        }

        /// <summary>
        /// Value of the system variable $EX_AX_CONT. It specifies whether the external kinematics can be operated from this KRC or not.
        /// </summary>
        public VariableBinding OnPath
        {
            get => Parameter.TryGetValue("OnPath", out var binding) ? binding : null;
            set
            {
                if (value != null)
                    Parameter["OnPath"] = value;
            }
        }

        public VariableBinding SpeedOverride
        {
            get => Parameter.TryGetValue("SpeedOverride", out var binding) ? binding : null;
            set
            {
                if (value != null)
                    Parameter["SpeedOverride"] = value;
            }
        }
    }
}
