namespace NormeTra.UaBase
{
    /// <summary>
    /// A class which contains moduleinfo.
    /// </summary>

    public class TraceTestModuleInfo : TraceModuleInfo
    {
        /// <summary>
        /// Constructor of TraceTestModuleInfo.
        /// </summary>

        public TraceTestModuleInfo()
        {
            // This name is registered as the module for the TraceTest trace facade.
            Name = "NormeTra.Test";
        }
    }

    /// <summary>
    /// Provides the trace class for Test.
    /// </summary>
   
    public class TraceTest : TraceBase<TraceTestModuleInfo>
    {  
    }
}
