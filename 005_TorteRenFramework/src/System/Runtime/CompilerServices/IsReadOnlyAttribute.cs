/*
 * Empty sealed marker attribute declared in System.Runtime.CompilerServices, with no members.
 */
namespace System.Runtime.CompilerServices
{
    sealed class IsReadOnlyAttribute : Attribute
    {
    }
}
