/*
 * Declares an empty, sealed marker attribute visible only inside this assembly.
 */
namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// It has no members, so applying it only tags the target.
    /// </summary>
    internal sealed class EmbeddedAttribute : System.Attribute
    {
    }
}
