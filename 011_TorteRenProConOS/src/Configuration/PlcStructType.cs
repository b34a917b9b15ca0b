/*
 * Structure variant of the PLC type model, with IsStruct always true.
 */
using System.Collections.Generic;
using NormeTra.UaBase;

namespace TorteRen.ProConOS.Configuration
{
    public class PlcStructType : PlcType
    {

        public override bool IsStruct => true;

        /// <summary>
        /// Starts empty and cannot be replaced, so callers add members to this list.
        /// </summary>
        public IList<PlcTypeElement> Elements { get; } = new List<PlcTypeElement>();
    }
}
