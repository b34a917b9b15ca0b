/*
 * Plain holder for one PLC task's settings: name, type, program, interval, priority, watchdog and
 * the instances it runs.
 */
using System.Collections.Generic;

namespace TorteRen.ProConOS.Configuration
{
    public class PlcTasks
    {
        public List<PlcInstance> Instances { get; set; }

        public int Interval { get; set; }

        public string Name { get; set; }

        public int Priority { get; set; }

        public string Program { get; set; }

        public string Single { get; set; }

        public string Type { get; set; }

        public int WatchDog { get; set; }
    }
}
