/*
 * Exposes the asynchronous module service through Begin/End method pairs, built the same way as
 * the file commands. Each Begin method creates a KrcModuleAsyncResult for one command, passes it
 * to the service as the callback sink along with its JobId, and returns it. The matching OnX
 * handler converts the service's raw values into the types the End methods return, then completes
 * the result. Each End method validates the result, waits for completion and casts Results[0].
 */
using System;
using System.Collections.Specialized;
using PrimaryInterOp.Cross3Krc;

using TorteRen.Framework.Components.Windows.KSS.Cross.Implementation;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc
{
  public static class KrcAsyncModuleCommands
  {
    #region private members

    private enum Commands
    {
      GetProperties,
      ModuleDependenciesList,
      GetUserAttribute,
      UserAttributesList,
      SetUserAttribute,
      SetProperties,
    }

    /// <summary>
    /// No handler uses nJobId; each request is matched to its reply only because its own instance
    /// is the callback sink.
    /// </summary>
    private class KrcModuleAsyncResult : KrcAsyncErrorResultBase, ICKCallbackModule
    {
      #region construction/destruction
      public KrcModuleAsyncResult(Commands command, AsyncCallback ac, object asyncState)
        : base(ac, asyncState)
      {
        this.command = command;
      }
      #endregion
      #region ICKCallbackModule Members
      /// <summary>
      /// Fills the local struct field by field. C# requires every field to be assigned before the
      /// struct is boxed into the results array, so any field added to ModuleProperties must also
      /// be set here. The two enum casts keep the numeric value, so they rely on the interop and
      /// CrossFile enums sharing values.
      /// </summary>
      public void OnGetProperties(int nJobId, EKSourceType eSourceType, int nDataSize, int nSourceSize, int nSonCounter, int nRelease, bool bPredefined, bool bOldParent, bool bParent, bool bVisible, bool bReadable, bool bErrors, bool bChanged, bool bHasData, string bstrUser, string bstrComment, EKItemState eItemState0, EKItemState eItemState1)
      {
        CrossFile.ModuleProperties moduleProperties;
        moduleProperties.SourceType = (CrossFile.SourceTypes)eSourceType;
        moduleProperties.DataSize = nDataSize;
        moduleProperties.SourceSize = nSourceSize;
        moduleProperties.SonCounter = nSonCounter;
        moduleProperties.Release = nRelease;
        moduleProperties.Predefined = bPredefined;
        moduleProperties.OldParent = bOldParent;
        moduleProperties.Parent = bParent;
        moduleProperties.Visible = bVisible;
        moduleProperties.Readable = bReadable;
        moduleProperties.Errors = bErrors;
        moduleProperties.Changed = bChanged;
        moduleProperties.HasData = bHasData;
        moduleProperties.User = bstrUser;
        moduleProperties.Comment = bstrComment;
        moduleProperties.ItemState0 = (CrossFile.ItemStates)eItemState0;
        moduleProperties.ItemState1 = (CrossFile.ItemStates)eItemState1;

        SetCompleted(new object[] { moduleProperties });
      }

      public void OnGetUserAttribute(int nJobId, string bstrValue)
      {
        SetCompleted(new object[] { bstrValue });
      }

      public void OnModuleDependenciesList(int nJobId, object varDependencies)
      {
        SetCompleted(new object[] { varDependencies });
      }

      public void OnSetProperties(int nJobId)
      {
        SetCompleted();
      }

      public void OnSetUserAttribute(int nJobId)
      {
        SetCompleted();
      }

      /// <summary>
      /// Pairs names and values by index, so values must have at least as many entries as names.
      /// For example, names ["a","b"] and values ["1","2"] give a=1 and b=2. Empty arrays yield an
      /// empty collection. A repeated name keeps both values under one key, as
      /// NameValueCollection.Add does.
      /// </summary>
      public void OnUserAttributesList(int nJobId, object varNames, object varValues)
      {
        string[] names = (string[])varNames;
        string[] values = (string[])varValues;
        NameValueCollection nvc = new NameValueCollection(names.Length);
        for (int i = 0; i < names.Length; i++)
        {
          nvc.Add(names[i], values[i]);
        }
        SetCompleted(new object[] { nvc });
      }
      #endregion
      /// <summary>
      /// Makes the same checks as the file commands: a null argument, a wrong result type or a
      /// result from another command raises an argument exception, and a second End call raises
      /// InvalidOperationException.
      /// </summary>
      internal static void CheckEndCommand(Commands command, IAsyncResult asyncResult)
      {
        KrcModuleAsyncResult ar = asyncResult as KrcModuleAsyncResult;
        if (asyncResult == null)
          throw new ArgumentNullException("asyncResult");
        if (ar == null)
          throw new ArgumentException("Wrong AsyncResult", "asyncResult");
        if (ar.command != command)
          throw new ArgumentException("Wrong AsyncResult", "asyncResult");
        if (ar.EndXxxCalled)
          throw new InvalidOperationException("EndXXX called twice!");
        // Set before the wait, so a concurrent second End call fails instead of also waiting.
        ar.EndXxxCalled = true;
        if (!ar.IsCompleted)
          ar.WaitHandle.WaitOne();

        ar.ThrowOnError();
      }

      #region private members
      private readonly Commands command;
      #endregion
    }
    #endregion
    #region AsyncModule
    /// <summary>
    /// Created once on first access and shared by all Begin methods. The factory is released as
    /// soon as the service is obtained; the release is guarded because ReleaseComObject rejects
    /// objects that are not COM objects.
    /// </summary>
    private static ICKAsyncModule AsyncModule
    {
      get
      {
        if (asyncModule == null)
        {
          KrcServiceFactoryClass krcServiceFactory = new KrcServiceFactoryClass();
          asyncModule = (ICKAsyncModule)((IKServiceFactory)krcServiceFactory).GetService("WBC_KrcLib.AsyncModule", "KrcFileLib");
          if (System.Runtime.InteropServices.Marshal.IsComObject(krcServiceFactory)) System.Runtime.InteropServices.Marshal.ReleaseComObject(krcServiceFactory);
        }
        return asyncModule;
      }
    }
    static ICKAsyncModule asyncModule;
    #endregion

    public static IAsyncResult BeginGetProperties(string name, Cross.CrossFile.ModuleInfoPropertyFlags mask, AsyncCallback callback, object asyncState)
    {
      KrcModuleAsyncResult ar = new KrcModuleAsyncResult(Commands.GetProperties, callback, asyncState);
      AsyncModule.GetProperties(ar, ar.JobId, name, (Int32)mask);
      return ar;
    }
    public static IAsyncResult BeginGetUserAttribute(string fullName, string attribute, AsyncCallback callback, object asyncState)
    {
      KrcModuleAsyncResult ar = new KrcModuleAsyncResult(Commands.GetUserAttribute, callback, asyncState);
      AsyncModule.GetUserAttribute(ar, ar.JobId, fullName, attribute);
      return ar;
    }
    public static IAsyncResult BeginModuleDependenciesList(Cross.CrossFile.Interpreters interpreter, AsyncCallback callback, object asyncState)
    {
      KrcModuleAsyncResult ar = new KrcModuleAsyncResult(Commands.ModuleDependenciesList, callback, asyncState);
      AsyncModule.ModuleDependenciesList(ar, ar.JobId, interpreter);
      return ar;
    }
    public static IAsyncResult BeginSetProperties(string fullName, Cross.CrossFile.ModuleInfoPropertyFlags mask, bool visible, bool readable, string user, string comment, AsyncCallback callback, object asyncState)
    {
      KrcModuleAsyncResult ar = new KrcModuleAsyncResult(Commands.SetProperties, callback, asyncState);
      AsyncModule.SetProperties(ar, ar.JobId, fullName, (Int32)mask, visible, readable, user, comment);
      return ar;
    }
    public static IAsyncResult BeginSetUserAttribute(string fullName, string attribute, string value, AsyncCallback callback, object asyncState)
    {
      KrcModuleAsyncResult ar = new KrcModuleAsyncResult(Commands.SetUserAttribute, callback, asyncState);
      AsyncModule.SetUserAttribute(ar, ar.JobId, fullName, attribute, value);
      return ar;
    }
    public static IAsyncResult BeginUserAttributesList(string fullName, AsyncCallback callback, object asyncState)
    {
      KrcModuleAsyncResult ar = new KrcModuleAsyncResult(Commands.UserAttributesList, callback, asyncState);
      AsyncModule.UserAttributesList(ar, ar.JobId, fullName);
      return ar;
    }
    public static Cross.CrossFile.ModuleProperties EndGetProperties(IAsyncResult asyncResult)
    {
      KrcModuleAsyncResult.CheckEndCommand(Commands.GetProperties, asyncResult);
      return (Cross.CrossFile.ModuleProperties)((KrcModuleAsyncResult)asyncResult).Results[0];
    }
    public static string EndGetUserAttribute(IAsyncResult asyncResult)
    {
      KrcModuleAsyncResult.CheckEndCommand(Commands.GetUserAttribute, asyncResult);
      return (string)((KrcModuleAsyncResult)asyncResult).Results[0];
    }
    public static string[] EndModuleDependenciesList(IAsyncResult asyncResult)
    {
      KrcModuleAsyncResult.CheckEndCommand(Commands.ModuleDependenciesList, asyncResult);
      // Casts the raw varDependencies object stored by OnModuleDependenciesList, so the service
      // must deliver a string array.
      return (string[])((KrcModuleAsyncResult)asyncResult).Results[0];
    }

    public static void EndSetProperties(IAsyncResult asyncResult)
    {
      KrcModuleAsyncResult.CheckEndCommand(Commands.SetProperties, asyncResult);
    }
    public static void EndSetUserAttribute(IAsyncResult asyncResult)
    {
      KrcModuleAsyncResult.CheckEndCommand(Commands.SetUserAttribute, asyncResult);
    }
    public static NameValueCollection EndUserAttributesList(IAsyncResult asyncResult)
    {
      KrcModuleAsyncResult.CheckEndCommand(Commands.UserAttributesList, asyncResult);
      // Returns the collection built in OnUserAttributesList rather than the raw name and value
      // arrays.
      return (NameValueCollection)((KrcModuleAsyncResult)asyncResult).Results[0];
    }
  }
}
