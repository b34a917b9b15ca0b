using TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration.Json;
using NormeTra.UaBase;

namespace TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration
{
    /// <summary>
    /// Class that contains the PubSub configuration data type in two formats,
    /// as Json;
    /// as NormeTra.UaBase.PubSubConfigurationDataType.
    /// </summary>
    public class PubSubConfigDataType
    {
        /// <summary>
        /// Gets the configuration as NormeTra.UaBase.PubSubConfigurationDataType.
        /// </summary>
        public PubSubConfigurationDataType ConfigDataType { get; }

        /// <summary>
        /// Gets the configuration as Json.
        /// </summary>
        public PubSubGenericDataSetConfiguration GenericConfig { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PubSubConfigDataType"/> class.
        /// </summary>
        /// <param name="configDataType">A NormeTra.UaBase.PubSubConfigurationDataType instance.</param>
        /// <param name="genericConfig">A Json instance.</param>
        public PubSubConfigDataType(PubSubConfigurationDataType configDataType, PubSubGenericDataSetConfiguration genericConfig)
        {
            // Both values are stored as given, with no null check and no copy, so either property
            // may be null. Nothing here keeps the two forms consistent; callers must pass
            // descriptions of the same configuration.
            ConfigDataType = configDataType;
            // The properties are get-only, so this pairing is fixed once the constructor returns.
            GenericConfig = genericConfig;
        }
    }
}
