// ReSharper disable CheckNamespace
// ReSharper disable once RedundantUsingDirective
using Microsoft.CodeAnalysis;
// ReSharper restore CheckNamespace

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Holds a single byte flag for a whole type, method or delegate; allowed once per target and
    /// not inherited.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Delegate | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Struct, AllowMultiple = false, Inherited = false)]
    sealed class NullableContextAttribute : Attribute
    {
        public readonly byte Flag;

        public NullableContextAttribute(byte c)
        {
            Flag = c;
        }
    }
    /// <summary>
    /// Holds an array of flags for a member, parameter, return value or generic parameter; allowed
    /// once per target and not inherited.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Event | AttributeTargets.Field | AttributeTargets.GenericParameter | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.ReturnValue, AllowMultiple = false, Inherited = false)]
    sealed class NullableAttribute : Attribute
    {
        public readonly byte[] NullableFlags;

        public NullableAttribute(byte c)
        {
            // Wraps the single flag in a one-element array, so readers of NullableFlags always get
            // an array.
            NullableFlags = new[] { c };
        }

        public NullableAttribute(byte[] c)
        {
            // Stores the caller's array itself, so later changes to it show through NullableFlags.
            NullableFlags = c;
        }
    }
}
