using System;
using System.Text;
using MQTTnet.Client.Options;
using MQTTnet.Diagnostics;
using Trace=TorteRen.Core.Trace;
using TorteRen.Core.Trace;

namespace Landalia.OpcUaPublisher.MqttTransport
{
    public class MqttLogger : IMqttNetLogger
    {
        private readonly IMqttClientOptions clientOptions;
        private readonly MqttClientTcpOptions tcpOptions;

        public MqttLogger(IMqttClientOptions clientOptions)
        {
            this.clientOptions = clientOptions;
            tcpOptions = clientOptions.ChannelOptions as MqttClientTcpOptions;
        }

        public IMqttNetScopedLogger CreateScopedLogger(string source)
        {
            return new MqttNetScopedLogger(this, source);
        }

        public void Publish(MqttNetLogLevel logLevel, string source, string message, object[] parameters,
            Exception exception)
        {
            StringBuilder sb = new StringBuilder();
            if (parameters != null && parameters.Length != 0)
            {
                message = string.Format(message, parameters);
            }

            if (clientOptions != null)
            {
                sb.Append("ClientId: " + clientOptions?.ClientId + " ");
            }

            if (parameters != null && parameters.Length != 0)
            {
                sb.Append("\"" + message + "\"");
            }
            else
            {
                sb.Append("\"" + message + "\"");
            }

            if (tcpOptions != null)
            {
                sb.Append($" Address: {tcpOptions}");
                if (tcpOptions.TlsOptions?.UseTls==true)
                {
                    sb.Append(" Tls");
                }
            }

            switch (logLevel)
            {
                case MqttNetLogLevel.Error:
                {
                    Trace.LandaliaLogger.Error(exception, $"{sb}");
                    if (exception?.InnerException != null)
                    {
                        Trace.LandaliaLogger.Error($"Exception: {exception.InnerException?.Message}");
                    }

                    break;
                }
                case MqttNetLogLevel.Info:
                {
                    Trace.LandaliaLogger.Info(
                        $"ClientId: {clientOptions?.ClientId} {sb} Address: {tcpOptions?.Server} Port: {tcpOptions?.Port} ");
                    break;
                }
                case MqttNetLogLevel.Warning:
                {
                    Trace.LandaliaLogger.Warning(
                        $"ClientId: {clientOptions?.ClientId} {sb} Address: {tcpOptions?.Server} Port: {tcpOptions?.Port} ");
                    break;
                }
                case MqttNetLogLevel.Verbose:
                {
                    LandaliaLogger.ProgramFlow(
                        $"ClientId: {clientOptions?.ClientId} {sb} Address: {tcpOptions?.Server} Port: {tcpOptions?.Port} ");
                    break;
                }
                default:
                {
                    Trace.LandaliaLogger.Error(exception,
                        $"Unknown TraceMessage.Level ({logLevel}) {sb}");
                    Trace.LandaliaLogger.Error(
                        $"Unknown TraceMessage.Level ClientId: {clientOptions?.ClientId} {exception?.Message} Address: {tcpOptions?.Server} Port: {tcpOptions?.Port} ");
                    break;
                }
            }
        }
    }
}
