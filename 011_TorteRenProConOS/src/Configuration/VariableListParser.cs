/*
 * Builds ProConOS variable definitions from a comma-separated export that may be stored as plain
 * text or inside zip data. CreateVarListFromFile opens the file; CreateVarListFromStream runs
 * Decompress, which returns the text directly or locates zip data and reads its first entry.
 * Non-empty text goes to CreateVarList, and the result is cached in the static VarList. Each
 * line's dotted first column yields the group path, name and a batch index, and the address and
 * size columns fill a VarStatusList.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using TorteRen.Core.Trace;
using TorteRen.ProConOS.Serializer.FrameTypes;

namespace TorteRen.ProConOS.Configuration
{
    public static class VariableListParser
    {
        /// <summary>
        /// Divisor that splits long runs of variables in one group into GroupIndex batches.
        /// </summary>
        static readonly int BatchSize = 200;
        /// <summary>
        /// Set only by CreateVarListFromStream when the decompressed text is non-empty; otherwise
        /// it keeps its previous value.
        /// </summary>
        public static IList<ProConOsVariableDefinition> VarList { get; private set;}
        public static IList<ProConOsVariableDefinition> CreateVarList(string csv, bool oldMultiprog)
        {
            // i is the write position in varList and falls behind j once oversized entries are
            // skipped; groupIndex counts consecutive lines in the same group, and group holds the
            // previous line's group.
            var i = 0;
            var groupIndex = 0;
            var group = string.Empty;
            try
            {
                var lines = csv.Split(new[] { Environment.NewLine}, StringSplitOptions.RemoveEmptyEntries);
                // Only the first 500 lines are used when oldMultiprog is set, and the first 2000
                // otherwise; later lines are dropped.
                var length = oldMultiprog ? lines.Length > 500 ? 500 : lines.Length : lines.Length > 2000 ? 2000 : lines.Length; 
                var varList = new ProConOsVariableDefinition[length];
                for (var j = 0; j < length; j++)
                {
                    var line = lines[j];
                    ProConOsVariableDefinition variable = new ProConOsVariableDefinition();
                    var cols = line.Split(',');
                    variable.Name = variable.BrowseName = cols[0];
                    // A first column of "a.b.c" gives Group "a/b/" and Name "c"; a column with no
                    // non-empty parts keeps the raw Name and an empty Group.
                    var name = cols[0].Split(new[] {'.'}, StringSplitOptions.RemoveEmptyEntries);
                    if(name.Length > 0)
                    {
                        for (var k = 0; k < name.Length - 1; k++)
                        {
                            variable.Group += name[k] + "/";
                        }
                        // The run count is read before it is updated for this line: a count of 450
                        // gives 2, 201 gives 1, and any count up to 200 gives 0.
                        variable.GroupIndex = groupIndex > BatchSize ? groupIndex / BatchSize : 0;
                        groupIndex = group == variable.Group ? groupIndex + 1 : 0;
                        group = variable.Group;
                        variable.Name = name[name.Length - 1];
                        variable.BrowseName = variable.Name;
                    }
                    else
                    {
                        variable.Group = string.Empty;
                    }
                    variable.VarIecLocation = cols[1];
                    variable.DataType = cols[2];
                    variable.VarResource = cols[3];
                    variable.VarAddrEx = cols[4];
                    var addrEx = variable.VarAddrEx.Split(' ');
                    // An entry whose byte count in column 5 exceeds ushort.MaxValue is skipped,
                    // and the array shrinks by one so no empty slot is left at the end.
                    if (ushort.MaxValue < Convert.ToInt32(cols[5]))
                    {
                        Array.Resize(ref varList, varList.Length - 1);
                        continue;
                    }
                    // The first address token loses its first two characters before hex parsing.
                    // The second token is used as bitPos, and also as offset1 with 0 replaced by
                    // 1. The third token must be a single character.
                    variable.StatusList = new VarStatusList
                    {
                        opAddr = uint.Parse(addrEx[0].Substring(2), NumberStyles.HexNumber),
                        offset1 = Convert.ToUInt16(addrEx[1]) != 0 ? Convert.ToUInt16(addrEx[1]) : (ushort)1,
                        opID = Convert.ToChar(addrEx[2]),
                        noOfBytes = Convert.ToUInt16(cols[5]),
                        dataType = Convert.ToUInt16(cols[6]),
                        offset2 = (byte)Convert.ToUInt16(cols[12]),
                        bitPos = byte.Parse(addrEx[1])

                    };
                    variable.VarIsArray = Convert.ToUInt16(cols[7]) == 1;
                    variable.VarArrayElements = Convert.ToUInt16(cols[9]);
                    variable.VarsArrayDataType = cols[10];
                    varList[i++] = variable;
                }
                return varList;
            }
            catch (Exception e)
            {
                // Any failure, such as a missing column or a malformed number, discards the
                // partial list, and an empty list is returned below.
                LandaliaLogger.Error(e, "Error parsing ProConOS variables from " + csv);
            }
            return new List<ProConOsVariableDefinition>();
        }

        public static IList<ProConOsVariableDefinition> CreateVarListFromFile(IFileInfo csvPath, bool oldMultiprog)
        {
            // A missing file yields an empty list and leaves VarList untouched.
            if (!csvPath.Exists)
            {
                return new List<ProConOsVariableDefinition>();
            }
            using (var stream = csvPath.OpenRead())
            {
                return CreateVarListFromStream(stream, csvPath.FullName, oldMultiprog);
            }
        }

        public static IList<ProConOsVariableDefinition> CreateVarListFromStream(Stream fileStream, string path, bool oldMultiprog)
        {
            var decompressed = Decompress(fileStream, path);
            if (decompressed.Length < 1)
            {
                return new List<ProConOsVariableDefinition>();
            }
            VarList = CreateVarList(decompressed, oldMultiprog);
            return VarList;
        }

        private static string Decompress(Stream fileStream, string path)
        {
            var decompressed = string.Empty;
            var magic = new byte[4];
            var head = new byte[] { 80, 75, 3, 4 };

            // A seekable stream is required because the data is probed at fixed positions and then
            // rewound.
            if (!fileStream.CanSeek)
            {
                LandaliaLogger.Error("Error cant seek ProConOS opc file " + path);
                return decompressed;
            }

            // Compares the four bytes at offset 28 with head, then moves back to 28 so that a
            // match can be copied from there.
            fileStream.Seek(28, SeekOrigin.Begin);

            if (fileStream.Read(magic, 0, 4) < 4)
            {
                LandaliaLogger.Error("Error parsing ProConOS opc data " + path);
                return decompressed;
            }

            fileStream.Seek(-4, SeekOrigin.Current);

            // Without a match, the whole stream is read as UTF-8 text and left open for the scan
            // below; text containing "@GV." is returned as the plain export.
            if (!magic.SequenceEqual(head))
            {
                using (var reader = new StreamReader(fileStream, Encoding.UTF8, true, 1024, true))
                {
                    decompressed = reader.ReadToEnd();
                }

                if (decompressed.Contains("@GV."))
                {
                    return decompressed;
                }

                // Otherwise the stream is scanned from the start for head, stepping back three
                // bytes after each miss so each pass moves forward one byte. Running out of data
                // ends the scan.
                fileStream.Seek(0, SeekOrigin.Begin);

                while (true)
                {
                    if (fileStream.Read(magic, 0, 4) < 4)
                    {
                        LandaliaLogger.Error("Error parsing ProConOS opc data " + path + " is not a zip!");
                        return string.Empty;
                    }
                    if (magic.SequenceEqual(head))
                    {
                        fileStream.Seek(-4, SeekOrigin.Current);
                        break;
                    }

                    fileStream.Seek(-3, SeekOrigin.Current);
                }
            }

            // create temp stream for unzipping data
            var tempStream = new MemoryStream();
            // Everything from the found position onward is copied into memory, and only the first
            // entry of that zip is read as text.
            fileStream.CopyTo(tempStream);

            using (var zip = new ZipFile(tempStream))
            using (var reader = new StreamReader(zip.GetInputStream(0)))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
