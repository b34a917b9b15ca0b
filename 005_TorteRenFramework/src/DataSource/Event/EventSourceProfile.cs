/*
 * Abstract profile for event sources; hands the base URI and display name to SourceProfile.
 */
using System;

namespace TorteRen.Framework.DataSource.Event
{
    public abstract class EventSourceProfile : SourceProfile
    {
        protected EventSourceProfile(Uri baseUri, string displayName) : base(baseUri, displayName)
        {
        }
    }
}
