/*
 * Turns exceptions raised while talking to a device service into an OnlineServiceFaultException
 * that carries a MessageInfo. Handle passes an existing OnlineServiceFaultException through and
 * reuses the detail of a typed fault. It maps the other known WCF and timeout exceptions to error
 * codes via CreateErrorInfo, which fills the message from a resource string through
 * GetErrorMessage. GetOnlineServiceFaultException appends the IP address and wraps the result, and
 * exceptions of no recognised type yield null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Implementation
{
    internal static class ExceptionHandler
    {
        public static OnlineServiceFaultException Handle(Exception ex, string ipAddress)
        {
            // Without a service name, an EndpointNotFoundException is reported as EndpointNotFound
            // rather than ServiceNotFound.
            return Handle(ex, ipAddress, null);
        }

        public static OnlineServiceFaultException Handle(Exception ex, string ipAddress, string serviceName)
        {
            OnlineServiceFaultException oex = ex as OnlineServiceFaultException;
            if (oex != null)
            {
                return oex;
            }

            FaultException<Contracts.MessageInfo> faultEx = ex as FaultException<Contracts.MessageInfo>;
            if (faultEx != null)
            {
                // A typed fault with a null Detail falls through and, being a FaultException, is
                // handled as Unknown below.
                if (faultEx.Detail != null)
                {
                    return GetOnlineServiceFaultException(faultEx, ipAddress, faultEx.Detail);
                }
            }

            Contracts.MessageInfo returnInfo = null;
            //processing as last resort, these errors do not differ from the general ones described above, except for the BaseExceptions that can be overridden.
            if (ex is FaultException)
            {
                FaultException fex = (FaultException)ex;
                // Here and below, CreateErrorInfo receives the exception itself and no extra
                // arguments, so its argument list holds just the exception type name and the IP
                // address.
                returnInfo = CreateErrorInfo(Contracts.ExceptionSource.Environment, ErrorCode.Unknown, ipAddress, fex);
            }
            if (ex is EndpointNotFoundException)
            {
                EndpointNotFoundException ep = (EndpointNotFoundException)ex;
                // With a service name, the public overload is used. This gives the arguments
                // [serviceName, null, ip] and puts no exception text in ItemList.
                if (serviceName == null)
                    returnInfo = CreateErrorInfo(Contracts.ExceptionSource.Environment, ErrorCode.EndpointNotFound, ipAddress, ep);
                else
                    returnInfo = CreateErrorInfo(Contracts.ExceptionSource.Environment, ErrorCode.ServiceNotFound, ipAddress, serviceName);
            }

            // The null check keeps the more specific codes. EndpointNotFoundException and
            // FaultException both derive from CommunicationException and would otherwise be
            // overwritten as GeneralCommunicationError.
            if (returnInfo == null && ex is CommunicationException)
            {
                CommunicationException comEx = (CommunicationException)ex;
                returnInfo = CreateErrorInfo(Contracts.ExceptionSource.Environment, ErrorCode.GeneralCommunicationError, ipAddress, comEx);
            }

            if (returnInfo == null && ex is System.TimeoutException)
            {
                System.TimeoutException toEx = (System.TimeoutException)ex;
                returnInfo = CreateErrorInfo(Contracts.ExceptionSource.Environment, ErrorCode.ClientSiteTimeOut, ipAddress, toEx);
            }

            // For a timeout, the final arguments are [TimeoutException, ip, ex.Message, ip].
            // CreateErrorInfo adds the first two, this block adds the message, and
            // GetOnlineServiceFaultException adds the trailing ip.
            if (returnInfo != null)
            {
                if (returnInfo.MessageArguments == null)
                {
                    returnInfo.MessageArguments = new List<string>();
                }
                returnInfo.MessageArguments.Add(ex.Message);
                return GetOnlineServiceFaultException(ex, ipAddress, returnInfo);
            }

            // Any other exception type yields null, which callers must handle themselves.
            return null;
        }

        internal static Contracts.MessageInfo CreateErrorInfo(Contracts.ExceptionSource exceptionSource, ErrorCode code, string ipAddress, params string[] args)
        {
            return CreateErrorInfo(exceptionSource, code, ipAddress, null as Exception, args);
        }

        private static Contracts.MessageInfo CreateErrorInfo(Contracts.ExceptionSource exceptionSource, ErrorCode code, string ipAddress, Exception ex, params string[] args)
        {
            // The argument list gains the exception type name (null when no exception is given)
            // and the IP address before the message is formatted, so the resource text can use
            // both.
            if (args != null)
            {
                var t = args.ToList();
                t.Add(ex?.GetType().Name);
                t.Add(ipAddress);
                args = args == null ? null : t.ToArray();
            }

            // Both the message key and the looked-up text derive from the code name, so the key
            // stored in the info matches the resource that was formatted.
            Contracts.MessageInfo info = new Contracts.MessageInfo(exceptionSource, (int)code)
            {
                Message = GetErrorMessage(code, args),
                MessageKey = "OnlineServicesFacade_Error" + code.ToString(),
                MessageResource = "LandaliaRoboter.Contracts.OnlineServices.Common",
                MessageArguments = args != null ? new List<string>(args) : new List<string>(),
                Sender = typeof(ExceptionHandler).Assembly.FullName
            };

            if (ex != null)
            {
                // The full exception text, including its stack trace, travels in ItemList under
                // "Exception".
                info.ItemList.Add("Exception", ex.ToString());
            }

            return info;
        }

        private static string GetErrorMessage(ErrorCode code, params string[] parameter)
        {
            // Ten placeholders cover the format items {0} to {9}. Supplied parameters overwrite
            // the first slots, so missing ones show as ?Pn instead of making string.Format throw.
            // More than ten parameters make CopyTo throw.
            object[] parameters = { "?P0", "?P1", "?P2", "?P3", "?P4", "?P5", "?P6", "?P7", "?P8", "?P9" };
            if (parameter != null && parameter.Length > 0)
            {
                parameter.CopyTo(parameters, 0);
            }

            string errorMessage = TorteRen.Framework.KssDiagnosisMonitorSource.Properties.Resource.ResourceManager.GetString("OnlineServicesFacade_Error" + code.ToString());
            // Without a resource string, the bare code name is the message.
            errorMessage = errorMessage != null ? string.Format(System.Globalization.CultureInfo.InvariantCulture, errorMessage, parameters) : code.ToString();
            return errorMessage;
        }

        private static OnlineServiceFaultException GetOnlineServiceFaultException(Exception ex, string ipAddress, Contracts.MessageInfo messageInfo)
        {
            if (messageInfo.MessageArguments == null)
            {
                messageInfo.MessageArguments = new List<string>();
            }
            messageInfo.MessageArguments.Add(ipAddress);

            // TargetDevice is explicitly left null.
            return new OnlineServiceFaultException(messageInfo, ex) { TargetDevice = null };
        }
    }
}
