/*
 * Wraps the controller's synchronous module service as static calls that read and set module
 * properties, read, write and list user attributes, and list module dependencies for an
 * interpreter. The service comes from the SyncModule property, built once per thread from the
 * factory, which is released right after. Results from COM are turned into this library's types: a
 * ModuleProperties object, string arrays or a dictionary. Every COMException is passed to
 * ComError.Handling with the service, viewed as IKSyncError, and what it returns is thrown.
 */
using System;
using System.Runtime.InteropServices;

using PrimaryInterOp.Cross3Krc;
using TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile;
using TorteRen.Framework.Components.Windows.KSS.Cross.Implementation;
using System.Collections.Generic;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc
{
    public static class KrcSyncModuleCommands
    {
        /// <summary>
        /// The field is thread-static, so each thread fetches and keeps its own service instance on
        /// first use.
        /// </summary>
        [ThreadStatic]
        static ICKSyncModule syncModule = null;
        static ICKSyncModule SyncModule
        {
            get
            {
                if (syncModule == null)
                {
                    KrcServiceFactoryClass fab = new KrcServiceFactoryClass();
                    syncModule = (ICKSyncModule)fab.GetService("WBC_KrcLib.SyncModule", "KrcFile");
                    if (Marshal.IsComObject(fab)) Marshal.ReleaseComObject(fab);
                }
                return syncModule;
            }
        }

        public static ModuleProperties GetProperties(string fullName, ModuleInfoPropertyFlags mask)
        {
            try
            {
                // Most outputs are written straight into fields of the new ModuleProperties
                // through ref, which works only because they are fields and not properties. The
                // three enum outputs go through locals and are converted afterwards.
                ModuleProperties props = new ModuleProperties();
                EKItemState s1 = 0, s2 = 0;
                // The source type starts at -1 rather than 0. If the call leaves it unwritten,
                // SourceType ends up as -1 instead of a real-looking source type.
                EKSourceType source = (EKSourceType)(-1);

                SyncModule.GetProperties(
                    fullName,
                    (int)mask,
                    ref source,
                    ref props.DataSize,
                    ref props.SourceSize,
                    ref props.SonCounter,
                    ref props.Release,
                    ref props.Predefined,
                    ref props.OldParent,
                    ref props.Parent,
                    ref props.Visible,
                    ref props.Readable,
                    ref props.Errors,
                    ref props.Changed,
                    ref props.HasData,
                    ref props.User,
                    ref props.Comment,
                    ref s1,
                    ref s2);

                // The three enums are converted by numeric value, so SourceTypes and ItemStates
                // must keep the numbers of EKSourceType and EKItemState.
                props.SourceType = (SourceTypes)source;
                props.ItemState0 = (ItemStates)s1;
                props.ItemState1 = (ItemStates)s2;

                return props;
            }
            catch (COMException comExc) { throw ComError.Handling((IKSyncError)SyncModule, comExc); }
        }

        public static string GetUserAttribute(string fullName, string attribute)
        {
            try
            {
                return SyncModule.GetUserAttribute(fullName, attribute);
            }
            catch (COMException comExc) { throw ComError.Handling((IKSyncError)SyncModule, comExc); }
        }

        public static string[] ModuleDependenciesList(Interpreters interpreter)
        {
            try
            {
                // The returned object is cast to string[].
                return (string[])SyncModule.ModuleDependenciesList(interpreter);
            }
            catch (COMException comExc) { throw ComError.Handling((IKSyncError)SyncModule, comExc); }
        }

        public static void SetProperties(string fullName, ModuleInfoPropertyFlags mask, bool visible, bool readable, string user, string comment)
        {
            try
            {
                // The mask is passed as an int together with the visible, readable, user and
                // comment values.
                SyncModule.SetProperties(fullName, (int)mask, visible, readable, user, comment);
            }
            catch (COMException comExc) { throw ComError.Handling((IKSyncError)SyncModule, comExc); }
        }

        public static void SetUserAttribute(string fullName, string attribute, string value)
        {
            try
            {
                SyncModule.SetUserAttribute(fullName, attribute, value);
            }
            catch (COMException comExc) { throw ComError.Handling((IKSyncError)SyncModule, comExc); }
        }

        public static Dictionary<string, string> UserAttributesList(string fullName)
        {
            try
            {
                object names = null, values = null;
                // Names and values come back as two separate objects, paired by index.
                SyncModule.UserAttributesList(fullName, ref names, ref values);
                string[] attNames = (string[])names;
                string[] attValues = (string[])values;

                // The values array must have at least as many entries as the names array. A
                // duplicate name makes Add throw ArgumentException, which the COM catch does not
                // handle. For example, names {"A","B"} and values {"1","2"} give A=1 and B=2.
                Dictionary<string, string> result = new Dictionary<string, string>(attNames.Length);
                for (int iAttribute = 0; iAttribute < attNames.Length; iAttribute++)
                {
                    result.Add(attNames[iAttribute], attValues[iAttribute]);
                }
                return result;
            }
            catch (COMException comExc) { throw ComError.Handling((IKSyncError)SyncModule, comExc); }
        }
    }
}
