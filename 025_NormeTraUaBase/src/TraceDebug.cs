namespace NormeTra.UaBase
{
    /// <summary>
    /// A class which contains moduleinfo.
    /// </summary>

    public class TraceDebugModuleInfo : TraceModuleInfo
    {
        /// <summary>
        /// Constructor of TraceDebugModuleInfo.
        /// </summary>

        public TraceDebugModuleInfo()
        {
            // This name is passed to the module registration in TraceBase, so the TraceDebug
            // facade's entries carry their own module id.
            Name = "NormeTra.Debug";
        }
    }

    /// <summary>
    /// Provides the trace class for debugging
    /// </summary>

    public class TraceDebug : TraceBase<TraceDebugModuleInfo>
    {     
    }
}
