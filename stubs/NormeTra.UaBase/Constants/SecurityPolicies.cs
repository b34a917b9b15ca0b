// Stand-in for the OPC UA SDK (NormeTra.UaBase): security policy URIs of the OPC UA specification.
namespace NormeTra.UaBase
{
    public static class SecurityPolicies
    {
        public const string None = "http://opcfoundation.org/UA/SecurityPolicy#None";
    }
}
