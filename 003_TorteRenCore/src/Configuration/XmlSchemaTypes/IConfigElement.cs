using System.Xml.Linq;

namespace TorteRen.Core.Configuration.XmlSchemaTypes
{
    /// <summary>
    /// A class for general depictions of XSD generic.
    /// </summary>
    /// <typeparam name="TP">The parent type:  Every class representing a generic of XSD</typeparam>
    /// <typeparam name="TE">The element type of the generic</typeparam>
    public interface IConfigElement<out TP, out TE> where TP : class where TE: class
    {
        /// <summary>
        /// Returns the parent schema-type.
        /// </summary>
        TP Parent { get; }

        /// <summary>
        /// read an XElement-node into an element (of type TE).
        /// </summary>
        TE Read(XElement xElement, string eName);
    }
}
