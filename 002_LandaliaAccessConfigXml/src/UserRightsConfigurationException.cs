using System;
using System.Runtime.Serialization;

namespace Landalia.AccessConfigXml
{
    /// <summary>
    /// Class UserRightsConfigurationException
    /// Implements the <see cref="System.Exception" />
    /// </summary>
    /// <seealso cref="System.Exception" />
    [Serializable]
    public class UserRightsConfigurationException : Exception
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UserRightsConfigurationException"/> class.
        /// </summary>
        /// <param name="failures">The failures.</param>
        public UserRightsConfigurationException(Failure failures)
            : base($"The user rights configuration is invalid! {failures}")
        {
            // Because Failure is a Flags enum, the message lists every set flag by name, so
            // NoDescriptors | Expired reads "NoDescriptors, Expired" and None reads "None".
            // Failures keeps the same value as a bit set, which callers can test with HasFlag
            // instead of parsing the text.
            Failures = failures;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserRightsConfigurationException"/> class.
        /// </summary>
        /// <param name="failures">The failures.</param>
        /// <param name="message">The message.</param>
        public UserRightsConfigurationException(Failure failures, string message)
            : base(message)
        {
            // The message here is taken as given and need not name the failures, so this property
            // is the only place this constructor keeps them; they may also disagree with the text.
            Failures = failures;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserRightsConfigurationException"/> class.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        protected UserRightsConfigurationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the failures.
        /// </summary>
        public Failure Failures { get; }

        #endregion

        #region Enums

        /// <summary>
        /// The reason why the configuration is not valid
        /// </summary>
        [Flags]
        public enum Failure
        {
            /// <summary>
            /// No failure!
            /// </summary>
            None = 0,
            /// <summary>
            /// No descriptors
            /// </summary>
            NoDescriptors = 0b0000_0001,
            /// <summary>
            /// No serial numbers
            /// </summary>
            NoSerialNumbers = 0b0000_0010,
            /// <summary>
            /// Access configuration is expired
            /// </summary>
            Expired = 0b0000_0100,
            /// <summary>
            /// Access configuration is not yet valid
            /// </summary>
            NotYetValid = 0b0000_1000
        }
        #endregion
    }
}
