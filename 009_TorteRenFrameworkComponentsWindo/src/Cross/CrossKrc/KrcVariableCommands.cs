using System;
using System.Collections.Specialized;
using System.Diagnostics;
using TorteRen.Core.Trace;
using TorteRen.Framework.Components.Windows.KSS.Cross.Implementation;
using PrimaryInterOp.Cross3Krc;

// ReSharper disable once CheckNamespace
namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc
{
    /// <summary>
    ///   <para>Contains the nested class, <see cref="Cross.CrossKrc.KrcVariableCommands.KrcVariableAsyncResultBase" />.</para>
    /// </summary>
    public static class KrcVariableCommands
    {
        #region asyncVar

        /// <summary>
        ///   <para>Represents an asynchronous operation.</para>
        ///   <para>Contains the up to four values.</para>
        /// </summary>
        private class KrcVariableAsyncResultBase : KrcAsyncErrorResultBase, ICKCallbackVar2
        {
            /// <summary>
            ///   <para>Gets or sets the command performed in the asynchronous operation.</para>
            /// </summary>
            internal enum Commands
            {
                /// <summary>
                ///   <para>Edit Variable  (<see cref="Cross.CrossKrc.KrcVariableCommands.EditVar(String,String)" />)</para>
                /// </summary>
                EditVar,

                /// <summary>
                ///   <para>Start Set Info  (<see cref="Cross.CrossKrc.KrcVariableCommands.StartSetInfo(String,Int32,AsyncCallback,Object)" />)</para>
                /// </summary>
                SetInfo,

                /// <summary>
                ///   <para>Set Multi Variables  (<see cref="Cross.CrossKrc.KrcVariableCommands.SetMultiVar(StringDictionary,IKrlCounters)" />)</para>
                /// </summary>
                SetMultiVar,

                /// <summary>
                ///   <para>Set Variable  (<see cref="Cross.CrossKrc.KrcVariableCommands.SetVar(String,String,IKrlCounters)" />)</para>
                /// </summary>
                SetVar,

                /// <summary>
                ///   <para>Show Multi Variables  (<see cref="Cross.CrossKrc.KrcVariableCommands.ShowMultiVar(String[])" />)</para>
                /// </summary>
                ShowMultiVar,

                /// <summary>
                ///   <para>Show Variable  (<see cref="Cross.CrossKrc.KrcVariableCommands.ShowVar(String,IKrlCounters)" />)</para>
                /// </summary>
                ShowVar
            }

            /// <summary>
            ///   <para>The command performed in the asynchronous operation.</para>
            /// </summary>
            private readonly Commands Command;

            /// <summary>
            ///   <para>Default: False</para>
            /// </summary>
            private Boolean IsCanceled;

            /// <summary>
            ///   <para>Initializes a new instance of the result.</para>
            /// </summary>
            /// <param name="command">
            ///   <para>The command performed in the asynchronous operation.</para>
            ///   <para>
            ///     See <see cref="Cross.CrossKrc.KrcVariableCommands.KrcVariableAsyncResultBase.Command" /> for more
            ///     information.
            ///   </para>
            /// </param>
            /// <param name="ac">
            ///   <para>The <see cref="AsyncCallback" /> delegate</para>
            /// </param>
            /// <param name="asyncState">
            ///   <para>Async state object</para>
            /// </param>
            public KrcVariableAsyncResultBase(Commands command, AsyncCallback ac, Object asyncState) : base(ac, asyncState)
            {
                // Stored once and compared in CheckResult, so an IAsyncResult from one Begin
                // method cannot be ended through another command's End method.
                this.Command = command;
            }

            /// <summary>
            ///   <para>Callback function to signal the end of the <see cref="KrcVariableCommands.EditVar(String,String)" /> command.</para>
            /// </summary>
            public void OnEditVar(Int32 nID)
            {
                // Edit, SetVar and SetMultiVar complete without a value, so Results holds nothing
                // for them. The nID parameter is not compared with JobId here.
                base.SetCompleted();
            }

            /// <summary>
            ///   <para>
            ///     Callback function to signal the end of the <see cref="KrcVariableCommands.StartSetInfo(String,Int32,AsyncCallback,Object)" />
            ///     command.
            ///   </para>
            /// </summary>
            public void OnSetInfo(Int32 nID, String bstrVal)
            {
                // A SetInfo result can be signalled many times. Each notification stores the
                // latest variable value, which GetSetInfoResult reads from Results[0].
                base.SetCompleted(bstrVal);
            }

            /// <summary>
            ///   <para>
            ///     Callback function to signal the end of the <see cref="KrcVariableCommands.SetMultiVar(StringDictionary,IKrlCounters)" />
            ///     command.
            ///   </para>
            /// </summary>
            public void OnSetMultiVar(Int32 nID)
            {
                base.SetCompleted();
            }

            /// <summary>
            ///   <para>Callback function to signal the end of the <see cref="KrcVariableCommands.SetVar(String,String,IKrlCounters)" /> command.</para>
            /// </summary>
            public void OnSetVar(Int32 nID)
            {
                base.SetCompleted();
            }

            /// <summary>
            ///   <para>
            ///     Callback function to signal the end of the <see cref="KrcVariableCommands.ShowMultiVar(String[])" />
            ///     command.
            ///   </para>
            /// </summary>
            public void OnShowMultiVar(Int32 nID, Object varVals)
            {
                // varVals arrives as an Object. EndShowMultiVar casts it to String[], so a payload
                // of any other array type fails there with an InvalidCastException.
                base.SetCompleted(varVals);
            }

            /// <summary>
            ///   <para>
            ///     Callback function to signal the end of the <see cref="KrcVariableCommands.ShowVar(String,IKrlCounters)" />
            ///     command.
            ///   </para>
            /// </summary>
            public void OnShowVar(Int32 nID, String bstrVal)
            {
                base.SetCompleted(bstrVal);
            }

            /// <summary>
            ///   <para>Call before starting the WaitForResult method.</para>
            ///   <para>If the process is not finished yet, it is waiting.</para>
            /// </summary>
            internal static void CheckEndCommand(Commands command, IAsyncResult asyncResult)
            {
                // CheckResult runs first, so a null, foreign or mismatched result is rejected
                // before it is marked as ended.
                var result = CheckResult(command, asyncResult);
                // The flag is set before the wait. A second End call therefore throws even while
                // the first call is still blocked in WaitForResult.
                if (result.EndXxxCalled)
                {
                    throw new InvalidOperationException(String.Format("End{0} called multiple!", command));
                }

                result.EndXxxCalled = true;
                result.WaitForResult();
            }

            /// <summary>
            ///   <para>
            ///     Checks <paramref name="asyncResult" /> whether it is no <see langword="null" /> reference and whether it is created from this
            ///     command with this comand type.
            ///   </para>
            /// </summary>
            internal static KrcVariableAsyncResultBase CheckResult(Commands command, IAsyncResult asyncResult)
            {
                // This check has to come first. Without it, the type checks below would report a
                // null argument as a "Wrong AsyncResult".
                if (asyncResult == null)
                {
                    throw new ArgumentNullException("asyncResult");
                }

                var result = asyncResult as KrcVariableAsyncResultBase;
                // The type test is done on asyncResult, not on the cast value. This gives the
                // ArgumentException its meaning here and prevents a NullReferenceException on
                // result.Command.
                if (asyncResult is KrcVariableAsyncResultBase == false)
                {
                    throw new ArgumentException("Wrong AsyncResult", "asyncResult");
                }

                if (result.Command != command)
                {
                    throw new ArgumentException("Wrong AsyncResult", "asyncResult");
                }

                // An error the controller has already reported surfaces here, before any wait. So
                // Cancel and GetSetInfoResult throw on a failed job as well.
                result.ThrowOnError();
                return result;
            }

            /// <summary>
            ///   <para>Cancels the asynchronous operation.</para>
            /// </summary>
            internal void CancelResult()
            {
                // IsCompleted is set before the handle is signalled, so a waiter released by Set
                // sees the operation as finished.
                this.IsCompleted = true;
                this.IsCanceled = true;
                this.WaitHandle.Set();
            }

            /// <summary>
            ///   <para>Resets the result.</para>
            /// </summary>
            internal void ResetResult()
            {
                // After a cancel the result stays completed and signalled for good. Later
                // GetSetInfoResult calls then return at once instead of blocking forever.
                if (this.IsCanceled)
                {
                    return;
                }

                // Re-arming lets one SetInfo result deliver a series of notifications. Each
                // GetSetInfoResult waits for the next OnSetInfo callback.
                this.IsCompleted = false;
                this.WaitHandle.Reset();
            }

            /// <summary>
            ///   <para>Waits for result.</para>
            /// </summary>
            internal void WaitForResult()
            {
                // A cancelled result skips the wait entirely. Otherwise the wait is made only
                // while the operation is incomplete, so an End call after completion returns at
                // once.
                if (this.IsCanceled == false)
                {
                    if (((IAsyncResult) this).IsCompleted == false)
                    {
                        this.WaitHandle.WaitOne();
                    }
                }

                // This runs after the wait as well as in CheckResult. It is needed because an
                // error may arrive while the caller is blocked.
                this.ThrowOnError();
            }
        }

        #region KrcVariableCommands

        #region Fields

        /// <summary>
        ///   <para>Part of the property <see cref="Cross.CrossKrc.KrcVariableCommands.AsyncVar" />.</para>
        /// </summary>
        private static ICKAsyncVar2 asyncVar2;

        /// <summary>
        ///   <para>Part of the property <see cref="Cross.CrossKrc.KrcVariableCommands.SyncVar" />.</para>
        /// </summary>
        [ThreadStatic] private static ICKSyncVar2 syncVar2;

        #endregion Fields

        #region Properties

        /// <summary>
        ///   <para>Gets <see cref="Cross.CrossKrc.KrcVariableCommands.asyncVar2"></see>.</para>
        /// </summary>
        private static ICKAsyncVar2 AsyncVar
        {
            // The async service is cached in a plain static, so every thread shares one instance.
            // The first access is not synchronised, so two threads racing here may each create a
            // service, and the last assignment wins.
            get
            {
                if (asyncVar2 != null)
                {
                    return asyncVar2;
                }

                KrcServiceFactory serviceFactory = null;
                try
                {
                    // Only the factory is released after use. The service it returned stays
                    // referenced in the static field for the life of the process.
                    serviceFactory = new KrcServiceFactoryClass();
                    asyncVar2 = (ICKAsyncVar2) ((IKServiceFactory) serviceFactory).GetService("WBC_KrcLib.AsyncVar", "OpcUaService");
                }
                finally
                {
                    if (serviceFactory != null)
                    {
                        if (System.Runtime.InteropServices.Marshal.IsComObject(serviceFactory)) System.Runtime.InteropServices.Marshal.ReleaseComObject(serviceFactory);
                    }
                }

                return asyncVar2;
            }
        }

        /// <summary>
        ///   <para>Gets <see cref="Cross.CrossKrc.KrcVariableCommands.syncVar2"></see>.</para>
        /// </summary>
        private static ICKSyncVar2 SyncVar
        {
            // syncVar2 is [ThreadStatic], so each thread creates and keeps its own synchronous
            // service the first time it calls a sync method.
            get
            {
                if (syncVar2 != null)
                {
                    return syncVar2;
                }

                KrcServiceFactory serviceFactory = null;
                try
                {
                    serviceFactory = new KrcServiceFactoryClass();
                    syncVar2 = (ICKSyncVar2) ((IKServiceFactory) serviceFactory).GetService("WBC_KrcLib.SyncVar", "OpcUaService");
                }
                catch (System.Runtime.InteropServices.COMException ce)
                {
                    // If GetService fails, syncVar2 is still null, so this branch only runs when
                    // the cast or assignment left a service behind. Otherwise the COMException
                    // propagates unchanged.
                    if (syncVar2 != null)
                    {
                        throw ComError.Handling((IKSyncError) syncVar2, ce);
                    }

                    throw;
                }
                finally
                {
                    if (serviceFactory != null)
                    {
                        if (System.Runtime.InteropServices.Marshal.IsComObject(serviceFactory)) System.Runtime.InteropServices.Marshal.ReleaseComObject(serviceFactory);
                    }
                }

                return syncVar2;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        ///   <para>Manipulates the value of a collection of KRL variables.</para>
        /// </summary>
        /// <param name="name">
        ///   <para>Name of the variable which should be manipulated.</para>
        /// </param>
        /// <param name="value">
        ///   <para>data for manipulation</para>
        /// </param>
        public static IAsyncResult BeginEditVar(String name, String value, AsyncCallback callback, Object asyncState)
        {
            // result is passed as the callback sink, and its JobId identifies the job. The
            // controller later calls back the matching On... method on this object.
            var result = new KrcVariableAsyncResultBase(KrcVariableAsyncResultBase.Commands.EditVar, callback, asyncState);
            AsyncVar.EditVar(result, result.JobId, name, value);
            return result;
        }

        /// <summary>
        ///   <para>Sets multiple KRL variables to the values in the StringDictionary</para>
        /// </summary>
        /// <param name="variables">StringDictionary with variable names (key) and desired values(value)</param>
        public static IAsyncResult BeginSetMultiVar(
            System.Collections.Specialized.StringDictionary variables,
            AsyncCallback callback,
            Object asyncState)
        {
            var result = new KrcVariableAsyncResultBase(KrcVariableAsyncResultBase.Commands.SetMultiVar, callback, asyncState);
            // The keys and values arrays are filled from the same StringDictionary. The code
            // relies on both collections enumerating in the same order so that keys[i] pairs with
            // values[i]. A null dictionary throws NullReferenceException here, before any COM call
            // is made.
            var keys = new String[variables.Count];
            var values = new String[variables.Count];

            variables.Keys.CopyTo(keys, 0);
            variables.Values.CopyTo(values, 0);
            AsyncVar.SetMultiVar(result, result.JobId, keys, values);
            return result;
        }

        /// <summary>
        ///   <para>Sets the value of KRL variables</para>
        /// </summary>
        /// <param name="variable">Name of the variable that should be changed</param>
        /// <param name="value">new variable value</param>
        public static IAsyncResult BeginSetVar(
            String variable,
            String value,
            AsyncCallback callback,
            Object asyncState)
        {
            var result = new KrcVariableAsyncResultBase(KrcVariableAsyncResultBase.Commands.SetVar, callback, asyncState);
            AsyncVar.SetVar(result, result.JobId, variable, value);
            return result;
        }

        /// <summary>
        ///   <para>Sets the value of variable of a data list</para>
        /// </summary>
        /// <param name="path">Path to the data list, including the type</param>
        /// <param name="variable">Name of the variable that should be changed</param>
        /// <param name="value">new variable value</param>
        public static IAsyncResult BeginSetVar(
            String path,
            String variable,
            String value,
            AsyncCallback callback,
            Object asyncState)
        {
            // This overload is tagged SetVar, so its result must be ended with EndSetVar, the same
            // as the overload without a path.
            var result = new KrcVariableAsyncResultBase(KrcVariableAsyncResultBase.Commands.SetVar, callback, asyncState);
            AsyncVar.SetVarDP(result, result.JobId, path, variable, value);
            return result;
        }

        /// <summary>
        ///   <para>Gets the contents of a collection of KRL variables.</para>
        /// </summary>
        /// <param name="variables">array with variable names</param>
        /// <returns>An <see cref="IAsyncResult" /> that represents the asynchronous operation.</returns>
        public static IAsyncResult BeginShowMultiVar(
            String[] variables,
            AsyncCallback callback,
            Object asyncState)
        {
            var result = new KrcVariableAsyncResultBase(KrcVariableAsyncResultBase.Commands.ShowMultiVar, callback, asyncState);
            AsyncVar.ShowMultiVar(result, result.JobId, variables);
            return result;
        }

        /// <summary>
        ///   <para>Gets the content of a KRL variable</para>
        /// </summary>
        /// <param name="variable">Name of the variable who's value should be returned</param>
        /// <returns>An <see cref="IAsyncResult" /> that represents the asynchronous operation.</returns>
        public static IAsyncResult BeginShowVar(
            String variable,
            AsyncCallback callback,
            Object asyncState)
        {
            var result = new KrcVariableAsyncResultBase(KrcVariableAsyncResultBase.Commands.ShowVar, callback, asyncState);
            AsyncVar.ShowVar(result, result.JobId, variable);
            return result;
        }

        /// <summary>
        ///   <para>Gets the value of a variable of a data list</para>
        /// </summary>
        /// <param name="path">Path to the data list, including the type</param>
        /// <param name="variable">Name of the variable who's value should be returned</param>
        /// <returns>An <see cref="IAsyncResult" /> that represents the asynchronous operation.</returns>
        public static IAsyncResult BeginShowVar(
            String path,
            String variable,
            AsyncCallback callback,
            Object asyncState)
        {
            // This overload is tagged ShowVar, so EndShowVar ends results from both BeginShowVar
            // overloads.
            var result = new KrcVariableAsyncResultBase(KrcVariableAsyncResultBase.Commands.ShowVar, callback, asyncState);
            AsyncVar.ShowVarDP(result, result.JobId, path, variable);
            return result;
        }

        /// <summary>
        ///   <para>Cancels the asynchronous operation of the <see cref="KrcVariableCommands.StartSetInfo(String,String,Int32,AsyncCallback,Object)" /> command.</para>
        /// </summary>
        /// <param name="asyncResult">
        ///   <para>
        ///     The <see cref="KrcVariableCommands.KrcVariableAsyncResultBase" />-object that was returned
        ///     by the <see cref="KrcVariableCommands.StartSetInfo(String,String,Int32,AsyncCallback,Object)" />-method when the asynchronous
        ///     operation was started.
        ///   </para>
        /// </param>
        public static void CancelSetInfo(IAsyncResult asyncResult)
        {
            // CheckResult throws if the job has already reported an error, and in that case the
            // COM cancel is never sent.
            var result = KrcVariableAsyncResultBase.CheckResult(KrcVariableAsyncResultBase.Commands.SetInfo, asyncResult);
            // The controller job is cancelled first. CancelResult then wakes any thread blocked in
            // GetSetInfoResult and stops later resets from re-arming the result.
            AsyncVar.Cancel(result.JobId);
            result.CancelResult();
        }

        /// <summary>
        ///   <para>Manipulates the value of a collection of KRL variables.</para>
        /// </summary>
        /// <param name="name">
        ///   <para>Name of the variable which should be manipulated.</para>
        /// </param>
        /// <param name="value">
        ///   <para>data for manipulation</para>
        /// </param>
        public static void EditVar(String name, String value)
        {
            try
            {
                SyncVar.EditVar(name, value);
            }
            catch (System.Runtime.InteropServices.COMException ce)
            {
                // SyncVar is read again here. On the same thread this returns the cached instance,
                // so the error details come from the object that raised the exception.
                throw ComError.Handling((IKSyncError) SyncVar, ce);
            }
        }

        /// <summary>
        ///   <para>
        ///     Ends the asynchronous operation of the <see cref="KrcVariableCommands.BeginEditVar(String,String,AsyncCallback,Object)" />
        ///     command.
        ///   </para>
        /// </summary>
        /// <param name="asyncResult">
        ///   <para>
        ///     The <see cref="KrcVariableCommands.KrcVariableAsyncResultBase" />-object that was returned
        ///     by the <see cref="KrcVariableCommands.BeginEditVar(String,String,AsyncCallback,Object)" />
        ///     method when the asynchronous operation was started.
        ///   </para>
        /// </param>
        public static void EndEditVar(IAsyncResult asyncResult)
        {
            KrcVariableAsyncResultBase.CheckEndCommand(KrcVariableAsyncResultBase.Commands.EditVar, asyncResult);
        }

        /// <summary>
        ///   <para>
        ///     Ends the asynchronous operation of the <see cref="KrcVariableCommands.BeginSetMultiVar(StringDictionary,AsyncCallback,Object)" />
        ///     command.
        ///   </para>
        /// </summary>
        /// <param name="asyncResult">
        ///   <para>
        ///     The <see cref="KrcVariableCommands.KrcVariableAsyncResultBase" />-object that was returned
        ///     by the <see cref="KrcVariableCommands.BeginSetMultiVar(StringDictionary,AsyncCallback,Object)" />
        ///     method when the asynchronous operation was started.
        ///   </para>
        /// </param>
        public static void EndSetMultiVar(IAsyncResult asyncResult)
        {
            KrcVariableAsyncResultBase.CheckEndCommand(KrcVariableAsyncResultBase.Commands.SetMultiVar, asyncResult);
        }

        /// <summary>
        ///   <para>
        ///     Ends the asynchronous operation of the <see cref="KrcVariableCommands.BeginSetVar(String,String,AsyncCallback,Object)" />
        ///     command.
        ///   </para>
        /// </summary>
        /// <param name="asyncResult">
        ///   <para>
        ///     The <see cref="KrcVariableCommands.KrcVariableAsyncResultBase" />-object that was returned
        ///     by the <see cref="KrcVariableCommands.BeginSetVar(String,String,AsyncCallback,Object)" />
        ///     method when the asynchronous operation was started.
        ///   </para>
        /// </param>
        public static void EndSetVar(IAsyncResult asyncResult)
        {
            KrcVariableAsyncResultBase.CheckEndCommand(KrcVariableAsyncResultBase.Commands.SetVar, asyncResult);
        }

        /// <summary>
        ///   <para>
        ///     Ends the asynchronous operation of the <see cref="KrcVariableCommands.BeginShowMultiVar(String[],AsyncCallback,Object)" />
        ///     command.
        ///   </para>
        /// </summary>
        /// <param name="asyncResult">
        ///   <para>
        ///     The <see cref="KrcVariableCommands.KrcVariableAsyncResultBase" />-object that was returned
        ///     by the <see cref="KrcVariableCommands.BeginShowMultiVar(String[],AsyncCallback,Object)" />
        ///     method when the asynchronous operation was started.
        ///   </para>
        /// </param>
        /// <returns>The array parameter that the asynchronous operation returns.</returns>
        public static String[] EndShowMultiVar(IAsyncResult asyncResult)
        {
            KrcVariableAsyncResultBase.CheckEndCommand(KrcVariableAsyncResultBase.Commands.ShowMultiVar, asyncResult);
            // Results[0] holds the Object that OnShowMultiVar received. The cast throws if the
            // controller delivered a different array type.
            return (String[]) ((KrcVariableAsyncResultBase) asyncResult).Results[0];
        }

        /// <summary>
        ///   <para>
        ///     Ends the asynchronous operation of the <see cref="M:KrcVariableCommands.BeginShowVar(String,AsyncCallback,Object)" />
        ///     command.
        ///   </para>
        /// </summary>
        /// <param name="asyncResult">
        ///   <para>
        ///     The <see cref="KrcVariableCommands.KrcVariableAsyncResultBase" />-object that was returned
        ///     by the <see cref="M:KrcVariableCommands.BeginShowVar(String,AsyncCallback,Object)" />
        ///     method when the asynchronous operation was started.
        ///   </para>
        /// </param>
        /// <returns>The string parameter that the asynchronous operation returns.</returns>
        public static String EndShowVar(IAsyncResult asyncResult)
        {
            KrcVariableAsyncResultBase.CheckEndCommand(KrcVariableAsyncResultBase.Commands.ShowVar, asyncResult);
            return (String) ((KrcVariableAsyncResultBase) asyncResult).Results[0];
        }

        /// <summary>
        ///   <para>
        ///     Waits for the <see cref="KrcVariableCommands.StartSetInfo(String,String,Int32,AsyncCallback,Object)" /> command to complete, and then return
        ///     the result.
        ///   </para>
        /// </summary>
        /// <param name="asyncResult">
        ///   <para>
        ///     The <see cref="KrcVariableCommands.KrcVariableAsyncResultBase" />-object that was returned
        ///     by the <see cref="KrcVariableCommands.StartSetInfo(String,String,Int32,AsyncCallback,Object)" />-method when the asynchronous
        ///     operation was started.
        ///   </para>
        /// </param>
        /// <returns>
        ///   <para>The content of a KRL variable.</para>
        /// </returns>
        public static String GetSetInfoResult(IAsyncResult asyncResult)
        {
            // Unlike the End methods, this method does not set EndXxxCalled. It can therefore be
            // called repeatedly on one SetInfo result, once per notification.
            var result = KrcVariableAsyncResultBase.CheckResult(KrcVariableAsyncResultBase.Commands.SetInfo, asyncResult);
            try
            {
                result.WaitForResult();
            }
            catch
            {
                // Any failure while waiting, including an error the controller reported, cancels
                // the local result. Every later call then returns at once instead of waiting
                // again.
                result.CancelResult();
                throw;
            }

            // The reset happens after the wait and before the value is read. A callback that
            // arrives in between may overwrite Results[0] before it is returned.
            result.ResetResult();
            return (String) result.Results[0];
        }

        /// <summary>
        ///   <para>Sets multiple KRL variables to the values in the StringDictionary</para>
        /// </summary>
        /// <param name="variables">StringDictionary with variable names (key) and desired values(value)</param>
        public static void SetMultiVar(StringDictionary variables, IKrlCounters counters)
        {
            var sw = Stopwatch.StartNew();
            try
            {
                // The dictionary is joined only when the trace level is 7 or higher, so the string
                // is never built when it would be discarded.
                if ((Int32) LandaliaLoggerTemplate<TraceVariables.ModuleInfo>.Level >= 7)
                {
                    LandaliaLoggerTemplate<TraceVariables.ModuleInfo>.ProgramFlow(
                        "variables=[" + String.Join(",", variables) + "]");
                }

                var keys = new String[variables.Count];
                var values = new String[variables.Count];
                variables.Keys.CopyTo(keys, 0);
                variables.Values.CopyTo(values, 0);
                SyncVar.SetMultiVar(keys, values);

                // Counters are optional, so null simply skips the timing. The stopwatch covers the
                // copy of the keys and values as well as the COM call.
                counters?.CountMultiSetVar(sw);
            }
            catch (System.Runtime.InteropServices.COMException ce)
            {
                if ((Int32) LandaliaLoggerTemplate<TraceVariables.ModuleInfo>.Level >= 7)
                {
                    LandaliaLoggerTemplate<TraceVariables.ModuleInfo>.ProgramFlow(
                        "COMException: variables=[" + String.Join(",", variables) + "]");
                }

                // Only COMExceptions are counted as errors. Other exceptions pass through without
                // touching the counters.
                counters?.CountMultiSetVarError(sw);

                throw ComError.Handling((IKSyncError) SyncVar, ce);
            }
        }

        /// <summary>
        ///   <para>Sets the value of KRL variables</para>
        /// </summary>
        /// <param name="variable">Name of the variable that should be changed</param>
        /// <param name="value">new variable value</param>
        public static void SetVar(String variable, String value, IKrlCounters counters)
        {
            var sw = Stopwatch.StartNew();
            try
            {
                // Unlike the multi-variable methods, this trace is not guarded by a level check,
                // so the message string is built on every call.
                LandaliaLoggerTemplate<TraceVariables.ModuleInfo>.ProgramFlow("var=" + variable + ", val=" + value + ")");
                SyncVar.SetVar(variable, value);

                counters?.CountSetVar(sw);
            }
            catch (System.Runtime.InteropServices.COMException ce)
            {
                LandaliaLoggerTemplate<TraceVariables.ModuleInfo>.ProgramFlow(
                    "COMException: var=" + variable + ", val=" + value);
                counters?.CountSetVarError(sw);

                throw ComError.Handling((IKSyncError) SyncVar, ce);
            }
        }

        /// <summary>
        ///   <para>Sets the value of variable of a data list</para>
        /// </summary>
        /// <param name="path">Path to the data list, including the type</param>
        /// <param name="variable">Name of the variable that should be changed</param>
        /// <param name="value">new variable value</param>
        public static void SetVar(String path, String variable, String value, IKrlCounters counters)
        {
            var sw = Stopwatch.StartNew();
            try
            {
                LandaliaLoggerTemplate<TraceVariables.ModuleInfo>.ProgramFlow(
                    "path=" + path + ", var=" + variable + ", val=" + value);
                SyncVar.SetVarDP(path, variable, value);

                counters?.CountSetVar(sw);
            }
            catch (System.Runtime.InteropServices.COMException ce)
            {
                LandaliaLoggerTemplate<TraceVariables.ModuleInfo>.ProgramFlow(
                    "COMException: path=" + path + ", var=" + variable + ", val=" + value);
                counters?.CountSetVarError(sw);

                throw ComError.Handling((IKSyncError) SyncVar, ce);
            }
        }

        /// <summary>
        ///   <para>Gets the contents of a collection of KRL variables.</para>
        /// </summary>
        /// <param name="variables">array with variable names</param>
        /// <returns>Array containing the string representation of the values of the requested variables</returns>
        public static String[] ShowMultiVar(String[] variables)
        {
            try
            {
                if ((Int32) LandaliaLoggerTemplate<TraceVariables.ModuleInfo>.Level >= 7)
                {
                    LandaliaLoggerTemplate<TraceVariables.ModuleInfo>.ProgramFlow(
                        "variables=[" + String.Join(",", variables) + "]");
                }

                return (String[]) SyncVar.ShowMultiVar(variables);
            }
            catch (System.Runtime.InteropServices.COMException ce)
            {
                if ((Int32) LandaliaLoggerTemplate<TraceVariables.ModuleInfo>.Level >= 7)
                {
                    LandaliaLoggerTemplate<TraceVariables.ModuleInfo>.ProgramFlow(
                        "COMException: variables=[" + String.Join(",", variables) + "]");
                }

                throw ComError.Handling((IKSyncError) SyncVar, ce);
            }
        }

        /// <summary>
        ///   <para>Gets the content of a KRL variable</para>
        /// </summary>
        /// <param name="variable">Name of the variable who's value should be returned</param>
        /// <returns>The variable value as a string.</returns>
        public static String ShowVar(String variable, IKrlCounters counters)
        {
            var sw = Stopwatch.StartNew();
            try
            {
                // The trace and the counter come after the call, so a failed read is logged only
                // in the catch block and is never counted as a success.
                var ret = SyncVar.ShowVar(variable);

                LandaliaLoggerTemplate<TraceVariables.ModuleInfo>.ProgramFlow("var=" + variable + " => ret=" + ret);
                counters?.CountShowVar(sw);

                return ret;
            }
            catch (System.Runtime.InteropServices.COMException ce)
            {
                LandaliaLoggerTemplate<TraceVariables.ModuleInfo>.ProgramFlow("COMException: var=" + variable);
                counters?.CountShowVarError(sw);

                throw ComError.Handling((IKSyncError) SyncVar, ce);
            }
        }

        /// <summary>
        ///   <para>Gets the value of a variable of a data list</para>
        /// </summary>
        /// <param name="path">Path to the data list, including the type</param>
        /// <param name="variable">Name of the variable who's value should be returned</param>
        /// <returns>The variable value as a string.</returns>
        public static String ShowVar(String path, String variable, IKrlCounters counters)
        {
            var sw = Stopwatch.StartNew();
            try
            {
                var ret = SyncVar.ShowVarDP(path, variable);

                LandaliaLoggerTemplate<TraceVariables.ModuleInfo>.ProgramFlow(
                    "path=" + path + ", var=" + variable + " => ret=" + ret);
                counters?.CountShowVar(sw);

                return ret;
            }
            catch (System.Runtime.InteropServices.COMException ce)
            {
                LandaliaLoggerTemplate<TraceVariables.ModuleInfo>.ProgramFlow(
                    "COMException: path=" + path + ", var=" + variable);
                counters?.CountShowVarError(sw);

                throw ComError.Handling((IKSyncError) SyncVar, ce);
            }
        }

        /// <summary>
        ///   <para>
        ///     Starts an asynchronous operation to check the specified KRL variable with a minimum
        ///     recording time. The callback procedure when it changes or when the minimum recording time is exceeded is called.
        ///   </para>
        /// </summary>
        /// <param name="variable">
        ///   <para>Name of the variable to monitor</para>
        /// </param>
        /// <param name="minRecTime">
        ///   <para>Minimum recording time in ms</para>
        /// </param>
        /// <param name="callback">
        ///   <para>The <see cref="AsyncCallback" /> delegate</para>
        /// </param>
        /// <param name="asyncState">
        ///   <para>A user-provided object that distinguishes this particular asynchronous operation from other asynchronous operations.</para>
        /// </param>
        /// <returns>
        ///   <para>An <see cref="IAsyncResult" /> represents the asynchronous operation.</para>
        /// </returns>
        public static IAsyncResult StartSetInfo(String variable, Int32 minRecTime, AsyncCallback callback, Object asyncState)
        {
            // StartSetInfo is traced unconditionally, unlike ShowMultiVar.
            LandaliaLoggerTemplate<TraceVariables.ModuleInfo>.ProgramFlow(String.Format("var={0}, minRecTime={1}", variable, minRecTime));
            var result = new KrcVariableAsyncResultBase(KrcVariableAsyncResultBase.Commands.SetInfo, callback, asyncState);
            // The result is returned still open. Values are fetched through GetSetInfoResult, and
            // the job is stopped with CancelSetInfo, not with an End method.
            AsyncVar.SetInfo(result, result.JobId, variable, minRecTime);
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Starts an asynchronous operation to check the specified KRL variable in the specified data list with a minimum
        ///     recording time. The callback procedure when it changes or when the minimum recording time is exceeded is called.
        ///   </para>
        /// </summary>
        /// <param name="path">
        ///   <para>This path contains the name of the program and the specific data type of the variable to monitor</para>
        /// </param>
        /// <param name="variable">
        ///   <para>Name of the variable to monitor</para>
        /// </param>
        /// <param name="minRecTime">
        ///   <para>Minimum recording time in ms</para>
        /// </param>
        /// <param name="callback">
        ///   <para>The <see cref="AsyncCallback" /> delegate</para>
        /// </param>
        /// <param name="asyncState">
        ///   <para>A user-provided object that distinguishes this particular asynchronous operation from other asynchronous operations.</para>
        /// </param>
        /// <returns>
        ///   <para>An <see cref="IAsyncResult" /> represents the asynchronous operation.</para>
        /// </returns>
        public static IAsyncResult StartSetInfo(
            String path,
            String variable,
            Int32 minRecTime,
            AsyncCallback callback,
            Object asyncState)
        {
            LandaliaLoggerTemplate<TraceVariables.ModuleInfo>.ProgramFlow(String.Format("path={0}, var={1}, minRecTime={2}", path, variable, minRecTime));
            var result = new KrcVariableAsyncResultBase(KrcVariableAsyncResultBase.Commands.SetInfo, callback, asyncState);

            AsyncVar.SetInfoDP(result, result.JobId, path, variable, minRecTime);
            return result;
        }

        #endregion Methods

        #endregion KrcVariableCommands

        #endregion asyncVar
    }
}
