/*
 * Immutable read request: the variable to read, caller state echoed into the result, and the
 * maximum age a cached value may have.
 */
using System;
using TorteRen.Framework.DataInfo;

namespace TorteRen.Framework.DataSource.Variable
{
	public readonly struct ReadParameter
	{
		public ReadParameter(IVariableInfo variableInfo, object callerState, TimeSpan maxAge)
		{
			VariableInfo = variableInfo ?? throw new ArgumentNullException(nameof(variableInfo));
			CallerState = callerState;
			MaxAge = maxAge;
		}

		public object CallerState { get; }
		public TimeSpan MaxAge { get; }
		public IVariableInfo VariableInfo { get; }
	}
}
