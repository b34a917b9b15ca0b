using System;
using Newtonsoft.Json;
using JetBrains.Annotations;
using TorteRen.Core.Trace;
using Landalia.OpcUaPublisher.Core.DataSetMessage;

namespace Landalia.OpcUaPublisher.FileTransfer
{
    /// <summary>
    /// The persisted record of a file's last transfer. Update returns a new instance and never
    /// changes this one.
    /// </summary>
    [JsonObject]
    public class FileTransmissionState
    {
        [JsonProperty(PropertyName = "fileName", Required = Required.Always, Order = 1)]
        public string FileName { get; set; }

        [JsonProperty(PropertyName = "fileSize", Required = Required.Default, Order = 2)]
        public ulong FileSize { get; set; }

        /// <summary>
        /// Required.Always makes deserialization fail when the field is missing, unlike fileSize
        /// and counter.
        /// </summary>
        [JsonProperty(PropertyName = "lastTransmission", Required = Required.Always, Order = 3)]
        public DateTime LastTransmission { get; set; }

        [JsonProperty(PropertyName = "lastWriteTime", Required = Required.Always, Order = 4)]
        public DateTime LastWriteTime { get; set; }

        /// <summary>
        /// Counts the transfers; each Update returns this value plus one, e.g. 4 becomes 5.
        /// </summary>
        [JsonProperty(PropertyName = "counter", Required = Required.Default, Order = 5)]
        public int TransmissionCounter { get; set; }

        /// <summary>
        /// Create a state update from the most recent information gathered from server.
        /// </summary>
        /// <param name="sample">The sample read from the server</param>
        /// <returns>The state file</returns>
        public FileTransmissionState Update([NotNull] FileDataSetSample sample)
        {
            if (sample == null)
            {
                throw new ArgumentNullException(nameof(sample));
            }

            // The transfer time is taken here, at the moment the state is updated, not from the
            // sample.
            return Update(DateTime.UtcNow, sample.FileName, sample.FileSize, sample.LastWriteTime);
        }
        
        /// <summary>
        /// Create a state update from the most recent information gathered from server.
        /// </summary>
        /// <param name="lastTransmission">The time of this transfer iteration</param>
        /// <param name="fileName">Name of transmitted file</param>
        /// <param name="size">Max number of bytes read</param>
        /// <param name="lastWriteTime">The timestamp of the file on the machine</param>
        /// <returns>The state file</returns>
        public FileTransmissionState Update(DateTime lastTransmission, string fileName, ulong size, DateTime lastWriteTime)
        {
            LandaliaLogger.ProgramFlow($"Updating FileTransmissionState lastTransmission {lastTransmission} name: {fileName} size {size} lastWriteTime {lastWriteTime.ToUniversalTime()}");
            return new FileTransmissionState
            {
                LastTransmission = lastTransmission.ToUniversalTime(),
                FileName = fileName,
                FileSize = size,
                LastWriteTime = lastWriteTime.ToUniversalTime(),
                TransmissionCounter = TransmissionCounter + 1
            };
        }
    }
}
