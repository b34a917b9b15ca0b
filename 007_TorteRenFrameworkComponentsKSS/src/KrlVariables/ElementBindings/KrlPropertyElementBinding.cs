/*
 * Binds properties of structured OPC UA values to KRL variables and their members. The constructor
 * builds the KRL name from the parent binding's name plus a translated property name. It builds
 * the node address from the parent's fragment plus the browse name. Child bindings are created
 * recursively through CreatePropertyElementBinding, with ProIP.CallerStack going to
 * CallStackArrayBinding. Field-based children are not supported.
 */
using System;
using System.Linq;
using System.Reflection;
using TorteRen.Framework.Binding;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.Components.KSS.KrlVariables.KrlParser;
using NormeTra.UaBase;

namespace TorteRen.Framework.Components.KSS.KrlVariables.ElementBindings {
    internal class KrlPropertyElementBinding : PropertyElementBinding 
    {
        public KrlPropertyElementBinding(VariableBinding variableInfo, PropertyInfo propertyInfo) 
            : base(variableInfo, propertyInfo) {
            
            string translateName;
            if (typeof(ThreeDFrame).IsAssignableFrom(propertyInfo.DeclaringType)) {
                // Orientation and CartesianCoordinates of a ThreeDFrame get no KRL name. They keep
                // the parent's OriginalName and so refer to the same KRL variable as the frame
                // itself.
                translateName = propertyInfo.Name switch {
                    "Orientation" => "",
                    "CartesianCoordinates" => "",
                    _ => StructHelper.TranslatePropertyToKrlName(propertyInfo)
                };
            } else {
                translateName = StructHelper.TranslatePropertyToKrlName(propertyInfo);
            }
            OriginalName = !String.IsNullOrEmpty(translateName) 
                               ? variableInfo.OriginalName + "." + translateName 
                               : variableInfo.OriginalName;

            Address = Profile.CreateAddress(
                variableInfo.Address.AbsolutePath,
                variableInfo.Address.Fragment + "." + BrowseName, 
                "");
        }

        public override VariableBinding GetElementBinding(string elementPath, UInt32[] arrayIndex) {
            // Element paths arrive as KRL member names and are mapped onto the CLR property names
            // of SourceDataType before the base lookup.
            var adsElementPath = StructHelper.TranslateKrlAddressToPropertyName(elementPath, SourceDataType);
            return base.GetElementBinding(adsElementPath, arrayIndex);
        }

        public override VariableBinding[] GetElementBindings(ExpandedNodeId parentVariableTypeId) {
            if (parentVariableTypeId == null) {
                throw new ArgumentNullException(nameof(parentVariableTypeId));
            }

            if (ExposesItsElements == false) {
                return Array.Empty<VariableBinding>();
            }

            // Only IEncodeable structure types have properties to expose; any other source type
            // returns no children.
            bool isStructure = typeof(IEncodeable).IsAssignableFrom(SourceDataType);
            if (isStructure == false) {
                return Array.Empty<VariableBinding>();
            }

            var subElements = GetPropertyBindings(SourceDataType);
            var subElementList = subElements.ToList();

            // The property bindings are returned together with the engineering-unit bindings that
            // AddEngineeringUnits adds for the same source type.
            return AddEngineeringUnits(SourceDataType, parentVariableTypeId, subElementList).ToArray();
        }

        protected override FieldElementBinding CreateFieldElementBinding(GenericStructureDataTypeField field) {
            throw new NotSupportedException("A KrlPropertyElementBinding can not have a FieldElement!");
        }

        protected override PropertyElementBinding CreatePropertyElementBinding(PropertyInfo propertyInfo) {
            return typeof(Landalia.UaLandaliaRobotics.ProIP) == propertyInfo.DeclaringType && "CallerStack" == propertyInfo.Name
                       ? (PropertyElementBinding) new CallStackArrayBinding(this, propertyInfo)
                       : new KrlPropertyElementBinding(this, propertyInfo);
        }
    }
}
