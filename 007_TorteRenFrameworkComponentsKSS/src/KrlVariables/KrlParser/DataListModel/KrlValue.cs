/*
 * Holds a parsed KRL literal in a nullable Variant, with flags for enum literals and uncertain
 * values and an error state per instance.
 */
using NormeTra.UaBase;

namespace TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel
{
	public class KrlValue : IKrlDefinition
	{
		public KrlValue(bool value)
		{
			Value = value;
		}

		public KrlValue(int value)
		{
			Value = value;
		}

		public KrlValue(float value)
		{
			Value = value;
		}

		public KrlValue(string value, bool isEnum = false)
		{
			Value = value;
			// Only string values can be marked as enum literals.
			IsEnum = isEnum;
		}

		public KrlValue(byte[] value)
		{
			Value = value;
		}

		public KrlValue(Variant value, bool isUncertain)
		{
			// Only the Variant constructor can flag a value as uncertain.
			IsUncertain = isUncertain;
			Value = value;
		}

		public string Name { get; set; }
		public Scope Scope { get; set; }

		public string CreateUniqueName()
		{
			// Unique names are not supported for values; calling this always throws.
			throw new System.NotSupportedException();
		}

		public string Comment { get; set; }
		public int[] ArrayIndex { get; set; }
		public bool IsEnum { get; }
		public bool IsUncertain { get; }
		public ErrorState ErrorState { get; } = new ErrorState();
		public Variant? Value { get; set; }
	}
}
