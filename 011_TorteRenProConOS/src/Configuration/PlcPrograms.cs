/*
 * Plain holder for one PLC program: its name, its external variable names and its object node.
 */
using System.Collections.Generic;
using NormeTra.UaBase;

namespace TorteRen.ProConOS.Configuration
{
    public class PlcPrograms
    {
        public List<string> ExternalVars { get; set; }
        public string Name { get; set; }
        public ObjectNode ObjectNode { get; set; }
    }
}
