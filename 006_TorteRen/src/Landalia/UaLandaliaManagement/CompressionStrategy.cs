#pragma warning disable CA2016

using System.Runtime.Serialization;

namespace Landalia.UaLandaliaManagement
{
	#region CompressionStrategy Enumeration
	#if (!OPCUA_EXCLUDE_CompressionStrategy)
    [DataContract(Namespace = Namespaces.UaLandaliaManagementXsd)]
	public enum CompressionStrategy
	{
        [EnumMember(Value="None_0")]
		None = 0,

        [EnumMember(Value="Auto_1")]
		Auto = 1,

        [EnumMember(Value="Never_2")]
		Never = 2,

        [EnumMember(Value="Always_3")]
		Always = 3,
	}
	#endif
	#endregion
}
