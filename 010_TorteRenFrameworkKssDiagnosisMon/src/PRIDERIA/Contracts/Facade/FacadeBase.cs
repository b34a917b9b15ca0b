/*
 * Wraps a service proxy of type TService and keeps it usable. The Proxy getter creates the proxy
 * on first use through GetProxy, and aborts and rebuilds it when its channel has faulted. The
 * proxy either comes from an IProxyFactory, using an address ("localhost" by default) and the
 * timeouts from three overridable getters, or is handed in ready-made; in that case Factory is
 * null and the base GetProxy yields null. Dispose closes a healthy channel or aborts a faulted
 * one, then clears the proxy and marks the object disposed. HandleException turns a caught error
 * into the exception a caller should throw.
 */
using System;
using System.ServiceModel;

using TorteRen.Core.Trace;
using TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Implementation;
using Landalia.Reactive.Logger;

using ModuleInfo = TorteRen.Framework.KssDiagnosisMonitorSource.TraceModule.ModuleInfo;
using ExceptionHandler = TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Implementation.ExceptionHandler;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Facade
{
    public abstract class  FacadeBase<TService> : IDisposable
        where TService : class
    {
        #region Private fields

        /// <summary>
        /// Current proxy; null before first use, after disposal, or when the factory produced none.
        /// </summary>
        private TService proxy;

        #endregion
            
        #region Life cycle

        protected FacadeBase(IProxyFactory factory, IRxLogger rxLogger = null)
        {
            Log = rxLogger;
            Factory = factory;
            IpAddress = "localhost";
        }

        protected FacadeBase(IProxyFactory factory, string ipAddress, IRxLogger rxLogger = null)
        {
            Log = rxLogger;
            Factory = factory;
            IpAddress = ipAddress;
        }

        /// <summary>
        /// Factory and IpAddress stay null here, so once this proxy is gone or faulted, recovery
        /// through the base GetProxy returns null.
        /// </summary>
        protected FacadeBase(TService proxy, IRxLogger rxLogger = null)
        {
            Log = rxLogger;
            this.proxy = proxy;
        }

        ~FacadeBase()
        {
            // False means the channel is left alone and only the fields are reset.
            Dispose(false);
        }

        #endregion

        #region Public members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Properties

        public IProxyFactory Factory { get; }
        public string IpAddress { get; }
        public bool IsDisposed { get; private set; }

        public bool IsFaulted
        {
            get
            {
                EnsureNotDisposed();
                // The cast through object compiles for any class TService, but it throws
                // InvalidCastException if the proxy does not implement IClientChannel.
                return proxy != null &&
                       ((IClientChannel) (object) proxy).State == CommunicationState.Faulted;
            }
        }

        protected IRxLogger Log { get; }

        protected TService Proxy
        {
            get
            {
                // Each read may replace the proxy, so callers should read Proxy for each call
                // rather than keep the returned reference.
                TryToRecover();
                return proxy;
            }
        }

        #endregion

        #region Non-public members

        protected virtual void Dispose(bool disposing)
        {
            if (IsDisposed)
                return;

            try
            {
                // During finalization the channel is not touched; the finally block still clears
                // the field and sets IsDisposed.
                if (!disposing || proxy == null)
                    return;

                var channel = proxy as IClientChannel;
                if (channel == null)
                    return;

                try
                {
                    if (channel.State != CommunicationState.Faulted)
                    {
                        // BeginClose with no callback starts a graceful close without waiting for
                        // it; a faulted channel cannot close gracefully, so it is aborted instead.
                        channel.BeginClose(null, null);
                    }
                    else
                    {
                        channel.Abort();
                    }
                }
                catch (Exception e)
                {
                    // Close and abort errors are only logged, so Dispose does not throw for them.
                    LandaliaLoggerTemplate<ModuleInfo>.Warning(e, "*** Error in Dispose!");
                }
            }
            finally
            {
                proxy = default(TService);
                IsDisposed = true;
            }
        }

        protected virtual TimeSpan GetOpenTimeout()
        {
            return TimeSpan.FromSeconds(10);
        }

        protected virtual TService GetProxy()
        {
            return Factory?.GetProxy<TService>(IpAddress, GetOpenTimeout(), GetSendTimeout(), GetReceiveTimeout());
        }

        protected virtual TimeSpan GetReceiveTimeout()
        {
            return TimeSpan.FromSeconds(10);
        }

        protected virtual TimeSpan GetSendTimeout()
        {
            return TimeSpan.FromSeconds(10);
        }

        protected virtual Exception HandleException(Exception ex)
        {
            // A non-null result from the shared handler replaces the original; otherwise the
            // original is logged and returned unchanged for the caller to throw.
            var exceptionToThrow = ExceptionHandler.Handle(ex, IpAddress);
            if (exceptionToThrow != null)
                return exceptionToThrow;

            LandaliaLoggerTemplate<ModuleInfo>.Error(ex, "Unknown error");
            return ex;
        }

        private void EnsureNotDisposed()
        {
            if (IsDisposed)
                throw new ObjectDisposedException("The \"" + GetType().Name +
                                                  "\" for target \"" + IpAddress + "\" is already disposed!");
        }

        private void TryToRecover()
        {
            // A null proxy skips the Abort through the null-conditional call and goes straight to
            // GetProxy.
            if (proxy == null || IsFaulted)
            {
                (proxy as IClientChannel)?.Abort();
                proxy = GetProxy();
            }
        }

        #endregion
    }
}
