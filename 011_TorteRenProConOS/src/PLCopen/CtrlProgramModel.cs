/*
 * Models a PLCopen program type whose extra member, Program, is held as an OPC UA ExtensionObject.
 */
using System;
using NormeTra.UaBase;
using NormeTra.UaServer;
using OpcFoundation.UaDi;
using System.CodeDom.Compiler;

namespace TorteRen.ProConOS.PLCopen
{
    [UaTypeDefinition(NodeId = 1004, NamespaceUri = "http://PLCopen.org/OpcUa/IEC61131-3/")]
    public class CtrlProgramModel : CtrlProgramOrganizationUnitModel
    {
		#region Constructors

        public CtrlProgramModel()
        : this(null)

        {        
        }
        
        public CtrlProgramModel(CtrlProgramModel template)
        : base(template)
        {
		    // Program is copied with Clone and cast back, so the new instance gets a separate
		    // ExtensionObject; a null template or a null Program leaves Program null.
		    if (template != null && template.Program != null)
            {
                this.Program = (ExtensionObject)template.Program.Clone();
            }
		}
		#endregion
        
		#region Object Members

        [UaInstanceDeclaration(NamespaceUri = "http://PLCopen.org/OpcUa/IEC61131-3/")]
        public ExtensionObject Program { get; set; }

        #endregion
    }
}
