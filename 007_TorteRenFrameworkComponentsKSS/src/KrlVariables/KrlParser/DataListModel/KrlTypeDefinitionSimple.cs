/*
 * Describes a KRL type that maps to one generic simple data type together with its .NET type. An
 * instance can come from an enum or encodeable .NET type, or from an existing generic simple type
 * plus a string length. A built-in type serves the shared BOOL, ByteString, CHAR, INT and REAL
 * definitions. Each path fills SimpleDataType and SystemType, and GenericDataType exposes the
 * former.
 */
using System;
using System.Collections.Generic;

using JetBrains.Annotations;

using NormeTra.UaBase;

namespace TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel
{
	public class KrlTypeDefinitionSimple : KrlTypeDefinition
	{
		public KrlTypeDefinitionSimple(string name, [NotNull] Type type, ExpandedNodeId typeId, Dictionary<string, uint> fieldLength = null) : base(name, new Scope {IsGlobal = true}, fieldLength)
		{
			if(type == null)
			{
				throw new ArgumentNullException(nameof(type));
			}

			// Enums become Enumeration and encodeable classes ExtensionObject; any other type is
			// rejected with ArgumentException.
			if(type.IsEnum)
			{
				this.SimpleDataType = new GenericSimpleDataType
				{
					BuiltInType = BuiltInType.Enumeration,
					DataTypeId = typeId,
					Name = new System.Xml.XmlQualifiedName(name)
				};
				this.SystemType = type;
			}
			else if(typeof(IEncodeable).IsAssignableFrom(type))
			{
				this.SimpleDataType = new GenericSimpleDataType
				{
					BuiltInType = BuiltInType.ExtensionObject,
					DataTypeId = typeId,
					Name = new System.Xml.XmlQualifiedName(name)
				};
				this.SystemType = type;
		
			}
			else
			{
				throw new ArgumentException($"The type {type} is neither an Enum nor an IEncodeable!");
			}

			// Only this constructor and the built-in one mark the type as internal; the
			// constructor taking a generic simple type leaves IsInternalType unset.
			IsInternalType = true;
		}

		internal KrlTypeDefinitionSimple(GenericSimpleDataType genericSimpleDataType, int stringLength) : base(genericSimpleDataType.Name.Name, new Scope {IsGlobal = true}, null)
		{
			this.SimpleDataType = genericSimpleDataType;
			this.StringLength = stringLength;
			// The .NET type is resolved from the data type id through the global encodeable
			// factory.
			this.SystemType = EncodeableFactory.GlobalFactory.GetSystemType(genericSimpleDataType.DataTypeId);
		}

		private KrlTypeDefinitionSimple(string name, BuiltInType builtInType) : base(name, new Scope {IsGlobal = true}, null)
		{
			this.SimpleDataType = new GenericSimpleDataType
			{
				BuiltInType = builtInType,
				Name = new System.Xml.XmlQualifiedName(name),
				DataTypeId = TypeUtils.GetDataTypeId(new TypeInfo(builtInType, -1))
			};
			this.SystemType = TypeUtils.GetSystemType(builtInType, -1);
			IsInternalType = true;
		}

		public static KrlTypeDefinitionSimple CreateFromEncodeableType(Type systemType)
		{
			// Returns null rather than throwing for a null or non-encodeable type.
			if(systemType == null || !typeof(IEncodeable).IsAssignableFrom(systemType))
			{
				return null;
			}

			// An instance is created only to read its TypeId, so the type needs a public
			// parameterless constructor; Activator.CreateInstance throws otherwise.
			var genericSimpleDataType = Activator.CreateInstance(systemType) as IEncodeable;
			if(genericSimpleDataType == null)
			{
				return null;
			}

			return new KrlTypeDefinitionSimple(systemType.Name, systemType, genericSimpleDataType.TypeId);
		}

		public override GenericDataType GenericDataType => this.SimpleDataType;

		public static readonly KrlTypeDefinitionSimple BoolType = new KrlTypeDefinitionSimple("BOOL", BuiltInType.Boolean);
		public static readonly KrlTypeDefinitionSimple ByteStringType = new KrlTypeDefinitionSimple("ByteString", BuiltInType.ByteString);
		/// <summary>
		/// CHAR maps to the String built-in type, not to a single-character type.
		/// </summary>
		public static readonly KrlTypeDefinitionSimple CharType = new KrlTypeDefinitionSimple("CHAR", BuiltInType.String);
		public static readonly KrlTypeDefinitionSimple IntType = new KrlTypeDefinitionSimple("INT", BuiltInType.Int32);
		public static readonly KrlTypeDefinitionSimple RealType = new KrlTypeDefinitionSimple("REAL", BuiltInType.Float);

		/// <inheritdoc />
		public override bool IsUnknown => false;

		public GenericSimpleDataType SimpleDataType { get; }
		public Type SystemType { get; }
		/// <summary>
		/// Set only by the internal constructor; it stays zero on the other construction paths.
		/// </summary>
		public int StringLength { get; }
	}
}
