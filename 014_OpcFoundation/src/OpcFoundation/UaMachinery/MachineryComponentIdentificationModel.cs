/*
 * Model class for the Machinery component identification type (NodeId 1005), adding DeviceRevision
 * to the machinery item identification fields. The template constructor lets the base constructor
 * copy the inherited fields and then copies DeviceRevision. DeviceRevision stays null when the
 * template has none or when no template is given.
 */
using System;

using NormeTra.UaBase;
using NormeTra.UaServer;

using OpcFoundation.UaDi;

namespace OpcFoundation.UaMachinery
{
    /// <remarks />
    [UaTypeDefinition(NamespaceUri="http://opcfoundation.org/UA/Machinery/", NodeId=1005)]
    public class MachineryComponentIdentificationModel : MachineryItemIdentificationModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the instance.
        /// </summary>
        public MachineryComponentIdentificationModel()
        :
            this(null)
        {
        }

        /// <summary>
        /// Initializes the instance using a template.
        /// </summary>
        public MachineryComponentIdentificationModel(MachineryComponentIdentificationModel template)
        : 
            base(template)
        {
            if (template != null)
            {
                if (template.DeviceRevision != null)
                {
                    // String.Clone returns the same instance, so template and copy share the
                    // immutable revision string.
                    this.DeviceRevision = template.DeviceRevision.Clone() as String;
                }
             }
        }
        #endregion

        #region Public Properties

        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri="http://opcfoundation.org/UA/DI/")]
        public System.String DeviceRevision
        {
            get;
            set;
        }
        #endregion
    }
}
