/*
 * Exposes the editor operations of a COM asynchronous edit service as Begin/End pairs following
 * the IAsyncResult pattern. Each Begin call creates a KrcEditAsyncResult tagged with its command
 * and passes it to the service as the callback target, together with its JobId. The service
 * reports back through the matching On method, which stores any results and marks the result
 * complete, or through OnError, which stores a KrcException. Each End call validates the result,
 * waits until it completes, checks for a stored error and then reads the results by position.
 */
using TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile;
using TorteRen.Framework.Components.Windows.KSS.Cross.Implementation;
using PrimaryInterOp.Cross3Krc;
using System;
using System.Runtime.InteropServices;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc
{
    public static class KrcAsyncEditCommands
    {
        /// <summary>
        /// Shared by every call and created on first use by the AsyncEdit getter.
        /// </summary>
        private static ICKAsyncEdit2 asyncEdit;

        private static ICKAsyncEdit2 AsyncEdit
        {
            get
            {
                if (asyncEdit == null)
                {
                    var factory = new KrcServiceFactoryClass();
                    // The service is looked up by name from the factory. Once it is obtained, the
                    // factory is released if it is a COM object, while the service reference is
                    // kept for later calls.
                    asyncEdit = (ICKAsyncEdit2)((IKServiceFactory)factory).GetService("WBC_KrcLib.AsyncEdit", "KrcFileLib");
                    if (Marshal.IsComObject(factory)) Marshal.ReleaseComObject(factory);
                }

                return asyncEdit;
            }
        }

        /// <summary>
        /// Like every Begin method here, this returns as soon as the COM call returns, with a
        /// result that completes when the service calls back. An exception thrown by the COM call
        /// itself reaches the caller directly.
        /// </summary>
        public static IAsyncResult BeginClose(int handle, bool save, AsyncCallback callback, object asyncState)
        {
            var result = new KrcEditAsyncResult(KrcEditAsyncResult.Commands.Close, callback, asyncState);
            AsyncEdit.Close(result, result.JobId, handle, save);

            return result;
        }

        public static IAsyncResult BeginDeleteLines(int handle, int start, int count, AsyncCallback callback,
            object asyncState)
        {
            var result = new KrcEditAsyncResult(KrcEditAsyncResult.Commands.DeleteLines, callback, asyncState);
            AsyncEdit.DeleteLines(result, result.JobId, handle, start, count);

            return result;
        }

        public static IAsyncResult BeginGetLines(int handle, int start, int count, AsyncCallback callback,
            object asyncState)
        {
            var result = new KrcEditAsyncResult(KrcEditAsyncResult.Commands.GetLines, callback, asyncState);
            AsyncEdit.GetLines(result, result.JobId, handle, start, count);

            return result;
        }

        public static IAsyncResult BeginGetProperties(int handle, AsyncCallback callback, object asyncState)
        {
            var result = new KrcEditAsyncResult(KrcEditAsyncResult.Commands.GetProperties, callback, asyncState);
            AsyncEdit.GetProperties(result, result.JobId, handle);

            return result;
        }

        public static IAsyncResult BeginInsertLines(int handle, int start, string[] lines, AsyncCallback callback,
            object asyncState)
        {
            var result = new KrcEditAsyncResult(KrcEditAsyncResult.Commands.InsertLines, callback, asyncState);
            AsyncEdit.InsertLines(result, result.JobId, handle, start, lines);

            return result;
        }

        /// <summary>
        /// openMode is passed to the service as its integer value, while editMode is passed
        /// unchanged.
        /// </summary>
        public static IAsyncResult BeginOpen(string fullName, OpenModes openMode, EditModes editMode, string dbModule, string dbErrorKey, AsyncCallback callback, object asyncState)
        {
            var result = new KrcEditAsyncResult(KrcEditAsyncResult.Commands.Open, callback, asyncState);
            AsyncEdit.Open(result, result.JobId, fullName, (int)openMode, editMode, dbModule, dbErrorKey);

            return result;
        }

        /// <summary>
        /// Takes a file name instead of a handle, so this command needs no handle from BeginOpen.
        /// </summary>
        public static IAsyncResult BeginOpenCloseRedeclare(EditModes editMode, string fileName, string variableName, string variableType,
            string variableValue, AsyncCallback callback, object asyncState)
        {
            var result = new KrcEditAsyncResult(KrcEditAsyncResult.Commands.OpenCloseRedeclare, callback, asyncState);
            AsyncEdit.OpenCloseRedeclare(result, result.JobId, editMode, fileName, variableName, variableType, variableValue);

            return result;
        }

        public static IAsyncResult BeginRedeclare(int handle, string variableName, string variableType, string variableValue, AsyncCallback callback, object asyncState)
        {
            var result = new KrcEditAsyncResult(KrcEditAsyncResult.Commands.Redeclare, callback, asyncState);
            AsyncEdit.Redeclare(result, result.JobId, handle, variableName, variableType, variableValue);
            return result;
        }

        public static IAsyncResult BeginReplaceLines(int handle, int start, int count, string[] newLines,
            AsyncCallback callback, object asyncState)
        {
            var result = new KrcEditAsyncResult(KrcEditAsyncResult.Commands.ReplaceLines, callback, asyncState);
            AsyncEdit.ReplaceLines(result, result.JobId, handle, start, count, newLines);

            return result;
        }

        public static IAsyncResult BeginSelectLine(int handle, int line, string options, AsyncCallback callback,
            object asyncState)
        {
            var result = new KrcEditAsyncResult(KrcEditAsyncResult.Commands.SelectLine, callback, asyncState);
            AsyncEdit.SelectLine(result, result.JobId, handle, line, options);

            return result;
        }

        public static void EndClose(IAsyncResult asyncResult)
        {
            KrcEditAsyncResult.CheckEndCommand(KrcEditAsyncResult.Commands.Close, asyncResult);
        }

        public static void EndDeleteLines(IAsyncResult asyncResult)
        {
            KrcEditAsyncResult.CheckEndCommand(KrcEditAsyncResult.Commands.DeleteLines, asyncResult);
        }

        /// <summary>
        /// Results[0] holds the varLines object stored by OnGetLines. The cast throws if it is
        /// anything other than a string array.
        /// </summary>
        public static string[] EndGetLines(IAsyncResult asyncResult)
        {
            KrcEditAsyncResult.CheckEndCommand(KrcEditAsyncResult.Commands.GetLines, asyncResult);
            return (string[])((KrcEditAsyncResult)asyncResult).Results[0];
        }

        /// <summary>
        /// The results hold the line count first and the code type second, in the order
        /// OnGetProperties stores them.
        /// </summary>
        public static void EndGetProperties(IAsyncResult asyncResult, out int lineCount, out CodeTypes type)
        {
            KrcEditAsyncResult.CheckEndCommand(KrcEditAsyncResult.Commands.GetProperties, asyncResult);
            lineCount = (int)((KrcEditAsyncResult)asyncResult).Results[0];
            type = (CodeTypes)((KrcEditAsyncResult)asyncResult).Results[1];
        }

        public static void EndInsertLines(IAsyncResult asyncResult)
        {
            KrcEditAsyncResult.CheckEndCommand(KrcEditAsyncResult.Commands.InsertLines, asyncResult);
        }

        /// <summary>
        /// Returns the handle delivered by OnOpen, which the handle-based Begin methods take as
        /// their first argument.
        /// </summary>
        public static int EndOpen(IAsyncResult asyncResult)
        {
            KrcEditAsyncResult.CheckEndCommand(KrcEditAsyncResult.Commands.Open, asyncResult);
            var result = (int)((KrcEditAsyncResult)asyncResult).Results[0];
            return result;
        }

        public static void EndOpenCloseRedeclare(IAsyncResult asyncResult)
        {
            KrcEditAsyncResult.CheckEndCommand(KrcEditAsyncResult.Commands.OpenCloseRedeclare, asyncResult);
        }

        public static void EndRedeclare(IAsyncResult asyncResult)
        {
            KrcEditAsyncResult.CheckEndCommand(KrcEditAsyncResult.Commands.Redeclare, asyncResult);
        }

        public static void EndReplaceLines(IAsyncResult asyncResult)
        {
            KrcEditAsyncResult.CheckEndCommand(KrcEditAsyncResult.Commands.ReplaceLines, asyncResult);
        }

        public static void EndSelectLine(IAsyncResult asyncResult)
        {
            KrcEditAsyncResult.CheckEndCommand(KrcEditAsyncResult.Commands.SelectLine, asyncResult);
        }

        /// <summary>
        /// Each instance serves a single Begin call and is the COM callback sink for that one job,
        /// which is why the On methods ignore nJobId. The command field ties the instance to the
        /// End method that may consume it.
        /// </summary>
        private class KrcEditAsyncResult : KrcAsyncErrorResultBase, ICKCallbackEdit
        {
            private readonly Commands command;

            public KrcEditAsyncResult(Commands command, AsyncCallback ac, object asyncState) : base(ac, asyncState)
            {
                this.command = command;
            }

            public void OnClose(int nJobId)
            {
                this.SetCompleted();
            }

            public void OnDeleteLines(int nJobId)
            {
                this.SetCompleted();
            }

            /// <summary>
            /// The lines are wrapped in a one-element array so that EndGetLines finds them at
            /// Results[0].
            /// </summary>
            public void OnGetLines(int nJobId, object varLines)
            {
                this.SetCompleted(new[] {
                    varLines
                });
            }

            /// <summary>
            /// This order fixes the indexes that EndGetProperties reads: 0 for the line count and 1
            /// for the code type.
            /// </summary>
            public void OnGetProperties(int nJobId, int nLines, EKCodeType eCodeType)
            {
                this.SetCompleted(new object[] {
                    nLines,
                    eCodeType
                });
            }

            public void OnInsertLines(int nJobId)
            {
                this.SetCompleted();
            }

            public void OnOpen(int nJobId, int nHandle)
            {
                this.SetCompleted(new object[] {
                    nHandle
                });
            }

            public void OnOpenCloseRedeclare(int nJobId)
            {
                this.SetCompleted();
            }

            public void OnRedeclare(int nJobId)
            {
                this.SetCompleted();
            }

            public void OnReplaceLines(int nJobId)
            {
                this.SetCompleted();
            }

            public void OnSelectLine(int nJobId)
            {
                this.SetCompleted();
            }

            /// <summary>
            /// The checks run in a fixed order: null, then the result type, then the command, then
            /// an earlier End call. For example, a result from BeginGetLines passed to EndOpen
            /// fails the command check with ArgumentException.
            /// </summary>
            internal static void CheckEndCommand(Commands command, IAsyncResult asyncResult)
            {
                if (asyncResult == null)
                {
                    throw new ArgumentNullException(nameof(asyncResult));
                }

                if (!(asyncResult is KrcEditAsyncResult kasyncResult))
                {
                    throw new ArgumentException("Wrong AsyncResult", nameof(asyncResult));
                }

                if (kasyncResult.command != command)
                {
                    throw new ArgumentException("Wrong AsyncResult", nameof(asyncResult));
                }

                if (kasyncResult.EndXxxCalled)
                {
                    throw new InvalidOperationException("EndXXX called twice!");
                }

                // The flag is set before waiting, so a second End call on the same result throws
                // instead of waiting again.
                kasyncResult.EndXxxCalled = true;
                if (!kasyncResult.IsCompleted)
                {
                    // Blocks the caller until an On method or OnError signals completion. The wait
                    // has no timeout, so it does not return if the service never calls back.
                    _ = kasyncResult.WaitHandle.WaitOne();
                }

                // Runs after the wait so that an error stored by OnError is handled before the End
                // method reads Results.
                kasyncResult.ThrowOnError();
            }

            /// <summary>
            /// Identifies which Begin method created a result. CheckEndCommand compares it with the
            /// command of the End method being called.
            /// </summary>
            internal enum Commands
            {
                DeleteLines,
                GetLines,
                SelectLine,
                ReplaceLines,
                Open,
                Close,
                OpenCloseRedeclare,
                InsertLines,
                GetProperties,
                Redeclare
            }
        }

    }

    /// <summary>
    /// Adds the error callback shared by asynchronous results, so a failed job is reported through
    /// OnError instead of the command's own callback.
    /// </summary>
    internal abstract class KrcAsyncErrorResultBase : KrcAsyncResultBase, IKCallbackError
    {
        protected KrcAsyncErrorResultBase(AsyncCallback userCallback, object asyncState) : base(userCallback, asyncState)
        {
        }

        public void OnDialog(int nId, ref TKDialog pDialogData)
        {
        }

        public void OnError(int nId, ref TKMessage pErrorData)
        {
            // The error message is wrapped in a MessageDataImpl and a KrcException. Completion is
            // signalled only after the exception is stored, so a waiting End call finds it.
            this.Exception = new KrcException(new MessageDataImpl(pErrorData), null);
            this.SetCompleted();
        }
    }
}
