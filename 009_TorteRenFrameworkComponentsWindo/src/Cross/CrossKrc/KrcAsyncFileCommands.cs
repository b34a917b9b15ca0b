/*
 * Wraps the asynchronous file service obtained from a service factory in Begin/End method pairs.
 * Each BeginX method creates a KrcFileAsyncResult tagged with its command. It hands that object to
 * the service both as the callback sink and, through JobId, as the job identifier, then returns it
 * to the caller. When the service calls the matching OnX handler, the handler stores any returned
 * values in the result and marks it completed. The caller must then pass that same object once to
 * the matching EndX method, which validates it, blocks until completion and casts the stored
 * values to the return type.
 */
using System;
using PrimaryInterOp.Cross3Krc;

using TorteRen.Framework.Components.Windows.KSS.Cross.Implementation;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc
{
  public static class KrcAsyncFileCommands
  {
    #region private members
    /// <summary>
    /// Tags every result object with the operation that created it, so an End method can reject a
    /// result that came from a different Begin method.
    /// </summary>
    private enum Commands
    {
      Move,
      SetAttribute,
      Copy,
      Create,
      Delete,
      CopyFile2Mem,
      GetFullName,
      NameList,
      CopyMem2File,
      GetProperties,
      GetKrcName,
      SynchronizeMirror,
      Restore,
    }

    /// <summary>
    /// Serves both as the IAsyncResult handed to callers and as the callback object the service
    /// reports to. No handler reads nJobId, so a completion is tied to its request only because
    /// each request gets its own instance. Handlers without a value call SetCompleted with no
    /// arguments. Handlers with values pass them in an array whose order the End methods index
    /// into.
    /// </summary>
    private class KrcFileAsyncResult : KrcAsyncErrorResultBase, ICKCallbackFile, ICKCallbackFile2
    {
      #region construction/destruction
      public KrcFileAsyncResult(Commands command, AsyncCallback ac, object asyncState)
        : base(ac, asyncState)
      {
        this.command = command;
      }
      #endregion
      #region ICKCallbackFile Members
      public void OnCopy(int nJobId)
      {
        SetCompleted();
      }

      public void OnCopyFile2Mem(int nJobId, object varContents)
      {
        SetCompleted(new object[] { varContents });
      }

      public void OnCopyMem2File(int nJobId)
      {
        SetCompleted();
      }

      public void OnCreate(int nJobId)
      {
        SetCompleted();
      }

      public void OnDelete(int nJobId)
      {
        SetCompleted();
      }

      public void OnGetFullName(int nJobId, string bstrFullName)
      {
        SetCompleted(new object[] { bstrFullName });
      }

      public void OnGetKrcName(int nJobId, string bstrKrcName)
      {
        SetCompleted(new object[] { bstrKrcName });
      }

      /// <summary>
      /// Packs all fifteen values, still as separate low/high and bias integers, into one
      /// ItemProperties that EndGetProperties reads back from Results[0].
      /// </summary>
      public void OnGetProperties(int nJobId, int nItemType, string bstrName, int nLowSize, int nHighSize, int nAttributes, int nLowTimeCreated, int nHighTimeCreated, int nBiasCreated, int nLowTimeAccess, int nHighTimeAccess, int nBiasAccess, int nLowTimeModified, int nHighTimeModified, int nBiasModified, int nEditMode)
      {
        SetCompleted(new object[] { new Cross.CrossFile.ItemProperties(nItemType, bstrName, nLowSize, nHighSize, nAttributes, nLowTimeCreated, nHighTimeCreated, nBiasCreated, nLowTimeAccess, nHighTimeAccess, nBiasAccess, nLowTimeModified, nHighTimeModified, nBiasModified, nEditMode) });
      }

      public void OnMove(int nJobId)
      {
        SetCompleted();
      }

      /// <summary>
      /// Names go to index 0 and info to index 1; EndNameList reads them in that order.
      /// </summary>
      public void OnNameList(int nJobId, object varNames, object varInfo)
      {
        SetCompleted(new object[] { varNames, varInfo });
      }

      public void OnSetAttribute(int nJobId)
      {
        SetCompleted();
      }
      #endregion
      #region ICKCallbackFile2 Members
      public void OnAnalyseAll(int nJobId)
      {
        SetCompleted();
      }

      public void OnRestore(int nJobId)
      {
        SetCompleted();
      }

      public void OnSynchronizeMirror(int nJobId)
      {
        SetCompleted();
      }
      #endregion
      /// <summary>
      /// Shared by every End method. It checks, in this order, that the argument is non-null, is a
      /// result of this class, and was created for the same command, so a result from BeginCopy
      /// passed to EndMove raises ArgumentException.
      /// </summary>
      internal static void CheckEndCommand(Commands command, IAsyncResult asyncResult)
      {
        KrcFileAsyncResult ar = asyncResult as KrcFileAsyncResult;
        if (asyncResult == null)
          throw new ArgumentNullException("asyncResult");
        if (ar == null)
          throw new ArgumentException("Wrong AsyncResult", "asyncResult");
        if (ar.command != command)
          throw new ArgumentException("Wrong AsyncResult", "asyncResult");
        if (ar.EndXxxCalled)
          throw new InvalidOperationException("EndXXX called twice!");
        // Marked before waiting, so a second End call on the same result fails at once even while
        // the first call is still blocked.
        ar.EndXxxCalled = true;
        // Blocks the calling thread until a handler has called SetCompleted; if the service never
        // calls back, this wait does not return.
        if (!ar.IsCompleted)
          ar.WaitHandle.WaitOne();

        // Runs only after completion, so any failure reported for the job comes out of the End
        // call and not out of Begin, before callers read Results.
        ar.ThrowOnError();
      }

      #region private members
      private readonly Commands command;
      #endregion
    }
    #endregion
    #region AsyncFile
    /// <summary>
    /// Created on first access and then reused by every Begin method for the rest of the process.
    /// The factory is needed only to obtain the service, so it is released right after GetService.
    /// The IsComObject check is needed because ReleaseComObject throws for objects that are not COM
    /// objects.
    /// </summary>
    private static ICKAsyncFile3 AsyncFile
    {
      get
      {
        if (asyncFile == null)
        {
          KrcServiceFactoryClass krcServiceFactory = new KrcServiceFactoryClass();
          asyncFile = (ICKAsyncFile3)((IKServiceFactory)krcServiceFactory).GetService("WBC_KrcLib.AsyncFile", "KrcFileLib");
          if (System.Runtime.InteropServices.Marshal.IsComObject(krcServiceFactory)) System.Runtime.InteropServices.Marshal.ReleaseComObject(krcServiceFactory);
        }
        return asyncFile;
      }
    }
    static ICKAsyncFile3 asyncFile;
    #endregion

    /// <summary>
    /// Every Begin method follows this order: the result object exists before the service call, so
    /// the service has a sink to report to. If the service call throws, the exception reaches the
    /// caller and no result is returned.
    /// </summary>
    public static IAsyncResult BeginCopy(string sourceName, string destinationName, Cross.CrossFile.CopyFlags flags, AsyncCallback callback, object asyncState)
    {
      KrcFileAsyncResult ar = new KrcFileAsyncResult(Commands.Copy, callback, asyncState);
      AsyncFile.Copy(ar, ar.JobId, sourceName, destinationName, (Int32)flags);
      return ar;
    }
    public static IAsyncResult BeginCopyFile2Mem(string sourceName, Cross.CrossFile.CopyFlags flags, AsyncCallback callback, object asyncState)
    {
      KrcFileAsyncResult ar = new KrcFileAsyncResult(Commands.CopyFile2Mem, callback, asyncState);
      AsyncFile.CopyFile2Mem(ar, ar.JobId, sourceName, (Int32)flags);
      return ar;
    }
    public static IAsyncResult BeginCopyMem2File(byte[] contents, string destinationName, Cross.CrossFile.CopyFlags flags, AsyncCallback callback, object asyncState)
    {
      KrcFileAsyncResult ar = new KrcFileAsyncResult(Commands.CopyMem2File, callback, asyncState);
      AsyncFile.CopyMem2File(ar, ar.JobId, contents, destinationName, (Int32)flags);
      return ar;
    }
    public static IAsyncResult BeginCreate(string fullName, Cross.CrossFile.ItemTypes type, Cross.CrossFile.ModuleParts modulePart, string templateName, bool createAlways, AsyncCallback callback, object asyncState)
    {
      KrcFileAsyncResult ar = new KrcFileAsyncResult(Commands.Create, callback, asyncState);
      AsyncFile.Create(ar, ar.JobId, fullName, type, modulePart, templateName, createAlways);
      return ar;
    }
    public static IAsyncResult BeginDelete(string fullName, bool deleteAlways, AsyncCallback callback, object asyncState)
    {
      // With deleteAlways false no flags are set; with true only the DeleteAlways flag is set.
      Cross.CrossFile.DeleteFlags flags = deleteAlways ? Cross.CrossFile.DeleteFlags.DeleteAlways : 0;
      return BeginDelete(fullName, flags, callback, asyncState);
    }
    /// <summary>
    /// Both Delete overloads end here, and the service receives the flags as their underlying
    /// integer value through Delete2.
    /// </summary>
    public static IAsyncResult BeginDelete(string fullName, Cross.CrossFile.DeleteFlags flags, AsyncCallback callback, object asyncState)
    {
      KrcFileAsyncResult ar = new KrcFileAsyncResult(Commands.Delete, callback, asyncState);
      AsyncFile.Delete2(ar, ar.JobId, fullName, (Int32)flags);
      return ar;
    }
    public static IAsyncResult BeginGetFullName(string krcName, AsyncCallback callback, object asyncState)
    {
      KrcFileAsyncResult ar = new KrcFileAsyncResult(Commands.GetFullName, callback, asyncState);
      AsyncFile.GetFullName(ar, ar.JobId, krcName);
      return ar;
    }
    public static IAsyncResult BeginGetKrcName(string fullName, AsyncCallback callback, object asyncState)
    {
      KrcFileAsyncResult ar = new KrcFileAsyncResult(Commands.GetKrcName, callback, asyncState);
      AsyncFile.GetKrcName(ar, ar.JobId, fullName);
      return ar;
    }
    public static IAsyncResult BeginGetProperties(string name, Cross.CrossFile.ItemPropertyFlags mask, AsyncCallback callback, object asyncState)
    {
      KrcFileAsyncResult ar = new KrcFileAsyncResult(Commands.GetProperties, callback, asyncState);
      AsyncFile.GetProperties(ar, ar.JobId, name, (Int32)mask);
      return ar;
    }
    public static IAsyncResult BeginMove(string sourceName, string destinationName, Cross.CrossFile.CopyFlags flags, AsyncCallback callback, object asyncState)
    {
      KrcFileAsyncResult ar = new KrcFileAsyncResult(Commands.Move, callback, asyncState);
      AsyncFile.Move(ar, ar.JobId, sourceName, destinationName, (Int32)flags);
      return ar;
    }
    public static IAsyncResult BeginNameList(string path, Cross.CrossFile.ItemTypes type, Cross.CrossFile.ItemListFlags flags, AsyncCallback callback, object asyncState)
    {
      KrcFileAsyncResult ar = new KrcFileAsyncResult(Commands.NameList, callback, asyncState);
      AsyncFile.NameList(ar, ar.JobId, path, (Int32)type, (Int32)flags);
      return ar;
    }
    public static IAsyncResult BeginRestore(string archiveFileName, AsyncCallback callback, object asyncState)
    {
      KrcFileAsyncResult ar = new KrcFileAsyncResult(Commands.Restore, callback, asyncState);
      AsyncFile.Restore(ar, ar.JobId, archiveFileName);
      return ar;
    }
    public static IAsyncResult BeginSetAttribute(string fullName, Cross.CrossFile.ItemAttributes attibutes, Cross.CrossFile.ItemAttributes mask, AsyncCallback callback, object asyncState)
    {
      KrcFileAsyncResult ar = new KrcFileAsyncResult(Commands.SetAttribute, callback, asyncState);
      AsyncFile.SetAttribute(ar, ar.JobId, fullName, (Int32)attibutes, (Int32)mask);
      return ar;
    }
    public static IAsyncResult BeginSynchronizeMirror(AsyncCallback callback, object asyncState)
    {
      KrcFileAsyncResult ar = new KrcFileAsyncResult(Commands.SynchronizeMirror, callback, asyncState);
      AsyncFile.SynchronizeMirror(ar, ar.JobId);
      return ar;
    }
    public static void EndCopy(IAsyncResult asyncResult)
    {
      KrcFileAsyncResult.CheckEndCommand(Commands.Copy, asyncResult);
    }
    public static byte[] EndCopyFile2Mem(IAsyncResult asyncResult)
    {
      KrcFileAsyncResult.CheckEndCommand(Commands.CopyFile2Mem, asyncResult);
      // Results[0] holds the varContents object passed to OnCopyFile2Mem; the cast requires the
      // service to have delivered it as a byte array.
      return (byte[])((KrcFileAsyncResult)asyncResult).Results[0];
    }
    public static void EndCopyMem2File(IAsyncResult asyncResult)
    {
      KrcFileAsyncResult.CheckEndCommand(Commands.CopyMem2File, asyncResult);
    }
    public static void EndCreate(IAsyncResult asyncResult)
    {
      KrcFileAsyncResult.CheckEndCommand(Commands.Create, asyncResult);
    }
    public static void EndDelete(IAsyncResult asyncResult)
    {
      KrcFileAsyncResult.CheckEndCommand(Commands.Delete, asyncResult);
    }
    public static string EndGetFullName(IAsyncResult asyncResult)
    {
      KrcFileAsyncResult.CheckEndCommand(Commands.GetFullName, asyncResult);
      return (string)((KrcFileAsyncResult)asyncResult).Results[0];
    }
    public static string EndGetKrcName(IAsyncResult asyncResult)
    {
      KrcFileAsyncResult.CheckEndCommand(Commands.GetKrcName, asyncResult);
      return (string)((KrcFileAsyncResult)asyncResult).Results[0];
    }
    public static Cross.CrossFile.ItemProperties EndGetProperties(IAsyncResult asyncResult)
    {
      KrcFileAsyncResult.CheckEndCommand(Commands.GetProperties, asyncResult);
      return (Cross.CrossFile.ItemProperties)((KrcFileAsyncResult)asyncResult).Results[0];
    }
    public static void EndMove(IAsyncResult asyncResult)
    {
      KrcFileAsyncResult.CheckEndCommand(Commands.Move, asyncResult);
    }
    /// <summary>
    /// The info array is assigned through the out parameter before the names are returned; both
    /// come from the array OnNameList stored.
    /// </summary>
    public static string[] EndNameList(IAsyncResult asyncResult, out string[] infos)
    {
      KrcFileAsyncResult.CheckEndCommand(Commands.NameList, asyncResult);
      infos = (string[])((KrcFileAsyncResult)asyncResult).Results[1];
      return (string[])((KrcFileAsyncResult)asyncResult).Results[0];
    }
    public static void EndRestore(IAsyncResult asyncResult)
    {
      KrcFileAsyncResult.CheckEndCommand(Commands.Restore, asyncResult);
    }
    public static void EndSetAttribute(IAsyncResult asyncResult)
    {
      KrcFileAsyncResult.CheckEndCommand(Commands.SetAttribute, asyncResult);
    }
    public static void EndSynchronizeMirror(IAsyncResult asyncResult)
    {
      KrcFileAsyncResult.CheckEndCommand(Commands.SynchronizeMirror, asyncResult);
    }
  }
}
