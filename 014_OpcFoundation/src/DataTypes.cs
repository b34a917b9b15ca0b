/*
 * Four int-backed enumerations with explicit values numbered from 0 without gaps. An integer
 * outside a type's range still casts to it without error but matches no named member, for example
 * (ExecutionModeEnumeration)3.
 */
using System.CodeDom.Compiler;

using NormeTra.UaBase;
using NormeTra.UaServer;

namespace OpcFoundation.UaRobotics
{
    // The Robotics enumerations; names and values as the Robotics nodeset defines them (DataTypeIds in Models.cs).
    public enum AxisMotionProfileEnumeration
    {
        /// <summary>
        /// OTHER is 0, so a default-initialized value of this type reads as OTHER; the same holds
        /// for the motion device and operational mode enumerations.
        /// </summary>
        OTHER = 0,
        ROTARY = 1,
        ROTARY_ENDLESS = 2,
        LINEAR = 3,
        LINEAR_ENDLESS = 4
    }

    public enum ExecutionModeEnumeration
    {
        CYCLE = 0,
        CONTINUOUS = 1,
        STEP = 2
    }

    public enum MotionDeviceCategoryEnumeration
    {
        OTHER = 0,
        ARTICULATED_ROBOT = 1,
        SCARA_ROBOT = 2,
        CARTESIAN_ROBOT = 3,
        SPHERICAL_ROBOT = 4,
        PARALLEL_ROBOT = 5,
        CYLINDRICAL_ROBOT = 6
    }

    public enum OperationalModeEnumeration
    {
        OTHER = 0,
        MANUAL_REDUCED_SPEED = 1,
        MANUAL_HIGH_SPEED = 2,
        AUTOMATIC = 3,
        AUTOMATIC_EXTERNAL = 4
    }
}
