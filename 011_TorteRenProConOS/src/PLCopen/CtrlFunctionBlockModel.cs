/*
 * Models a PLCopen function block type, adding a FunctionBlock member to the program organization
 * unit model it extends.
 */
using System;
using NormeTra.UaBase;
using NormeTra.UaServer;
using OpcFoundation.UaDi;
using System.CodeDom.Compiler;

namespace TorteRen.ProConOS.PLCopen
{
    [UaTypeDefinition(NodeId = 1005, NamespaceUri = "http://PLCopen.org/OpcUa/IEC61131-3/")]
    public class CtrlFunctionBlockModel : CtrlProgramOrganizationUnitModel
    {
		#region Constructors

        public CtrlFunctionBlockModel()
        : this(null)

        {        
        }
        
        public CtrlFunctionBlockModel(CtrlFunctionBlockModel template)
        : base(template)
        {
		    // The template's FunctionBlock reference is assigned directly, without Clone, so both
		    // instances refer to the same object.
		    if (template != null && template.FunctionBlock != null)
			{
                this.FunctionBlock = template.FunctionBlock;
			}

		}
		#endregion
        
		#region Object Members

        [UaInstanceDeclaration(NamespaceUri = "http://PLCopen.org/OpcUa/IEC61131-3/")]
        public object FunctionBlock { get; set; }

        #endregion
    }
}
