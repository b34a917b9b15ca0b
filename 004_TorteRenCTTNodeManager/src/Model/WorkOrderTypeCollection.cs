/*
 * Holds a list of WorkOrderType items under the ListOfWorkOrderType data-contract name. It
 * converts implicitly from arrays and explicitly back to them, and Clone copies it element by
 * element.
 */
namespace TorteRen.CTT.NodeManager.Model
{
	using System;
	using System.CodeDom.Compiler;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.Serialization;
	using System.Xml.Serialization;
	
	using NormeTra.UaBase;

	/// <remarks />
	[CollectionDataContract(Name = "ListOfWorkOrderType", Namespace = Namespaces.Model, ItemName = "WorkOrderType")]
	public class WorkOrderTypeCollection : List<WorkOrderType>, ICloneable
	{
		#region Constructors
		/// <remarks />
		public WorkOrderTypeCollection() {}

		/// <remarks />
		public WorkOrderTypeCollection(int capacity) : base(capacity) {}
		
		/// <remarks />
		public WorkOrderTypeCollection(IEnumerable<WorkOrderType> collection) : base(collection) {}
		#endregion
		
		#region Static operators
		/// <remarks />
		public static implicit operator WorkOrderTypeCollection(WorkOrderType[] values)
		{
			// A null array becomes an empty collection rather than null, so the result can be
			// enumerated directly.
			if (values != null)
			{
				return new WorkOrderTypeCollection(values);
			}

			return new WorkOrderTypeCollection();
		}
			
		/// <remarks />
		public static explicit operator WorkOrderType[](WorkOrderTypeCollection values)
		{
			if (values != null)
			{
				return values.ToArray();
			}

			// Unlike the array-to-collection direction, a null collection maps back to null.
			return null;
		}
		#endregion
		
		#region ICloneable Members

		/// <summary>
		/// Creates a deep copy of the collection.
		/// </summary>
		public object Clone()
		{
			// The copy is pre-sized to Count. Each element is passed through TypeUtils.Clone and
			// cast back rather than having its reference copied.
			WorkOrderTypeCollection clone = new WorkOrderTypeCollection(this.Count);
			
			for (int ii = 0; ii < this.Count; ii++)
			{
				clone.Add((WorkOrderType)NormeTra.UaBase.TypeUtils.Clone(this[ii]));
			}
			
			return clone;
		}
		#endregion
	}

}
