/*
 * Parses a variable name made of a base name, an optional bracketed index part and optional dotted
 * sub-element names, then rebuilds access strings from the parsed parts. Parse is the only way to
 * create an instance because the constructor is private. Parse runs one regex and copies its named
 * groups into the privately set properties, using GetIndex to turn the comma-separated index text
 * into numbers and a rank. GetIndexString and GetEmptyDimensionString render those back for the
 * instance methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace TorteRen.Core.String
{
	public class VariableName
	{
		/// <summary>
		/// The alternatives are tried in this order. First comes a bracket holding only commas,
		/// optionally followed by .RawValue. Next come dotted elements, where the last may end in
		/// empty brackets. Then a bracket of numbers each followed by a comma (an open index).
		/// Last, a bracket of one to three numbers followed by dotted elements. No form allows more
		/// than three dimensions.
		/// </summary>
		private static readonly Regex VarNameRegEx = new Regex(
			@"^ (?<varname> (?<baseName>[^.\[\], ]+)
(
	(
		(\[ (?<empty> (\s*,\s*){0,2}) \] (\.(?<isRaw>RawValue) )?)
		|
		(\.(?<elementName>[^.\[\], ]+))* (\.(?<stringElementName>[^.\[\], ]+\[\s*\]))? )
		|
		(\[ \s* (?<openIndex> (\d+ \s* , \s*){0,2}) \s* \] )
		|
		(\[ \s* (?<index> \d+ (\s*,\s*\d+){0,2}) \s* \]) ((\.(?<elementName>[^.\[\], ]+))* (\.(?<stringElementName>[^.\[\], ]+\[\s*\]))? )
	)? 
) $",
			RegexOptions.Compiled | RegexOptions.ExplicitCapture | RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace | RegexOptions.Singleline
		);

		private VariableName(string fullName)
		{
			this.FullName = fullName;
		}

		/// <summary>
		/// -1 marks a name without brackets, and GetEmptyDimensionString renders that as an empty
		/// string.
		/// </summary>
		public int ArrayRank { get; private set; } = -1;
		public string BaseName { get; private set; } = string.Empty;
		public string FullName { get; }
		public uint[] Index { get; private set; } = Array.Empty<uint>();
		public bool IsArray { get; private set; }
		public bool IsEmpty { get; private set; }
		public bool IsOpenArray { get; private set; }
		public bool IsRawValue { get; private set; }
		public string[] SubElements { get; private set; } = Array.Empty<string>();

		public static string GetIndexString(uint[] index, bool isOpen = false)
		{
			if (index.Length == 0)
			{
				return isOpen ? "[]" : string.Empty;
			}

			return !isOpen
				? "[" + string.Join(",", index) + "]"
				: "[" + string.Join(",", index.Select(u => u.ToString()).Concat(new[] { string.Empty })) + "]";
		}

		public static VariableName Parse(string fullName)
		{
			var result = new VariableName(fullName);
			var match = VarNameRegEx.Match(fullName);
			if (!match.Success)
			{
				throw new FormatException("The name " + fullName + " is not a valid variable name!");
			}

			result.BaseName = match.Groups["baseName"].Value;

			// Sub-elements come only from the dotted alternatives, and the single
			// stringElementName entry is appended after the elementName ones, as in the pattern.
			if (match.Groups["elementName"].Success || match.Groups["stringElementName"].Success)
			{
				var elementList = new List<string>();

				if (match.Groups["elementName"].Success)
				{
					elementList.AddRange(match.Groups["elementName"].Captures.Cast<Capture>().Select(element => element.Value));
					// LastOrDefault with this predicate is non-null exactly when any element
					// equals RawValue ignoring case, so "a.b.rawvalue" also sets IsRawValue.
					result.IsRawValue = elementList.LastOrDefault(s => s.Equals("RawValue", StringComparison.OrdinalIgnoreCase)) != null;
				}

				if (match.Groups["stringElementName"].Success)
				{
					elementList.AddRange(match.Groups["stringElementName"].Captures.Cast<Capture>().Select(element => element.Value));
				}

				result.SubElements = elementList.ToArray();
			}
			else
			{
				// Only the comma-only bracket form carries isRaw, e.g. "a[,].RawValue".
				result.IsRawValue = match.Groups["isRaw"].Success;
			}

			// The three bracket groups belong to different alternatives, so at most one of them
			// succeeds.
			if (match.Groups["index"].Success)
			{
				var group = match.Groups["index"];
				result.Index = GetIndex(group.Value, out var rank);
				result.ArrayRank = rank;
				result.IsArray = true;
			}
			else if (match.Groups["openIndex"].Success)
			{
				var group = match.Groups["openIndex"];
				result.Index = GetIndex(group.Value, out var rank);
				result.ArrayRank = rank;
				result.IsOpenArray = true;
				// An open index "3," splits into "3" and "", giving rank 2 and Index [3]. Rank is
				// 1 only when the group captured nothing.
				result.IsEmpty = rank == 1;
				result.IsArray = true;
			}
			else if (match.Groups["empty"].Success)
			{
				var group = match.Groups["empty"];
				// "" splits into one piece, giving rank 1, while "," gives rank 2. Index stays
				// empty.
				result.ArrayRank = group.Value.Split(',').Length;
				result.IsOpenArray = true;
				result.IsEmpty = true;
				result.IsArray = true;
			}

			return result;
		}

		public string GetBaseAccessName()
		{
			var result = new StringBuilder(this.BaseName);
			if (this.IsArray)
			{
				// Only the rank is used, so "a[2,3]" yields "a[,]".
				result.Append(this.GetEmptyDimensionString());
			}

			return result.ToString();
		}

		public string GetDimensionString()
		{
			if (!this.IsArray)
			{
				return "";
			}

			if (this.IsOpenArray || this.IsEmpty)
			{
				// Throws rather than render an index that lacks some dimensions.
				throw new InvalidOperationException("The dimension of the array " + this.FullName + "  is not fully specified!");
			}

			return GetIndexString(this.Index, false);
		}

		public string GetElementAccessName()
		{
			var result = new StringBuilder(this.BaseName);
			if (this.IsArray)
			{
				// Open names keep a trailing comma, e.g. Index [3] gives "a[3,]".
				result.Append(GetIndexString(this.Index, this.IsOpenArray));
			}

			if (this.SubElements.Any())
			{
				result.Append(".");
				result.Append(string.Join(".", this.SubElements));
			}

			return result.ToString();
		}

		private static string GetEmptyDimensionString(int rank)
		{
			// Ranks above three are built from commas, e.g. rank 4 gives "[,,,]".
			return rank < 1 ? string.Empty : rank == 1 ? "[]" : rank == 2 ? "[,]" : rank == 3 ? "[,,]" : "[" + new string(',', rank - 1) + "]";
		}

		private static uint[] GetIndex(string indexString, out int rank)
		{
			var indexArray = indexString.Split(',');
			rank = indexArray.Length;
			// A trailing empty piece from an open index counts toward rank but is left out of
			// Index. uint.Parse accepts the whitespace the regex allows around commas and throws
			// OverflowException for numbers above uint.MaxValue.
			var index = string.IsNullOrWhiteSpace(indexArray.Last()) ? new uint[indexArray.Length - 1] : new uint[indexArray.Length];
			for (var i = 0; i < index.Length; i++)
			{
				index[i] = uint.Parse(indexArray[i]);
			}

			return index;
		}

		private string GetEmptyDimensionString()
		{
			return GetEmptyDimensionString(this.ArrayRank);
		}
	}
}
