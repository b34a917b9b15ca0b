using System;
using TorteRen.Framework.DataInfo;
using NormeTra.UaBase;

namespace TorteRen.Framework.DataSource.Variable
{
	/// <summary>
	///     Contains all parameter data for a write request
	/// </summary>
	public readonly struct WriteParameter
	{
		/// <summary>
		/// RawValue true is only possible through this overload; the others always set it false and
		/// write the whole range.
		/// </summary>
		public WriteParameter(IVariableInfo variableInfo, DataValue value, bool rawValue)
		{
			VariableInfo = variableInfo ?? throw new ArgumentNullException(nameof(variableInfo));
			RawValue = rawValue;
			DataValue = value;
			NumericRange = NumericRange.Empty;
			ElementName = null;
		}

		/// <summary>
		/// Writes one element of a complex value across the whole range.
		/// </summary>
		public WriteParameter(IVariableInfo variableInfo, DataValue value, string elementName)
		{
			VariableInfo = variableInfo ?? throw new ArgumentNullException(nameof(variableInfo));
			RawValue = false;
			DataValue = value;
			NumericRange = NumericRange.Empty;
			ElementName = elementName;
		}
      /// <summary>
      /// Writes a sub-range of one element.
      /// </summary>
      public WriteParameter(IVariableInfo variableInfo, DataValue value, NumericRange numericRange, string elementName)
		{
			VariableInfo = variableInfo ?? throw new ArgumentNullException(nameof(variableInfo));
			RawValue = false;
			DataValue = value;
			NumericRange = numericRange;
			ElementName = elementName;
		}
		/// <summary>
		/// Writes a sub-range of the whole variable.
		/// </summary>
		public WriteParameter(IVariableInfo variableInfo, DataValue value, NumericRange numericRange)
		{
			VariableInfo = variableInfo ?? throw new ArgumentNullException(nameof(variableInfo));
			RawValue = false;
			DataValue = value;
			NumericRange = numericRange;
			ElementName = null;
		}

		/// <summary>
		///     The value to write.
		/// </summary>
		public DataValue DataValue { get; }
		/// <summary>
		///     Name of the element of the complex data type. Use null for whole variable.
		/// </summary>
		public string ElementName { get; }
		/// <summary>
		///     The range to write. Use NumericRange.Empty for copy whole DataValue into the variable.
		/// </summary>
		public NumericRange NumericRange { get; }
		/// <summary>
		///     if true, value written without typecheck and conversion!
		/// </summary>
		public bool RawValue { get; }
		/// <summary>
		///     The DataInfo of the variable to write.
		/// </summary>
		public IVariableInfo VariableInfo { get; }
	}
}
