/*
 * Turns one reflected property of a structured parent variable into a variable of its own. The
 * parent's value arrives as an extension object; ConvertFromSource reads the property from its
 * body by reflection and wraps the result with the parent's source timestamp. A missing parent
 * value or null property becomes a type-specific default with a "not initialized" status. Name and
 * address are the parent's with "." and the property name appended, and GetElementBindings can go
 * one level deeper when the property type is itself IEncodeable.
 */
using System;
using System.Linq;
using System.Reflection;
using TorteRen.Core.Trace;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource.Variable;
using NormeTra.UaBase;
using TypeInfo = NormeTra.UaBase.TypeInfo;

namespace TorteRen.Framework.Binding
{
    public class PropertyElementBinding : VariableBinding
    {

        public PropertyElementBinding(IVariableInfo variableInfo, PropertyInfo propertyInfo)
            : base(variableInfo)
        {
            PropertyInfo = propertyInfo;
            SourceDataType = propertyInfo.PropertyType;

            AbsoluteName = new AbsoluteName(propertyInfo.Name);

            // For a parent named "Motor" and property "Speed" this gives "Motor.Speed"; the
            // address fragment below follows the same pattern.
            OriginalName = variableInfo.OriginalName + "." + propertyInfo.Name;

            // Only extends a description that is already set; a null description stays null.
            if (Description != null)
            {
                Description += "; Property: " + propertyInfo.Name;
            }

            // One entry per array rank, each left at zero; an int[,] property gives {0, 0}, a
            // scalar gives an empty array.
            if (SourceDataType.IsArray)
            {
                int rank = SourceDataType.GetArrayRank();
                Dimensions = new uint[rank];
            }
            else
            {
                Dimensions = Array.Empty<uint>();
            }

            Address = Profile.CreateAddress(variableInfo.Address.AbsolutePath, variableInfo.Address.Fragment + "." + propertyInfo.Name, "");
        }

        private PropertyInfo PropertyInfo { get; }

        public override DataSourceValue ConvertFromSource(DataSourceValue dataSourceValue)
        {
            DataValue dataValue;
            // The property can only be read from a structured parent, so any other parent type
            // yields the bad status below.
            if (typeof(IEncodeable).IsAssignableFrom(InnerVariableInfo.SourceDataType))
            {
                try
                {
                    if (dataSourceValue.DataValue.WrappedValue.IsNull)
                    {
                        dataValue = GetDefaultDataValue(dataSourceValue.DataValue.SourceTimestamp);
                    }
                    else
                    {
                        var value = PropertyInfo.GetValue(dataSourceValue.DataValue.WrappedValue.ToExtensionObject().Body);
                        if (value != null)
                        {
                            dataValue = new DataValue(new Variant(value, TypeInfo.Construct(PropertyInfo.PropertyType)), dataSourceValue.DataValue.SourceTimestamp);
                            // Copied only when the property has a value; the default branches use
                            // their own status instead of the parent's.
                            dataValue.StatusCode = dataSourceValue.DataValue.StatusCode;
                        }
                        else
                        {
                            dataValue = GetDefaultDataValue(dataSourceValue.DataValue.SourceTimestamp);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Reflection or default construction failures end up here; this value carries
                    // no source timestamp.
                    dataValue = new DataValue(new StatusCode(e));
                }
            }
            else
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("Call with invalid variable info! The variable is not of type IEncodeable.");
                dataValue = new DataValue(new StatusCode(0x809E0000));
            }

            return new DataSourceValue(this, dataValue, dataSourceValue.CallerState);
        }

        public override DataValue ConvertToSource(DataValue value)
        {
            return value;
        }

        /// <summary>
        /// parentVariableTypeId is only checked for null here; the element bindings come from the
        /// property's own type.
        /// </summary>
        public override VariableBinding[] GetElementBindings(ExpandedNodeId parentVariableTypeId)
        {
            if (parentVariableTypeId == null)
            {
                throw new ArgumentNullException(nameof(parentVariableTypeId));
            }
            if (!ExposesItsElements)
            {
                return Array.Empty<VariableBinding>();
            }
            if (!typeof(IEncodeable).IsAssignableFrom(PropertyInfo.PropertyType))
            {
                return Array.Empty<VariableBinding>();
            }
            // The property's own type is handed to GetPropertyBindings.
            return GetPropertyBindings(PropertyInfo.PropertyType).ToArray();
        }

        private DataValue GetDefaultDataValue(DateTime sourceTimestamp)
        {
            if (typeof(IEncodeable).IsAssignableFrom(SourceDataType))
            {
                // Needs a parameterless constructor on the property type; if Activator fails, the
                // exception reaches the catch in ConvertFromSource.
                return new DataValue(new Variant((Activator.CreateInstance(SourceDataType) as IEncodeable)), sourceTimestamp)
                {
                    StatusCode = new StatusCode(0x40920000, "The property is not initialized!")
                };
            }
            if (SourceDataType == typeof(string))
            {
                return new DataValue(new Variant(string.Empty), sourceTimestamp)
                {
                    StatusCode = new StatusCode(0x40920000, "The property is not initialized!")
                };
            }
                
            // Other types get no default value: an int property of a null parent reads as a bad
            // status, not as 0.
            return new DataValue(new StatusCode(0x809E0000));
        }
    }
}
