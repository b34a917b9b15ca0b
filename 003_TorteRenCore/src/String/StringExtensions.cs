using System.IO;
using System.Runtime.InteropServices;

namespace TorteRen.Core.String
{
	public static class StringExtensions
	{
		/// <summary>
		/// Removes trailing <see cref="Path.DirectorySeparatorChar"/> and <see cref="Path.AltDirectorySeparatorChar"/>, root path stays intact.
		/// E.g. "/some/path/" becomes "/some/path", root path "/" remains "/"
		/// On Windows "C:\blah"->"C:\blah", "C:\blah\"->"C:\blah" and "C:\"->"C:\" if ended with trailing slash.
		/// 
		/// Returns null if string is null.
		/// </summary>
		public static string TrimSlashes(this string path)
		{
			// Null and empty strings come back unchanged.
			if (string.IsNullOrEmpty(path))
				return path;

			// Every trailing separator is removed, e.g. "/a/b//" becomes "/a/b".
			var trim = path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

			if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
			{
				// On Linux a path of only separators, such as "//", trims to empty and becomes
				// "/".
				if ((path[0] == Path.DirectorySeparatorChar || path[0] == Path.AltDirectorySeparatorChar) && (trim == ""))
				{
					return Path.DirectorySeparatorChar.ToString();
				}
			}

			// On Windows a bare drive such as "C:" gets its separator back, so "C:\" stays "C:\".
			if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows) && trim.Length == 2 && char.IsLetter(trim[0]) && trim[1] == ':')
			{
				return string.Concat(trim, Path.DirectorySeparatorChar.ToString());
			}

			return trim;
		}
	}
}
