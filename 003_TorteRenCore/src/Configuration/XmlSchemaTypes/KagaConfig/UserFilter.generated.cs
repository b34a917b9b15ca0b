/*
 * Reads the Attribute and Id strings of a KagaConfig UserFilter element, plus a filter rule from
 * its Type attribute.
 */
using System;
using System.Xml.Linq;

namespace TorteRen.Core.Configuration.XmlSchemaTypes.KagaConfig
{
    // UserFilter
    public class UserFilter: ConfigElement<KagaConfig, UserFilter> 
    {
	    public enum UserFilterRule
	    {
		    ipProto,
		    ip,
		    blkIp,
		    pkt,
		    blkPkt,
		    ecatvlan,
		    acceptIp
	    }
	    
        public UserFilter(KagaConfig parent) : base (parent) { }
        public string Attribute { get; set; }
		public string Id { get; set; }
		public UserFilterRule Type { get; set; }

        public override UserFilter Read(XElement xElement)
        {
	        // A null element also fails this check and returns null.
	        if (xElement?.Name != "UserFilter") 
		        return null;

            Attribute = (string)xElement.Attribute("Attribute");
			Id = (string)xElement.Attribute("Id");
			
			// Type text that is missing or unrecognised leaves Type unchanged, which is ipProto on
			// a new instance. Matching is case-sensitive.
			if (Enum.TryParse(xElement.Attribute("Type")?.Value, out UserFilterRule result))
				Type = result;

            return this;
        }
    }
}
