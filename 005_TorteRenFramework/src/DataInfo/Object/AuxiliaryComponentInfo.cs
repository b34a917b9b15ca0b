/*
 * Component info marked as a machinery component that adds a DeviceHealth binding and reports the
 * auxiliary component object type.
 */
using TorteRen.Framework.Binding;
using NormeTra.UaBase;

namespace TorteRen.Framework.DataInfo.Object
{
	public class AuxiliaryComponentInfo : ComponentInfo
	{
		public AuxiliaryComponentInfo(string id, string name) : base(id, name)
		{
			ComponentType = ComponentUsage.MachineryComponent;
		}

		public VariableBinding DeviceHealth
		{
			get => Properties.TryGetValue("DeviceHealth", out var nodeBinding) ? nodeBinding : null;
			// Null is ignored, so any earlier binding is kept.
			set
			{
				if (value == null)
					return;
				Properties["DeviceHealth"] = value;
			}
		}

		public override ExpandedNodeId GetComponentType()
		{
			return OpcFoundation.UaRobotics.ObjectTypeIds.AuxiliaryComponentType;
		}
	}
}
