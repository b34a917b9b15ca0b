using System;

namespace TorteRen.Core.Trace
{
    /// <summary>
    /// Marks an interface as a source of trace information.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface)]
    public sealed class SourceInfoAttribute : Attribute
    {
    }
}
