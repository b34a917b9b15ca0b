/*
 * Routes MQTTnet's internal log output into LandaliaLogger. Each line is prefixed with the client
 * id and followed by the broker address and a TLS marker, so lines from several clients can be
 * told apart. The client options are captured at construction. The TCP channel options are taken
 * from them by a cast that gives null for any other channel type, and in that case the address
 * part is left out. IsEnabled is always true, so every level reaches Publish.
 */
using System;
using System.Text;
using MQTTnet;
using MQTTnet.Diagnostics.Logger;
using TorteRen.Core.Trace;

namespace Landalia.OpcUaPublisher.MqttTransport
{
    public class MqttLogger : IMqttNetLogger
    {
        private readonly MqttClientOptions clientOptions;
        private readonly MqttClientTcpOptions tcpOptions;

        public MqttLogger(MqttClientOptions clientOptions)
        {
            this.clientOptions = clientOptions;
            tcpOptions = clientOptions.ChannelOptions as MqttClientTcpOptions;
        }

        public bool IsEnabled => true;

        public MqttNetSourceLogger CreateScopedLogger(string source)
        {
            return new MqttNetSourceLogger(this, source);
        }

        public void Publish(MqttNetLogLevel logLevel, string source, string message, object[] parameters,
            Exception exception)
        {
            StringBuilder sb = new StringBuilder();
            if (parameters != null && parameters.Length != 0)
            {
                // Formatting runs only when arguments are supplied, so a message containing braces
                // passes through unchanged when there are none.
                message = string.Format(message, parameters);
            }

            if (clientOptions != null)
            {
                sb.Append("ClientId: " + clientOptions?.ClientId + " ");
            }

            // A finished line reads like: ClientId: id "message" Address: options Tls.
            sb.Append("\"" + message + "\"");

            if (tcpOptions != null)
            {
                sb.Append($" Address: {tcpOptions}");
                if (tcpOptions.TlsOptions?.UseTls==true)
                {
                    sb.Append(" Tls");
                }
            }

            // Verbose maps to ProgramFlow. Error also writes the inner exception's message on a
            // separate line. Any other level is logged as an error twice: once with the exception
            // and once with its message and the address.
            switch (logLevel)
            {
                case MqttNetLogLevel.Error:
                {
                    LandaliaLogger.Error(exception, $"{sb}");
                    if (exception?.InnerException != null)
                    {
                        LandaliaLogger.Error($"Exception: {exception.InnerException?.Message}");
                    }

                    break;
                }
                case MqttNetLogLevel.Info:
                {
                    LandaliaLogger.Info($"{sb}");
                    break;
                }
                case MqttNetLogLevel.Warning:
                {
                    LandaliaLogger.Warning($"{sb}");
                    break;
                }
                case MqttNetLogLevel.Verbose:
                {
                    LandaliaLogger.ProgramFlow($"{sb}");
                    break;
                }
                default:
                {
                    LandaliaLogger.Error(exception,
                        $"Unknown TraceMessage.Level ({logLevel}) {sb}");
                    LandaliaLogger.Error(
                        $"Unknown TraceMessage.Level ClientId: {clientOptions?.ClientId} {exception?.Message} Address: {tcpOptions} ");
                    break;
                }
            }
        }
    }
}
