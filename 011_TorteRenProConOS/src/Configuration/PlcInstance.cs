/*
 * Plain holder that pairs an instance name with its PLC program.
 */
namespace TorteRen.ProConOS.Configuration
{
    public class PlcInstance
    {
        public string Name { get; set; }

        public PlcPrograms Program { get; set; }
    }
}
