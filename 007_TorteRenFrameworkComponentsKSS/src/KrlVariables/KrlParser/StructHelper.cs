/*
 * Maps between KRL struct field names and the property names of the matching .NET model types, and
 * writes single parsed KRL values into those model objects. TranslateKrlAddressToPropertyName
 * turns a KRL element path into a dotted property path for a given data type.
 * TranslatePropertyToKrlName goes the other way, from a reflected property to its KRL name. The
 * Fill overloads take one field name and one KrlValue, do nothing when the value is empty, and
 * match the field name case-insensitively. The derived position and axis overloads hand unknown
 * names down to the overload for their base type.
 */
using System;
using System.Linq;
using System.Reflection;
using JetBrains.Annotations;
using TorteRen.Framework.Components.KSS.KrlVariables.Converter;
using TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel;
using TorteRen.Framework.Implementation;
using Landalia.UaLandaliaRobotics;
using NormeTra.UaBase;

namespace TorteRen.Framework.Components.KSS.KrlVariables.KrlParser
{
	/// <summary>
	/// Contains methods for handling special cases in structs. 
	/// </summary>
	public static class StructHelper
	{
		/// <summary>
		/// Returns a dotted property path for a KRL element path, or the input unchanged when the
		/// type or name has no mapping. Types are compared exactly, so only the listed types are
		/// translated and subclasses of them are not. Null or empty paths come back as they are.
		/// </summary>
		public static string TranslateKrlAddressToPropertyName(string elementPath, Type sourceDataType)
		{
			if (string.IsNullOrEmpty(elementPath)) return elementPath;

			// For an array type the element type decides the mapping, so a path inside an E6Pos[]
			// is translated like one inside an E6Pos.
			var type = sourceDataType.IsArray ? sourceDataType.GetElementType() : sourceDataType;

			if (type == typeof(ThreeDFrame))
			{
				// Matching ignores case, so "x" and "X" both give "CartesianCoordinates.X",
				// because the comparison uses the upper-cased path.
				switch (elementPath.ToUpperInvariant())
				{
					case "X": return "CartesianCoordinates.X";
					case "Y": return "CartesianCoordinates.Y";
					case "Z": return "CartesianCoordinates.Z";
					case "A": return "Orientation.A";
					case "B": return "Orientation.B";
					case "C": return "Orientation.C";
					default: return elementPath;
				}
			}

			// Pos, E3Pos and E6Pos share one table that adds T and S to the frame fields. Names
			// such as E1 or E4 are not listed and fall through unchanged.
			if ((type == typeof(Pos)) || (type == typeof(E3Pos)) || (type == typeof(E6Pos)))
			{
				switch (elementPath.ToUpperInvariant())
				{
					case "X": return "CartesianCoordinates.X";
					case "Y": return "CartesianCoordinates.Y";
					case "Z": return "CartesianCoordinates.Z";
					case "A": return "Orientation.A";
					case "B": return "Orientation.B";
					case "C": return "Orientation.C";
					case "T": return "Turn";
					case "S": return "Status";
					default: return elementPath;
				}
			}

			// Maps both the top-level load fields and their nested members. For example, "cm.x"
			// upper-cases to "CM.X" and becomes "CenterOfMass.CartesianCoordinates.X".
			if (type == typeof(LoadData))
			{
				switch (elementPath.ToUpperInvariant())
				{
					case "M": return "Mass";
					case "CM": return "CenterOfMass";
					case "J": return "Inertia";
					case "CM.CARTESIANCOORDINATES": return "CenterOfMass.CartesianCoordinates";
					case "CM.ORIENTATION": return "CenterOfMass.Orientation";
					case "CM.X": return "CenterOfMass.CartesianCoordinates.X";
					case "CM.Y": return "CenterOfMass.CartesianCoordinates.Y";
					case "CM.Z": return "CenterOfMass.CartesianCoordinates.Z";
					case "CM.A": return "CenterOfMass.Orientation.A";
					case "CM.B": return "CenterOfMass.Orientation.B";
					case "CM.C": return "CenterOfMass.Orientation.C";
					case "J.X": return "Inertia.X";
					case "J.Y": return "Inertia.Y";
					case "J.Z": return "Inertia.Z";
					default: return elementPath;
				}
			}

			if (type == typeof(CallStack))
			{
				string str;
				// Only INT_FLAG is renamed; NAME, SNR and any other path are returned exactly as
				// passed in.
				if (elementPath.ToUpperInvariant() == "INT_FLAG")
				{
					str = "Interrupt";
				}
				else
				{
					str = elementPath;
				}
				return str;
			}
			
			if (type == typeof(ProIP))
			{
				// The SIxx entries move caller stack entries under the CallerStack property. For
				// nested SIxx members the original path is appended as given, so "si01.name"
				// becomes "CallerStack.si01.name" and keeps its casing.
				switch (elementPath.ToUpperInvariant())
				{
					case "I_EXECUTED": return "InterruptExecuted";
					case "P_ARRIVED": return "PointArrived";
					case "P_NAME": return "PointName";
					case "SI01": return "CallerStack.SI01";
					case "SI02": return "CallerStack.SI02";
					case "SI03": return "CallerStack.SI03";
					case "SI04": return "CallerStack.SI04";
					case "SI05": return "CallerStack.SI05";
					case "SI06": return "CallerStack.SI06";
					case "SI07": return "CallerStack.SI07";
					case "SI08": return "CallerStack.SI08";
					case "SI09": return "CallerStack.SI09";
					case "SI10": return "CallerStack.SI10";
					case "SI01.NAME": return "CallerStack." +elementPath;
					case "SI01.SNR": return "CallerStack." + elementPath;
					case "SI01.INTERRUPT": return "CallerStack." + elementPath;
					case "SI02.NAME": return "CallerStack." + elementPath;
					case "SI02.SNR": return "CallerStack." + elementPath;
					case "SI02.INTERRUPT": return "CallerStack." + elementPath;
					case "SI03.NAME": return "CallerStack." + elementPath;
					case "SI03.SNR": return "CallerStack." + elementPath;
					case "SI03.INTERRUPT": return "CallerStack." + elementPath;
					case "SI04.NAME": return "CallerStack." + elementPath;
					case "SI04.SNR": return "CallerStack." + elementPath;
					case "SI04.INTERRUPT": return "CallerStack." + elementPath;
					case "SI05.NAME": return "CallerStack." + elementPath;
					case "SI05.SNR": return "CallerStack." + elementPath;
					case "SI05.INTERRUPT": return "CallerStack." + elementPath;
					case "SI06.NAME": return "CallerStack." + elementPath;
					case "SI06.SNR": return "CallerStack." + elementPath;
					case "SI06.INTERRUPT": return "CallerStack." + elementPath;
					case "SI07.NAME": return "CallerStack." + elementPath;
					case "SI07.SNR": return "CallerStack." + elementPath;
					case "SI07.INTERRUPT": return "CallerStack." + elementPath;
					case "SI08.NAME": return "CallerStack." + elementPath;
					case "SI08.SNR": return "CallerStack." + elementPath;
					case "SI08.INTERRUPT": return "CallerStack." + elementPath;
					case "SI09.NAME": return "CallerStack." + elementPath;
					case "SI09.SNR": return "CallerStack." + elementPath;
					case "SI09.INTERRUPT": return "CallerStack." + elementPath;
					case "SI10.NAME": return "CallerStack." + elementPath;
					case "SI10.SNR": return "CallerStack." + elementPath;
					case "SI10.INTERRUPT": return "CallerStack." + elementPath;
					default: return elementPath;
				}
			}

			return elementPath;
		}

		/// <summary>
		/// Returns the KRL name for a property, judged by the type that declares it. For Pos any
		/// declaring type assignable to Pos counts. The other types must declare the property
		/// themselves, so inherited properties fall back to the plain property name.
		/// </summary>
		public static string TranslatePropertyToKrlName(PropertyInfo propertyInfo)
		{
			// Pos
			if (typeof(Pos).IsAssignableFrom(propertyInfo.DeclaringType))
			{
				switch (propertyInfo.Name)
				{
					// Only Turn and Status are renamed here; properties declared on a base frame
					// type do not reach this branch, because their DeclaringType is not a Pos.
					case "Turn": return "T";
					case "Status": return "S";
					default: return propertyInfo.Name;
				}
			}

			// RationalNumber
			if (typeof(RationalNumber) == propertyInfo.DeclaringType)
			{
				switch (propertyInfo.Name)
				{
					case "Numerator": return "N";
					case "Denominator": return "D";
					default: return propertyInfo.Name;
				}
			}

			// LoadData
			if (typeof(LoadData) == propertyInfo.DeclaringType)
			{
				switch (propertyInfo.Name)
				{
					case "Mass": return "M";
					case "CenterOfMass": return "CM";
					case "Inertia": return "J";
					default: return propertyInfo.Name;
				}
			}

			// ProIP
			if (typeof(ProIP) == propertyInfo.DeclaringType)
			{
				switch (propertyInfo.Name)
				{
					// String properties map to names with a trailing "[]", so the returned name is
					// not the bare KRL field name that the Fill overloads match on.
					case "Name": return "NAME[]";
					case "Snr": return "SNR";
					case "Name_C": return "NAME_C[]";
					case "Snr_C": return "SNR_C";
					case "Name_C_Trl": return "NAME_C_TRL[]";
					case "Snr_C_Trl": return "SNR_C_TRL";
					case "InterruptExecuted": return "I_EXECUTED";
					case "PointArrived": return "P_ARRIVED";
					case "PointName": return "P_NAME[]";
					default: return propertyInfo.Name;
				}
			}

			// ProgInfo
			if (typeof(ProgInfo) == propertyInfo.DeclaringType)
			{
				switch (propertyInfo.Name)
				{
					case "ProMode": return "P_MODE";
					case "ProIpName": return "PRO_IP_NAME[]";
					case "ProIpSnr": return "PRO_IP_SNR";
					case "ProState": return "P_STATE";
					case "SelName": return "SEL_NAME[]";
					default: return propertyInfo.Name;
				}
			}

			// CallStack
			if (typeof(CallStack) == propertyInfo.DeclaringType)
			{
				switch (propertyInfo.Name)
				{
					case "Name": return "NAME[]";
					case "Interrupt": return "INT_FLAG";
					case "Snr": return "SNR";
					default: return propertyInfo.Name;
				}
			}

			// not translated
			return propertyInfo.Name;
		}

		#region struct

		/// <summary>
		/// Sets one frame coordinate from the value, converted to double. An empty value or an
		/// unknown field name leaves the frame unchanged.
		/// </summary>
		public static void Fill(ThreeDFrame frame, string fieldName, KrlValue krlValue)
		{
			if (!krlValue.Value.HasValue) return;
			var value = krlValue.Value.Value;
			switch (fieldName.ToUpperInvariant())
			{
				case "X":
					frame.CartesianCoordinates.X = value.ToDouble();
					break;
				case "Y":
					frame.CartesianCoordinates.Y = value.ToDouble();
					break;
				case "Z":
					frame.CartesianCoordinates.Z = value.ToDouble();
					break;
				case "A":
					frame.Orientation.A = value.ToDouble();
					break;
				case "B":
					frame.Orientation.B = value.ToDouble();
					break;
				case "C":
					frame.Orientation.C = value.ToDouble();
					break;
			}
		}

		/// <summary>
		/// Handles S and T as bytes and passes every other name on as a ThreeDFrame.
		/// </summary>
		public static void Fill(Pos pos, string fieldName, KrlValue krlValue)
		{
			if (!krlValue.Value.HasValue) return;
			var value = krlValue.Value.Value;
			switch (fieldName.ToUpperInvariant())
			{
				case "S":
					pos.Status = value.ToByte();
					break;
				case "T":
					pos.Turn = value.ToByte();
					break;
				default:
					// The cast selects the ThreeDFrame overload at compile time; without it the
					// call would resolve back to this overload and recurse.
					Fill((ThreeDFrame)pos, fieldName, krlValue);
					break;
			}
		}

		/// <summary>
		/// Handles E1 to E3 and otherwise falls back to the Pos overload.
		/// </summary>
		public static void Fill(E3Pos e3Pos, string fieldName, KrlValue krlValue)
		{
			if (!krlValue.Value.HasValue) return;
			var value = krlValue.Value.Value;
			switch (fieldName.ToUpperInvariant())
			{
				case "E1":
					e3Pos.E1 = value.ToDouble();
					break;
				case "E2":
					e3Pos.E2 = value.ToDouble();
					break;
				case "E3":
					e3Pos.E3 = value.ToDouble();
					break;
				default:
					Fill((Pos)e3Pos, fieldName, krlValue);
					break;
			}
		}

		/// <summary>
		/// Last link in the position chain. For example, Fill(e6Pos, "x", v) misses E4 to E6, then
		/// E1 to E3, then S and T, and finally sets CartesianCoordinates.X in the ThreeDFrame
		/// overload.
		/// </summary>
		public static void Fill(E6Pos e6Pos, string fieldName, KrlValue krlValue)
		{
			if (!krlValue.Value.HasValue) return;
			var value = krlValue.Value.Value;
			switch (fieldName.ToUpperInvariant())
			{
				case "E4":
					e6Pos.E4 = value.ToDouble();
					break;
				case "E5":
					e6Pos.E5 = value.ToDouble();
					break;
				case "E6":
					e6Pos.E6 = value.ToDouble();
					break;
				default:
					Fill((E3Pos)e6Pos, fieldName, krlValue);
					break;
			}
		}

		/// <summary>
		/// Fills a <see cref="ComplexObject"/> via its <see cref="IComplexDataTypeDefinition"/> and its field name.
		/// </summary>
		/// <param name="generic">The generic.</param>
		/// <param name="fieldName">Name of the field to fill.</param>
		/// <param name="krlValue">The krl value to fill the field with.</param>
		/// <param name="krlTypeDefinition">The krl type definition.</param>
		/// <exception cref="ArgumentNullException">Is thrown when generic, fieldName or krlTypeDefinition equals null.</exception>
		/// <exception cref="ArgumentException">Is thrown when no field is found for the given fieldName or the generic's type definition is <c>null</c>.</exception>
		/// <exception cref="ArgumentOutOfRangeException">Is thrown when the generic data type type class is out of range. This should not happen.</exception>
		public static void Fill([NotNull] ComplexObject generic, [NotNull] string fieldName, KrlValue krlValue, [NotNull] KrlTypeDefinition krlTypeDefinition)
		{
			// Arguments are checked before the empty-value test, so a null argument or a missing
			// type definition throws even when there is nothing to write.
			if (generic == null) throw new ArgumentNullException(nameof(generic));
			if (fieldName == null) throw new ArgumentNullException(nameof(fieldName));
			if (krlTypeDefinition == null) throw new ArgumentNullException(nameof(krlTypeDefinition));

			if (generic.TypeDefinition == null)
			{
				throw new ArgumentException($"{nameof(ComplexObject)} {generic} without type definition", nameof(generic));
			}

			if (!krlValue.Value.HasValue) return;
			var value = krlValue.Value.Value;
			
			// The conversion is chosen from the type definition passed in, not from any type
			// stored for the field on the object, so the caller must pass the definition that
			// belongs to this field.
			var dataType = krlTypeDefinition.GenericDataType;

			// The field lookup ignores case and then uses the name as stored in the type
			// definition as the indexer key. An unknown name throws even for the Union and Array
			// cases that write nothing.
			var foundField = generic.TypeDefinition.Fields.FirstOrDefault(s => s.Equals(fieldName, StringComparison.OrdinalIgnoreCase));
			if (string.IsNullOrEmpty(foundField))
			{
				throw new ArgumentException($"The generic type {generic.TypeDefinition.Name} does not have a field with name {fieldName}");
			}

			switch (dataType.TypeClass)
			{
				case GenericDataTypeClass.Simple:
					var simple = (GenericSimpleDataType)dataType;
					// Enumeration-typed simple fields are converted through the KRL type
					// definition instead of being stored as raw text.
					if (simple.BuiltInType == BuiltInType.Enumeration)
					{
						var intern = krlTypeDefinition as KrlTypeDefinitionSimple;
						var converted = EnumConversion.ToValue(value.ToString(), intern.SystemType);
						generic[foundField] = EnumConversion.ConvertEnum(krlTypeDefinition, value.ToString());
					}
					else
					{
						// Common built-in types use the dedicated conversion methods; any other
						// built-in type goes through the general ConvertTo.
						generic[foundField] = simple.BuiltInType switch
						{
							BuiltInType.Boolean => value.ToBoolean(),
							BuiltInType.Int32 => value.ToInt32(),
							BuiltInType.Integer => value.ToInt32(),
							BuiltInType.Float => value.ToFloat(),
							BuiltInType.Double => value.ToDouble(),
							BuiltInType.String => value.ToString(),
							_ => value.ConvertTo(simple.BuiltInType)
						};
					}

					break;
				case GenericDataTypeClass.Enumerate:
					var enums = (GenericEnumeratedDataType)dataType;
					// Enumerated types are resolved to their value through the enumerated type
					// definition and wrapped in a Variant before they are stored.
					generic[foundField] = new Variant(EnumConversion.ToValue(value.ToString(), enums));
					break;
				case GenericDataTypeClass.Structure:
					// Structures are stored as the value itself, without conversion.
					generic[foundField] = value;
					break;
				case GenericDataTypeClass.Union:
				case GenericDataTypeClass.Array:
					// ignore
					break;
				default:
					// Raised for a type class outside the ones listed above.
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Sets one of the six robot axes from the value as a double; unknown names are ignored.
		/// </summary>
		public static void Fill(KrlAxis krlAxis, string fieldName, KrlValue krlValue)
		{
			if (!krlValue.Value.HasValue) return;
			var value = krlValue.Value.Value;
			switch (fieldName.ToUpperInvariant())
			{
				case "A1":
					krlAxis.A1 = value.ToDouble();
					break;
				case "A2":
					krlAxis.A2 = value.ToDouble();
					break;
				case "A3":
					krlAxis.A3 = value.ToDouble();
					break;
				case "A4":
					krlAxis.A4 = value.ToDouble();
					break;
				case "A5":
					krlAxis.A5 = value.ToDouble();
					break;
				case "A6":
					krlAxis.A6 = value.ToDouble();
					break;
			}
		}

		/// <summary>
		/// Handles E1 to E3 and falls back to the KrlAxis overload for A1 to A6.
		/// </summary>
		public static void Fill(E3Axis e3Axis, string fieldName, KrlValue krlValue)
		{
			if (!krlValue.Value.HasValue) return;
			var value = krlValue.Value.Value;
			switch (fieldName.ToUpperInvariant())
			{
				case "E1":
					e3Axis.E1 = value.ToDouble();
					break;
				case "E2":
					e3Axis.E2 = value.ToDouble();
					break;
				case "E3":
					e3Axis.E3 = value.ToDouble();
					break;
				default:
					Fill((KrlAxis)e3Axis, fieldName, krlValue);
					break;
			}
		}

		/// <summary>
		/// Handles E4 to E6 and otherwise falls back to E3Axis, which in turn falls back to
		/// KrlAxis.
		/// </summary>
		public static void Fill(E6Axis e6Axis, string fieldName, KrlValue krlValue)
		{
			if (!krlValue.Value.HasValue) return;
			var value = krlValue.Value.Value;
			switch (fieldName.ToUpperInvariant())
			{
				case "E4":
					e6Axis.E4 = value.ToDouble();
					break;
				case "E5":
					e6Axis.E5 = value.ToDouble();
					break;
				case "E6":
					e6Axis.E6 = value.ToDouble();
					break;
				default:
					Fill((E3Axis)e6Axis, fieldName, krlValue);
					break;
			}
		}

		/// <summary>
		/// The KRL names NAME, SNR and INT_FLAG map to Name, Snr as Int32 and Interrupt as Boolean.
		/// </summary>
		public static void Fill(CallStack callStack, string fieldName, KrlValue krlValue)
		{
			if (!krlValue.Value.HasValue) return;
			var value = krlValue.Value.Value;
			switch (fieldName.ToUpperInvariant())
			{
				case "NAME":
					callStack.Name = value.ToString();
					break;
				case "SNR":
					callStack.Snr = value.ToInt32();
					break;
				case "INT_FLAG":
					callStack.Interrupt = value.ToBoolean();
					break;
			}
		}

		/// <summary>
		/// Mass is a plain double. CM and J replace the whole sub-object with the body of an
		/// extension object.
		/// </summary>
		public static void Fill(LoadData loadData, string fieldName, KrlValue krlValue)
		{
			if (!krlValue.Value.HasValue) return;
			var value = krlValue.Value.Value;
			switch (fieldName.ToUpperInvariant())
			{
				case "M":
					loadData.Mass = value.ToDouble();
					break;
				case "CM":
					// ReSharper disable once PossibleInvalidCastException
					loadData.CenterOfMass = (ThreeDFrame)value.ToExtensionObject().Body;
					break;
				case "J":
					// ReSharper disable once PossibleInvalidCastException
					loadData.Inertia = (ThreeDVector)value.ToExtensionObject().Body;
					break;
			}
		}

		/// <summary>
		/// Sets one vector component as a double; any name other than X, Y or Z is ignored.
		/// </summary>
		public static void Fill(ThreeDVector vector, string fieldName, KrlValue krlValue)
		{
			if (!krlValue.Value.HasValue) return;
			var value = krlValue.Value.Value;
			switch (fieldName.ToUpperInvariant())
			{
				case "X":
					vector.X = value.ToDouble();
					break;
				case "Y":
					vector.Y = value.ToDouble();
					break;
				case "Z":
					vector.Z = value.ToDouble();
					break;
			}
		}

		/// <summary>
		/// Sets one orientation angle as a double; any name other than A, B or C is ignored.
		/// </summary>
		public static void Fill(ThreeDOrientation orientation, string fieldName, KrlValue krlValue)
		{
			if (!krlValue.Value.HasValue) return;
			var value = krlValue.Value.Value;
			switch (fieldName.ToUpperInvariant())
			{
				case "A":
					orientation.A = value.ToDouble();
					break;
				case "B":
					orientation.B = value.ToDouble();
					break;
				case "C":
					orientation.C = value.ToDouble();
					break;
			}
		}

		/// <summary>
		/// The numerator is read as a signed Int32 and the denominator as an unsigned UInt32.
		/// </summary>
		public static void Fill(RationalNumber orientation, string fieldName, KrlValue krlValue)
		{
			if (!krlValue.Value.HasValue) return;
			var value = krlValue.Value.Value;
			switch (fieldName.ToUpperInvariant())
			{
				case "N":
					orientation.Numerator = value.ToInt32();
					break;
				case "D":
					orientation.Denominator = value.ToUInt32();
					break;
			}
		}

		/// <summary>
		/// Maps the KRL field names to ProIP properties, with names as strings, SNR fields as
		/// Int32, I_EXECUTED as Boolean and P_ARRIVED as a byte.
		/// </summary>
		public static void Fill(ProIP proIp, string fieldName, KrlValue krlValue)
		{
			if (!krlValue.Value.HasValue) return;
			var value = krlValue.Value.Value;
			switch (fieldName.ToUpperInvariant())
			{
				case "NAME":
					proIp.Name = value.ToString();
					break;
				case "SNR":
					proIp.Snr = value.ToInt32();
					break;
				case "NAME_C":
					proIp.Name_C = value.ToString();
					break;
				case "SNR_C":
					proIp.Snr_C = value.ToInt32();
					break;
				case "NAME_C_TRL":
					proIp.Name_C_Trl = value.ToString();
					break;
				case "SNR_C_TRL":
					proIp.Snr_C_Trl = value.ToInt32();
					break;
				case "I_EXECUTED":
					proIp.InterruptExecuted = value.ToBoolean();
					break;
				case "P_ARRIVED":
					proIp.PointArrived = value.ToByte();
					break;
				case "P_NAME":
					proIp.PointName = value.ToString();
					break;
				case "SI01":
				case "SI02":
				case "SI03":
				case "SI04":
				case "SI05":
				case "SI06":
				case "SI07":
				case "SI08":
				case "SI09":
				case "SI10":
					// Each SIxx value is appended to CallerStack. Its position therefore follows
					// the order of the calls, not the digit in the name, and filling the same
					// field twice adds a second entry.
					proIp.CallerStack.Add((CallStack)value.ToExtensionObject().Body);
					break;
			}
		}

		/// <summary>
		/// The program mode and state are turned into enum values from their text form; the names
		/// and SNR are stored directly.
		/// </summary>
		public static void Fill(ProgInfo progInfo, string fieldName, KrlValue krlValue)
		{
			if (!krlValue.Value.HasValue) return;
			var value = krlValue.Value.Value;
			switch (fieldName.ToUpperInvariant())
			{
				case "PRO_IP_NAME":
					progInfo.ProIpName = value.ToString();
					break;
				case "PRO_IP_SNR":
					progInfo.ProIpSnr = value.ToInt32();
					break;
				case "SEL_NAME":
					progInfo.SelName = value.ToString();
					break;
				case "P_MODE":
					progInfo.ProMode = EnumConversion.ConvertProMode(value.ToString());
					break;
				case "P_STATE":
					progInfo.ProState = EnumConversion.ConvertProState(value.ToString());
					break;
			}
		}
		#endregion
	}
}
