using System;
using System.Collections.Generic;

namespace TorteRen.Core.Uri
{
    /// <summary>
    /// Compares URIs by their full canonical text, fragment included, which Uri.Equals ignores;
    /// data addresses such as "krlvar:@#$RCV_Info[]" differ only there.
    /// </summary>
    public sealed class UriEqualityComparer : IEqualityComparer<System.Uri>
    {
        private readonly StringComparer comparer;

        private UriEqualityComparer(StringComparer comparer)
        {
            this.comparer = comparer;
        }

        public static UriEqualityComparer Default { get; } = new UriEqualityComparer(StringComparer.Ordinal);

        public static UriEqualityComparer IgnoreCase { get; } = new UriEqualityComparer(StringComparer.OrdinalIgnoreCase);

        public bool Equals(System.Uri x, System.Uri y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (x == null || y == null) return false;
            return comparer.Equals(x.ToString(), y.ToString());
        }

        public int GetHashCode(System.Uri obj) => obj == null ? 0 : comparer.GetHashCode(obj.ToString());
    }
}
