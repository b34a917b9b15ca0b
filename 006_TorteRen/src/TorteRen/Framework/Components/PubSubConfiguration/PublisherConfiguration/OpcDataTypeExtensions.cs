/*
 * Derives an OPC UA configuration version from a UTC time, as whole seconds since 2000-01-01 00:00
 * UTC. The parameterless overloads use the current UTC time. The full setter writes the same value
 * to both major and minor version, while the minor setter leaves the major version untouched. Each
 * method changes the passed instance and returns it, so calls can be chained.
 */
using System;
using NormeTra.UaBase;

namespace TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration
{
    public static class OpcDataTypeExtensions
    {
        public static ConfigurationVersionDataType SetConfigurationVersion(this ConfigurationVersionDataType configurationVersion)
        {
            return SetConfigurationVersion(configurationVersion, DateTime.UtcNow);
        }

        public static ConfigurationVersionDataType SetConfigurationVersion(this ConfigurationVersionDataType configurationVersion, DateTime time)
        {
            var calcVersion = GetConfigVersion(time.ToUniversalTime());

            configurationVersion.MajorVersion = calcVersion;
            configurationVersion.MinorVersion = calcVersion;

            return configurationVersion;
        }

        public static ConfigurationVersionDataType SetMinorConfigurationVersion(this ConfigurationVersionDataType configurationVersion)
        {
            return SetMinorConfigurationVersion(configurationVersion, DateTime.UtcNow);
        }

        public static ConfigurationVersionDataType SetMinorConfigurationVersion(this ConfigurationVersionDataType configurationVersion, DateTime time)
        {
            configurationVersion.MinorVersion = GetConfigVersion(time.ToUniversalTime());

            return configurationVersion;
        }

        private static uint GetConfigVersion(DateTime dateTime)
        {
            // The span is truncated to whole seconds, so 2000-01-02 00:00:30 UTC gives 86430. A
            // time whose Kind is Unspecified was treated as local time by the ToUniversalTime call
            // before reaching here.
            return (uint)(dateTime - new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
        }
    }
}
