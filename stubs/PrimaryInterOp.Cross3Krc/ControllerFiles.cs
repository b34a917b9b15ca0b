// Stand-in for the robot controller's COM server (PrimaryInterOp.Cross3Krc): the file system of the simulated
// controller. Drive KRC:\ is the folder named by the environment variable CROSS3KRC_ROOT (default: the folder "KRC"
// in the temporary folder); point it and the program's mirror path at the same folder. Names are matched without
// regard to case, take '\' or '/' as separators, may start with "KRC:" and may end in options (" /ADS"), which are
// ignored. A KRL module named without extension stands for its files name.src, name.sub and name.dat.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace PrimaryInterOp.Cross3Krc
{
    internal static class ControllerFiles
    {
        public const string RootVariable = "CROSS3KRC_ROOT";
        public const int Dir = 1, BinFile = 8, TextFile = 16, Module = 32;
        public static readonly string[] ModuleExtensions = { ".src", ".sub", ".dat" };
        private static readonly Regex Options = new Regex(@"(\s+/[A-Za-z0-9_]+)+\s*$");

        public static string Root
        {
            get
            {
                var root = Environment.GetEnvironmentVariable(RootVariable);
                return Path.TrimEndingDirectorySeparator(Path.GetFullPath(string.IsNullOrEmpty(root) ? Path.Combine(Path.GetTempPath(), "KRC") : root));
            }
        }

        public static string[] Segments(string krcName)
        {
            var name = Options.Replace(krcName ?? string.Empty, string.Empty).Trim();
            if (name.StartsWith("KRC:", StringComparison.OrdinalIgnoreCase))
            {
                name = name.Substring(4);
            }

            var segments = name.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries).Where(s => s != ".").ToArray();
            if (segments.Contains(".."))
            {
                throw new ControllerError("KrcFileLib", "PathInvalid", 6, krcName);
            }

            return segments;
        }

        /// <summary>The local path of a controller name, taking the spelling of the entries that exist.</summary>
        public static string Local(string krcName)
        {
            var path = Root;
            foreach (var segment in Segments(krcName))
            {
                path = Find(path, segment) ?? Path.Combine(path, segment);
            }

            return path;
        }

        public static string KrcName(string local)
        {
            var relative = Path.GetRelativePath(Root, local);
            return @"KRC:\" + (relative == "." ? string.Empty : relative.Replace('/', '\\'));
        }

        /// <summary>The entries a name stands for: the file or folder itself, or the files of a module.</summary>
        public static List<string> Items(string local)
        {
            if (File.Exists(local) || Directory.Exists(local))
            {
                return new List<string> { local };
            }

            var folder = Path.GetDirectoryName(local);
            return Path.HasExtension(local)
                ? new List<string>()
                : ModuleExtensions.Select(e => Find(folder, Path.GetFileName(local) + e)).Where(f => f != null && File.Exists(f)).ToList();
        }

        public static List<string> ExistingItems(string krcName)
        {
            var items = Items(Local(krcName));
            return items.Count > 0 ? items : throw NotFound(krcName);
        }

        public static int ItemType(string local)
        {
            if (Directory.Exists(local))
            {
                return Dir;
            }

            if (!File.Exists(local) || ModuleExtensions.Contains(Path.GetExtension(local).ToLowerInvariant()))
            {
                return Module;
            }

            var head = new byte[4096];
            using (var stream = File.OpenRead(local))
            {
                int read = stream.Read(head, 0, head.Length);
                return Array.IndexOf(head, (byte)0, 0, read) >= 0 ? BinFile : TextFile;
            }
        }

        public static void CheckParent(string local, string krcName)
        {
            if (!Directory.Exists(Path.GetDirectoryName(local)))
            {
                throw NotFound(krcName);
            }
        }

        public static ControllerError NotFound(string krcName) => new ControllerError("KrcFileLib", "FileNotFound", 2, krcName);

        public static ControllerError Exists(string krcName) => new ControllerError("KrcFileLib", "FileExists", 4, krcName);

        public static ControllerError ReadOnly(string krcName) => new ControllerError("KrcFileLib", "FileIsReadOnly", 5, krcName);

        public static string Find(string folder, string name)
        {
            if (!Directory.Exists(folder))
            {
                return null;
            }

            var exact = Path.Combine(folder, name);
            return File.Exists(exact) || Directory.Exists(exact)
                ? exact
                : Directory.EnumerateFileSystemEntries(folder).FirstOrDefault(e => string.Equals(Path.GetFileName(e), name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
