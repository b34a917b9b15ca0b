// Stand-in for the robot controller's COM server (PrimaryInterOp.Cross3Krc): what every service object shares. A
// failed call is reported as the controller does: a synchronous call throws a COMException with E_FAIL and keeps
// the controller message for GetLastError; an asynchronous call answers through the callback's OnError.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace PrimaryInterOp.Cross3Krc
{
    /// <summary>A controller message naming why a call failed: message module, key and number, with parameters.</summary>
    internal sealed class ControllerError : Exception
    {
        public ControllerError(string module, string key, int number, params string[] parameters)
            : base($"{module}#{number}: {key} {string.Join(" ", parameters)}")
        {
            Module = module;
            Key = key;
            Number = number;
            Parameters = parameters;
        }

        public string Module { get; }

        public string Key { get; }

        public int Number { get; }

        public string[] Parameters { get; }

        public TKMessage ToMessage(string cause)
        {
            var message = new TKMessage
            {
                eMessageType = EKMessageType.ek_MsgType_Info,
                bstrCause = cause,
                nMessage = Number,
                bstrDBModule = Module,
                bstrDBMessage = Key,
                varParams = Parameters,
                varDBParams = new bool[Parameters.Length]
            };
            KrcService.Stamp(DateTime.UtcNow, out message.nHighTimeStamp, out message.nLowTimeStamp, out message.nBiasTimeStamp);
            return message;
        }

        /// <summary>File system failures of the served folder become messages of the file library, other faults server errors.</summary>
        public static ControllerError From(Exception exception) =>
            exception as ControllerError ?? (exception as ControllerFault)?.Error ?? (exception is IOException || exception is UnauthorizedAccessException
                ? new ControllerError("KrcFileLib", "FileAccessError", 9, exception.Message)
                : new ControllerError("KrcServer", "ServerError", 1, exception.Message));
    }

    /// <summary>The COMException (E_FAIL) of a failed synchronous call, carrying the controller message.</summary>
    internal sealed class ControllerFault : COMException
    {
        public ControllerFault(ControllerError error) : base(error.Message, unchecked((int)0x80004005))
        {
            Error = error;
        }

        public ControllerError Error { get; }
    }

    internal abstract class KrcService : IKSyncError
    {
        private TKMessage lastError;

        protected KrcService(string client)
        {
            Client = client;
        }

        protected string Client { get; }

        public TKMessage GetLastError() => lastError;

        /// <summary>Writes a UTC time as a FILETIME in two halves and the bias (minutes from local time to UTC).</summary>
        internal static void Stamp(DateTime utc, out int high, out int low, out int bias)
        {
            long fileTime = utc.ToFileTimeUtc();
            high = (int)(fileTime >> 32);
            low = (int)(fileTime & 0xffffffff);
            bias = -(int)TimeZoneInfo.Local.GetUtcOffset(utc).TotalMinutes;
        }

        protected T Sync<T>(Func<T> call)
        {
            try
            {
                return call();
            }
            catch (Exception exception)
            {
                var error = ControllerError.From(exception);
                lastError = error.ToMessage(Client);
                throw new ControllerFault(error);
            }
        }

        protected void Sync(Action call) => Sync(() =>
        {
            call();
            return 0;
        });

        /// <summary>Runs an asynchronous job on the thread pool; its callback or, on failure, OnError reports the end.</summary>
        protected void Async(object callback, int jobId, Action job)
        {
            Task.Run(() =>
            {
                try
                {
                    job();
                }
                catch (Exception exception)
                {
                    var message = ControllerError.From(exception).ToMessage(Client);
                    (callback as IKCallbackError)?.OnError(jobId, ref message);
                }
            });
        }
    }
}
