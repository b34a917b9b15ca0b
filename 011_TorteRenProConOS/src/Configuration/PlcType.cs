/*
 * Abstract base of the PLC type model. IsArray and IsStruct read false unless a subclass overrides
 * them.
 */
using NormeTra.UaBase;

namespace TorteRen.ProConOS.Configuration
{
    public abstract class PlcType
    {
        /// <summary>
        ///     Base PLC type
        /// </summary>
        protected PlcType()
        {
        }

        public string Name { get; set; }

        public virtual bool IsArray { get; }

        public virtual bool IsStruct { get; }
    }
}
