// Stand-in for the robot controller's COM server (PrimaryInterOp.Cross3Krc): the KRL variables of the simulated
// controller, held in memory as KRL literals ("TRUE", "42", "#T1", "\"text\"", "{X 1.0, Y 2.0}"). A variable
// exists once it has been set or declared with a value (below); names are case-insensitive, array elements are
// variables of their own ("ARR[1,2]") and "ARR[]" reads (and writes) the elements of a one-dimensional array in
// order (a CHAR array is one string), a member of a structure value is read and written by its path ("$POS.X"), and
// setting a structure merges the given members into the stored ones. Module-local variables are kept per module as
// the caller names it: "/R1/NAME" for a data list below R1, "/NAME" elsewhere. $ROB_TIMER counts milliseconds. Like
// a controller booting, it starts from the declarations with a value ("DECL INT COUNT=3") and the initialisation
// lines ("ARR[1]=10", "TEXT[]="A"") in the data lists (*.dat) of its folder (see ControllerFiles): each is a variable
// of its data list, and also a global one when the list is a system or config data list ($MACHINE, $ROBCOR, $OPTION,
// $CUSTOM, $CONFIG) or the variable's declaration says GLOBAL. When the folder changes, the variables start anew from
// it. Setting $TRACE.MODE drives the controller's trace (see ControllerTrace). A variable declared REAL with a value
// keeps its type: a whole number written to it is kept as a REAL literal ("77" as "77.0").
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
        private static readonly HashSet<string> Reals = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private static readonly Stopwatch RobTimer = Stopwatch.StartNew();
        private static readonly Regex StructureType = new Regex(@"^\s*([A-Za-z_$][\w$]*)\s*:");
        private static readonly Regex Declaration = new Regex(
            @"^\s*(?:DECL\s+)?(?:GLOBAL\s+)?(?:DECL\s+)?(?:(?<type>[A-Za-z_$][\w$]*)\s+)?([A-Za-z_$][\w$]*(?:\[[^\]]*\])?)\s*=\s*(.+?)\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex GlobalDeclaration = new Regex(@"^\s*(?:DECL\s+)?GLOBAL\s+(?:DECL\s+)?[A-Za-z_$][\w$]*\s+([A-Za-z_$][\w$]*)", RegexOptions.IgnoreCase);
        private static readonly Regex ArrayElement = new Regex(@"^(.+)\[(\d+)\]$");
        private static readonly string[] GlobalLists = { "$MACHINE", "$ROBCOR", "$OPTION", "$CUSTOM", "$CONFIG" };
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
                if (parts.Length == 1 && !Values.ContainsKey(Key(path, parts)) && Elements(path, parts[0]) is { Count: > 0 } elements)
                {
                    return string.Join(" ", elements.Select(element => Values[element]));
                }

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
                if (parts.Length == 1 && Reals.Contains(key) && Regex.IsMatch(value, @"^\s*[+-]?\d+\s*$"))
                {
                    value = value.Trim() + ".0";
                }

                if (!Values.TryGetValue(key, out var current))
                {
                    if (stored < parts.Length)
                    {
                        throw Unknown(name);
                    }

                    if (Elements(path, parts[0]).Count == 0)
                    {
                        Values[key] = value.Trim();
                    }
                    else
                    {
                        // An array given as a whole sets its elements in order.
                        var literals = SplitTopLevel(value, ',').SelectMany(item => SplitTopLevel(item, ' ')).Where(item => item.Trim().Length > 0).ToList();
                        for (int index = 0; index < literals.Count; index++)
                        {
                            Values[Key(path, new[] { $"{parts[0].Substring(0, parts[0].Length - 2)}[{index + 1}]" })] = literals[index].Trim();
                        }
                    }
                }
                else
                {
                    Values[key] = Assign(current, parts.Skip(stored).ToArray(), value.Trim(), name);
                }
            }

            if (string.Equals(parts[0], "$TRACE", StringComparison.OrdinalIgnoreCase) && (parts.Length == 1 || string.Equals(parts[1], "MODE", StringComparison.OrdinalIgnoreCase)))
            {
                ControllerTrace.ModeSet();
            }
        }

        /// <summary>The keys of the elements 1, 2, ... of the one-dimensional array "NAME[]" up to the last one set.</summary>
        private static List<string> Elements(string path, string name)
        {
            var elements = new List<string>();
            if (!name.EndsWith("[]"))
            {
                return elements;
            }

            var prefix = Key(path, new[] { name.Substring(0, name.Length - 2) });
            int last = Values.Keys.Select(key => ArrayElement.Match(key)).Where(match => match.Success && string.Equals(match.Groups[1].Value, prefix, StringComparison.OrdinalIgnoreCase))
                .Select(match => int.Parse(match.Groups[2].Value)).DefaultIfEmpty(0).Max();
            for (int index = 1; index <= last; index++)
            {
                elements.Add(Key(path, new[] { $"{name.Substring(0, name.Length - 2)}[{index}]" }));
                if (!Values.ContainsKey(elements[index - 1]))
                {
                    throw Unknown(name);
                }
            }

            return elements;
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
            Reals.Clear();
            if (!Directory.Exists(root))
            {
                return;
            }

            var options = new EnumerationOptions { MatchCasing = MatchCasing.CaseInsensitive, RecurseSubdirectories = true };
            foreach (var file in Directory.EnumerateFiles(root, "*.dat", options))
            {
                var segments = ControllerFiles.Segments(ControllerFiles.KrcName(file));
                var module = Path.GetFileNameWithoutExtension(file);
                var path = (segments.Length > 1 && string.Equals(segments[0], "R1", StringComparison.OrdinalIgnoreCase) ? "/R1/" : "/") + module;
                bool global = GlobalLists.Contains(module, StringComparer.OrdinalIgnoreCase);
                var globals = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (var line in File.ReadLines(file).Select(line => Comment.Replace(line, string.Empty)))
                {
                    var globalDeclaration = GlobalDeclaration.Match(line);
                    if (globalDeclaration.Success)
                    {
                        globals.Add(globalDeclaration.Groups[1].Value);
                    }

                    var declaration = Declaration.Match(line);
                    if (!declaration.Success)
                    {
                        continue;
                    }

                    var name = new[] { Normalize(declaration.Groups[1].Value) };
                    Values[Key(path, name)] = declaration.Groups[2].Value;
                    if (global || globals.Contains(name[0].Split('[')[0]))
                    {
                        Values[Key(null, name)] = declaration.Groups[2].Value;
                    }

                    if (string.Equals(declaration.Groups["type"].Value, "REAL", StringComparison.OrdinalIgnoreCase))
                    {
                        Reals.Add(Key(path, name));
                        Reals.Add(Key(global || globals.Contains(name[0]) ? null : path, name));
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
