/*
 * Declares two enums: Priority, which is serialized by data contract under a fixed XML namespace,
 * and an internal ProgramState numbered from 1.
 */
namespace TorteRen.CTT.NodeManager.Model
{
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;
    
    [DataContract(Namespace="http://www.normetra.com/DemoServer/")]
    public enum Priority
    {
        /// <summary>
        /// Each EnumMember value joins the member name and its number, so Low serializes as Low_10
        /// rather than as Low or 10.
        /// </summary>
        [EnumMember(Value="Low_10")]
        Low = 10,
        [EnumMember(Value="Normal_40")]
        Normal = 40,
        [EnumMember(Value="High_70")]
        High = 70,
        [EnumMember(Value="Urgent_90")]
        Urgent = 90,
        [EnumMember(Value="Immediate_100")]
        Immediate = 100,
    }

    internal enum ProgramState
    {
        Ready = 1,
        Running = 2,
        Suspended = 3,
        Halted = 4,
    }

}
