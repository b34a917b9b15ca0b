namespace Landalia.OpcUaModel
{
    // Important:
    //
    // Array indices must match the order of the ':MqttClientConfiguration' @ConfigurationParameters at the ModuleClass, ...
    // except TlsProtocolVersion.
    // Because OPC client is generic, so I defined a special order of the parameters here!
    // (e.g. protocol, preferredLanguage, userName, password ...).
    public enum EnumMqttClientConfigurationParameters
    {
        /// <summary>
        /// These values are used as array indices, so inserting or reordering a member shifts every
        /// index that follows it.
        /// </summary>
        UserName = 0,
        Password,
        TrustedCertificates,
        ProtocolVersion,
        PreferredLanguage, // uaRobotics: supported language to use for the web session URI templates
        TlsProtocolVersion,
        TlsAllowUntrustedCertificates,
        TlsIgnoreCertificateChainErrors,
        TlsIgnoreRevocationListErrors
    }
}

namespace Landalia.OpcUaModel
{
    public enum EnumMqttProtocolVersion
    {
        Unknown = 0,
        /// <summary>
        /// The values are the protocol level numbers MQTT itself uses (3, 4, 5), not a running
        /// sequence, so they must not be renumbered.
        /// </summary>
        V310 = 3,
        V311 = 4,
        V500 = 5
    }
}
