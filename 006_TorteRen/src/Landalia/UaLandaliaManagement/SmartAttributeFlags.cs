#pragma warning disable CA2016

using System.Runtime.Serialization;

namespace Landalia.UaLandaliaManagement
{
	#region SmartAttributeFlags Enumeration
	#if (!OPCUA_EXCLUDE_SmartAttributeFlags)
    [DataContract(Namespace = Namespaces.UaLandaliaManagementXsd)]
	public enum SmartAttributeFlags
	{
        [EnumMember(Value="None_0")]
		None = 0,

        [EnumMember(Value="PreFail_1")]
		PreFail = 1,

        [EnumMember(Value="OnlineCollection_2")]
		OnlineCollection = 2,

        [EnumMember(Value="PerformanceRelated_4")]
		PerformanceRelated = 4,

        [EnumMember(Value="ErrorRate_8")]
		ErrorRate = 8,

        [EnumMember(Value="EventsCount_16")]
		EventsCount = 16,

        [EnumMember(Value="SelfPreserving_32")]
		SelfPreserving = 32,
	}
	#endif
	#endregion
}
