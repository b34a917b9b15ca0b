/*
 * Pairs a value with the variable it belongs to and an opaque caller state that is handed back
 * with it; the variable and value are required, the state may be null.
 */
using System.Diagnostics;
using TorteRen.Framework.DataInfo;
using NormeTra.UaBase;

namespace TorteRen.Framework.DataSource.Variable
{
	[DebuggerDisplay("{DataValue,nq} {VariableInfo}")]
	public class DataSourceValue
	{
		public DataSourceValue(IVariableInfo variableInfo, DataValue value, object callerState = null)
		{
			VariableInfo = variableInfo ?? throw new System.ArgumentNullException(nameof(variableInfo));
			DataValue = value ?? throw new System.ArgumentNullException(nameof(value));
			CallerState = callerState;
		}
		public object CallerState { get; }
		public DataValue DataValue { get; }
		public object RawValue { get; set; }
		public IVariableInfo VariableInfo { get; }
	}
}
