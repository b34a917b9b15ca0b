/*
 * Model class for the Machinery machine identification type (NodeId 1012). It extends the
 * machinery item identification model with a Location string and a redeclared ProductInstanceUri.
 * Construction runs the base template copy first, which already brings over the item fields, and
 * then copies the two members declared here.
 */
using System;

using NormeTra.UaBase;
using NormeTra.UaServer;

using OpcFoundation.UaDi;

namespace OpcFoundation.UaMachinery
{
    /// <remarks />
    [UaTypeDefinition(NamespaceUri="http://opcfoundation.org/UA/Machinery/", NodeId=1012)]
    public class MachineIdentificationModel : MachineryItemIdentificationModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the instance.
        /// </summary>
        public MachineIdentificationModel()
        :
            this(null)
        {
        }

        /// <summary>
        /// Initializes the instance using a template.
        /// </summary>
        public MachineIdentificationModel(MachineIdentificationModel template)
        : 
            base(template)
        {
            if (template != null)
            {
                if (template.Location != null)
                {
                    // Strings are immutable and String.Clone returns the same instance, so this
                    // shares the template's Location.
                    this.Location = template.Location.Clone() as String;
                }

                // Writes through to the base ProductInstanceUri, which the base constructor has
                // already copied when it is non-null; the ternary also carries a null value
                // across.
                this.ProductInstanceUri = template.ProductInstanceUri == null ? null : template.ProductInstanceUri.Clone() as String;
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

        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri="http://opcfoundation.org/UA/DI/")]
        public new System.String ProductInstanceUri
        {
            get
            {
                return base.ProductInstanceUri;
            }
            set
            {
                base.ProductInstanceUri = value;
            }
        }
        #endregion
    }
}
