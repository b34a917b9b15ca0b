/*
 * Describes one change to a list of runtime display messages: an action type, the new and old
 * items, and the indexes where each group starts.
 */
namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "LANDALIARoboter.Contracts")]
    public class RuntimeDisplayMessageChanges
    {
        [DataMember]
        public RuntimeDisplayMessageChangeType Action { get; set; }

        [DataMember]
        public IList<RuntimeDisplayMessage> NewItems { get; set; }

        [DataMember]
        public int NewStartingIndex { get; set; }

        [DataMember]
        public IList<RuntimeDisplayMessage> OldItems { get; set; }

        [DataMember]
        public int OldStartingIndex { get; set; }

        /// <summary>
        /// Prints item counts rather than item contents, and shows "null" for a missing list. For
        /// example, the output could be "Action: X, NewItems: 2, NewStartingIndex: 0, OldItems:
        /// null, OldStartingIndex: -1". The format call passes no culture, so the indexes use the
        /// current culture.
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                "Action: {0}, NewItems: {1}, NewStartingIndex: {2}, OldItems: {3}, OldStartingIndex: {4}",
                this.Action,
                this.NewItems != null ? this.NewItems.Count.ToString(CultureInfo.InvariantCulture) : "null",
                this.NewStartingIndex,
                this.OldItems != null ? this.OldItems.Count.ToString(CultureInfo.InvariantCulture) : "null",
                this.OldStartingIndex);
        }
    }
}
