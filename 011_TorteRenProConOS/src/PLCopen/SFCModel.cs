/*
 * Models the PLCopen SFC object type, NodeId 1007; it adds no members, and its constructors only
 * forward to the base object model.
 */
using NormeTra.UaBase;
using NormeTra.UaServer;
using OpcFoundation.UaDi;
using System.CodeDom.Compiler;

namespace TorteRen.ProConOS.PLCopen
{
    [UaTypeDefinition(NodeId = 1007, NamespaceUri = "http://PLCopen.org/OpcUa/IEC61131-3/")]
    public class SFCModel : BaseObjectModel
    {
		#region Constructors

        public SFCModel()
        : this(null)

        {        
        }
        
        public SFCModel(SFCModel template)
        : base(template)
        {
		}
		#endregion
    }
}
