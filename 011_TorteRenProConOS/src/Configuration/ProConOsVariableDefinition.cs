/*
 * Plain holder for one PLC variable: its names, group, data type, status list, IEC location and
 * array details.
 */
using TorteRen.ProConOS.Serializer.FrameTypes;

namespace TorteRen.ProConOS.Configuration
{
    public class ProConOsVariableDefinition
    {
        /// <summary>
        /// The writer finds a definition by matching this name, together with Group, against the
        /// address fragment.
        /// </summary>
        public string BrowseName { get; set; }

        public string DataType { get; set; }

        public string Group { get; set; }

        public int GroupIndex { get; set; }

        public string Name { get; set; }

        public VarStatusList StatusList { get; set; }

        public string VarAddrEx { get; set; }

        public int VarArrayElements { get; set; }

        public string VarIecLocation { get; set; }

        public bool VarIsArray { get; set; }
		
        public string VarResource { get; set; }
        
        public string VarsArrayDataType { get; set; }
    }
}
