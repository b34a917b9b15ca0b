/*
 * Integration tests for the controller's trace methods, called over a client session on a
 * KssTestServer whose controller variables live in ControllerStandIn. StartWithTraceEnded starts
 * the server with the KRL variable source and the trace provider, then seeds the trace variables
 * in their stopped state. Each test sets a Reacting callback that answers the provider's writes,
 * allows anonymous access under the device set, finds the Trace object below the controller node
 * and calls its methods by browse name. The first test checks the written variables and the zip of
 * trace files, and the second checks that a start the controller doesn't take is refused.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using NormeTra.UaBase;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Framework.Components.KSS.KrlVariables;
using Xunit;
using Session = NormeTra.UaClient.Session;

namespace TorteRen.Framework.Components.KSS.Tests
{
    /// <summary>
    /// Classes in the same xUnit collection run one after another, never in parallel with each
    /// other.
    /// </summary>
    [Collection("KRL model")]
    public class KrcTraceTests
    {
        [Fact]
        public void TheTraceStateMachine_StartsTheControllersTrace_AndZipsTheTraceFilesWhenTriggered()
        {
            string root = KssTestServer.NewRoot();
            KssTestServer.Folder(root, KnownFolder.KRL_VAR_MIRROR);
            string traces = KssTestServer.Folder(root, KnownFolder.PROD_TRACE);
            // Besides the configuration, the folder holds three files expected in the zip,
            // including weld_2.trc in lower case, plus WELD_1.log and OTHER_1.dat, which must stay
            // out of it.
            File.WriteAllText(Path.Combine(traces, "Axes.xml"), "<config/>");
            File.WriteAllText(Path.Combine(traces, "WELD_1.dat"), "header");
            File.WriteAllText(Path.Combine(traces, "WELD_1.r64"), "samples");
            File.WriteAllText(Path.Combine(traces, "weld_2.trc"), "channels");
            File.WriteAllText(Path.Combine(traces, "WELD_1.log"), "not part of the result");
            File.WriteAllText(Path.Combine(traces, "OTHER_1.dat"), "another trace");

            using (KssTestServer server = StartWithTraceEnded(root))
            {
                ControllerStandIn controller = server.Controller;
                // The controller's trace task: a started trace waits for its trigger, a triggered one writes its files.
                controller.Reacting = (self, name, value) =>
                {
                    if (name == "$TRACE.MODE")
                    {
                        // Worked answers: #T_START gives #T_WAIT, #T_TRIGGER gives #T_WRITING, and
                        // any other mode gives #T_END.
                        self.Write("$TRACE.STATE", value == "#T_START" ? "#T_WAIT" : value == "#T_TRIGGER" ? "#T_WRITING" : "#T_END");
                    }
                };

                // Without this, the anonymous session below could not reach the nodes under
                // Objects/DeviceSet whose paths match the pattern.
                server.AllowAnonymous("Objects\\/DeviceSet.*$");
                NodeId trace = server.Child(KrcController(server), "Trace");
                using (Session session = server.Connect())
                {
                    Call(session, trace, "Start", new Variant("WELD"), new Variant("Axes.xml"), new Variant(string.Empty));
                    // The order is part of the check: the configuration and name are written
                    // before the mode that starts the trace, and string values carry the quoting
                    // shown.
                    Assert.Equal(new[] { ("$TRACE.CONFIG", "\"Axes.xml'h0'\""), ("$TRACE.NAME", "\"WELD'h0'\""), ("$TRACE.MODE", "#T_START") }, controller.Written.ToArray());

                    Call(session, trace, "Trigger");
                    Assert.Equal(("$TRACE.MODE", "#T_TRIGGER"), controller.Written.Last());
                    session.Disconnect();
                }

                string result = Path.Combine(traces, "WELD_Result.zip");
                // The client gets no signal when the zip is written, so the test polls up to 100
                // times at 100 ms intervals, about 10 s in all.
                for (int attempt = 0; attempt < 100 && !File.Exists(result); attempt++)
                {
                    Thread.Sleep(100);
                }

                using (ZipArchive zip = ZipFile.OpenRead(result))
                {
                    // Ordinal sorting puts the upper-case WELD_1 names before weld_2.trc ('W'
                    // sorts before 'w'), whatever order the archive stores them in.
                    Assert.Equal(new[] { "WELD_1.dat", "WELD_1.r64", "weld_2.trc" }, zip.Entries.Select(entry => entry.FullName).OrderBy(name => name, StringComparer.Ordinal));
                }
            }
        }

        [Fact]
        public void TheTraceStateMachine_RefusesTheStart_WhenTheControllerStaysStopped()
        {
            string root = KssTestServer.NewRoot();
            KssTestServer.Folder(root, KnownFolder.KRL_VAR_MIRROR);
            File.WriteAllText(Path.Combine(KssTestServer.Folder(root, KnownFolder.PROD_TRACE), "Axes.xml"), "<config/>");

            using (KssTestServer server = StartWithTraceEnded(root))
            {
                ControllerStandIn controller = server.Controller;
                // The controller's trace task does not take the start: the mode stays T_STOP.
                controller.Reacting = (self, name, value) => self.Write("$TRACE.MODE", "#T_STOP");

                server.AllowAnonymous("Objects\\/DeviceSet.*$");
                NodeId trace = server.Child(KrcController(server), "Trace");
                using (Session session = server.Connect())
                {
                    // The refused start comes back as a bad status from the call, which CallStatus
                    // returns instead of asserting on it.
                    Assert.True(StatusCode.IsBad(CallStatus(session, trace, "Start", new Variant("WELD"), new Variant("Axes.xml"), new Variant(string.Empty))));
                    session.Disconnect();
                }
            }
        }

        /// <summary>
        /// Resolves the controller node's expanded id against the server's namespace table.
        /// </summary>
        internal static NodeId KrcController(KssTestServer server) =>
            Landalia.UaLandaliaRobotics.ObjectIds.DeviceSet_MotionDeviceSystem_Controllers_KRC.ToNodeId(server.Server.NamespaceUris);

        private static void Call(Session session, NodeId node, string method, params Variant[] inputs)
        {
            StatusCode status = CallStatus(session, node, method, inputs);
            Assert.True(StatusCode.IsGood(status), method + ": " + status);
        }

        private static StatusCode CallStatus(Session session, NodeId node, string method, params Variant[] inputs)
        {
            // Single fails the test if no reference, or more than one, has the method's browse
            // name.
            NodeId methodId = ExpandedNodeId.ToNodeId(session.Browse(node, out _).Single(reference => reference.BrowseName.Name == method).NodeId, session.NamespaceUris);
            // Per-argument errors and outputs are discarded; only the call's overall status is
            // returned.
            return session.Call(node, methodId, inputs.ToList(), out _, out List<Variant> _);
        }

        /// <summary>
        /// The seeded values give the provider an idle trace: empty name, configuration and folder,
        /// mode #T_STOP and state #T_END.
        /// </summary>
        private static KssTestServer StartWithTraceEnded(string root)
        {
            KssTestServer server = KssTestServer.Start(root, new[] { typeof(KrlVariableSource) }, (typeof(KrcTraceProvider), KssTestServer.Config()));
            server.Controller.Write("$TRACE.NAME", "\"\"");
            server.Controller.Write("$TRACE.CONFIG", "\"\"");
            server.Controller.Write("$TRACE.MODE", "#T_STOP");
            server.Controller.Write("$TRACE.STATE", "#T_END");
            server.Controller.Write("$TRACE_FOLDER[]", "\"\"");
            return server;
        }
    }
}
