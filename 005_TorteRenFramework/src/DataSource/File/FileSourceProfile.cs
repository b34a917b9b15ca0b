/*
 * Abstract profile for file sources; hands the base URI and display name to SourceProfile.
 */
using System;

namespace TorteRen.Framework.DataSource.File
{
    public abstract class FileSourceProfile : SourceProfile
    {
        protected FileSourceProfile(Uri baseUri, string displayName) : base(baseUri, displayName)
        {
        }
    }
}
