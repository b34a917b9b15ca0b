namespace TorteRen.Core.Version
{
    /// <summary>
    /// Bounds of a version range; a null bound is unbounded on that side.
    /// </summary>
    public sealed class VersionRange
    {
        public VersionRange(string minimumVersion, bool minimumIncluded, string maximumVersion, bool maximumIncluded)
        {
            MinimumVersion = minimumVersion;
            MinimumIncluded = minimumIncluded;
            MaximumVersion = maximumVersion;
            MaximumIncluded = maximumIncluded;
        }

        public string MinimumVersion { get; }

        public bool MinimumIncluded { get; }

        public string MaximumVersion { get; }

        public bool MaximumIncluded { get; }
    }
}
