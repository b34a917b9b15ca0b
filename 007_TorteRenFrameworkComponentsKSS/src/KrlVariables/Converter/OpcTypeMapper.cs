/*
 * Maps .NET types and KRL type names onto OPC UA metadata from the Landalia robotics information
 * model. GetDataTypeId and GetVariableTypeId compare a type for exact equality against a fixed
 * list of robotics structures; for anything else the first falls back to VariableHelper and the
 * second returns null. GetUnitInformation returns, per KRL structure name, which engineering unit
 * applies to which unit property. The three methods share no state, and each call builds its
 * result anew.
 */
namespace TorteRen.Framework.Components.KSS.KrlVariables.Converter
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using TorteRen.Framework.Implementation;
    using NormeTra.UaBase;
    using DataTypeIds = Landalia.UaLandaliaRobotics.DataTypeIds;
    using VariableTypeIds = Landalia.UaLandaliaRobotics.VariableTypeIds;

    public static class OpcTypeMapper
    {
        /// <summary>
        /// Types are matched by exact equality, so a derived type does not match its base here and
        /// goes to the fallback. Both CallStack and CallStackCollection give the CallStack data
        /// type id, so a single value and a collection share one id.
        /// </summary>
        public static ExpandedNodeId GetDataTypeId(System.Type type)
        {
            if (type == typeof(Landalia.UaLandaliaRobotics.Pos))
            {
                return DataTypeIds.Pos;
            }

            if (type == typeof(Landalia.UaLandaliaRobotics.E3Pos))
            {
                return DataTypeIds.E3Pos;
            }

            if (type == typeof(Landalia.UaLandaliaRobotics.E6Pos))
            {
                return DataTypeIds.E6Pos;
            }

            if (type == typeof(Landalia.UaLandaliaRobotics.AxisPos))
            {
                return DataTypeIds.AxisPos;
            }

            if (type == typeof(Landalia.UaLandaliaRobotics.KrlAxis))
            {
                return DataTypeIds.KrlAxis;
            }

            if (type == typeof(Landalia.UaLandaliaRobotics.E3Axis))
            {
                return DataTypeIds.E3Axis;
            }

            if (type == typeof(Landalia.UaLandaliaRobotics.E6Axis))
            {
                return DataTypeIds.E6Axis;
            }

            if (type == typeof(Landalia.UaLandaliaRobotics.LoadData))
            {
                return DataTypeIds.LoadData;
            }

            if (type == typeof(Landalia.UaLandaliaRobotics.ProIP))
            {
                return DataTypeIds.ProIP;
            }

            if (type == typeof(Landalia.UaLandaliaRobotics.CallStack) || type == typeof(Landalia.UaLandaliaRobotics.CallStackCollection))
            {
                return DataTypeIds.CallStack;
            }

            if (type == typeof(Landalia.UaLandaliaRobotics.ProgInfo))
            {
                return DataTypeIds.ProgInfo;
            }

            if (type == typeof(Landalia.UaLandaliaRobotics.ProStateEnum))
            {
                return DataTypeIds.ProStateEnum;
            }

            if (type == typeof(Landalia.UaLandaliaRobotics.ProModeEnum))
            {
                return DataTypeIds.ProModeEnum;
            }

            // A byte array is settled here, ahead of the generic helper, so it always maps to the
            // base ByteString id rather than to whatever VariableHelper would return.
            if (type == typeof(byte[]))
            {
                return NormeTra.UaBase.DataTypeIds.ByteString;
            }
            
            return VariableHelper.GetDataTypeId(type);
        }

        /// <summary>
        /// Keys are unit property names and values the unit for that property. The name is matched
        /// without regard to case by upper-casing it, e.g. "e6pos" becomes "E6POS" and yields a
        /// millimetre LengthUnit and a degree AngleUnit. A null or unknown name reaches the default
        /// case and gives an empty map.
        /// </summary>
        public static IDictionary<string, EUInformation> GetUnitInformation(string krlTypeName)
        {
            
            IDictionary<string, EUInformation> euInformation;
            switch (krlTypeName?.ToUpperInvariant())
            {
                // INERTIA and FRAME have unit entries here but no matching type check in either id
                // method of this class.
                case "INERTIA":
                    euInformation = new Dictionary<string, EUInformation>
                    {
                        { "VectorUnit", EngineeringUnits.Kilogram_Metre_Squared }
                    };
                    break;
                case "POS":
                    euInformation = new Dictionary<string, EUInformation>
                    {
                        { "LengthUnit", EngineeringUnits.Millimetre},
                        { "AngleUnit", EngineeringUnits.Degree_Unit_Of_Angle}
                    };
                    break;
                case "E3POS":
                    euInformation = new Dictionary<string, EUInformation>
                    {
                        { "LengthUnit", EngineeringUnits.Millimetre},
                        { "AngleUnit", EngineeringUnits.Degree_Unit_Of_Angle}
                    };
                    break;
                case "E6POS":
                    euInformation = new Dictionary<string, EUInformation>
                    {
                        { "LengthUnit", EngineeringUnits.Millimetre},
                        { "AngleUnit", EngineeringUnits.Degree_Unit_Of_Angle}
                    };
                    break;
                case "FRAME":
                    euInformation = new Dictionary<string, EUInformation>
                    {
                        { "LengthUnit", EngineeringUnits.Millimetre},
                        { "AngleUnit", EngineeringUnits.Degree_Unit_Of_Angle}
                    };
                    break;
                case "AXIS":
                    euInformation = new Dictionary<string, EUInformation>
                    {
                        { "AngleUnit", EngineeringUnits.Degree_Unit_Of_Angle}
                    };
                    break;
                case "E3AXIS":
                    euInformation = new Dictionary<string, EUInformation>
                    {
                        { "AngleUnit", EngineeringUnits.Degree_Unit_Of_Angle}
                    };
                    break;
                case "E6AXIS":
                    euInformation = new Dictionary<string, EUInformation>
                    {
                        { "AngleUnit", EngineeringUnits.Degree_Unit_Of_Angle}
                    };
                    break;
                // LOAD is the only case with four entries: a kilogram EngineeringUnits entry joins
                // the inertia, length and angle units.
                case "LOAD":
                    euInformation = new Dictionary<string, EUInformation>()
                    {
                        { "EngineeringUnits", EngineeringUnits.Kilogram },
                        { "VectorUnit", EngineeringUnits.Kilogram_Metre_Squared },
                        { "LengthUnit", EngineeringUnits.Millimetre},
                        { "AngleUnit", EngineeringUnits.Degree_Unit_Of_Angle}
                    };
                    break;
                default:
                    // This empty map is already read-only and gets wrapped once more below, so it
                    // stays empty and read-only.
                    euInformation = new ReadOnlyDictionary<string, EUInformation>(new Dictionary<string, EUInformation>());
                    break;
            }

            // Every result is wrapped read-only, so callers cannot add or remove entries, and each
            // call creates its own dictionary, so results are never shared between calls.
            return new ReadOnlyDictionary<string, EUInformation>(euInformation);
        }

        /// <summary>
        /// Covers only the eight position, axis and load structures. Every other type returns null,
        /// including ProIP, CallStack, ProgInfo, the two enums and byte[], which GetDataTypeId does
        /// map, so callers must handle a null id.
        /// </summary>
        public static ExpandedNodeId GetVariableTypeId(System.Type type)
        {
            if (type == typeof(Landalia.UaLandaliaRobotics.Pos))
            {
                return VariableTypeIds.PosType;
            }

            if (type == typeof(Landalia.UaLandaliaRobotics.E3Pos))
            {
                return VariableTypeIds.E3PosType;
            }

            if (type == typeof(Landalia.UaLandaliaRobotics.E6Pos))
            {
                return VariableTypeIds.E6PosType;
            }

            if (type == typeof(Landalia.UaLandaliaRobotics.AxisPos))
            {
                return VariableTypeIds.AxisPosType;
            }

            if (type == typeof(Landalia.UaLandaliaRobotics.KrlAxis))
            {
                return VariableTypeIds.KrlAxisType;
            }

            if (type == typeof(Landalia.UaLandaliaRobotics.E3Axis))
            {
                return VariableTypeIds.E3AxisType;
            }

            if (type == typeof(Landalia.UaLandaliaRobotics.E6Axis))
            {
                return VariableTypeIds.E6AxisType;
            }

            if (type == typeof(Landalia.UaLandaliaRobotics.LoadData))
            {
                return VariableTypeIds.LoadDataType;
            }

            return null;
        }
    }
}
