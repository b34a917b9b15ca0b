/*
 * Reads the error list for one source item through a synchronous service and converts the parallel
 * arrays it returns into ErrorItem values.
 */
using System;
using PrimaryInterOp.Cross3Krc;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc
{
  public static class KrcSyncCodeErrorCommands
  {
    #region SyncCodeError
    private static ICKSyncCodeError SyncCodeError
    {
      get
      {
        if (syncCodeError == null)
        {
          KrcServiceFactoryClass krcServiceFactory = new KrcServiceFactoryClass();
          syncCodeError = (ICKSyncCodeError)((IKServiceFactory)krcServiceFactory).GetService("WBC_KrcLib.SyncCodeError", "KrcFile");
          if (System.Runtime.InteropServices.Marshal.IsComObject(krcServiceFactory)) System.Runtime.InteropServices.Marshal.ReleaseComObject(krcServiceFactory);
        }
        return syncCodeError;
      }
    }
    /// <summary>
    /// ThreadStatic gives each thread its own service instance, created on that thread's first use.
    /// </summary>
    [ThreadStatic]
    static ICKSyncCodeError syncCodeError;
    #endregion

    public static ErrorItem[] List(string fullName)
    {
      object infos = null;
      object lines = null;
      object columns = null;
      object numbers = null;
      object messages = null;
      ErrorItem[] result = null;
      try
      {
        if (SyncCodeError != null)
        {
          SyncCodeError.List(fullName, ref infos, ref lines, ref columns, ref numbers, ref messages);
        }
      }
      catch (System.Runtime.InteropServices.COMException comException)
      {
        // A COM failure is converted through ComError.Handling, which receives the service
        // instance cast to IKSyncError.
        throw TorteRen.Framework.Components.Windows.KSS.Cross.Implementation.ComError.Handling((IKSyncError)SyncCodeError, comException);
      }
      // A null infos yields an empty array rather than null. Otherwise the five arrays are read
      // with the same index, so each must be at least as long as infos.
      if (infos != null)
      {
        string[] inf = (string[])infos;
        string[] mem = (string[])messages;
        int[] lin = (int[])lines;
        int[] col = (int[])columns;
        int[] num = (int[])numbers;
        result = new ErrorItem[inf.Length];
        for (int i = 0; i < inf.Length; i++)
        {
          result[i].KrlModule = inf[i];
          result[i].Line = lin[i];
          result[i].Column = col[i];
          result[i].ErrorNumber = num[i];
          result[i].Parameter = mem[i];
        }
      }
      else
        result = new ErrorItem[0];
      return result;
    }
  }
}
