/*
 * Holds one value of each of 21 built-in types for an event and writes those values into a
 * GenericEvent when UpdateEvent is called. The copy constructor duplicates a template's values,
 * cloning the reference-type values, and shares the template's cache of field handles. UpdateEvent
 * lets the base model fill its fields first. Then, for each property in turn, it resolves a field
 * handle from the property's browse name, caches it in a FieldHandle object, and sets the field on
 * the event only when the event's manager reports that handle as subscribed.
 */
namespace TorteRen.CTT.NodeManager.Model
{
	using System;
	using System.Xml;
	using System.CodeDom.Compiler;

	using NormeTra.UaBase;
	using NormeTra.UaServer;

	#region SampleEventModel Class
	/// <summary>
	/// <para>The <code>SampleEventModel</code> is subtype of BaseEventType and needed for Event tests</para>
	/// </summary>
	[UaTypeDefinition(NodeId = 1005u, NamespaceUri = "http://www.normetra.com/DemoServer/")]
	public class SampleEventModel : BaseEventModel
	{
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the SampleEventModel class.
		/// </summary>
		public SampleEventModel()
		:
			this(null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the SampleEventModel class.
		/// </summary>
		public SampleEventModel(SampleEventModel template) 
		:
			base(template)
		{
			// A null template, which is what the parameterless constructor passes, leaves every
			// property at its type's default value and leaves the handle cache null.
			if (template != null)
			{
				// The FieldHandle object is shared by reference, not copied, so handles resolved
				// while updating either the copy or the template land in the same object and are
				// reused by both.
				this.m_FieldHandles = template.m_FieldHandles;
				// Properties assigned without Clone, like this one, are taken over as they are;
				// for value types that assignment is already an independent copy.
				this.Boolean = template.Boolean;
				this.Byte = template.Byte;
				// Cloning the array gives the copy its own bytes, so later writes into
				// template.ByteString do not change this event's value; a null array stays null.
				this.ByteString = (template.ByteString == null)?null:(byte[])template.ByteString.Clone();
				this.DateTime = template.DateTime;
				this.Double = template.Double;
				// Clone returns object, hence the cast back; the null test keeps an unset template
				// property from throwing here.
				this.ExpandedNodeId = (template.ExpandedNodeId == null)?null:(ExpandedNodeId)template.ExpandedNodeId.Clone();
				this.Float = template.Float;
				// Guid holds a Uuid and is assigned directly, not cloned.
				this.Guid = template.Guid;
				this.Int16 = template.Int16;
				this.Int32 = template.Int32;
				this.Int64 = template.Int64;
				this.LocalizedText = (template.LocalizedText == null)?null:(LocalizedText)template.LocalizedText.Clone();
				this.NodeId = (template.NodeId == null)?null:(NodeId)template.NodeId.Clone();
				this.QualifiedName = (template.QualifiedName == null)?null:(QualifiedName)template.QualifiedName.Clone();
				this.SByte = template.SByte;
				// StatusCode is assigned directly, not cloned.
				this.StatusCode = template.StatusCode;
				// String.Clone returns the same string instance; because strings are immutable,
				// sharing it behaves like a copy.
				this.String = (template.String == null)?null:(string)template.String.Clone();
				this.UInt16 = template.UInt16;
				this.UInt32 = template.UInt32;
				this.UInt64 = template.UInt64;
				// The XmlString value is converted to XmlElement so it can be cloned, and the
				// clone is converted back to XmlString.
				this.XmlElement = (XmlString)((template.XmlElement == null)?null:(XmlElement)template.XmlElement.Clone());
			}
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// An instance node of Boolean.
		/// </summary>
		[UaInstanceDeclaration(NamespaceUri = "http://www.normetra.com/DemoServer/")]
		public bool Boolean { set; get; }

		/// <summary>
		/// An instance node of Byte.
		/// </summary>
		[UaInstanceDeclaration(NamespaceUri = "http://www.normetra.com/DemoServer/")]
		public byte Byte { set; get; }

		/// <summary>
		/// An instance node of ByteString.
		/// </summary>
		[UaInstanceDeclaration(NamespaceUri = "http://www.normetra.com/DemoServer/")]
		public byte[] ByteString { set; get; }

		/// <summary>
		/// An instance node of DateTime.
		/// </summary>
		[UaInstanceDeclaration(NamespaceUri = "http://www.normetra.com/DemoServer/")]
		public DateTime DateTime { set; get; }

		/// <summary>
		/// An instance node of Double.
		/// </summary>
		[UaInstanceDeclaration(NamespaceUri = "http://www.normetra.com/DemoServer/")]
		public double Double { set; get; }

		/// <summary>
		/// An instance node of ExpandedNodeId.
		/// </summary>
		[UaInstanceDeclaration(NamespaceUri = "http://www.normetra.com/DemoServer/")]
		public ExpandedNodeId ExpandedNodeId { set; get; }

		/// <summary>
		/// An instance node of Float.
		/// </summary>
		[UaInstanceDeclaration(NamespaceUri = "http://www.normetra.com/DemoServer/")]
		public float Float { set; get; }

		/// <summary>
		/// An instance node of Guid.
		/// </summary>
		[UaInstanceDeclaration(NamespaceUri = "http://www.normetra.com/DemoServer/")]
		public Uuid Guid { set; get; }

		/// <summary>
		/// An instance node of Int16.
		/// </summary>
		[UaInstanceDeclaration(NamespaceUri = "http://www.normetra.com/DemoServer/")]
		public Int16 Int16 { set; get; }

		/// <summary>
		/// An instance node of Int32.
		/// </summary>
		[UaInstanceDeclaration(NamespaceUri = "http://www.normetra.com/DemoServer/")]
		public Int32 Int32 { set; get; }

		/// <summary>
		/// An instance node of Int64.
		/// </summary>
		[UaInstanceDeclaration(NamespaceUri = "http://www.normetra.com/DemoServer/")]
		public Int64 Int64 { set; get; }

		/// <summary>
		/// An instance node of LocalizedText.
		/// </summary>
		[UaInstanceDeclaration(NamespaceUri = "http://www.normetra.com/DemoServer/")]
		public LocalizedText LocalizedText { set; get; }

		/// <summary>
		/// An instance node of NodeId.
		/// </summary>
		[UaInstanceDeclaration(NamespaceUri = "http://www.normetra.com/DemoServer/")]
		public NodeId NodeId { set; get; }

		/// <summary>
		/// An instance node of QualifiedName.
		/// </summary>
		[UaInstanceDeclaration(NamespaceUri = "http://www.normetra.com/DemoServer/")]
		public QualifiedName QualifiedName { set; get; }

		/// <summary>
		/// An instance node of SByte.
		/// </summary>
		[UaInstanceDeclaration(NamespaceUri = "http://www.normetra.com/DemoServer/")]
		public sbyte SByte { set; get; }

		/// <summary>
		/// An instance node of StatusCode.
		/// </summary>
		[UaInstanceDeclaration(NamespaceUri = "http://www.normetra.com/DemoServer/")]
		public StatusCode StatusCode { set; get; }

		/// <summary>
		/// An instance node of String.
		/// </summary>
		[UaInstanceDeclaration(NamespaceUri = "http://www.normetra.com/DemoServer/")]
		public string String { set; get; }

		/// <summary>
		/// An instance node of UInt16.
		/// </summary>
		[UaInstanceDeclaration(NamespaceUri = "http://www.normetra.com/DemoServer/")]
		public UInt16 UInt16 { set; get; }

		/// <summary>
		/// An instance node of UInt32.
		/// </summary>
		[UaInstanceDeclaration(NamespaceUri = "http://www.normetra.com/DemoServer/")]
		public UInt32 UInt32 { set; get; }

		/// <summary>
		/// An instance node of UInt64.
		/// </summary>
		[UaInstanceDeclaration(NamespaceUri = "http://www.normetra.com/DemoServer/")]
		public UInt64 UInt64 { set; get; }

		/// <summary>
		/// An instance node of XmlElement.
		/// </summary>
		[UaInstanceDeclaration(NamespaceUri = "http://www.normetra.com/DemoServer/")]
		public XmlString XmlElement { set; get; }
		#endregion

		#region UpdateEvent Function
		/// <summary>
		/// Transfers the state of the object to an instance node.
		/// </summary>
		/// <remarks>
		/// Does nothing if the instance node is not subscribed (for variables).
		/// Does nothing if none of the instance node's children are subscribed (for all other event notifiers).
		/// </remarks>
		public override void UpdateEvent(GenericEvent e) 
		{
			// Lets BaseEventModel write the fields it declares; the code below only covers the
			// properties this class adds.
			base.UpdateEvent(e);
			
			// The cache is created lazily because instances built without a template start with
			// none. A copy made from such an instance before its first update also starts with
			// null, and so gets its own object here rather than a shared one.
			if (m_FieldHandles == null)
			{
				m_FieldHandles = new FieldHandle();
			}
			
			// Zero marks a handle as not yet resolved, and int fields start at 0, so each handle
			// is looked up on the first update that reaches it. If CreateFieldHandle returned 0,
			// the lookup would repeat on every call.
			if (m_FieldHandles.Boolean == 0)
			{
				// The browse path is built from the browse name "Boolean" in the demo server
				// namespace and formatted with the manager's NamespaceUris table.
				string browsePath = AbsoluteName.ToString(new AbsoluteName("Boolean", "http://www.normetra.com/DemoServer/"), e.Manager.NamespaceUris);
				// The handle is resolved against the manager of the event passed in on this call,
				// then reused for later events whatever manager they carry.
				m_FieldHandles.Boolean = e.Manager.CreateFieldHandle(browsePath);
			}
			
			// The subscription test skips writing values nobody has asked for, but the handle
			// above is resolved whether or not anyone is subscribed.
			if (e.Manager.IsSubscribed(m_FieldHandles.Boolean))
			{
				// Writes the property's current value, so the event carries what the property
				// holds at the moment UpdateEvent runs, not when the model was built.
				e.Set(m_FieldHandles.Boolean, this.Boolean);
			}
			// Each later property repeats the same three steps under its own name: resolve and
			// cache the handle if it is 0, test the subscription, then set the value. Example: on
			// a first call with only Byte subscribed, all 21 handles are created, but of this
			// class's fields only Byte's value is set.
			if (m_FieldHandles.Byte == 0)
			{
				string browsePath = AbsoluteName.ToString(new AbsoluteName("Byte", "http://www.normetra.com/DemoServer/"), e.Manager.NamespaceUris);
				m_FieldHandles.Byte = e.Manager.CreateFieldHandle(browsePath);
			}
			
			if (e.Manager.IsSubscribed(m_FieldHandles.Byte))
			{
				e.Set(m_FieldHandles.Byte, this.Byte);
			}
			if (m_FieldHandles.ByteString == 0)
			{
				string browsePath = AbsoluteName.ToString(new AbsoluteName("ByteString", "http://www.normetra.com/DemoServer/"), e.Manager.NamespaceUris);
				m_FieldHandles.ByteString = e.Manager.CreateFieldHandle(browsePath);
			}
			
			if (e.Manager.IsSubscribed(m_FieldHandles.ByteString))
			{
				// The property's own array reference is passed to Set; this method makes no copy
				// of it.
				e.Set(m_FieldHandles.ByteString, this.ByteString);
			}
			if (m_FieldHandles.DateTime == 0)
			{
				string browsePath = AbsoluteName.ToString(new AbsoluteName("DateTime", "http://www.normetra.com/DemoServer/"), e.Manager.NamespaceUris);
				m_FieldHandles.DateTime = e.Manager.CreateFieldHandle(browsePath);
			}
			
			if (e.Manager.IsSubscribed(m_FieldHandles.DateTime))
			{
				e.Set(m_FieldHandles.DateTime, this.DateTime);
			}
			if (m_FieldHandles.Double == 0)
			{
				string browsePath = AbsoluteName.ToString(new AbsoluteName("Double", "http://www.normetra.com/DemoServer/"), e.Manager.NamespaceUris);
				m_FieldHandles.Double = e.Manager.CreateFieldHandle(browsePath);
			}
			
			if (e.Manager.IsSubscribed(m_FieldHandles.Double))
			{
				e.Set(m_FieldHandles.Double, this.Double);
			}
			if (m_FieldHandles.ExpandedNodeId == 0)
			{
				string browsePath = AbsoluteName.ToString(new AbsoluteName("ExpandedNodeId", "http://www.normetra.com/DemoServer/"), e.Manager.NamespaceUris);
				m_FieldHandles.ExpandedNodeId = e.Manager.CreateFieldHandle(browsePath);
			}
			
			if (e.Manager.IsSubscribed(m_FieldHandles.ExpandedNodeId))
			{
				e.Set(m_FieldHandles.ExpandedNodeId, this.ExpandedNodeId);
			}
			if (m_FieldHandles.Float == 0)
			{
				string browsePath = AbsoluteName.ToString(new AbsoluteName("Float", "http://www.normetra.com/DemoServer/"), e.Manager.NamespaceUris);
				m_FieldHandles.Float = e.Manager.CreateFieldHandle(browsePath);
			}
			
			if (e.Manager.IsSubscribed(m_FieldHandles.Float))
			{
				e.Set(m_FieldHandles.Float, this.Float);
			}
			if (m_FieldHandles.Guid == 0)
			{
				// The browse name used is "Guid", matching the property name rather than its Uuid
				// type.
				string browsePath = AbsoluteName.ToString(new AbsoluteName("Guid", "http://www.normetra.com/DemoServer/"), e.Manager.NamespaceUris);
				m_FieldHandles.Guid = e.Manager.CreateFieldHandle(browsePath);
			}
			
			if (e.Manager.IsSubscribed(m_FieldHandles.Guid))
			{
				e.Set(m_FieldHandles.Guid, this.Guid);
			}
			if (m_FieldHandles.Int16 == 0)
			{
				string browsePath = AbsoluteName.ToString(new AbsoluteName("Int16", "http://www.normetra.com/DemoServer/"), e.Manager.NamespaceUris);
				m_FieldHandles.Int16 = e.Manager.CreateFieldHandle(browsePath);
			}
			
			if (e.Manager.IsSubscribed(m_FieldHandles.Int16))
			{
				e.Set(m_FieldHandles.Int16, this.Int16);
			}
			if (m_FieldHandles.Int32 == 0)
			{
				string browsePath = AbsoluteName.ToString(new AbsoluteName("Int32", "http://www.normetra.com/DemoServer/"), e.Manager.NamespaceUris);
				m_FieldHandles.Int32 = e.Manager.CreateFieldHandle(browsePath);
			}
			
			if (e.Manager.IsSubscribed(m_FieldHandles.Int32))
			{
				e.Set(m_FieldHandles.Int32, this.Int32);
			}
			if (m_FieldHandles.Int64 == 0)
			{
				string browsePath = AbsoluteName.ToString(new AbsoluteName("Int64", "http://www.normetra.com/DemoServer/"), e.Manager.NamespaceUris);
				m_FieldHandles.Int64 = e.Manager.CreateFieldHandle(browsePath);
			}
			
			if (e.Manager.IsSubscribed(m_FieldHandles.Int64))
			{
				e.Set(m_FieldHandles.Int64, this.Int64);
			}
			if (m_FieldHandles.LocalizedText == 0)
			{
				string browsePath = AbsoluteName.ToString(new AbsoluteName("LocalizedText", "http://www.normetra.com/DemoServer/"), e.Manager.NamespaceUris);
				m_FieldHandles.LocalizedText = e.Manager.CreateFieldHandle(browsePath);
			}
			
			if (e.Manager.IsSubscribed(m_FieldHandles.LocalizedText))
			{
				e.Set(m_FieldHandles.LocalizedText, this.LocalizedText);
			}
			if (m_FieldHandles.NodeId == 0)
			{
				string browsePath = AbsoluteName.ToString(new AbsoluteName("NodeId", "http://www.normetra.com/DemoServer/"), e.Manager.NamespaceUris);
				m_FieldHandles.NodeId = e.Manager.CreateFieldHandle(browsePath);
			}
			
			if (e.Manager.IsSubscribed(m_FieldHandles.NodeId))
			{
				e.Set(m_FieldHandles.NodeId, this.NodeId);
			}
			if (m_FieldHandles.QualifiedName == 0)
			{
				string browsePath = AbsoluteName.ToString(new AbsoluteName("QualifiedName", "http://www.normetra.com/DemoServer/"), e.Manager.NamespaceUris);
				m_FieldHandles.QualifiedName = e.Manager.CreateFieldHandle(browsePath);
			}
			
			if (e.Manager.IsSubscribed(m_FieldHandles.QualifiedName))
			{
				e.Set(m_FieldHandles.QualifiedName, this.QualifiedName);
			}
			if (m_FieldHandles.SByte == 0)
			{
				string browsePath = AbsoluteName.ToString(new AbsoluteName("SByte", "http://www.normetra.com/DemoServer/"), e.Manager.NamespaceUris);
				m_FieldHandles.SByte = e.Manager.CreateFieldHandle(browsePath);
			}
			
			if (e.Manager.IsSubscribed(m_FieldHandles.SByte))
			{
				e.Set(m_FieldHandles.SByte, this.SByte);
			}
			if (m_FieldHandles.StatusCode == 0)
			{
				string browsePath = AbsoluteName.ToString(new AbsoluteName("StatusCode", "http://www.normetra.com/DemoServer/"), e.Manager.NamespaceUris);
				m_FieldHandles.StatusCode = e.Manager.CreateFieldHandle(browsePath);
			}
			
			if (e.Manager.IsSubscribed(m_FieldHandles.StatusCode))
			{
				e.Set(m_FieldHandles.StatusCode, this.StatusCode);
			}
			if (m_FieldHandles.String == 0)
			{
				string browsePath = AbsoluteName.ToString(new AbsoluteName("String", "http://www.normetra.com/DemoServer/"), e.Manager.NamespaceUris);
				m_FieldHandles.String = e.Manager.CreateFieldHandle(browsePath);
			}
			
			if (e.Manager.IsSubscribed(m_FieldHandles.String))
			{
				// A null String is passed to Set unchanged, as are null values of the other
				// reference-type properties.
				e.Set(m_FieldHandles.String, this.String);
			}
			if (m_FieldHandles.UInt16 == 0)
			{
				string browsePath = AbsoluteName.ToString(new AbsoluteName("UInt16", "http://www.normetra.com/DemoServer/"), e.Manager.NamespaceUris);
				m_FieldHandles.UInt16 = e.Manager.CreateFieldHandle(browsePath);
			}
			
			if (e.Manager.IsSubscribed(m_FieldHandles.UInt16))
			{
				e.Set(m_FieldHandles.UInt16, this.UInt16);
			}
			if (m_FieldHandles.UInt32 == 0)
			{
				string browsePath = AbsoluteName.ToString(new AbsoluteName("UInt32", "http://www.normetra.com/DemoServer/"), e.Manager.NamespaceUris);
				m_FieldHandles.UInt32 = e.Manager.CreateFieldHandle(browsePath);
			}
			
			if (e.Manager.IsSubscribed(m_FieldHandles.UInt32))
			{
				e.Set(m_FieldHandles.UInt32, this.UInt32);
			}
			if (m_FieldHandles.UInt64 == 0)
			{
				string browsePath = AbsoluteName.ToString(new AbsoluteName("UInt64", "http://www.normetra.com/DemoServer/"), e.Manager.NamespaceUris);
				m_FieldHandles.UInt64 = e.Manager.CreateFieldHandle(browsePath);
			}
			
			if (e.Manager.IsSubscribed(m_FieldHandles.UInt64))
			{
				e.Set(m_FieldHandles.UInt64, this.UInt64);
			}
			if (m_FieldHandles.XmlElement == 0)
			{
				string browsePath = AbsoluteName.ToString(new AbsoluteName("XmlElement", "http://www.normetra.com/DemoServer/"), e.Manager.NamespaceUris);
				m_FieldHandles.XmlElement = e.Manager.CreateFieldHandle(browsePath);
			}
			
			// This is the last field; the method only fills the event passed in and does not send
			// it anywhere itself.
			if (e.Manager.IsSubscribed(m_FieldHandles.XmlElement))
			{
				e.Set(m_FieldHandles.XmlElement, this.XmlElement);
			}
		}
		#endregion

		#region Private Fields
		/// <summary>
		/// Cache of resolved field handles. It is null until the first UpdateEvent unless it was
		/// taken over from a template, and it may be shared with the template or with copies made
		/// from this instance.
		/// </summary>
		private FieldHandle m_FieldHandles;

		/// <summary>
		/// Holds one int per property, each storing that property's field handle, or 0 while
		/// unresolved; it is nested and private, so only this class reads or writes the handles.
		/// </summary>
		private  class FieldHandle
		{
			/// <summary>
			/// Written only by UpdateEvent, which sets it once from CreateFieldHandle; this class
			/// never resets it to 0.
			/// </summary>
			public int Boolean;
			public int Byte;
			public int ByteString;
			public int DateTime;
			public int Double;
			public int ExpandedNodeId;
			public int Float;
			public int Guid;
			public int Int16;
			public int Int32;
			public int Int64;
			public int LocalizedText;
			public int NodeId;
			public int QualifiedName;
			public int SByte;
			public int StatusCode;
			public int String;
			public int UInt16;
			public int UInt32;
			public int UInt64;
			/// <summary>
			/// Like the other 20 handles, it stays valid for as long as this FieldHandle object is
			/// used, including across the template and its copies.
			/// </summary>
			public int XmlElement;
		}
		#endregion
	}
	#endregion
}
