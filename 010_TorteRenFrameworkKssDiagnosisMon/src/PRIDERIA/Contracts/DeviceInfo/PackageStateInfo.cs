/*
 * Pairs a project description with its package state for serialization. Both parts are required
 * when either non-default constructor is used.
 */
namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.DeviceInfo
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "LANDALIARoboter.Contracts")]
    public class PackageStateInfo
    {
        public PackageStateInfo()
        {
        }

        /// <summary>
        /// A bare state is wrapped in a new PackageState, whose constructor records the activation
        /// time when the state is Active.
        /// </summary>
        public PackageStateInfo(ProjectInfo projectInfo, ProjectState projectState)
            : this(projectInfo, new PackageState(projectState))
        {
        }

        /// <summary>
        /// A null projectInfo or packageState throws ArgumentNullException, so an instance built
        /// here always has both parts set.
        /// </summary>
        public PackageStateInfo(ProjectInfo projectInfo, PackageState packageState)
        {
            if (projectInfo == null)
            {
                throw new ArgumentNullException("projectInfo");
            }

            this.ProjectInfo = projectInfo;
            this.PackageState =
                packageState ?? throw new ArgumentNullException("packageState");
        }

        [DataMember]
        public PackageState PackageState { get; set; }

        [DataMember]
        public ProjectInfo ProjectInfo { get; set; }
    }
}
