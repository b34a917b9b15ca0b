/*
 * Extends the standard path wrapper so names starting with KRC:, in any letter case, count as
 * rooted alongside the usual rooted forms. A null path is never rooted.
 */
using System;
using System.IO.Abstractions;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile
{
    public class KrcPathWrapper : PathWrapper
    {
        public KrcPathWrapper(KrcFileSystem krcFileSystem) : base(krcFileSystem)
        {
        }
        public override bool IsPathRooted(string path)
        {
            return path != null && (path.StartsWith(KrcFileSystem.Root.Substring(0, 4), StringComparison.OrdinalIgnoreCase) || base.IsPathRooted(path));
        }
    }
}
