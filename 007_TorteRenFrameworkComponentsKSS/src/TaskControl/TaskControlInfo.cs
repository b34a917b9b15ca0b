/*
 * Stores one task control component's variable bindings in the `Parameter` dictionary inherited
 * from `ComponentInfo`, with one typed property per key. Every getter returns null when its key is
 * absent, and every setter ignores null. So a stored binding can be replaced through these
 * properties but never removed. The eight properties share this pattern and differ only in their
 * key.
 */
namespace TorteRen.Framework.Components.KSS.TaskControl
{
    using DataInfo.Object;
    using JetBrains.Annotations;

    public class TaskControlInfo : ComponentInfo
    {
        /// <summary>
        /// The one browse name is passed to both base constructor arguments.
        /// </summary>
        public TaskControlInfo([NotNull] string browseName)
            : base(browseName, browseName)
        {
        }

        /// <summary>
        /// Getter and setter each spell the key as a literal equal to the property name, so both
        /// literals must change together or reads will miss what writes stored.
        /// </summary>
        public Binding.VariableBinding ApproachingPoint
        {
            // `TryGetValue` with a `VariableBinding` out variable returns null for a missing key
            // instead of throwing as the indexer would.
            get => this.Parameter.TryGetValue("ApproachingPoint", out Binding.VariableBinding result) ? result : null;
            set
            {
                // A null assignment is dropped rather than stored, so an earlier binding stays in
                // place.
                if (value != null)
                {
                    this.Parameter["ApproachingPoint"] = value;
                }
            }
        }

        public Binding.VariableBinding ExecutionCommandPointer
        {
            get => this.Parameter.TryGetValue("ExecutionCommandPointer", out Binding.VariableBinding result) ? result : null;
            set
            {
                if (value != null)
                {
                    this.Parameter["ExecutionCommandPointer"] = value;
                }
            }
        }

        public Binding.VariableBinding ExecutionMode
        {
            get => this.Parameter.TryGetValue("ExecutionMode", out Binding.VariableBinding result) ? result : null;
            set
            {
                if (value != null)
                {
                    this.Parameter["ExecutionMode"] = value;
                }
            }
        }

        public Binding.VariableBinding InstructionCallerStack
        {
            get => this.Parameter.TryGetValue("InstructionCallerStack", out Binding.VariableBinding result) ? result : null;
            set
            {
                if (value != null)
                {
                    this.Parameter["InstructionCallerStack"] = value;
                }
            }
        }

        public Binding.VariableBinding InstructionCommandPointer
        {
            get => this.Parameter.TryGetValue("InstructionCommandPointer", out Binding.VariableBinding result) ? result : null;
            set
            {
                if (value != null)
                {
                    this.Parameter["InstructionCommandPointer"] = value;
                }
            }
        }

        public Binding.VariableBinding ProgramState
        {
            get => this.Parameter.TryGetValue("ProgramState", out Binding.VariableBinding result) ? result : null;
            set
            {
                if (value != null)
                {
                    this.Parameter["ProgramState"] = value;
                }
            }
        }

        public Binding.VariableBinding TaskProgramLoaded
        {
            get => this.Parameter.TryGetValue("TaskProgramLoaded", out Binding.VariableBinding result) ? result : null;
            set
            {
                if (value != null)
                {
                    this.Parameter["TaskProgramLoaded"] = value;
                }
            }
        }

        public Binding.VariableBinding TaskProgramName
        {
            get => this.Parameter.TryGetValue("TaskProgramName", out Binding.VariableBinding result) ? result : null;
            set
            {
                if (value != null)
                {
                    this.Parameter["TaskProgramName"] = value;
                }
            }
        }
    }
}
