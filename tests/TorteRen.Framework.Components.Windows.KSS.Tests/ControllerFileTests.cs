/*
 * Each test gets its own root and server, since xUnit builds a new instance per test and Dispose
 * ends it. The root's R1 mirror holds a KRL module pair and a text file. The server uses the KRL
 * file source and a file provider rooted at the mirror path under the browse name Files. One test
 * browses the listed names and calls MoveOrCopy to copy a module one folder up, checking the copy
 * on disk and in the address space. The other writes through the controller file system and checks
 * the mirror.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NormeTra.UaBase;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Framework.Components.KSS;
using Xunit;
using Session = NormeTra.UaClient.Session;

namespace TorteRen.Framework.Components.Windows.KSS.Tests
{
    /// The controller's files (drive KRC:\) in the address space, listed by 007's KRL file provider over 009's COM
    /// file system, and a KRL module copied on the controller by the folder's MoveOrCopy method.
    public sealed class ControllerFileTests : IDisposable
    {
        private readonly string program;
        private readonly WindowsKssTestServer server;

        public ControllerFileTests()
        {
            string root = WindowsKssTestServer.NewRoot();
            // R1 itself is reached later as program/.., where Notes.txt and the copy live.
            program = WindowsKssTestServer.Folder(root, KnownFolder.KrcMirrorPath, "R1", "Program");
            File.WriteAllText(Path.Combine(program, "Cell.src"), "DEF Cell()\r\n  PTP HOME\r\nEND\r\n");
            File.WriteAllText(Path.Combine(program, "Cell.dat"), "DEFDAT Cell\r\nENDDAT\r\n");
            File.WriteAllText(Path.Combine(WindowsKssTestServer.Folder(root, KnownFolder.KrcMirrorPath, "R1"), "Notes.txt"), "hello");
            server = WindowsKssTestServer.Start(root, new[] { typeof(KrlFileSource) },
                (typeof(KrlFileProvider), WindowsKssTestServer.Config(WindowsKssTestServer.ManagementUri, ("StartPath", "$(KrcMirrorPath)"), ("BrowseName", "Files"))));
        }

        [Fact]
        public void TheControllerFiles_AreListed_AndAModuleIsCopiedOnTheController()
        {
            // Browse names come back lower-cased (files, r1, cell.src) although the folders and
            // files on disk are R1, Program, Cell.src.
            NodeId r1 = server.Child(ObjectIds.ObjectsFolder, "files", "r1");
            NodeId programFolder = server.Child(r1, "program");
            Assert.Equal(new[] { "notes.txt", "program" }, Names(r1));
            Assert.Equal(new[] { "cell.dat", "cell.src" }, Names(programFolder));

            using (Session session = server.Connect())
            {
                NodeId moveOrCopy = server.Child(programFolder, "MoveOrCopy");
                // Inputs are the node to copy, the target folder r1, true, and the new name
                // Copy.src.
                StatusCode status = session.Call(programFolder, moveOrCopy,
                    new List<Variant> { new Variant(server.Child(programFolder, "cell.src")), new Variant(r1), new Variant(true), new Variant("Copy.src") },
                    out List<StatusCode> inputErrors, out List<Variant> outputs);

                // inputErrors may be null; the failure message then lists no input errors.
                Assert.True(StatusCode.IsGood(status), status + " " + string.Join(", ", inputErrors ?? new List<StatusCode>()));
                session.Disconnect();
            }

            // The copy lands in R1 with exactly the text of Cell.src.
            Assert.Equal(File.ReadAllText(Path.Combine(program, "Cell.src")), File.ReadAllText(Path.Combine(program, "..", "Copy.src")));
            // The copy also appears as a browse name below r1.
            Assert.Contains("copy.src", Names(r1));
        }

        [Fact]
        public void WritingFewerBytesThanAControllerFileHolds_ReplacesItsWholeContents()
        {
            // Writes two bytes over a file that holds five, so a read of "hi" shows no old bytes
            // were left behind.
            server.Container.GetInstance<IKrcFileSystem>().File.WriteAllBytes(@"KRC:\R1\Notes.txt", new[] { (byte)'h', (byte)'i' });

            Assert.Equal("hi", File.ReadAllText(Path.Combine(program, "..", "Notes.txt")));
        }

        public void Dispose() => server.Dispose();

        /// The files and folders below a folder node.
        private string[] Names(NodeId folder) =>
            server.Browse(folder).Where(reference => reference.NodeClass == NodeClass.Object).Select(reference => reference.BrowseName.Name).OrderBy(name => name).ToArray();
    }
}
