using System.Xml.Linq;

namespace TorteRen.Core.Configuration.XmlSchemaTypes
{
    /// <summary>
    /// Base of the XSD element classes: keeps the parent element and reads one XElement into
    /// this instance; Read returns null when the element is absent or not the expected one.
    /// </summary>
    public abstract class ConfigElement<TP, TE> : IConfigElement<TP, TE> where TP : class where TE : class
    {
        protected ConfigElement(TP parent)
        {
            Parent = parent;
        }

        public TP Parent { get; }

        public abstract TE Read(XElement xElement);

        /// <summary>
        /// Reads an element whose name depends on where the type is used, e.g. a point type read
        /// from "OperatingPoint" or "HoldingTorque"; null when the element is absent or named
        /// otherwise.
        /// </summary>
        public TE Read(XElement xElement, string eName)
        {
            return xElement?.Name != eName ? null : Read(xElement);
        }
    }
}
