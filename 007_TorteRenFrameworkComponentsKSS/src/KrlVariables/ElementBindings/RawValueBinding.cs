/*
 * Exposes the parent KRL variable's unconverted value as a string child named RawValue. It shares
 * the parent's source path and adds ".RawValue" to the fragment.
 */
using System;
using System.Threading.Tasks;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.Binding;
using TorteRen.Framework.DataSource.Variable;
using NormeTra.UaBase;
using StatusCode = NormeTra.UaBase.StatusCode;

namespace TorteRen.Framework.Components.KSS.KrlVariables.ElementBindings {
    internal class RawValueBinding : VariableBinding 
    {
        public RawValueBinding(KrlVariableBinding binding) 
            :base(binding) {
            AbsoluteName = new AbsoluteName("RawValue", null);
            OriginalName = binding.OriginalName + "." + AbsoluteName.Name;
            SourceDataType = typeof(String);
            GenericOpcType = null;
            Dimensions = Array.Empty<uint>();
            AsBaseVariable();
            // The description is extended only when the parent binding carried one.
            if (Description != null) {
                Description += "; " + AbsoluteName.Name;
            }

            Address = Profile.CreateAddress(
                binding.Address.AbsolutePath
                ,binding.Address.Fragment + "."+AbsoluteName.Name
                ,"");
        }

        /// <summary>
        /// The raw source object is turned into text with ToString, with null giving an empty
        /// string, and the source timestamp is kept.
        /// </summary>
        public override DataSourceValue ConvertFromSource(DataSourceValue dataSourceValue) {
            var newDataValue = new DataValue(
                dataSourceValue.RawValue?.ToString() ?? String.Empty, 
                dataSourceValue.DataValue.SourceTimestamp);
            // An Uncertain status is reported as Good; any other status is passed through
            // unchanged.
            newDataValue.StatusCode = dataSourceValue.DataValue.StatusCode.IsUncertain() 
                                          ? StatusCode.Good 
                                          : dataSourceValue.DataValue.StatusCode;
            return new DataSourceValue(this, newDataValue, dataSourceValue.CallerState);
        }

        public override VariableBinding[] GetElementBindings(ExpandedNodeId parentVariableTypeId) {
            return Array.Empty<VariableBinding>();
        }

        /// <summary>
        /// numericRange and elementName are ignored, and the whole value is written through a
        /// WriteParameter for this binding.
        /// </summary>
        public override Task<StatusCode> WriteAsync(DataValue value, NumericRange numericRange, string elementName = null) {
            return base.WriteAsync(new WriteParameter(this, value, true));
        }
    }
}
