using System;
using System.Runtime.Serialization;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts
{
    /// <summary>
    /// One entry of a key/value message list.
    /// </summary>
    [DataContract(Namespace = "LANDALIARoboter.Contracts")]
    public class MessageItem
	{
		/// <summary>
		/// The key/name of this list entry item
		/// </summary>
		[DataMember]
		public string Key { get; set; }

		/// <summary>
		/// The value of this list  entry item
		/// </summary>
		[DataMember]
		public string Value { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageItem"/> class.
        /// </summary>
        /// <param name="key">The key/name of this list entry item</param>
        /// <param name="value">The value of this list  entry item</param>
        public MessageItem(string key, string value)
        {
            // Both key and value are required; null for either throws before the object is filled
            // in.
            Key = key ?? throw new ArgumentNullException(nameof(key));
            Value = value ?? throw new ArgumentNullException(nameof(value));
		}
	}
}
