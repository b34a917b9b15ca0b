using System;

namespace TorteRen.Framework.DataSource.Object
{
	public abstract class ObjectSourceProfile : SourceProfile
	{
		/// <summary>
		/// Same 100 ms default as VariableSourceProfile.
		/// </summary>
		protected ObjectSourceProfile(Uri baseUri, string displayName) : base(baseUri, displayName) { }
		
		/// <summary>
		/// A fixed value, which is not allowed to reduce further
		/// </summary>
		public TimeSpan MinimumSamplingInterval { get; protected set; } = TimeSpan.FromMilliseconds(100);
   }
}
