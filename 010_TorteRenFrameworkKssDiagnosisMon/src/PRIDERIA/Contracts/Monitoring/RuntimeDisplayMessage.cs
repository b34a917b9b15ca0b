using System;
using System.Runtime.Serialization;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring
{
    /// <summary>
    /// Serialized with the data contract serializer under this namespace. Renaming the namespace or
    /// a DataMember property changes the wire contract.
    /// </summary>
    [DataContract(Namespace = "BelneVel.Contracts")]
    public class RuntimeDisplayMessage 
    {
        #region Properties

        /// <summary>
        /// Gets the unique id
        /// </summary>
        [DataMember] 
        public int Id { get; set; }

        /// <summary>
        /// Indicates whether the RDM should be visible
        /// </summary>
        [DataMember] 
        public bool IsVisible { get; set; }

        /// <summary>
        /// Gets the message code
        /// </summary>
        [DataMember] 
        public string MessageCode { get; set; }

        /// <summary>
        /// Gets the message number
        /// </summary>
        [DataMember] 
        public int MessageNumber { get; set; }

        /// <summary>
        /// Gets the bitValue bool array
        /// </summary>
        [DataMember] 
        public bool[] ResourceLookupParameters { get; set; }

        /// <summary>
        /// Gets the resource message
        /// </summary>
        [DataMember] 
        public string ResourceMessage { get; set; }

        /// <summary>
        /// Gets the lookup module name
        /// </summary>
        [DataMember] 
        public string ResourceModuleName { get; set; }

        /// <summary>
        /// Gets the message bistValues
        /// </summary>
        [DataMember] 
        public string[] ResourceParameters { get; set; }

        /// <summary>
        /// Gets the message text
        /// </summary>
        [DataMember] 
        public string Text { get; set; }

        /// <summary>
        /// Gets the timestamp
        /// </summary>
        [DataMember] 
        public DateTime TimeStamp { get; set; }

        /// <summary>
        /// Gets the message type
        /// </summary>
        [DataMember] 
        public RuntimeDisplayMessageType Type { get; set; }

        #endregion

        #region Public members

        public static bool operator ==(RuntimeDisplayMessage left, RuntimeDisplayMessage right)
        {
            // Uses the static object.Equals, so two nulls compare equal and a single null compares
            // unequal. Only non-null pairs reach the override below.
            return Equals(left, right);
        }

        public static bool operator !=(RuntimeDisplayMessage left, RuntimeDisplayMessage right)
        {
            return !Equals(left, right);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The types must match exactly, so a derived instance never equals a base instance
            // with the same Id.
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((RuntimeDisplayMessage) obj);
        }

        public override int GetHashCode()
        {
            // Only Id is hashed, to match equality. Id must not change while the message is a key
            // in a hashed collection.
            return Id.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(
                "Id: {0}, Text: {1}, Type: {2}, TimeStamp: {3}, IsVisible: {4}, MessageCode: {5}, MessageNumber: {6}",
                Id, Text, Type, TimeStamp, IsVisible, MessageCode, MessageNumber);
        }

        #endregion

        #region Non-public members

        private bool Equals(RuntimeDisplayMessage other)
        {
            // Identity is the Id alone. Text, type, visibility and timestamp are ignored.
            return Id == other.Id;
        }

        #endregion
    }
}
