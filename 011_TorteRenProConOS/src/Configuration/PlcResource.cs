/*
 * Plain holder for one PLC resource: configuration and resource names, with its program and task
 * lists.
 */
using System.Collections.Generic;

namespace TorteRen.ProConOS.Configuration
{
    public class PlcResource
    {
        public string Configuration { get; set; }

        public List<PlcPrograms> Programs { get; set; }

        public string Resource { get; set; }

        public List<PlcTasks> Tasks { get; set; }
    }
}
