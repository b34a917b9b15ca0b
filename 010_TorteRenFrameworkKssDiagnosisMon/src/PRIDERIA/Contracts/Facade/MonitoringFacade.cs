/*
 * Client for the monitoring service that also receives its callbacks. GetProxy is overridden to
 * request a duplex proxy with this object as the INotificationCallback, so pushed data
 * notifications are raised again as DataNotificationEvent, while log notifications are dropped.
 * Each query builds its request, with language "en-US" where the request has one, and calls it on
 * Proxy, which first recreates a missing or faulted channel. It then returns the list carried by
 * the response. Any exception goes through HandleException, and the exception it returns is
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.DataAccess;
using TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring;
using Landalia.Reactive.Logger;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Facade
{
    public class MonitoringFacade : FacadeBase<IMonitoringService>, INotificationCallback, IMonitoringFacade
    {
        #region Public events

        /// <summary>
        /// Handlers receive only the values of each notification, wrapped in
        /// DataNotificationEventArgs with this facade as sender.
        /// </summary>
        public event EventHandler<DataNotificationEventArgs> DataNotificationEvent;

        public void DataNotification(DataNotification data)
        {
            // With no subscribers the null-conditional call skips the invoke, so the notification
            // is dropped.
            DataNotificationEvent?.Invoke(this, new DataNotificationEventArgs(data.Values));
        }

        /// <summary>
        /// Log notifications arriving on the callback channel are discarded.
        /// </summary>
        void INotificationCallback.LogNotification(LogNotification logData) { }

        #endregion

        #region Life cycle

        public MonitoringFacade(IProxyFactory factory, string ipAddress, IRxLogger log = null)
            : base(factory, ipAddress, log) { }

        public MonitoringFacade(IProxyFactory factory, IRxLogger log = null)
            : base(factory, log) { }

        /// <summary>
        /// With no factory, a faulted or missing proxy cannot be rebuilt here, because the GetProxy
        /// override also yields null.
        /// </summary>
        public MonitoringFacade(IMonitoringService proxy, IRxLogger log = null)
            : base(proxy, log) { }

        ~MonitoringFacade()
        {
            // The base finalizer runs afterwards and calls Dispose(false) again; the IsDisposed
            // check makes that second call return at once.
            Dispose(false);
        }

        #endregion

        #region Public members

        public IList<DataPointDescription> GetDataPoints(string sourcePath)
        {
            try
            {
                // The source path is sent as the request filter.
                var request = new RequestGetDataPoints { Filter = sourcePath, LanguageId = "en-US" };
                var response = Proxy.GetDataPoints(request);
                return response.DataPoints;
            }
            catch (Exception e)
            {
                // HandleException may return the same exception, so throwing it here rethrows it
                // from this frame.
                throw HandleException(e);
            }
        }

        public IList<DataSourceDescription> GetDataSources(string filter)
        {
            try
            {
                var request = new RequestGetDataSources { Filter = filter, LanguageId = "en-US" };
                var response = Proxy.GetDataSources(request);
                return response.DataSources;
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        public IList<LogMessageSourceDescription> GetLogSources()
        {
            try
            {
                var request = new RequestGetLogSources {LanguageId = "en-US"};
                var response = Proxy.GetLogSources(request);
                return response.Sources;
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }
        
        public IList<DataValue> ReadData(IList<DataIdentifier> dataIdentifiers)
        {
            try
            {
                // The identifiers are passed through as given, and the response values are
                // returned in the service's order.
                return Proxy.ReadData(new RequestReadData { ItemsToRead = dataIdentifiers }).Values;
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        /// <summary>
        /// This is a wrapper for the "classic" blocked mode of reading log-messages.
        /// It blocks until at least 1 message has arrived or a given timeout has passed.
        /// </summary>
        public IList<LogMessageResult> ReadLogMessages(IList<LogMessagesReadParameter> parameterList)
        {
            try
            {
                var request = new RequestReadLogMessages { LanguageId = "en-US", ParameterList = parameterList };
                var response = Proxy.ReadLogMessages(request);
                return response.LogMessageResults;
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        /// <summary>
        /// This is a wrapper for the "classic" blocked mode of reading log-messages.
        /// It blocks until at least 1 message has arrived or a given timeout has passed.
        /// </summary>
        public LogMessageResult ReadLogMessages(LogMessagesReadParameter parameter)
        {
            try
            {
                // The single parameter is sent as a one-item list so the same service call serves
                // both overloads.
                var request = new RequestReadLogMessages { LanguageId = "en-US", ParameterList = new List<LogMessagesReadParameter> {parameter}}; 
                var response = Proxy.ReadLogMessages(request);
                // Only the first result is used; if the service returns none, a placeholder with
                // ItemsLeft 0, an empty message list and the requested SourceName is returned, so
                // callers never get null for an empty reply.
                return response.LogMessageResults.Count > 0
                    ? response.LogMessageResults.First()
                    : new LogMessageResult
                    {
                        ItemsLeft = 0,
                        Messages = new List<LogMessage>(0),
                        Source = parameter.SourceName
                    };
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        #endregion

        #region Non-public members

        protected override IMonitoringService GetProxy()
        {
            // Passing this as the callback instance binds the service's pushes to DataNotification
            // on this object.
            return Factory?.GetProxy<IMonitoringService, INotificationCallback>
                (IpAddress, this, GetOpenTimeout(), GetSendTimeout(), GetReceiveTimeout());
        }

        #endregion
    }
}
