/*
 * Wraps an IAsyncDeviceInfoService proxy to read device information and project lists, either
 * synchronously or through Begin/End pairs, and passes every proxy exception through
 * HandleException, throwing whatever it returns. Device info comes back with BaseAddress set to
 * this facade's IpAddress. Project queries pick either the current projects call or the legacy
 * package-states call. In the async path that choice travels from BeginGetProjects to
 * EndGetProjects inside a StateWrapper stored as the call's state, and both response shapes end up
 * as a DeviceProjects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.DeviceInfo;
using Landalia.Reactive.Logger;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Facade
{
    public class DeviceInfoFacade : FacadeBase<IAsyncDeviceInfoService>
    {
        public DeviceInfoFacade(IProxyFactory factory, string ipAddress, IRxLogger log = null) : base(factory, ipAddress, log)
        {
        }

        public DeviceInfoFacade(IAsyncDeviceInfoService proxy, IRxLogger log = null) : base(proxy, log)
        {
        }

        ~DeviceInfoFacade()
        {
            // Passes false, the dispose-pattern signal that the call comes from the finalizer
            // rather than from user code.
            Dispose(false);
        }

        public IAsyncResult BeginGetDeviceInfo(AsyncCallback callback, object asyncState)
        {
            try
            {
                return Proxy.BeginGetDeviceInfo(callback, asyncState);
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        public IAsyncResult BeginGetProjects(AsyncCallback callback, object asyncState, bool isLegacy = false)
        {
            try
            {
                // The caller's asyncState is wrapped, so the resulting IAsyncResult.AsyncState is
                // a StateWrapper; the caller's own object is found in its State property.
                return isLegacy
                    ? Proxy.BeginGetPackageStates(callback, new StateWrapper(asyncState, true))
                    : Proxy.BeginGetProjects(callback, new StateWrapper(asyncState, false));
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        public FullDeviceInfo EndGetDeviceInfo(IAsyncResult asyncResult)
        {
            try
            {
                var deviceInfo = Proxy.EndGetDeviceInfo(asyncResult).DeviceInfo;
                if (deviceInfo != null)
                {
                    // A null DeviceInfo is returned as null without error; otherwise it carries
                    // the address this facade was built for.
                    deviceInfo.BaseAddress = IpAddress;
                }

                return deviceInfo;
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        public DeviceProjects EndGetProjects(IAsyncResult result)
        {
            var state = result.AsyncState as StateWrapper;
            try
            {
                // A state that is missing or not a StateWrapper, for example a result from
                // BeginGetDeviceInfo, falls back to the legacy EndGetPackageStates call.
                if (state == null || state.IsLegacy)
                {
                    return new DeviceProjects(Proxy.EndGetPackageStates(result));
                }

                return new DeviceProjects(Proxy.EndGetProjects(result));
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        public FullDeviceInfo GetDeviceInfo()
        {
            try
            {
                var deviceInfo = Proxy.GetDeviceInfo().DeviceInfo;
                if (deviceInfo != null)
                {
                    deviceInfo.BaseAddress = IpAddress;
                }

                return deviceInfo;
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// The synchronous path needs no StateWrapper because the legacy flag is used directly
        /// within the same call.
        /// </summary>
        public DeviceProjects GetProjects(bool isLegacy = false)
        {
            try
            {
                return isLegacy
                    ? new DeviceProjects(Proxy.GetPackageStates())
                    : new DeviceProjects(Proxy.GetProjects());
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }


        /// <summary>
        /// Common shape for both project responses; its properties are set only by the
        /// constructors.
        /// </summary>
        public class DeviceProjects
        {
            public DeviceProjects(ProjectInfo activeProject, ProjectInfo baseProject, ProjectInfo initialProject, ProjectInfo package, IEnumerable<ProjectInfo> projectInfos)
            {
                ActiveProject = activeProject;
                BaseProject = baseProject;
                InitialProject = initialProject;
                Package = package;
                // ToArray takes a snapshot of the sequence, so later changes to projectInfos do
                // not reach Projects.
                Projects = projectInfos.ToArray();
            }

            public DeviceProjects(ResponseGetProjects response)
            {
                ActiveProject = response.ActiveProject;
                BaseProject = response.BaseProject;
                InitialProject = response.InitialProject;
                Package = response.Package;
                Projects = response.Projects.ToArray();
            }

            /// <summary>
            /// The legacy response has no base, initial or package entries, so those three
            /// properties stay null here.
            /// </summary>
            public DeviceProjects(ResponseGetPackageStates response)
            {
                if (response.PackageStates == null)
                {
                    // With no package states, Projects is empty and ActiveProject stays null.
                    Projects = Array.Empty<ProjectInfo>();
                    return;
                }

                var projects = new List<ProjectInfo>(response.PackageStates.Count);
                foreach (var packageStateInfo in response.PackageStates)
                {
                    var projectInfo = packageStateInfo.ProjectInfo;
                    // Writes the pin flag onto the ProjectInfo object taken from the response,
                    // changing that object itself.
                    projectInfo.IsPinned = packageStateInfo.PackageState.IsPinned;
                    // The active entry goes only to ActiveProject and is left out of Projects. For
                    // states [A active, B not active, C active], ActiveProject ends as C, Projects
                    // is [B], and A appears in neither.
                    if (packageStateInfo.PackageState.State == ProjectState.Active)
                    {
                        ActiveProject = projectInfo;
                    }
                    else
                    {
                        projects.Add(projectInfo);
                    }
                }

                Projects = projects.ToArray();
            }

            public ProjectInfo ActiveProject { get; private set; }

            public ProjectInfo BaseProject { get; private set; }

            public ProjectInfo InitialProject { get; private set; }

            public ProjectInfo Package { get; private set; }

            public ProjectInfo[] Projects { get; private set; }
        }

        /// <summary>
        /// Carries the legacy flag alongside the caller's state from the Begin call to the matching
        /// End call.
        /// </summary>
        private class StateWrapper
        {
            public StateWrapper(object state, bool isLegacy)
            {
                State = state;
                IsLegacy = isLegacy;
            }

            public bool IsLegacy { get; }

            public object State { get; }
        }
    }
}
