/*
 * Binds a PubSub connection's network address to a server variable. InitializeUrlVar turns the
 * configured Url into a browse path, puts a placeholder in Url and starts a repeating 10-second
 * timer. Each tick finds the variable's node once, reads its string value and, when the value
 * differs from Url, copies it into Url, switches the connection's transport profile between mqtt
 * and mqtts, and starts the shared save timer. A missing or unreadable variable raises an error
 * state through the listener, and Dispose stops the timer.
 */
using System;
using System.Text.RegularExpressions;
using System.Timers;
using TorteRen.Core.Trace;
using TorteRen.Framework.Components.ErrorStateManager;
using TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration;
using Landalia.UaLandaliaRobotics;
using LandaliaLog = TorteRen.Framework.Components.TraceModule;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.Components.PubSubConfiguration.ModelImplementations
{
    public class LandaliaAddressModel : NetworkAddressUrlModel, IDisposable
    {
        private readonly IErrorStateListener errorStateListener;
        private readonly IFrameworkNodeManager nodeManager;
        private readonly IPubSubSaveTimer saveTimer;
        private string filename;
        /// <summary>
        /// Each handle is non-null while its error state is raised, so a failure that repeats on
        /// every tick raises it only once.
        /// </summary>
        private ILandaliaMessageHandle handleReadUrlFailed;
        private ILandaliaMessageHandle handleUrlVarNotFound;
        /// <summary>
        /// True once a read of the variable has succeeded; cleared when sync starts and whenever
        /// the node cannot be found.
        /// </summary>
        private bool isSyncRunning;
        private NodeId nodeIdUrlVar;
        private LandaliaPubSubConnectionModel pubSubConnectionModel;
        private Timer syncTimer;
        private string varPathStr;

        public LandaliaAddressModel(
            IFrameworkNodeManager nodeManager,
            IErrorStateListener errorStateListener,
            IPubSubSaveTimer saveTimer)
        {
            this.nodeManager = nodeManager;
            this.errorStateListener = errorStateListener;
            this.saveTimer = saveTimer;
        }

        public void Dispose()
        {
            if (syncTimer != null)
            {
                LandaliaLog.ProgramFlow("LandaliaAddressModel StopVarSyncTask");
                StopVarSyncTask();
            }
        }

        /// <summary>
        /// Returns false and leaves Url as it was when Url is null, parses as an absolute URI, or
        /// holds characters outside the accepted set; returns true once sync has started.
        /// </summary>
        public bool InitializeUrlVar(LandaliaPubSubConnectionModel model, string fileName)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            LandaliaLog.ProgramFlow("Url=" + Url);
            if (Url == null)
            {
                LandaliaLog.Error("Url not set");
                return false;
            }

            if (nodeIdUrlVar != null)
            {
                LandaliaLog.Warning("nodeIdUrlVar != null (second call to fct => should not happen)");
            }

            // Must be stored before SetPubSubModelTransportProfileUri below, which writes the
            // transport profile on this model.
            pubSubConnectionModel = model;
            // Example: "krl:/a/b" is upper-cased to "KRL:/A/B", then loses the prefix and its
            // leading slashes to give "A/B"; a Url without the prefix keeps any leading slash,
            // which later selects the root folder.
            varPathStr = Url.ToUpper().StartsWith("KRL:") ? Url.ToUpper().Substring(4).TrimStart('/') : Url.ToUpper();
            try
            {
                new Uri(varPathStr); //if this works => URI missing
                return false;
            }
            catch (UriFormatException)
            {
                // Accepts one or more word characters, slashes, spaces, hyphens, dots, square
                // brackets or dollar signs.
                var regEx = new Regex(@"^[\w\/ \-\.\[\]$]{1,}$");
                if (!regEx.IsMatch(varPathStr))
                {
                    return false;
                }
            }

            // The real address comes from the variable; this placeholder selects the mqtts profile
            // until a read replaces it.
            Url = "mqtts://not-initialized:8883";
            filename = fileName;
            SetPubSubModelTransportProfileUri(Url);
            LandaliaLog.Debug("BrowsePath of address: => {0}", varPathStr);
            StartVarSyncTask();
            return true;
        }

        /// <summary>
        /// Runs once on the caller's thread from StartVarSyncTask, then on each Elapsed event,
        /// which System.Timers.Timer raises on a thread-pool thread.
        /// </summary>
        private void OnSyncTimerElapsedAddressModel(object sender, ElapsedEventArgs e)
        {
            string var;

            if (nodeIdUrlVar == null)
            {
                var startNodeId = Landalia.UaLandaliaRobotics.ObjectIds.DeviceSet_MotionDeviceSystem_ProcessData.ToNodeId(
                    nodeManager.Server.NamespaceUris);
                // "/OBJECTS/X" starts at the root folder with the segments OBJECTS and X, while
                // "A/B" starts at the ProcessData object.
                var browsePath = varPathStr.TrimStart('/').Split('/');
                if (varPathStr.StartsWith("/"))
                {
                    startNodeId = NormeTra.UaBase.ObjectIds.RootFolder;
                }

                // A found node id is kept, so later ticks skip the browse and go straight to the
                // read.
                nodeIdUrlVar = nodeManager.FindNodeIdByBrowsePath(startNodeId, browsePath, 7u);
                if (nodeIdUrlVar == null)
                {
                    if (handleUrlVarNotFound == null)
                    {
                        LandaliaLog.Error("failed to get url node " + varPathStr);
                        handleUrlVarNotFound =
                            errorStateListener.AddErrorState("DevCon_3", ErrorSeverity.Sev_High_3, varPathStr, filename ?? "");
                        // is released by off method
                    }

                    isSyncRunning = false;
                    return;
                }
                LandaliaLog.Debug("LandaliaAddressModel url variable found (" + varPathStr + ")");
            }
            else
            {
                // The not-found error is released here, on the first tick after the node is found,
                // not on the tick that finds it.
                if (handleUrlVarNotFound != null)
                {
                    handleUrlVarNotFound.Release();
                    handleUrlVarNotFound = null;
                }
            }

            //read address and set network model
            var = ProcessDataAccess.ReadDataValueString(nodeManager, nodeIdUrlVar);
            if (var == null)
            {
                // After one good read, a failed read is only logged and the current Url stays;
                // before that, it raises a critical error state once.
                if (isSyncRunning)
                {
                    LandaliaLog.Warning("could not read URL variable (but worked before - might be CROSS connection loss => ignore)");
                    return;
                }
                else
                {
                    if (handleReadUrlFailed == null)
                    {
                        LandaliaLog.Error("could not read URL variable (" + varPathStr + ") => set error");
                        handleReadUrlFailed =
                            errorStateListener.AddErrorState("DevCon_5", ErrorSeverity.Sev_Critical_5, varPathStr,
                                pubSubConnectionModel.Name);
                        // is released by off method
                    }

                    return;
                }
            }
            else if (handleReadUrlFailed != null)
            {
                LandaliaLog.Info("read URL variable (" + varPathStr + ") ok => remove error");
                handleReadUrlFailed.Release();
                handleReadUrlFailed = null;
            }

            if (!isSyncRunning)
            {
                isSyncRunning = true;
                LandaliaLog.Info("LandaliaAddressModel variable synchronization ok for " + varPathStr);
            }

            // An unchanged value ends the tick without touching the profile or the save timer.
            if (Url == var)
            {
                return;
            }

            //allow further values to be set (if changed) => async maximum 1 save
            LandaliaLog.Info("new Url set by variable => " + var + " => StartSaveTimer");
            Url = var;
            SetPubSubModelTransportProfileUri(Url);
            saveTimer.StartSaveTimer();
        }

        /// <summary>
        /// Chooses the connection's JSON transport profile from the URI scheme; any other scheme is
        /// only logged.
        /// </summary>
        private void SetPubSubModelTransportProfileUri(string newUri)
        {
            if (newUri.StartsWith("mqtts://"))
            {
                LandaliaLog.ProgramFlow("set mqtts (url=" + newUri + ")");
                pubSubConnectionModel.TransportProfileUri.Value =
                    "http://opcfoundation.org/UAProfile/Transport/mqtts-uajson";
                return;
            }

            if (newUri.StartsWith("mqtt://"))
            {
                LandaliaLog.ProgramFlow("set mqtt (url=" + newUri + ")");
                pubSubConnectionModel.TransportProfileUri.Value =
                    "http://opcfoundation.org/UAProfile/Transport/mqtt-uajson";
                return;
            }

            LandaliaLog.Error("URL does neither start with mqtt nor mqtts (uri=" + newUri + ")");
        }

        private void StartVarSyncTask()
        {
            // A second InitializeUrlVar call ends here, so no second timer is created.
            if (syncTimer != null)
            {
                LandaliaLog.Warning("already started");
                return;
            }

            isSyncRunning = false;
            syncTimer = new Timer
            {
                Interval = 10000,
                AutoReset = true
            };
            syncTimer.Elapsed += OnSyncTimerElapsedAddressModel;
            // The first sync runs at once, so the lookup does not wait out the 10-second interval.
            OnSyncTimerElapsedAddressModel(null, null);
            syncTimer.Start();
            LandaliaLog.ProgramFlow("LandaliaAddressModel timer started");
        }

        private void StopVarSyncTask()
        {
            if (syncTimer == null)
            {
                return;
            }

            LandaliaLog.ProgramFlow("LandaliaAddressModel");
            syncTimer.Stop();
            syncTimer.Dispose();
            syncTimer = null;
            // Releases any error state still raised, since no further tick will run to clear it.
            handleUrlVarNotFound?.Release();
            handleReadUrlFailed?.Release();
        }
    }
}
