// Stand-in for the robot controller's COM server (PrimaryInterOp.Cross3Krc): the KRL variables of the simulated
// controller, held in memory as KRL literals ("TRUE", "42", "#T1", "\"text\"", "{X 1.0, Y 2.0}"). A variable
// exists once it has been set or declared with a value (below); names are case-insensitive, array elements are
// variables of their own ("ARR[1,2]"), a member of a structure value is read and written by its path ("$POS.X"), and
// setting a structure merges the given members into the stored ones. Module-local variables are kept per data list
// path. $ROB_TIMER counts milliseconds. Like a controller booting, it starts from the declarations with a value
// ("DECL INT COUNT=3") in the data lists (*.dat) of its folder (see ControllerFiles): each is a variable of its data
// list, and also a global one when the list is $CONFIG.DAT or the declaration says GLOBAL. When the folder changes,
// the variables start anew from it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace PrimaryInterOp.Cross3Krc
{
    internal static class ControllerVariables
    {
        private static readonly Dictionary<string, string> Values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private static readonly Stopwatch RobTimer = Stopwatch.StartNew();
        private static readonly Regex StructureType = new Regex(@"^\s*([A-Za-z_$][\w$]*)\s*:");
        private static readonly Regex Declaration = new Regex(
            @"^\s*(?:DECL\s+)?(GLOBAL\s+)?(?:DECL\s+)?[A-Za-z_$][\w$]*\s+([A-Za-z_$][\w$]*(?:\[[^\]]*\])?)\s*=\s*(.+?)\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex Comment = new Regex(@";(?=(?:[^""]*""[^""]*"")*[^""]*$).*$");
        private static string loadedRoot;

        public static string Read(string path, string name)
        {
            var parts = SplitMembers(Normalize(name));
            if (path == null && parts.Length == 1 && string.Equals(parts[0], "$ROB_TIMER", StringComparison.OrdinalIgnoreCase))
            {
                return RobTimer.ElapsedMilliseconds.ToString();
            }

            lock (Values)
            {
                Load();
                for (int stored = parts.Length; stored > 0; stored--)
                {
                    if (Values.TryGetValue(Key(path, parts.Take(stored)), out var value))
                    {
                        foreach (var member in parts.Skip(stored))
                        {
                            value = Members(value, name)?.FirstOrDefault(m => string.Equals(m.Name, member, StringComparison.OrdinalIgnoreCase)).Value
                                ?? throw Unknown(name);
                        }

                        return value;
                    }
                }
            }

            throw Unknown(name);
        }

        public static void Write(string path, string name, string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                throw new ControllerError("KrcVarLib", "ValueMissing", 3, name);
            }

            var parts = SplitMembers(Normalize(name));
            lock (Values)
            {
                Load();
                int stored = parts.Length;
                while (stored > 1 && !Values.ContainsKey(Key(path, parts.Take(stored))))
                {
                    stored--;
                }

                var key = Key(path, parts.Take(stored));
                if (!Values.TryGetValue(key, out var current))
                {
                    if (stored < parts.Length)
                    {
                        throw Unknown(name);
                    }

                    Values[key] = value.Trim();
                    return;
                }

                Values[key] = Assign(current, parts.Skip(stored).ToArray(), value.Trim(), name);
            }
        }

        private static void Load()
        {
            var root = ControllerFiles.Root;
            if (root == loadedRoot)
            {
                return;
            }

            loadedRoot = root;
            Values.Clear();
            if (!Directory.Exists(root))
            {
                return;
            }

            var options = new EnumerationOptions { MatchCasing = MatchCasing.CaseInsensitive, RecurseSubdirectories = true };
            foreach (var file in Directory.EnumerateFiles(root, "*.dat", options))
            {
                var path = ControllerFiles.KrcName(file);
                bool config = string.Equals(Path.GetFileName(file), "$CONFIG.DAT", StringComparison.OrdinalIgnoreCase);
                foreach (var line in File.ReadLines(file))
                {
                    var declaration = Declaration.Match(Comment.Replace(line, string.Empty));
                    if (!declaration.Success)
                    {
                        continue;
                    }

                    var name = new[] { Normalize(declaration.Groups[2].Value) };
                    Values[Key(path, name)] = declaration.Groups[3].Value;
                    if (config || declaration.Groups[1].Success)
                    {
                        Values[Key(null, name)] = declaration.Groups[3].Value;
                    }
                }
            }
        }

        /// <summary>Gives the value with the member at memberPath replaced; structures take over the members given.</summary>
        private static string Assign(string current, string[] memberPath, string value, string name)
        {
            var members = Members(current, name);
            if (memberPath.Length == 0)
            {
                var given = Members(value, name);
                if (members == null || given == null)
                {
                    return value;
                }

                foreach (var member in given)
                {
                    Replace(members, member.Name, member.Value, name);
                }

                return Format(TypeOf(value) ?? TypeOf(current), members);
            }

            var old = members?.FirstOrDefault(m => string.Equals(m.Name, memberPath[0], StringComparison.OrdinalIgnoreCase)).Value
                ?? throw Unknown(name);
            Replace(members, memberPath[0], Assign(old, memberPath.Skip(1).ToArray(), value, name), name);
            return Format(TypeOf(current), members);
        }

        private static void Replace(List<(string Name, string Value)> members, string member, string value, string name)
        {
            int index = members.FindIndex(m => string.Equals(m.Name, member, StringComparison.OrdinalIgnoreCase));
            if (index < 0)
            {
                members.Add((member, value));
            }
            else
            {
                members[index] = (members[index].Name, value);
            }
        }

        /// <summary>The members of a structure literal "{[TYPE:] NAME value, ...}", or null when the value is no structure.</summary>
        private static List<(string Name, string Value)> Members(string value, string name)
        {
            value = value.Trim();
            if (!value.StartsWith("{") || !value.EndsWith("}"))
            {
                return null;
            }

            var inner = value.Substring(1, value.Length - 2);
            var type = StructureType.Match(inner);
            if (type.Success)
            {
                inner = inner.Substring(type.Length);
            }

            var members = new List<(string Name, string Value)>();
            foreach (var item in SplitTopLevel(inner, ','))
            {
                var text = item.Trim();
                if (text.Length == 0)
                {
                    continue;
                }

                int space = text.IndexOfAny(new[] { ' ', '\t' });
                if (space < 0)
                {
                    throw new ControllerError("KrcVarLib", "ValueSyntax", 4, name, value);
                }

                members.Add((text.Substring(0, space), text.Substring(space + 1).Trim()));
            }

            return members;
        }

        private static string TypeOf(string value)
        {
            value = value.Trim();
            var type = value.StartsWith("{") ? StructureType.Match(value.Substring(1)) : Match.Empty;
            return type.Success ? type.Groups[1].Value : null;
        }

        private static string Format(string type, List<(string Name, string Value)> members) =>
            "{" + (type == null ? string.Empty : type + ": ") + string.Join(", ", members.Select(m => m.Name + " " + m.Value)) + "}";

        /// <summary>Splits at separators outside braces, brackets and string literals.</summary>
        private static List<string> SplitTopLevel(string text, char separator)
        {
            var parts = new List<string>();
            var current = new StringBuilder();
            int depth = 0;
            bool quoted = false;
            foreach (char c in text)
            {
                if (c == '"')
                {
                    quoted = !quoted;
                }
                else if (!quoted && (c == '{' || c == '['))
                {
                    depth++;
                }
                else if (!quoted && (c == '}' || c == ']'))
                {
                    depth--;
                }
                else if (!quoted && depth == 0 && c == separator)
                {
                    parts.Add(current.ToString());
                    current.Clear();
                    continue;
                }

                current.Append(c);
            }

            parts.Add(current.ToString());
            return parts;
        }

        private static string[] SplitMembers(string name) => SplitTopLevel(name, '.').ToArray();

        private static string Normalize(string name)
        {
            var normalized = Regex.Replace(name ?? string.Empty, @"\s+", string.Empty);
            if (normalized.Length == 0)
            {
                throw new ControllerError("KrcVarLib", "NameMissing", 2);
            }

            return normalized;
        }

        private static string Key(string path, IEnumerable<string> parts) =>
            (path == null ? string.Empty : string.Join(@"\", ControllerFiles.Segments(path)) + "|") + string.Join(".", parts);

        private static ControllerError Unknown(string name) => new ControllerError("KrcVarLib", "VariableUnknown", 1, name);
    }
}
