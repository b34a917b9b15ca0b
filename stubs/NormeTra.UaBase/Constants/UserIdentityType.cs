// Stand-in for the OPC UA SDK (NormeTra.UaBase): kinds of user identity a client can present.
namespace NormeTra.UaBase
{
    public enum UserIdentityType
    {
        Anonymous,
        UserName,
        Certificate,
        IssuedToken,
        Kerberos,
        XmlToken
    }
}
