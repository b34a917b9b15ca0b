using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts
{
    /// <summary>
    /// Detailed message information
    /// </summary>
    [DataContract(Namespace = "LANDALIARoboter.Contracts")]
    public class MessageInfo
    {
        #region constructors

        /// <summary>
        /// CTOR
        /// </summary>
        public MessageInfo()
        {
            // The parameterless constructor is the only one that sets Source explicitly to
            // Unknown; the other takes it from the caller.
            Source = ExceptionSource.Unknown;
            // ItemList is never null on locally built instances, but MessageArguments stays null
            // until a caller assigns it.
            ItemList = new Dictionary<string, string>();
        }

        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="source">The source of the exception</param>
        /// <param name="code">The error code</param>
        public MessageInfo(ExceptionSource source, int code)
        {
            Source = source;
            Code = code;
            ItemList = new Dictionary<string, string>();
        }
        #endregion

        /// <summary>
        /// Gets or sets the error code
        /// </summary>
        [DataMember]
        public int Code { get; set; }

        /// <summary>
        /// Gets or sets a list with additional values e.g. various rodin stept values (lists cannot be serialized and sent)
        /// </summary>
        [DataMember]
        public Dictionary<string, string> ItemList { get; set; }

        /// <summary>
        /// Gets or sets the error message
        /// </summary>
        [DataMember]
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets a list of message arguments
        /// </summary>
        [DataMember]
        public List<string> MessageArguments { get; set; }

        /// <summary>
        /// Gets or sets the message key
        /// </summary>
        [DataMember]
        public string MessageKey { get; set; }

        /// <summary>
        /// Gets or sets the message resource ressource
        /// When using translation service, ressource name of the string resource of the caller (emitter) can be set in here
        /// </summary>
        [DataMember]
        public string MessageResource { get; set; }

        /// <summary>
        /// Gets or sets The name of the error sender
        /// </summary>
        [DataMember]
        public string Sender { get; set; }

        /// <summary>
        /// Gets or sets the source of the exception
        /// </summary>
        [DataMember]
        public ExceptionSource Source { get; set; }

        /// <summary>
        /// Provides a string representation of this isntance.
        /// </summary>
        /// <returns>the message or the key</returns>
        public override string ToString()
        {
            // A null or empty Message falls back to MessageKey, so the result may itself be null
            // when neither is set.
            if (!string.IsNullOrEmpty(Message))
            {
                return Message;
            }

            return MessageKey;
        }
    }
}
