using System.Xml.Linq;

namespace TorteRen.Core.Configuration.XmlSchemaTypes
{
    /// <summary>
    /// The Version element of a gateway or motor file; the parent is typed as object so both
    /// roots can own it.
    /// </summary>
    public class VersionType : ConfigElement<object, VersionType>
    {
        public VersionType(object parent) : base(parent)
        {
        }

        public override VersionType Read(XElement xElement)
        {
            return xElement?.Name != "Version" ? null : this;
        }
    }
}
