/*
 * Base profile for variable sources, adding a minimum sampling interval that defaults to 100 ms
 * and only subclasses can change.
 */
using System;

namespace TorteRen.Framework.DataSource.Variable
{
	public abstract class VariableSourceProfile : SourceProfile
	{
		protected VariableSourceProfile(Uri baseUri, string displayName) : base(baseUri, displayName) { }
		public TimeSpan MinimumSamplingInterval { get; protected set; } = TimeSpan.FromMilliseconds(100);
	}
}
