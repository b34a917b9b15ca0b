// Stand-in for the OPC UA SDK (NormeTra.UaBase): UserTokenType enumeration of the OPC UA specification.
namespace NormeTra.UaBase
{
    public enum UserTokenType
    {
        Anonymous = 0,
        UserName = 1,
        Certificate = 2,
        IssuedToken = 3
    }
}
