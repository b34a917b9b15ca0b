using System;
using System.IO;
using System.Text;
using System.Threading;
using NormeTra.UaBase;
using Xunit;
using Session = NormeTra.UaClient.Session;

namespace TorteRen.Framework.Components.Tests
{
    public class FileModelTests
    {
        private const string ManagementUri = "http://landalia.com/UA/Management/";

        [Fact]
        public void AClient_OpensReadsWritesAndClosesAFileOfTheFileProvider()
        {
            string root = TelbeliaTestServer.NewRoot();
            string folder = Directory.CreateDirectory(Path.Combine(root, "files")).FullName;
            File.WriteAllText(Path.Combine(folder, "Note.txt"), "hello");

            using (TelbeliaTestServer server = TelbeliaTestServer.Start(root, new RecordingErrorStateListener(),
                new TelbeliaTestServer.NodeManagerEntry(typeof(TelbeliaManagementNodeManager), TelbeliaTestServer.Config(ManagementUri),
                    (typeof(SystemFileProvider), TelbeliaTestServer.Config(ManagementUri, ("StartPath", folder), ("BrowseName", "Files"))))))
            {
                server.Grant("Objects\\/files.*$", "rwe");

                using (Session session = server.Connect())
                {
                    NodeId file = TelbeliaTestServer.Child(session, ObjectIds.ObjectsFolder, "files", "note.txt");

                    uint handle = TelbeliaTestServer.Call(session, file, "Open", new Variant((byte)1))[0].ToUInt32();
                    byte[] read = (byte[])TelbeliaTestServer.Call(session, file, "Read", new Variant(handle), new Variant(100))[0].Value;
                    TelbeliaTestServer.Call(session, file, "Close", new Variant(handle));
                    Assert.Equal("hello", Encoding.UTF8.GetString(read));

                    handle = TelbeliaTestServer.Call(session, file, "Open", new Variant((byte)(2 | 4)))[0].ToUInt32();
                    TelbeliaTestServer.Call(session, file, "Write", new Variant(handle), new Variant(Encoding.UTF8.GetBytes("written")));
                    TelbeliaTestServer.Call(session, file, "Close", new Variant(handle));
                    Assert.Equal("written", File.ReadAllText(Path.Combine(folder, "Note.txt")));

                    session.Disconnect();
                }
            }
        }

        [Fact]
        public void AFileDeletedAndWrittenAgain_ShowsItsSizeAgain()
        {
            string root = TelbeliaTestServer.NewRoot();
            string folder = Directory.CreateDirectory(Path.Combine(root, "files")).FullName;
            string note = Path.Combine(folder, "Note.txt");
            File.WriteAllText(note, "hello");

            // The change delay keeps the node while the file is briefly gone.
            using (TelbeliaTestServer server = TelbeliaTestServer.Start(root, new RecordingErrorStateListener(),
                new TelbeliaTestServer.NodeManagerEntry(typeof(TelbeliaManagementNodeManager), TelbeliaTestServer.Config(ManagementUri),
                    (typeof(SystemFileProvider), TelbeliaTestServer.Config(ManagementUri, ("StartPath", folder), ("BrowseName", "Files"), ("ChangeDelay", "00:10:00"))))))
            {
                server.Grant("Objects\\/files.*$", "rwe");

                using (Session session = server.Connect())
                {
                    NodeId size = TelbeliaTestServer.Child(session, ObjectIds.ObjectsFolder, "files", "note.txt", "Size");
                    Assert.Equal(5UL, TelbeliaTestServer.Read(session, size).Value);

                    File.Delete(note);
                    Thread.Sleep(600);
                    TelbeliaTestServer.Read(session, size);
                    Thread.Sleep(600);
                    Assert.False(StatusCode.IsGood(TelbeliaTestServer.Read(session, size).StatusCode));

                    File.WriteAllText(note, "hello again");
                    Thread.Sleep(600);
                    Assert.Equal(11UL, TelbeliaTestServer.Read(session, size).Value);
                    session.Disconnect();
                }
            }
        }

        [Fact]
        public void AFileGoneBeforeItsChangeIsHandled_IsSkipped_AndTheServerShowsTheFileItWasMovedTo()
        {
            string root = TelbeliaTestServer.NewRoot();
            string folder = Directory.CreateDirectory(Path.Combine(root, "files")).FullName;

            using (TelbeliaTestServer server = TelbeliaTestServer.Start(root, new RecordingErrorStateListener(),
                new TelbeliaTestServer.NodeManagerEntry(typeof(TelbeliaManagementNodeManager), TelbeliaTestServer.Config(ManagementUri),
                    (typeof(SystemFileProvider), TelbeliaTestServer.Config(ManagementUri, ("StartPath", folder), ("BrowseName", "Files"))))))
            {
                server.Grant("Objects\\/files.*$", "rwe");

                using (Session session = server.Connect())
                {
                    // The watcher starts on a scheduler after the server's start: a probe file written again until it
                    // shows tells that it watches.
                    string probe = Path.Combine(folder, "Probe.txt");
                    Assert.True(SpinWait.SpinUntil(() =>
                    {
                        File.Delete(probe);
                        File.WriteAllText(probe, string.Empty);
                        Thread.Sleep(1000);
                        return TelbeliaTestServer.Child(session, ObjectIds.ObjectsFolder, "files", "probe.txt") != null;
                    }, TimeSpan.FromSeconds(20)));
                    // Created and moved at once: the change of Created.txt is handled when the file is gone.
                    File.WriteAllText(Path.Combine(folder, "Created.txt"), "hello");
                    File.Move(Path.Combine(folder, "Created.txt"), Path.Combine(folder, "Moved.txt"));
                    Assert.True(SpinWait.SpinUntil(() => TelbeliaTestServer.Child(session, ObjectIds.ObjectsFolder, "files", "moved.txt") != null, TimeSpan.FromSeconds(10)));
                    session.Disconnect();
                }
            }
        }
    }
}
