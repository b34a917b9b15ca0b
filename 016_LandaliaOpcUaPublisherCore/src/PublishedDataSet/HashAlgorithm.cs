/*
 * Hash algorithm choices; None is the first member, value zero.
 */
namespace Landalia.OpcUaPublisher.Core.PublishedDataSet
{
    public enum HashAlgorithm
    {
        None,
        MD5,
        SHA1,
        SHA256,
        SHA384,
        SHA512
    }
}
