/*
 * Describes a component as named variable bindings kept in the Properties dictionary, with one
 * typed property per well-known key. Each getter looks up its key and returns null when nothing
 * was stored. Setters differ on null: DeviceClass, DeviceManual and Manufacturer throw, while the
 * rest ignore it and keep the previous binding. Subclasses set ComponentType and override
 * GetComponentType to report their object type.
 */
using System;
using System.Collections.Generic;
using TorteRen.Framework.Binding;
using NormeTra.UaBase;

namespace TorteRen.Framework.DataInfo.Object
{
	public abstract class ComponentInfo
	{
		protected ComponentInfo(string id, string name)
		{
			// Id is required, while Name may be null.
			Id = id ?? throw new ArgumentNullException("id");
			Name = name;
		}

		public ComponentUsage ComponentType { get; protected set; }

		/// <summary>
		/// A separate map that none of the typed properties below read or write; callers fill it
		/// directly.
		/// </summary>
		public IDictionary<string, VariableBinding> Parameter { get; } =
			new Dictionary<string, VariableBinding>();

		/// <summary>
		/// Backing store for all typed properties, keyed by property name, so writing
		/// Properties["Model"] directly is the same as setting Model.
		/// </summary>
		public IDictionary<string, VariableBinding> Properties { get; } =
			new Dictionary<string, VariableBinding>();

		public VariableBinding ComponentName
		{
			get => Properties.TryGetValue("ComponentName", out var nodeBinding) ? nodeBinding : null;
			set
			{
				// A null value is a no-op rather than a removal, so a binding once set cannot be
				// cleared through this setter.
				if (value == null)
					return;
				Properties["ComponentName"] = value;
			}
		}

		public VariableBinding DeviceClass
		{
			get => Properties.TryGetValue("DeviceClass", out var nodeBinding) ? nodeBinding : null;
			// Unlike the optional properties, a null here throws instead of being skipped.
			set => Properties["DeviceClass"] = value ?? throw new ArgumentNullException("value");
		}

		public VariableBinding DeviceManual
		{
			get => Properties.TryGetValue("DeviceManual", out var nodeBinding) ? nodeBinding : null;
			set => Properties["DeviceManual"] = value ?? throw new ArgumentNullException("value");
		}

		public VariableBinding DeviceRevision
		{
			get => Properties.TryGetValue("DeviceRevision", out var nodeBinding) ? nodeBinding : null;
			set
			{
				if (value == null)
					return;
				Properties["DeviceRevision"] = value;
			}
		}

		public VariableBinding HardwareRevision
		{
			get => Properties.TryGetValue("HardwareRevision", out var nodeBinding) ? nodeBinding : null;
			set
			{
				if (value == null)
					return;
				Properties["HardwareRevision"] = value;
			}
		}

		public string Id { get; }

		public VariableBinding Manufacturer
		{
			get => Properties.TryGetValue("Manufacturer", out var nodeBinding) ? nodeBinding : null;
			set => Properties["Manufacturer"] = value ?? throw new ArgumentNullException("value");
		}

		public VariableBinding ManufacturerUri
		{
			get => Properties.TryGetValue("ManufacturerUri", out var nodeBinding) ? nodeBinding : null;
			set
			{
				if (value == null)
					return;
				Properties["ManufacturerUri"] = value;
			}
		}

		public VariableBinding Model
		{
			get => Properties.TryGetValue("Model", out var nodeBinding) ? nodeBinding : null;
			set
			{
				if (value == null)
					return;
				Properties["Model"] = value;
			}
		}

		public string Name { get; }

		public VariableBinding ProductCode
		{
			get => Properties.TryGetValue("ProductCode", out var nodeBinding) ? nodeBinding : null;
			set
			{
				if (value == null)
					return;
				Properties["ProductCode"] = value;
			}
		}

		public VariableBinding RevisionCounter
		{
			get => Properties.TryGetValue("RevisionCounter", out var nodeBinding) ? nodeBinding : null;
			set
			{
				if (value == null)
					return;
				Properties["RevisionCounter"] = value;
			}
		}

		public VariableBinding SerialNumber
		{
			get => Properties.TryGetValue("SerialNumber", out var nodeBinding) ? nodeBinding : null;
			set
			{
				if (value == null)
					return;
				Properties["SerialNumber"] = value;
			}
		}

		public VariableBinding SoftwareRevision
		{
			get => Properties.TryGetValue("SoftwareRevision", out var nodeBinding) ? nodeBinding : null;
			set
			{
				if (value == null)
					return;
				Properties["SoftwareRevision"] = value;
			}
		}

		/// <summary>
		/// Default for plain components; subclasses return their own type id.
		/// </summary>
		public virtual ExpandedNodeId GetComponentType()
		{
			return ObjectTypeIds.BaseObjectType;
		}

		/// <summary>
		/// ComponentType starts as None, the zero value, unless a subclass assigns it.
		/// </summary>
		public enum ComponentUsage
		{
			None,
			MachineryComponent,
			Machine
		}
	}
}
