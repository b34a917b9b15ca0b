/*
 * Models a PLCopen task with Interval, Priority and Single members; its copy constructor takes
 * each member from a template when one is given.
 */
using System;
using NormeTra.UaBase;
using NormeTra.UaServer;
using OpcFoundation.UaDi;
using System.CodeDom.Compiler;

namespace TorteRen.ProConOS.PLCopen
{
    [UaTypeDefinition(NodeId = 1006, NamespaceUri = "http://PLCopen.org/OpcUa/IEC61131-3/")]
    public class CtrlTaskModel : BaseObjectModel
    {
		#region Constructors

        public CtrlTaskModel()
        : this(null)

        {        
        }
        
        public CtrlTaskModel(CtrlTaskModel template)
        : base(template)
        {
		    // With a null template, Priority is 0 and Interval and Single stay null.
		    if (template != null)
			{
                if (template.Interval != null)
                {
	                // String.Clone returns the same instance, so the copy shares the template's
	                // immutable string.
	                this.Interval = (string)template.Interval.Clone();
                }
                // Priority is a uint value type and is copied even when it is 0.
                this.Priority = template.Priority;
                if (template.Single != null)
                {
	                this.Single = (string)template.Single.Clone();
                }
			}

		}
		#endregion
        
		#region Object Members

        [UaInstanceDeclaration(NamespaceUri = "http://PLCopen.org/OpcUa/IEC61131-3/")]
        public string Interval { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://PLCopen.org/OpcUa/IEC61131-3/")]
        public uint Priority { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://PLCopen.org/OpcUa/IEC61131-3/")]
        public string Single { get; set; }

        #endregion
    }
}
