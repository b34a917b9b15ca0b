using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using TorteRen.Framework.Components.KSS.KrlVariables;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource.Variable;

namespace TorteRen.Framework.Components.KSS.Tests
{
    /// The robot controller's variables for these tests, where 009's COM reader and writer stand in the server: KRL
    /// literals by name ("$TRACE.MODE" for a member of a structure, which a read of "$TRACE" puts together),
    /// converted to and from OPC UA values by the part's IValueConverter as 009 does. Written values are recorded;
    /// Reacting lets a test play the controller's side (its trace task).
    internal sealed class ControllerStandIn : IVariableReader<KrlVariableSourceProfile>, IVariableWriter<KrlVariableSourceProfile>
    {
        private readonly IValueConverter<KrlVariableSourceProfile> converter;

        public ControllerStandIn(IValueConverter<KrlVariableSourceProfile> converter)
        {
            this.converter = converter;
        }

        public ConcurrentDictionary<string, string> Values { get; } = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public ConcurrentQueue<(string Name, string Value)> Written { get; } = new ConcurrentQueue<(string Name, string Value)>();

        public Action<ControllerStandIn, string, string> Reacting { get; set; }

        public KrlVariableSourceProfile Profile => KrlVariableSourceProfile.Instance;

        public string Read(string name)
        {
            name = Key(name);
            if (Values.TryGetValue(name, out string value))
            {
                return value;
            }

            string[] members = Values.Where(pair => pair.Key.StartsWith(name + ".", StringComparison.OrdinalIgnoreCase))
                .Select(pair => pair.Key.Substring(name.Length + 1) + " " + pair.Value).ToArray();
            return members.Length == 0 ? throw new KeyNotFoundException(name) : "{" + string.Join(", ", members) + "}";
        }

        public void Write(string name, string value)
        {
            Values[Key(name)] = value;
        }

        public Task<DataSourceValue> ReadAsync(ReadParameter readParameter)
        {
            IVariableInfo root = readParameter.VariableInfo.GetRootVariableInfo();
            return Task.FromResult(new DataSourceValue(readParameter.VariableInfo, converter.ConvertToDataValue(root, Read(root.BrowseName)), readParameter.CallerState));
        }

        public async Task<IEnumerable<DataSourceValue>> ReadAsync(IEnumerable<ReadParameter> readParameters, CancellationToken cancellationToken) =>
            await Task.WhenAll(readParameters.Select(ReadAsync));

        public IObservable<DataSourceValue> WatchChanges(IEnumerable<IVariableInfo> variableInfos) => Observable.Never<DataSourceValue>();

        public Task WriteAsync(WriteParameter writeParameter)
        {
            string name = writeParameter.ElementName ?? writeParameter.VariableInfo.GetRootVariableInfo().OriginalName;
            string value = converter.ConvertToString(writeParameter).First();
            Write(name, value);
            Written.Enqueue((Key(name), value));
            Reacting?.Invoke(this, Key(name), value);
            return Task.CompletedTask;
        }

        public Task WriteAsync(IEnumerable<WriteParameter> writeParameters) => Task.WhenAll(writeParameters.Select(WriteAsync));

        /// "$TRACE.NAME[]" and "$TRACE.Name" name one member.
        private static string Key(string name) => name.Replace("[]", string.Empty).ToUpperInvariant();
    }
}
