using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace TorteRen.Framework.Components.Windows.SystemInfo.Disk
{
    /// <summary>
    /// A SMART attribute table for the disk models its patterns match. The patterns are joined into one Regex that
    /// matches when any of them matches anywhere in the model; a table without patterns matches no model.
    /// </summary>
    public class SmartData
    {
        public SmartData(string name, DeviceType deviceType, string[] regexPatterns, Dictionary<byte, AttributeDefinition> attributes)
        {
            Name = name;
            DeviceType = deviceType;
            RegexPatterns = regexPatterns;
            RegexPattern = new Regex(regexPatterns.Length == 0 ? "(?!)" : string.Join("|", regexPatterns.Select(pattern => "(?:" + pattern + ")")));
            Attributes = attributes;
        }

        /// <summary>A copy of the template with other attributes.</summary>
        public SmartData(SmartData template, Dictionary<byte, AttributeDefinition> attributes)
            : this(template.Name, template.DeviceType, template.RegexPatterns, attributes)
        {
        }

        public Dictionary<byte, AttributeDefinition> Attributes { get; }

        public DeviceType DeviceType { get; }

        public string Name { get; }

        public Regex RegexPattern { get; }

        private string[] RegexPatterns { get; }
    }
}
