/*
 * Holds the data bindings for an operating system component, adding OS-specific values to the
 * software fields inherited from SoftwareInfo. Each property reads and writes one VariableBinding
 * in a dictionary inherited from the base classes, keyed by the property's own name. Getters
 * return null when no binding has been stored, and setters ignore null. Memory is stored in
 * Properties, while every other property added here is stored in Parameter. GetComponentType
 * reports OperatingSystemType instead of the inherited software type.
 */
using TorteRen.Framework.Binding;
using Landalia.UaLandaliaManagement;
using NormeTra.UaBase;
using ObjectTypeIds = Landalia.UaLandaliaManagement.ObjectTypeIds;

namespace TorteRen.Framework.Components.DataSource
{
    /// <summary>
    /// Operating system information.
    /// </summary>
    public class OperatingSystemInfo : SoftwareInfo
    {
        /// <summary>
        /// Constructor of the <see cref="OperatingSystemInfo"/> class.
        /// </summary>
        /// <param name="id">NodeId of the UA object.</param>
        public OperatingSystemInfo(string id)
            : base(id)
        {
        }


        ///<summary>
        /// Available physical memory.
        ///</summary>
        public VariableBinding AvailableMemory
        {
            // TryGetValue makes a never-assigned binding read as null instead of throwing
            // KeyNotFoundException, so callers must null-check the result.
            get => Parameter.TryGetValue(nameof(AvailableMemory), out var variableBinding)
                ? variableBinding
                : null;
            set
            {
                // A null assignment is silently dropped, so setting null leaves any earlier
                // binding in place; this property cannot remove a binding.
                if (value != null)
                {
                    // The indexer adds the entry or replaces an existing one under the same key.
                    // The key comes from nameof, so renaming the property also renames the stored
                    // key.
                    Parameter[nameof(AvailableMemory)] = value;
                }
            }
        }

        ///<summary>
        /// Represents the length of time that the device has been idle.
        ///</summary>
        public VariableBinding IdleTime
        {
            // A device that never received an IdleTime binding reads null here, not a default
            // binding.
            get => Parameter.TryGetValue(nameof(IdleTime), out var variableBinding)
                ? variableBinding
                : null;
            set
            {
                if (value != null)
                {
                    Parameter[nameof(IdleTime)] = value;
                }
            }
        }

        ///<summary>
        /// Installed physical memory.
        ///</summary>
        public VariableBinding Memory
        {
            // Memory is looked up in Properties, not Parameter. A binding stored under "Memory" in
            // Parameter would not be found here.
            get => Properties.TryGetValue(nameof(Memory), out var variableBinding)
                ? variableBinding
                : null;
            set
            {
                if (value != null)
                {
                    // Stored in the same dictionary the getter reads. Changing one side without
                    // the other would make the value unreadable.
                    Properties[nameof(Memory)] = value;
                }
            }
        }

        /// <summary>
        /// Storage partition information.
        /// </summary>
        public VariableBinding PartitionInformation
        {
            // Follows the same null-on-missing pattern as the other Parameter-backed bindings.
            get => Parameter.TryGetValue(nameof(PartitionInformation), out var variableBinding)
                ? variableBinding
                : null;
            set
            {
                if (value != null)
                {
                    Parameter[nameof(PartitionInformation)] = value;
                }
            }
        }

        ///<summary>
        /// Process information.
        ///</summary>
        public VariableBinding Processes
        {
            get => Parameter.TryGetValue(nameof(Processes), out var variableBinding)
                ? variableBinding
                : null;
            set
            {
                if (value != null)
                {
                    Parameter[nameof(Processes)] = value;
                }
            }
        }

        /// <summary>
        /// Last installed security update.
        /// </summary>
        public VariableBinding SecurityUpdate
        {
            get => Parameter.TryGetValue(nameof(SecurityUpdate), out var variableBinding)
                ? variableBinding
                : null;
            set
            {
                if (value != null)
                {
                    // Assigning the same key twice replaces the earlier binding rather than adding
                    // a second one.
                    Parameter[nameof(SecurityUpdate)] = value;
                }
            }
        }

        ///<summary>
        /// Services.
        ///</summary>
        public VariableBinding Services
        {
            get => Parameter.TryGetValue(nameof(Services), out var variableBinding)
                ? variableBinding
                : null;
            set
            {
                if (value != null)
                {
                    Parameter[nameof(Services)] = value;
                }
            }
        }

        ///<summary>
        /// System process information.
        ///</summary>
        public VariableBinding SystemProcesses
        {
            get => Parameter.TryGetValue(nameof(SystemProcesses), out var variableBinding)
                ? variableBinding
                : null;
            set
            {
                if (value != null)
                {
                    // SystemProcesses and Processes use separate keys, so each holds its own
                    // binding.
                    Parameter[nameof(SystemProcesses)] = value;
                }
            }
        }

        ///<summary>
        /// Percentage of total time devoted to productive work.
        ///</summary>
        public VariableBinding TotalCpuUsage
        {
            get => Parameter.TryGetValue(nameof(TotalCpuUsage), out var variableBinding)
                ? variableBinding
                : null;
            set
            {
                if (value != null)
                {
                    // For example, assigning a binding and later assigning null leaves the first
                    // binding readable through the getter.
                    Parameter[nameof(TotalCpuUsage)] = value;
                }
            }
        }

        ///<summary>
        /// Amount of physical memory that is currently in use.
        ///</summary>
        public VariableBinding TotalMemoryUse
        {
            get => Parameter.TryGetValue(nameof(TotalMemoryUse), out var variableBinding)
                ? variableBinding
                : null;
            set
            {
                if (value != null)
                {
                    // TotalMemoryUse is stored in Parameter, while the installed Memory value is
                    // stored in Properties, so the two never share an entry.
                    Parameter[nameof(TotalMemoryUse)] = value;
                }
            }
        }


        /// <inheritdoc />
        public override ExpandedNodeId GetComponentType() => ObjectTypeIds.OperatingSystemType;
    }
}
