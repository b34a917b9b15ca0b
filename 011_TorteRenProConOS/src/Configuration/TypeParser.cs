/*
 * Extracts PLC type definitions from a project archive. GetPlcTypes opens the outer zip, opens its
 * first entry as a nested zip, joins the text of every inner entry under DT/ that ends in .tyb,
 * and hands that text to ParseTypeDefinition. The parser uses one regex that matches either a
 * STRUCT block or a one-line ARRAY declaration. Arrays become PlcArrayType and structs become
 * PlcStructType, whose elements come from a second regex run on the struct body. The resulting
 * list is wrapped in a PlcTypeRepository, and no state is kept between calls.
 */
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using TorteRen.Core.Trace;
using System.IO.Abstractions;
using System.Text.RegularExpressions;

namespace TorteRen.ProConOS.Configuration
{
    public class TypeParser
    {
        /// <summary>
        /// Matches one "name : type ;" member inside a struct body; pattern whitespace is ignored,
        /// so only the \s tokens match spaces in the input.
        /// </summary>
        private static readonly Regex ElementDefinition = new Regex(@"
                                                      (?<elemenName>\w+)
                                                       \s*
                                                       :
                                                       \s*
                                                       (?<elemenType>\w+)
                                                       \s*
                                                       ;
                                ", RegexOptions.Compiled | RegexOptions.ExplicitCapture | RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace | RegexOptions.Multiline);

        /// <summary>
        /// Has two alternatives: a STRUCT block preceded by whitespace whose body is captured
        /// lazily up to the first END_STRUCT;, or an "ARRAY[start..end] OF element;" declaration. A
        /// match fills only the groups of the branch it took, which is how ParseTypeDefinition
        /// tells them apart.
        /// </summary>
        private static readonly Regex ProConOsStructTypes = new Regex(@"
                                        \s+
                                        (?<structname>\w+)
                                        \s*
                                        :
                                        \s*STRUCT
                                        \s*
                                        (?<struct>
                                            (\s|.)*?
                                        )END_STRUCT;
                                        |
                                        (?<array>

                                            (?<arrayname>
                                                 \w +
                                            )
                                            \s*
                                            :
                                            \s*
                                            ARRAY\[(?<arraystart>\d+)..(?<arrayend>\d+)]
                                            \s*
                                            OF
                                            \s
                                            (?<arrayelement>\w+)
                                            ;
                                        )
                                        ", RegexOptions.Compiled | RegexOptions.ExplicitCapture | RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace | RegexOptions.Multiline);

        public static IList<PlcType> ParseTypeDefinition(string configuration)
        {
            var types = new List<PlcType>();
            var matches = ProConOsStructTypes.Matches(configuration);

            foreach (Match match in matches)
            {
                // For a struct match this is the struct name; it is only read after array matches
                // have already continued.
                var temp = match.Groups["structname"].Value != "" ? match.Groups["structname"] : match.Groups["arrayname"];

                if (match.Groups["arrayname"].Value != "")
                {
                    // ArrayLength is end minus start, so ARRAY[1..10] OF INT gives ArrayLength 9
                    // and StartIndex 1.
                    var type = new PlcArrayType
                    {
                        Name = match.Groups["arrayname"].Value,
                        DataType = match.Groups["arrayelement"].Value,
                        ArrayLength = (int)(System.Convert.ToUInt32(match.Groups["arrayend"].Value) -
                             System.Convert.ToUInt32(match.Groups["arraystart"].Value)),
                        StartIndex = uint.Parse(match.Groups["arraystart"].Value)
                    };
                    types.Add(type);
                    continue;
                }

                var structType = new PlcStructType
                {
                    Name = temp.Value
                };

                // Each "name : type ;" found in the body becomes one PlcTypeElement in source
                // order; a body without such lines yields a struct with no elements.
                foreach (Capture capture in match.Groups["struct"].Captures)
                {
                    var elementMatches = ElementDefinition.Matches(capture.Value);
                    foreach (Match elementMatch in elementMatches)
                    {
                        structType.Elements.Add(new PlcTypeElement
                        {
                            Name = elementMatch.Groups["elemenName"].Value,
                            Type = elementMatch.Groups["elemenType"].Value
                        });
                    }
                }
                types.Add(structType);
            }
            return types;
        }
        public PlcTypeRepository GetPlcTypes(IFileInfo fileInfo)
        {
            // The stream can be disposed as soon as the call returns, because the Stream overload
            // reads everything it needs before returning.
            using (var stream = fileInfo.OpenRead())
            {
                return GetPlcTypes(stream);
            }
        }
        public PlcTypeRepository GetPlcTypes(Stream fileStream)
        {
            // The archive is nested: entry 0 of the outer zip is itself opened as a zip, and only
            // the entries of that inner zip are searched.
            using (var zip = new ZipFile(fileStream))
            using (var entryStream = new ZipFile(zip.GetInputStream(0)))
            {
                var configurationText = string.Empty;
                for (var i = 0; i < entryStream.Count; i++)
                {
                    // The entry's string form is compared against the DT/ prefix and the .tyb
                    // suffix, ignoring case.
                    if (entryStream[i].ToString().StartsWith("DT/", System.StringComparison.OrdinalIgnoreCase)
                        && entryStream[i].ToString().EndsWith(".tyb", System.StringComparison.OrdinalIgnoreCase))
                    {
                        using (var reader = new StreamReader(entryStream.GetInputStream(i)))
                        {
                            // Texts are concatenated in entry order with no separator; if no entry
                            // matches, the empty string parses to an empty repository.
                            configurationText += reader.ReadToEnd();
                        }
                    }
                }
                return new PlcTypeRepository(ParseTypeDefinition(configurationText));
            }
        }
    }
}
