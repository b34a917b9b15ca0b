/*
 * Plain holder for one structure member: name, type, array length (default -1) and start index.
 */
namespace TorteRen.ProConOS.Configuration
{
    public class PlcTypeElement
    {
        public string Name { get; set; }

        public int ArrayLength { get; set; } = -1;

        public uint StartIndex { get; set; }

        public string Type { get; set; }
    }
}
