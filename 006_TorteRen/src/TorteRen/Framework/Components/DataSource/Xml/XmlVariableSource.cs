/*
 * Turns data addresses of the xml profile into variable infos for XmlVariableReader to evaluate,
 * each carrying a compiled XPath expression and the CLR type of its result. Get checks the address
 * against the profile and builds a new info on every call, while Query offers no children to
 * browse.
 */
namespace TorteRen.Framework.Components.DataSource.Xml
{
    using System;
    using System.Collections.Generic;
    using System.Xml.XPath;
    using JetBrains.Annotations;
    using TorteRen.Framework.DataInfo;
    using TorteRen.Framework.DataInfo.Variable;
    using TorteRen.Framework.DataSource;
    using TorteRen.Framework.DataSource.Variable;
    using TorteRen.Framework.SourceProfiles;
    using NormeTra.UaBase;
    using AccessLevels = TorteRen.Framework.DataInfo.AccessLevels;

    /// <summary>
    /// The xml variable source.
    /// </summary>
    [UsedImplicitly]
    public class XmlVariableSource : VariableSource<XmlVariableSourceProfile>
    {
        /// <inheritdoc />
        public XmlVariableSource(
            IMonitoringGroup<XmlVariableSourceProfile> monitoring,
            IVariableReader<XmlVariableSourceProfile> reader,
            IVariableWriter<XmlVariableSourceProfile> writer)
            : base(XmlVariableSourceProfile.Instance, monitoring, reader, writer)
        {
        }

        /// <inheritdoc />
        public override IDataInfo Get(DataAddress address)
        {
            this.Profile.VerifyAddress(address);

            return this.CreateXmlVariableInfo(address);
        }

        /// <inheritdoc />
        public override IEnumerable<IDataInfo> Query(DataAddress startAddress, int maxDepth)
        {
            // No enumeration: XML variables are reachable only through an address given in full.
            return Array.Empty<DataInfo>();
        }

        /// <summary>
        /// The address query must be "xp=" followed by the URL-escaped XPath text. For example,
        /// "xp=count(%2F%2Fitem)" unescapes to "xp=count(//item)" and compiles "count(//item)",
        /// whose Number return type maps to double. A blank query gives ArgumentException, a
        /// missing prefix gives StatusException with BadNotReadable, and invalid XPath syntax gives
        /// an XPathException from Compile.
        /// </summary>
        private XmlVariableInfo CreateXmlVariableInfo(DataAddress address)
        {
            if (string.IsNullOrWhiteSpace(address.Query))
            {
                throw new ArgumentException($"The address {address} doesn't include a query");
            }

            var query = Uri.UnescapeDataString(address.Query);

            if (!query.StartsWith("xp="))
            {
                throw new StatusException(StatusCodes.BadNotReadable);
            }

            var xpathExpression = XPathExpression.Compile(query.Substring(3));

            // Error and any unlisted return types map to null, which the constructor call below
            // turns into ArgumentOutOfRangeException.
            var type = xpathExpression.ReturnType switch
            {
                XPathResultType.Any => typeof(string),
                XPathResultType.Boolean => typeof(bool),
                XPathResultType.Error => null,
                XPathResultType.Navigator => typeof(string),
                XPathResultType.NodeSet => typeof(string[]),
                XPathResultType.Number => typeof(double),
                _ => null
            };

            // The source's reader and writer are cast to the profile-typed interfaces, and the
            // casts throw if the instances are of another type.
            return new XmlVariableInfo(
                address,
                type ?? throw new ArgumentOutOfRangeException(),
                xpathExpression,
                (IVariableReader<XmlVariableSourceProfile>)this.Reader,
                (IVariableWriter<XmlVariableSourceProfile>)this.Writer);
        }

        /// <summary>
        /// A read-only variable info with access level CurrentRead. The data type fixed at creation
        /// becomes SourceDataType, which the reader checks to decide between array and single-value
        /// results.
        /// </summary>
        internal class XmlVariableInfo : VariableDataInfo<XmlVariableSourceProfile>
        {
            public XmlVariableInfo(
                DataAddress address,
                Type dataType,
                XPathExpression xPathExpression,
                IVariableReader<XmlVariableSourceProfile> reader,
                IVariableWriter<XmlVariableSourceProfile> writer)
                : base(
                    address,
                    XmlVariableSourceProfile.Instance,
                    reader,
                    writer,
                    AccessLevels.CurrentRead,
                    Variant.Null)
            {
                this.XPathExpression = xPathExpression;
                this.SourceDataType = dataType ?? throw new ArgumentNullException(nameof(dataType));
            }

            /// <summary>
            /// Gets the x path expression.
            /// </summary>
            public XPathExpression XPathExpression { get; }
        }
    }
}
