namespace NormeTra.UaBase
{
    /// <summary>
    /// A class which contains moduleinfo.
    /// </summary>

    public class TraceStackModuleInfo : TraceModuleInfo
    {
        /// <summary>
        /// Constructor of TraceStackModuleInfo.
        /// </summary>

        public TraceStackModuleInfo()
        {
            // This name is registered as the module for TraceStack, which Utils also uses for tick
            // rollover messages.
            Name = "NormeTra.Stack";
        }
    }

    /// <summary>
    /// Provides the trace class for stack.
    /// </summary>

    public class TraceStack : TraceBase<TraceStackModuleInfo>
    {  
    }
}
