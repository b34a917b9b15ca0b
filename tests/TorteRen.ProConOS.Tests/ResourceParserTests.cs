/*
 * Builds a nested project archive in memory and checks what ResourceParser takes from it. The
 * inner zip holds the bare POE/ directory entry, the program folder POE/MainPrg/ with a subfolder,
 * a source file under POE/Other/ that has no directory entry of its own, and the task file
 * Fast.SET. That zip is stored uncompressed as "project.zip" inside an outer archive. The parser
 * must report MainPrg as the only program, skipping both Sub and Other, and Fast as the only task.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using TorteRen.ProConOS.Configuration;
using Xunit;

namespace TorteRen.ProConOS.Tests
{
    public sealed class ResourceParserTests
    {
        /// A project archive holding the bare POE/ directory, a folder below a program's folder, and a program whose
        /// source lists external variables but that has no directory entry of its own.
        [Fact]
        public void ProgramsAreTakenFromTheFoldersDirectlyBelowPoe_AndTheRestOfTheProjectIsParsed()
        {
            var project = new MemoryStream();
            // leaveOpen true keeps the stream usable, and disposing the archive writes its central
            // directory, so the zip is complete only after this block ends.
            using (var zip = new ZipArchive(project, ZipArchiveMode.Create, true))
            {
                foreach (var (name, text) in new[] { ("POE/", ""), ("POE/MainPrg/", ""), ("POE/MainPrg/Sub/", ""),
                             ("POE/Other/src.st1", "PROGRAM Other\nVAR_EXTERNAL\n    nCounter : DINT;\nEND_VAR\nEND_PROGRAM\n"),
                             ("C/Cfg/R/CPU_1/", ""), ("C/Cfg/R/CPU_1/Fast.SET", "TYPE CYCLIC\r\n") })
                {
                    using (var writer = new StreamWriter(zip.CreateEntry(name).Open()))
                    {
                        writer.Write(text);
                    }
                }
            }

            var archive = new MemoryStream();
            using (var zip = new ZipArchive(archive, ZipArchiveMode.Create, true))
            using (Stream entry = zip.CreateEntry("project.zip", CompressionLevel.NoCompression).Open())
            {
                // WriteTo copies the whole buffer whatever the current position is.
                project.WriteTo(entry);
            }

            // Rewinds the outer archive so the parser reads it from the start.
            archive.Position = 0;
            PlcResource resource = new ResourceParser().GetPlcResources(archive);

            Assert.Equal(new[] { "MainPrg" }, resource.Programs.Select(program => program.Name));
            Assert.Equal("Fast", resource.Tasks.Single().Name);
        }
    }
}
