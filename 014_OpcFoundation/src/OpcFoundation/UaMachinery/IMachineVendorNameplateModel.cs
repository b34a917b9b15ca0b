/*
 * Model class for the Machinery machine vendor nameplate type (NodeId 1010), built on the
 * machinery-item vendor nameplate model. It redeclares ProductInstanceUri with new, so the
 * property carries its own instance-declaration attribute while storing the value in the base
 * property. The template constructor copies that value after the base constructor has run.
 */
using System;

using NormeTra.UaBase;
using NormeTra.UaServer;

using OpcFoundation.UaDi;

namespace OpcFoundation.UaMachinery
{
    /// <remarks />
    [UaTypeDefinition(NamespaceUri="http://opcfoundation.org/UA/Machinery/", NodeId=1010)]
    public class IMachineVendorNameplateModel : IMachineryItemVendorNameplateModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the instance.
        /// </summary>
        public IMachineVendorNameplateModel()
        :
            this(null)
        {
        }

        /// <summary>
        /// Initializes the instance using a template.
        /// </summary>
        public IMachineVendorNameplateModel(IMachineVendorNameplateModel template)
        : 
            base(template)
        {
            if (template != null)
            {
                // Unlike a guarded copy, this writes null when the template has none, so the new
                // object always ends with the template's value.
                this.ProductInstanceUri = template.ProductInstanceUri == null ? null : template.ProductInstanceUri.Clone() as String;
             }
        }
        #endregion

        #region Public Properties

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
