namespace TorteRen.Framework.Components.Windows.SystemInfo.Disk
{
    /// <summary>
    /// One SMART attribute of an attribute table: its id, short name, English display name, the format of its raw
    /// value and the disk types it applies to.
    /// </summary>
    public class AttributeDefinition
    {
        public AttributeDefinition(int id, string name, string nameEnUs, Format format, DeviceType deviceType)
        {
            Id = id;
            Name = name;
            NameEnUs = nameEnUs;
            Format = format;
            DeviceType = deviceType;
        }

        public DeviceType DeviceType { get; }

        public Format Format { get; }

        public int Id { get; }

        public string Name { get; }

        public string NameEnUs { get; }
    }
}
