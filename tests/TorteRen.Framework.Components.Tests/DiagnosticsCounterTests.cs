/*
 * Checks a diagnostics counter end to end without a server. A manager over a file-backed
 * persistence registers one operations counter, and the test counts through the counter's
 * interface. It reads the totals through the counter's object model by browse path, switches the
 * counter off through the same model, and reads the switch back from a second persistence built
 * over the same environment.
 */
using System.IO;
using System.IO.Abstractions;
using NormeTra.UaBase;
using NormeTra.UaServer;
using TorteRen.Core.Configuration;
using TorteRen.Core.Time;
using TorteRen.Framework.Components.DiagnosticsCounter;
using TorteRen.Framework.Diagnostic;
using TorteRen.Framework.SourceProfiles;
using Xunit;

namespace TorteRen.Framework.Components.Tests
{
    public class DiagnosticsCounterTests
    {
        [Fact]
        public void ACounter_CountsOperations_AndItsSwitchIsPersistedForTheNextStart()
        {
            string root = TelbeliaTestServer.NewRoot();
            try
            {
                FileSystem fileSystem = new FileSystem();
                TelbeliaEnvironment environment = new TelbeliaEnvironment(fileSystem, TelbeliaTestServer.Configuration(root));
                DiagnosticCounterPersistence persistence = new DiagnosticCounterPersistence(fileSystem, environment);
                DiagnosticsCountersManager manager = new DiagnosticsCountersManager(persistence, new DateTimeClock());

                ICounter[] counters = manager.RegisterCounter(SystemFileSourceProfile.Instance, "file access",
                    new IDiagnosticsCounterRepository.CounterDeclaration(IDiagnosticsCounterRepository.CounterType.AggregationNumberOfOperations, "Reads", "read calls"));
                // One declaration yields one counter, so Assert.Single fails if the manager
                // returns more or none, and the aggregation type must produce an
                // INumberOfOperationsCounter.
                INumberOfOperationsCounter reads = Assert.IsAssignableFrom<INumberOfOperationsCounter>(Assert.Single(counters));
                reads.Increment();
                reads.Increment(2);
                reads.IncrementError();

                BaseObjectModel model = (BaseObjectModel)reads;
                // Count is 4, not 3: Increment adds 1, Increment(2) adds 2, and IncrementError
                // adds 1 to Count as well as 1 to Error.
                Assert.Equal(4L, model.GetValue(null, Mapping("Value", "Count")).Value);
                Assert.Equal(1L, model.GetValue(null, Mapping("Value", "Error")).Value);
                Assert.Same(reads, manager.GetCounter(SystemFileSourceProfile.Instance, "Reads"));

                Assert.True(model.SetValue(null, Mapping("Enabled"), new DataValue(new Variant(false))));
                // Flush comes before the second persistence is built, so the switch is already in
                // the store that it reads.
                persistence.Flush();

                DiagnosticCounterPersistence restarted = new DiagnosticCounterPersistence(fileSystem, environment);
                Assert.False(restarted.GetCounter(SystemFileSourceProfile.Instance, "Reads", true).Enabled);
            }
            finally
            {
                // No server owns this root, so the test removes it itself, even when an assertion
                // fails.
                Directory.Delete(root, true);
            }
        }

        private static ModelMapping Mapping(params string[] browsePath)
        {
            return new ModelMapping { BrowsePath = System.Array.ConvertAll(browsePath, name => new QualifiedName(name)) };
        }
    }
}
