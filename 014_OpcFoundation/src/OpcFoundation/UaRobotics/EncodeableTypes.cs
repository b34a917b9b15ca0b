using NormeTra.UaServer;
using NormeTra.UaBase;

namespace OpcFoundation.UaRobotics
{
    /// <summary>
    /// No encodeable types are registered, so the registration call leaves the context unchanged.
    /// </summary>
    public class EncodeableTypes
    {        
        #region Registration Methods
        /// <summary>
        /// Registers all of the encodeable types with the UA message context.
        /// </summary>
        public static void RegisterEncodeableTypes(MessageContext context)
        {            
        }
        #endregion
    }        
}
