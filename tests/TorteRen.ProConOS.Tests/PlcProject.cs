using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Microsoft.Extensions.Configuration;
using ProConOsPlc;
using TorteRen.Core.Configuration.PathMapping;

namespace TorteRen.ProConOS.Tests
{
    /// A data root with the ProConOS project files the source reads, and the settings that point the
    /// environment at it and the channel at the simulator on loopback.
    internal sealed class PlcProject : IDisposable
    {
        public string Root { get; } = Path.Combine(Path.GetTempPath(), "ProConOsTest-" + Guid.NewGuid().ToString("N"));

        public string ProConOsDirectory => Path.Combine(Root, "ProConOS");

        public IConfigurationRoot Configuration(int port)
        {
            return new ConfigurationBuilder()
                .AddInMemoryCollection(PathMapping.Default)
                .AddInMemoryCollection(new Dictionary<string, string>
                {
                    ["environmentParameter:SystemRootDirectory"] = Root,
                    ["proConOS:ip"] = "127.0.0.1",
                    ["proConOS:port"] = port.ToString()
                })
                .Build();
        }

        /// sr.zsv, the PLC's variable list: a 28-byte file header, then a zip archive whose entry holds one
        /// line per variable with name, IEC location, type, resource, "address bit-position kind", size,
        /// type code, array flag, ..., offset.
        public void WriteVariableList(Func<string, string> edit = null, string extraLine = null)
        {
            IEnumerable<string> lines = PlcSimulator.Variables.Select(v => Line(v.Name, v.Type, v.Address, v.Initial.Length))
                .Concat(extraLine == null ? Array.Empty<string>() : new[] { extraLine })
                .Select(edit ?? (line => line));
            Directory.CreateDirectory(ProConOsDirectory);
            File.WriteAllBytes(Path.Combine(ProConOsDirectory, "sr.zsv"),
                new byte[28].Concat(Zip(("sr.csv", string.Join(Environment.NewLine, lines) + Environment.NewLine))).ToArray());
        }

        /// coprj.zip, the PLC project: an archive whose first entry is the project archive, stored, with the
        /// program MainPrg under POE/ (it uses nCounter as an external variable), configuration Cfg and
        /// resource CPU_1 under C/ with the cyclic task Fast, and the root src.st1 naming the instance Main
        /// of MainPrg that Fast runs.
        public void WriteProjectArchive()
        {
            byte[] project = Zip(("POE/MainPrg/", null),
                ("POE/MainPrg/src.st1", "PROGRAM MainPrg\nVAR_EXTERNAL\n    nCounter : DINT;\nEND_VAR\nEND_PROGRAM\n"),
                ("C/Cfg/", null), ("C/Cfg/R/CPU_1/", null),
                ("C/Cfg/R/CPU_1/Fast.SET", "TYPE CYCLIC\r\nINTERVAL 10\r\nPRIORITY 2\r\nWATCHDOG 100\r\n"),
                ("src.st1", "C\\Cfg\\R\\CPU_1\\Fast\r\nMain 0 0 MainPrg IPC\r\n"));
            var archive = new MemoryStream();
            using (var zip = new ZipArchive(archive, ZipArchiveMode.Create, true))
            using (Stream entry = zip.CreateEntry("project.zip", CompressionLevel.NoCompression).Open())
            {
                entry.Write(project, 0, project.Length);
            }

            File.WriteAllBytes(Path.Combine(ProConOsDirectory, "coprj.zip"), archive.ToArray());
        }

        private static byte[] Zip(params (string Name, string Text)[] entries)
        {
            var archive = new MemoryStream();
            using (var zip = new ZipArchive(archive, ZipArchiveMode.Create, true))
            {
                foreach (var (name, text) in entries)
                {
                    using (var writer = new StreamWriter(zip.CreateEntry(name).Open()))
                    {
                        writer.Write(text);
                    }
                }
            }

            return archive.ToArray();
        }

        public static string Line(string name, string type, uint address, int size)
        {
            return $"{name},,{type},CPU_1,0x{address:X} 0 A,{size},0,0,0,0,,0,0";
        }

        public void Dispose()
        {
            if (Directory.Exists(Root))
            {
                Directory.Delete(Root, true);
            }
        }
    }
}
