using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Configuration;
using TorteRen.Core.Time;
using TorteRen.ProConOS.Channel;
using TorteRen.ProConOS.Configuration;
using TorteRen.ProConOS.Serializer;
using TorteRen.ProConOS.Serializer.FrameTypes;

namespace TorteRen.ProConOS.DataSource
{
    /// <summary>
    ///     Holds a cache of the ProConOS variables for faster variable reading.
    /// </summary>
    public sealed class ProConOSValueCache
    {
        /// <summary>
        ///     Defines system time.
        /// </summary>
        private readonly IClock clock;

        /// <summary>
        ///     List index for reading.
        /// </summary>
        private byte listId;

        /// <summary>
        ///     The synchronization object.
        /// </summary>
        private readonly object sync = new object();

        /// <summary>
        ///     The ProConOS value cache.
        /// </summary>
        public IDictionary<byte, CacheElement> Cache { get; } = new Dictionary<byte, CacheElement>();

        /// <summary>
        ///     Maps the configured variable names to a list id (which was returned when calling DefineVariables).
        /// </summary>
        public IDictionary<string, byte> Mapping { get; } = new Dictionary<string, byte>();

        /// <summary>
        ///     Creates a new instance of <see cref="ProConOSValueCache"/>.
        /// </summary>
        /// <param name="clock">Defines system time.</param>
        /// <param name="configuration">The "proConOS" section names the PLC's "ip" and "port".</param>
        public ProConOSValueCache(IClock clock, IConfigurationRoot configuration)
        {
            // The clock is only read by Refresh, which compares its UtcNow against each element's
            // LastRefresh.
            this.clock = clock;
            // Without a configured endpoint the cache talks to the PLC at 192.168.0.2:20547. The
            // channel is created here without connecting; Connect must be called before the first
            // list is defined.
            Channel = new Channel.Channel(configuration["proConOS:ip"] ?? "192.168.0.2", int.Parse(configuration["proConOS:port"] ?? "20547"));
        }

        /// <summary>
        ///     The channel to ProConOS.
        /// </summary>
        public IProConOsChannel Channel { get; }

        /// <summary>
        ///     Current state Extend.
        /// </summary>
        public string PlcStateExtended { get; set; }

        /// <summary>
        ///     Connects to ProConOS.
        /// </summary>
        public void Connect()
        {
            // Connecting twice is left to the channel; this wrapper adds no state of its own.
            Channel?.Connect();
        }

        /// <summary>
        ///  Defines a variable list in ProConOS and adds it to the cache.
        /// </summary>
        /// <param name="variableDefinitions">Die Variablen</param>
        /// <param name="group">die Datengruppe</param>
        /// <param name="groupIndex">Zähler von 0 Index</param>
        /// <returns>The list id.</returns>
        public byte CreateList(IList<ProConOsVariableDefinition> variableDefinitions, string group, int groupIndex)
        {

            // The id is taken from DefineVariables rather than from listId, so the mapping and
            // cache keys follow whatever the channel actually assigned.
            byte id;

            // The counter, the channel call and both dictionaries change together under one lock
            // so that concurrent callers never share a list id or see a half-filled entry.
            lock (sync)
            {

                // don't use 0xff (255) as list id => will be removed by filter (reserved operation)
                if (listId == 253)
                {
                    // The pre-increment below turns this into 1, so ids cycle through 1..253 and
                    // neither 0, 254 nor 255 is handed out; after the wrap an old id is
                    // overwritten in Cache.
                    listId = 0;
                }

                // Increment happens before the call, so the first list after construction or Reset
                // gets id 1.
                id = Channel.DefineVariables(variableDefinitions, ++listId);

                // The key is the group name followed by its index, e.g. group "Data" with index 3
                // becomes "Data3"; ReadIntern must build the same string from the address
                // segments.
                group += groupIndex.ToString();

                // map variables to the list id (returned from call of DefineVariables).
                Mapping[group] = id;


                // fill the cache to reduce the number of reads.
                Cache[id] = new CacheElement
                {
                    Definitions = variableDefinitions,
                    Offsets = CalculateOffsets(variableDefinitions)
                };
            }

            // Returned outside the lock; the id is a value copy and stays valid even if a later
            // call reuses the counter.
            return id;
        }

        /// <summary>
        ///     Gets the 'IEC Location' by given variable Id.
        /// </summary>
        /// <param name="element">The cached element.</param>
        /// <param name="variableId">Identifier for the variable.</param>
        /// <returns>The IEC location or null.</returns>
        public string GetIECLocation(CacheElement element, string variableId)
        {
            // Returns null when the element has no definitions or no definition has this exact,
            // case-sensitive name.
            return element.Definitions
                ?.Select((definition, i) => new { definition, index = i })
                .FirstOrDefault(arg => arg.definition.Name == variableId)?.definition.VarIecLocation;
        }

        /// <summary>
        ///     Gets last error string sent by ProConOS.
        /// </summary>
        public string GetLastError()
        {
            // Not locked, unlike GetState, so it may run while another thread is using the
            // channel.
            return Channel.GetLastError();
        }

        /// <summary>
        /// Locked so the state query does not interleave with a list definition, refresh or write
        /// on the same channel.
        /// </summary>
        public string GetState()
        {
            string state;
            lock (sync)
            {
                state = Channel.GetState().ToString();
            }

            return state;
        }
        /// <summary>
        /// Same locking as GetState, for the extended state.
        /// </summary>
        public string GetStateExtend()
        {
            string state;
            lock (sync)
            {
                state = Channel.GetStateExtended().ToString();
            }

            return state;
        }

        /// <summary>
        ///     Gets the raw ByteValue of the given DataNodeId
        /// </summary>
        /// <param name="element">The cached element.</param>
        /// <param name="variableId">Identifier for the variable.</param>
        public static byte[] GetValue(CacheElement element, string variableId)
        {
            // Lookup is by exact name, and the position found indexes Offsets, which was built in
            // the same order as Definitions.
            var varableDefinition = element.Definitions?.Select((definition, i) => new { definition, index = i })
                .FirstOrDefault(arg => arg.definition.Name == variableId);

            // Unknown name yields null, which the reader reports as BadNotReadable.
            if (varableDefinition == null) { return null; }

            // An element that was never refreshed has no Values yet, so no offset can be applied.
            if (element.Values == null || element.Values.Length == 0) { return null; }

            var definition = varableDefinition.definition;
            var index = varableDefinition.index;

            // Offsets already include the 4-byte list header, so the first variable starts at
            // Values[4].
            var startIndex = element.Offsets[index];

            // check whether value array contains all bytes
            if (element.Values.Length < startIndex + definition.StatusList.noOfBytes)
            {
                // A reply shorter than the configured layout gives null instead of letting
                // BlockCopy throw.
                return null;
            }

            // Returns a fresh copy, so callers may keep or modify it without touching the cached
            // buffer.
            var varValue = new byte[definition.StatusList.noOfBytes];

            // copy from position.
            Buffer.BlockCopy(element.Values, startIndex, varValue, 0, varValue.Length);
            // Example: offsets {4, 6} and sizes {2, 4} need at least 10 bytes; the second variable
            // is Values[6..9].
            return varValue;
        }

        /// <summary>
        ///     Re-connects to ProConOS.
        /// </summary>
        public void Reconnect()
        {
            // Not locked, so a reconnect can overlap an ongoing read on the channel.
            Channel.Reconnect();
        }

        /// <summary>
        ///     Reads the value array of the given list id if required.
        /// </summary>
        /// <param name="id">List Id.</param>
        /// <returns>New cache element.</returns>
        public CacheElement Refresh(byte id)
        {
            // Reading and storing the element happen under one lock so two readers of the same
            // list do not both hit the channel.
            lock (sync)
            {
                // CacheElement is a struct, so this is a copy; changes below only reach the cache
                // through the assignment at the end.
                CacheElement element = default(CacheElement);

                // check whether values needs a refresh.
                if (Cache != null && Cache.TryGetValue(id, out element) && element.Definitions != null &&
                    clock.UtcNow - element.LastRefresh < TimeSpan.FromMilliseconds(10))
                {
                    // Values fetched less than 10 ms ago are reused, so a burst of reads on one
                    // list causes one channel request.
                    return element;
                }

                // early exit.
                if (Cache == null || Cache.Count == 0)
                {
                    // With no lists defined the default element is returned and its null Values
                    // make the caller report BadNotReadable.
                    return element;
                }

                // An id missing from the cache, such as 0 from a failed mapping lookup, still
                // reaches the channel but with null Definitions and Offsets.
                element.Values = Channel?.GetVarValues(id);
                //Tryfix
                if (element.Values != null && element.Values.Length == 0)
                {
                    // One immediate retry when the channel returned an empty array.
                    element.Values = Channel?.GetVarValues(id);
                }

                //Hardfix
                if (element.Values!=null && element.Values.Length == 0)
                {
                    // Still empty: wait one second while holding the lock, which also delays every
                    // other caller of this cache.
                    System.Threading.Thread.Sleep(1000);
                    // The empty element is returned without being stored, so the previous cache
                    // entry and its timestamp remain.
                    return new CacheElement();
                }

                // The first bytes of the reply are the list header, matching the 4 bytes skipped
                // by CalculateOffsets.
                element.ListHead = ByteSerializer.DeserializeMsg<ListHead>(element.Values);
                // LastRefresh is set only after a non-empty reply, so failures are retried on the
                // next read.
                element.LastRefresh = clock.UtcNow;


                if (Cache != null)
                {
                    // Writes the updated copy back, since the struct returned by TryGetValue is
                    // not a reference into the dictionary.
                    Cache[id] = element;
                }

                return element;
            }
        }

        /// <summary>
        /// Resets the cache and clears all dictionaries.
        /// </summary>
        public void Reset()
        {
            // After Reset every group must be redefined through CreateList before reads succeed;
            // ids start again at 1.
            lock (sync)
            {
                // reset id's
                listId = 0;

                // clear all mappings.
                Mapping.Clear();

                // clear all cache elements.
                Cache.Clear();
            }
        }

        /// <summary>
        ///     Writes the variable.
        /// </summary>
        /// <param name="var">The variable.</param>
        /// <param name="data">The data.</param>
        /// <param name="position">The position.</param>
        /// <returns>True if the write succeeded.</returns>
        public bool WriteValue(ProConOsVariableDefinition var, byte[] data, uint position)
        {
            // Writes share the lock with refreshes so a write never interleaves with a read on the
            // channel.
            lock (sync)
            {
                // The position is passed through unchanged to the channel.
                return Channel.WriteVariable(var, data, position);
            }
        }

        /// <summary>
        ///     Calculate offsets.
        /// </summary>
        /// <param name="variableDefinitions">The variable definitions.</param>
        /// <returns>The start index of each variable.</returns>
        private int[] CalculateOffsets(IList<ProConOsVariableDefinition> variableDefinitions)
        {
            // +4 Byte because ListHeader has 4 Bytes
            var offset = 4;
            // One start index per definition in list order; an empty list gives an empty array.
            var startIndex = new int[variableDefinitions.Count];
            // Example: sizes 2, 4, 1 give offsets 4, 6, 10.
            for (var i = 0; i < variableDefinitions.Count; i++)
            {
                // Each variable starts where the previous one ended, with no padding between them.
                startIndex[i] = offset;
                offset += variableDefinitions[i].StatusList.noOfBytes;
            }

            return startIndex;
        }

        /// <summary>
        ///     The cache element.
        /// </summary>
        public struct CacheElement
        {
            /// <summary>
            ///     The variable definitions.
            /// </summary>
            public IList<ProConOsVariableDefinition> Definitions;

            /// <summary>
            ///     The last cache refresh.
            /// </summary>
            public DateTime LastRefresh;

            /// <summary>
            ///     The list header.
            /// </summary>
            public ListHead ListHead;

            /// <summary>
            ///     The start indices.
            /// </summary>
            public int[] Offsets;

            /// <summary>
            ///     The value array.
            /// </summary>
            public byte[] Values;
        }
    }
}
