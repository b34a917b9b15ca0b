// Stand-in for the robot controller's COM server (PrimaryInterOp.Cross3Krc): the variable services SyncVar and
// AsyncVar over the simulated controller's KRL variables. EditVar sets the value like SetVar. A SetInfo job reports
// the value at once and then each change, looking every nMinRecTime milliseconds, until Cancel.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;

namespace PrimaryInterOp.Cross3Krc
{
    /// <summary>
    /// Serves variable reads and writes on the simulated controller's ControllerVariables.
    /// SyncVarService wraps each in Sync, and AsyncVarService wraps each in Async and then calls
    /// the matching callback with the caller's nID. Async SetMultiVar goes through a
    /// SyncVarService, so a names and values length mismatch throws ControllerError there too.
    /// SetInfo jobs are timers in one static dictionary shared by every instance, so a new job
    /// replaces any job with the same nID. A failing read cancels its job and rethrows, and the
    /// polling interval is never below 10 ms.
    /// </summary>
    internal sealed class SyncVarService : KrcService, ICKSyncVar2
    {
        public SyncVarService(string client) : base(client)
        {
        }

        public string ShowVar(string bstrName) => Sync(() => ControllerVariables.Read(null, bstrName));

        public string ShowVarDP(string bstrPath, string bstrName) => Sync(() => ControllerVariables.Read(bstrPath, bstrName));

        public object ShowMultiVar(string[] varNames) => Sync(() => varNames.Select(name => ControllerVariables.Read(null, name)).ToArray());

        public void SetVar(string bstrName, string bstrValue) => Sync(() => ControllerVariables.Write(null, bstrName, bstrValue));

        public void SetVarDP(string bstrPath, string bstrName, string bstrValue) => Sync(() => ControllerVariables.Write(bstrPath, bstrName, bstrValue));

        public void SetMultiVar(string[] varNames, string[] varValues) => Sync(() =>
        {
            if (varNames.Length != varValues.Length)
            {
                throw new ControllerError("KrcVarLib", "ValueMissing", 3, string.Join(",", varNames));
            }

            for (int i = 0; i < varNames.Length; i++)
            {
                ControllerVariables.Write(null, varNames[i], varValues[i]);
            }
        });

        public void EditVar(string bstrName, string bstrValue) => SetVar(bstrName, bstrValue);
    }

    internal sealed class AsyncVarService : KrcService, ICKAsyncVar2
    {
        private static readonly ConcurrentDictionary<int, Timer> InfoJobs = new ConcurrentDictionary<int, Timer>();
        private readonly SyncVarService variables;

        public AsyncVarService(string client) : base(client)
        {
            variables = new SyncVarService(client);
        }

        public void EditVar(ICKCallbackVar2 pCallback, int nID, string bstrName, string bstrValue) =>
            Async(pCallback, nID, () =>
            {
                ControllerVariables.Write(null, bstrName, bstrValue);
                pCallback.OnEditVar(nID);
            });

        public void SetInfo(ICKCallbackVar2 pCallback, int nID, string bstrName, int nMinRecTime) =>
            SetInfoDP(pCallback, nID, null, bstrName, nMinRecTime);

        public void SetInfoDP(ICKCallbackVar2 pCallback, int nID, string bstrPath, string bstrName, int nMinRecTime)
        {
            string reported = null;
            var watch = new Timer(_ => Async(pCallback, nID, () =>
            {
                try
                {
                    var value = ControllerVariables.Read(bstrPath, bstrName);
                    if (value != Interlocked.Exchange(ref reported, value))
                    {
                        pCallback.OnSetInfo(nID, value);
                    }
                }
                catch
                {
                    Cancel(nID);
                    throw;
                }
            }));
            Cancel(nID);
            InfoJobs[nID] = watch;
            watch.Change(0, Math.Max(nMinRecTime, 10));
        }

        public void SetMultiVar(ICKCallbackVar2 pCallback, int nID, string[] varNames, string[] varValues) =>
            Async(pCallback, nID, () =>
            {
                variables.SetMultiVar(varNames, varValues);
                pCallback.OnSetMultiVar(nID);
            });

        public void SetVar(ICKCallbackVar2 pCallback, int nID, string bstrName, string bstrValue) =>
            SetVarDP(pCallback, nID, null, bstrName, bstrValue);

        public void SetVarDP(ICKCallbackVar2 pCallback, int nID, string bstrPath, string bstrName, string bstrValue) =>
            Async(pCallback, nID, () =>
            {
                ControllerVariables.Write(bstrPath, bstrName, bstrValue);
                pCallback.OnSetVar(nID);
            });

        public void ShowMultiVar(ICKCallbackVar2 pCallback, int nID, string[] varNames) =>
            Async(pCallback, nID, () => pCallback.OnShowMultiVar(nID, varNames.Select(name => ControllerVariables.Read(null, name)).ToArray()));

        public void ShowVar(ICKCallbackVar2 pCallback, int nID, string bstrName) =>
            ShowVarDP(pCallback, nID, null, bstrName);

        public void ShowVarDP(ICKCallbackVar2 pCallback, int nID, string bstrPath, string bstrName) =>
            Async(pCallback, nID, () => pCallback.OnShowVar(nID, ControllerVariables.Read(bstrPath, bstrName)));

        public void Cancel(int nID)
        {
            if (InfoJobs.TryRemove(nID, out var watch))
            {
                watch.Dispose();
            }
        }
    }
}
