/*
 * Model class for the Machinery tag nameplate object type (NodeId 1011), adding a Location string
 * to its base model. Both constructors go through the template constructor, which hands the
 * template to the base constructor first and then copies Location here.
 */
using System;

using NormeTra.UaBase;
using NormeTra.UaServer;

using OpcFoundation.UaDi;

namespace OpcFoundation.UaMachinery
{
    /// <remarks />
    [UaTypeDefinition(NamespaceUri="http://opcfoundation.org/UA/Machinery/", NodeId=1011)]
    public class IMachineTagNameplateModel : ITagNameplateModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the instance.
        /// </summary>
        public IMachineTagNameplateModel()
        :
            this(null)
        {
        }

        /// <summary>
        /// Initializes the instance using a template.
        /// </summary>
        public IMachineTagNameplateModel(IMachineTagNameplateModel template)
        : 
            base(template)
        {
            if (template != null)
            {
                if (template.Location != null)
                {
                    // String.Clone returns the same instance, so both objects share one immutable
                    // string. A null Location is left unset, which is null on a new object anyway.
                    this.Location = template.Location.Clone() as String;
                }
             }
        }
        #endregion

        #region Public Properties

        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri="http://opcfoundation.org/UA/Machinery/")]
        public System.String Location
        {
            get;
            set;
        }
        #endregion
    }
}
