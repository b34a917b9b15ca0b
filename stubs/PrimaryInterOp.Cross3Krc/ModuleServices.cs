// Stand-in for the robot controller's COM server (PrimaryInterOp.Cross3Krc): the module services SyncModule,
// AsyncModule and SyncCodeError. A module is name.src or name.sub with or without name.dat. Its user attributes are
// the "&PARAM NAME = value" header lines of its first file; visibility, readability, user and comment are kept in
// memory. The code error list checks that every KRL block (DEF, DEFFCT, DEFDAT, IF, FOR, WHILE, LOOP, REPEAT,
// SWITCH) is closed by its end keyword. The module list of an interpreter is its modules: .sub for the submit
// interpreter (0), .src for the robot interpreter (1).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace PrimaryInterOp.Cross3Krc
{
    internal static class ControllerModules
    {
        private static readonly Dictionary<string, (bool Visible, bool Readable, string User, string Comment)> Settings =
            new Dictionary<string, (bool Visible, bool Readable, string User, string Comment)>(StringComparer.OrdinalIgnoreCase);
        private static readonly Regex Parameter = new Regex(@"^&PARAM\s+(\S+)\s*=\s*(.*)$", RegexOptions.IgnoreCase);
        private static readonly Dictionary<string, string> Blocks = new Dictionary<string, string>
        {
            ["DEF"] = "END", ["DEFFCT"] = "ENDFCT", ["DEFDAT"] = "ENDDAT", ["IF"] = "ENDIF", ["FOR"] = "ENDFOR",
            ["WHILE"] = "ENDWHILE", ["LOOP"] = "ENDLOOP", ["REPEAT"] = "UNTIL", ["SWITCH"] = "ENDSWITCH"
        };

        /// <summary>The module's path without extension and its files, source first.</summary>
        public static (string Module, List<string> Files) Files(string fullName)
        {
            var local = ControllerFiles.Local(fullName);
            var module = ControllerFiles.ModuleExtensions.Contains(Path.GetExtension(local).ToLowerInvariant())
                ? Path.Combine(Path.GetDirectoryName(local), Path.GetFileNameWithoutExtension(local))
                : local;
            var files = ControllerFiles.Items(module).Where(File.Exists).ToList();
            return files.Count > 0 ? (module, files) : throw ControllerFiles.NotFound(fullName);
        }

        public static (bool Visible, bool Readable, string User, string Comment) GetSettings(string module)
        {
            lock (Settings)
            {
                return Settings.TryGetValue(module, out var settings) ? settings : (true, true, string.Empty, string.Empty);
            }
        }

        public static void SetSettings(string module, (bool Visible, bool Readable, string User, string Comment) settings)
        {
            lock (Settings)
            {
                Settings[module] = settings;
            }
        }

        public static List<(string Name, string Value)> Attributes(string fullName) =>
            File.ReadLines(AttributeFile(fullName)).Select(l => Parameter.Match(l.Trim())).Where(m => m.Success)
                .Select(m => (m.Groups[1].Value, m.Groups[2].Value.Trim())).ToList();

        public static void SetAttribute(string fullName, string name, string value)
        {
            var file = AttributeFile(fullName);
            var lines = File.ReadAllLines(file).ToList();
            int index = lines.FindIndex(l => Parameter.Match(l.Trim()) is var m && m.Success && string.Equals(m.Groups[1].Value, name, StringComparison.OrdinalIgnoreCase));
            var line = $"&PARAM {name} = {value}";
            if (index >= 0)
            {
                lines[index] = line;
            }
            else
            {
                lines.Insert(lines.TakeWhile(l => l.TrimStart().StartsWith("&")).Count(), line);
            }

            File.WriteAllText(file, string.Join("\r\n", lines) + "\r\n");
        }

        /// <summary>Each block keyword left open or end keyword without its block: file, line, column, number, text.</summary>
        public static List<(string File, int Line, int Column, int Number, string Message)> CodeErrors(IEnumerable<string> files)
        {
            var errors = new List<(string File, int Line, int Column, int Number, string Message)>();
            foreach (var file in files)
            {
                var open = new Stack<(string Keyword, int Line, int Column)>();
                var lines = File.ReadAllLines(file);
                for (int i = 0; i < lines.Length; i++)
                {
                    var code = Regex.Replace(lines[i], @";.*$", string.Empty);
                    var match = Regex.Match(code, @"^\s*(?:GLOBAL\s+)?([A-Za-z]+)");
                    if (!match.Success || code.TrimStart().StartsWith("&"))
                    {
                        continue;
                    }

                    var keyword = match.Groups[1].Value.ToUpperInvariant();
                    int column = match.Groups[1].Index + 1;
                    if (Blocks.ContainsKey(keyword))
                    {
                        open.Push((keyword, i + 1, column));
                    }
                    else if (Blocks.ContainsValue(keyword))
                    {
                        if (!open.Any(b => Blocks[b.Keyword] == keyword))
                        {
                            errors.Add((ControllerFiles.KrcName(file), i + 1, column, 2002, keyword + " without its block"));
                            continue;
                        }

                        for (var block = open.Pop(); Blocks[block.Keyword] != keyword; block = open.Pop())
                        {
                            errors.Add((ControllerFiles.KrcName(file), block.Line, block.Column, 2001, Blocks[block.Keyword] + " expected"));
                        }
                    }
                }

                errors.AddRange(open.Reverse().Select(b => (ControllerFiles.KrcName(file), b.Line, b.Column, 2001, Blocks[b.Keyword] + " expected")));
            }

            return errors;
        }

        private static string AttributeFile(string fullName)
        {
            var local = ControllerFiles.Local(fullName);
            return File.Exists(local) ? local : Files(fullName).Files[0];
        }
    }

    internal sealed class SyncModuleService : KrcService, ICKSyncModule
    {
        private const int SourceType = 1, DataSize = 2, SourceSize = 4, SonCounter = 8, Release = 16, Predefined = 32, OldParent = 64,
            Parent = 128, Visible = 256, Readable = 512, Errors = 1024, Changed = 2048, HasData = 4096, User = 8192, Comment = 16384,
            ItemState0 = 32768, ItemState1 = 65536;

        public SyncModuleService(string client) : base(client)
        {
        }

        public void GetProperties(string bstrFullName, int nMask, ref EKSourceType eSourceType, ref int nDataSize, ref int nSourceSize,
            ref int nSonCounter, ref int nRelease, ref bool bPredefined, ref bool bOldParent, ref bool bParent, ref bool bVisible,
            ref bool bReadable, ref bool bErrors, ref bool bChanged, ref bool bHasData, ref string bstrUser, ref string bstrComment,
            ref EKItemState eItemState0, ref EKItemState eItemState1)
        {
            var (module, files) = Sync(() => ControllerModules.Files(bstrFullName));
            var source = files.FirstOrDefault(f => !f.EndsWith(".dat", StringComparison.OrdinalIgnoreCase));
            var data = files.FirstOrDefault(f => f.EndsWith(".dat", StringComparison.OrdinalIgnoreCase));
            var settings = ControllerModules.GetSettings(module);
            if ((nMask & SourceType) != 0)
            {
                eSourceType = source == null ? EKSourceType.ek_SourceType_None
                    : source.EndsWith(".sub", StringComparison.OrdinalIgnoreCase) ? EKSourceType.ek_SourceType_Sub : EKSourceType.ek_SourceType_Src;
            }

            if ((nMask & DataSize) != 0) nDataSize = data == null ? 0 : (int)new FileInfo(data).Length;
            if ((nMask & SourceSize) != 0) nSourceSize = source == null ? 0 : (int)new FileInfo(source).Length;
            if ((nMask & SonCounter) != 0) nSonCounter = 0;
            if ((nMask & Release) != 0) nRelease = 0;
            if ((nMask & Predefined) != 0) bPredefined = false;
            if ((nMask & OldParent) != 0) bOldParent = false;
            if ((nMask & Parent) != 0) bParent = false;
            if ((nMask & Visible) != 0) bVisible = settings.Visible;
            if ((nMask & Readable) != 0) bReadable = settings.Readable;
            if ((nMask & Errors) != 0) bErrors = Sync(() => ControllerModules.CodeErrors(files).Count > 0);
            if ((nMask & Changed) != 0) bChanged = false;
            if ((nMask & HasData) != 0) bHasData = data != null;
            if ((nMask & User) != 0) bstrUser = settings.User;
            if ((nMask & Comment) != 0) bstrComment = settings.Comment;
            if ((nMask & ItemState0) != 0) eItemState0 = EKItemState.ek_ItemState_Free;
            if ((nMask & ItemState1) != 0) eItemState1 = EKItemState.ek_ItemState_Free;
        }

        public string GetUserAttribute(string bstrFullName, string bstrAttribute) => Sync(() =>
            ControllerModules.Attributes(bstrFullName).FirstOrDefault(a => string.Equals(a.Name, bstrAttribute, StringComparison.OrdinalIgnoreCase)).Value
            ?? throw new ControllerError("KrcFileLib", "AttributeUnknown", 11, bstrFullName, bstrAttribute));

        public object ModuleDependenciesList(Enum eInterpreter) => Sync(() =>
        {
            int interpreter = Convert.ToInt32(eInterpreter);
            var extensions = interpreter == 0 ? new[] { ".sub" } : interpreter == 1 ? new[] { ".src" } : new[] { ".sub", ".src" };
            return Directory.Exists(ControllerFiles.Root)
                ? Directory.EnumerateFiles(ControllerFiles.Root, "*", SearchOption.AllDirectories)
                           .Where(f => extensions.Contains(Path.GetExtension(f).ToLowerInvariant()))
                           .Select(f => ControllerFiles.KrcName(Path.Combine(Path.GetDirectoryName(f), Path.GetFileNameWithoutExtension(f))))
                           .OrderBy(n => n, StringComparer.OrdinalIgnoreCase)
                           .ToArray()
                : Array.Empty<string>();
        });

        public void SetProperties(string bstrFullName, int nMask, bool bVisible, bool bReadable, string bstrUser, string bstrComment) => Sync(() =>
        {
            var module = ControllerModules.Files(bstrFullName).Module;
            var settings = ControllerModules.GetSettings(module);
            ControllerModules.SetSettings(module, (
                (nMask & Visible) != 0 ? bVisible : settings.Visible,
                (nMask & Readable) != 0 ? bReadable : settings.Readable,
                (nMask & User) != 0 ? bstrUser : settings.User,
                (nMask & Comment) != 0 ? bstrComment : settings.Comment));
        });

        public void SetUserAttribute(string bstrFullName, string bstrAttribute, string bstrValue) =>
            Sync(() => ControllerModules.SetAttribute(bstrFullName, bstrAttribute, bstrValue));

        public void UserAttributesList(string bstrFullName, ref object varNames, ref object varValues)
        {
            var attributes = Sync(() => ControllerModules.Attributes(bstrFullName));
            varNames = attributes.Select(a => a.Name).ToArray();
            varValues = attributes.Select(a => a.Value).ToArray();
        }
    }

    internal sealed class AsyncModuleService : KrcService, ICKAsyncModule
    {
        private readonly SyncModuleService modules;

        public AsyncModuleService(string client) : base(client)
        {
            modules = new SyncModuleService(client);
        }

        public void GetProperties(ICKCallbackModule pCallback, int nJobId, string bstrFullName, int nMask) =>
            Async(pCallback, nJobId, () =>
            {
                EKSourceType sourceType = EKSourceType.ek_SourceType_None;
                EKItemState state0 = 0, state1 = 0;
                int dataSize = 0, sourceSize = 0, sonCounter = 0, release = 0;
                bool predefined = false, oldParent = false, parent = false, visible = false, readable = false, errors = false, changed = false, hasData = false;
                string user = string.Empty, comment = string.Empty;
                modules.GetProperties(bstrFullName, nMask, ref sourceType, ref dataSize, ref sourceSize, ref sonCounter, ref release, ref predefined,
                    ref oldParent, ref parent, ref visible, ref readable, ref errors, ref changed, ref hasData, ref user, ref comment, ref state0, ref state1);
                pCallback.OnGetProperties(nJobId, sourceType, dataSize, sourceSize, sonCounter, release, predefined, oldParent, parent, visible,
                    readable, errors, changed, hasData, user, comment, state0, state1);
            });

        public void GetUserAttribute(ICKCallbackModule pCallback, int nJobId, string bstrFullName, string bstrAttribute) =>
            Async(pCallback, nJobId, () => pCallback.OnGetUserAttribute(nJobId, modules.GetUserAttribute(bstrFullName, bstrAttribute)));

        public void ModuleDependenciesList(ICKCallbackModule pCallback, int nJobId, Enum eInterpreter) =>
            Async(pCallback, nJobId, () => pCallback.OnModuleDependenciesList(nJobId, modules.ModuleDependenciesList(eInterpreter)));

        public void SetProperties(ICKCallbackModule pCallback, int nJobId, string bstrFullName, int nMask, bool bVisible, bool bReadable,
            string bstrUser, string bstrComment) =>
            Async(pCallback, nJobId, () =>
            {
                modules.SetProperties(bstrFullName, nMask, bVisible, bReadable, bstrUser, bstrComment);
                pCallback.OnSetProperties(nJobId);
            });

        public void SetUserAttribute(ICKCallbackModule pCallback, int nJobId, string bstrFullName, string bstrAttribute, string bstrValue) =>
            Async(pCallback, nJobId, () =>
            {
                modules.SetUserAttribute(bstrFullName, bstrAttribute, bstrValue);
                pCallback.OnSetUserAttribute(nJobId);
            });

        public void UserAttributesList(ICKCallbackModule pCallback, int nJobId, string bstrFullName) =>
            Async(pCallback, nJobId, () =>
            {
                object names = null, values = null;
                modules.UserAttributesList(bstrFullName, ref names, ref values);
                pCallback.OnUserAttributesList(nJobId, names, values);
            });
    }

    internal sealed class SyncCodeErrorService : KrcService, ICKSyncCodeError
    {
        public SyncCodeErrorService(string client) : base(client)
        {
        }

        public void List(string bstrFullName, ref object varInfos, ref object varLines, ref object varColumns, ref object varNumbers,
            ref object varMessages)
        {
            var errors = Sync(() => ControllerModules.CodeErrors(ControllerModules.Files(bstrFullName).Files));
            varInfos = errors.Select(e => e.File).ToArray();
            varLines = errors.Select(e => e.Line).ToArray();
            varColumns = errors.Select(e => e.Column).ToArray();
            varNumbers = errors.Select(e => e.Number).ToArray();
            varMessages = errors.Select(e => e.Message).ToArray();
        }
    }
}
