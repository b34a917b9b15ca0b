/*
 * Base model for PLCopen program organization units, adding an XML Body to the block model it
 * derives from.
 */
using System;
using NormeTra.UaBase;
using NormeTra.UaServer;
using OpcFoundation.UaDi;
using System.CodeDom.Compiler;

namespace TorteRen.ProConOS.PLCopen
{
    [UaTypeDefinition(NodeId = 1003, NamespaceUri = "http://PLCopen.org/OpcUa/IEC61131-3/")]
    public class CtrlProgramOrganizationUnitModel : BlockModel
    {
		#region Constructors

        public CtrlProgramOrganizationUnitModel()
        : this(null)

        {        
        }
        
        public CtrlProgramOrganizationUnitModel(CtrlProgramOrganizationUnitModel template)
        : base(template)
        {
		    // Body is copied through XmlString.Clone when present; with a null template or a null
		    // Body, Body stays null and only the base block members are set.
		    if (template != null && template.Body != null)
            {
                this.Body = (XmlString)template.Body.Clone();
            }
		}
		#endregion
        
		#region Object Members

        [UaInstanceDeclaration(NamespaceUri = "http://PLCopen.org/OpcUa/IEC61131-3/")]
        public XmlString Body { get; set; }

        #endregion
    }
}
