namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.DeviceInfo
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "LANDALIARoboter.Contracts")]
    public class PackageState
    {
        public PackageState()
        {
            Errors = new List<MessageInfo>();
            State = ProjectState.None;
            IsPinned = false;
        }

        /// <summary>
        /// State starts at the enum's default value before SetState, so passing that value leaves
        /// LastActivationTime unset.
        /// </summary>
        public PackageState(ProjectState projectState)
        {
            Errors = new List<MessageInfo>();
            SetState(projectState);
            IsPinned = false;
        }

        /// <summary>
        /// Gets invalid sys.variables, reason why directory can't be activated or is not supported.
        /// </summary>
        [DataMember]
        public IList<MessageInfo> Errors { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is pinned].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is pinned]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsPinned { get; set; }

        /// <summary>
        /// Gets the last activation time.
        /// </summary>
        [DataMember]
        public DateTime LastActivationTime { get; set; }

        /// <summary>
        /// Gets the state of a package.
        /// </summary>
        [DataMember]
        public ProjectState State { get; set; }

        /// <summary>
        /// Sets state of the package.
        /// </summary>
        /// <param name="newState">The new state.</param>
        public void SetState(ProjectState newState)
        {
            // Setting the same state again returns early, so re-activating an active package keeps
            // its old LastActivationTime.
            if (State == newState)
            {
                return;
            }

            State = newState;

            if (State == ProjectState.Active)
            {
                // Local time, not UTC.
                LastActivationTime = DateTime.Now;
            }
        }
    }
}
