using NormeTra.UaBase;
using NormeTra.UaServer;

namespace OpcFoundation.UaMachinery
{
    /// <remarks />
    [UaTypeDefinition(NamespaceUri="http://opcfoundation.org/UA/Machinery/", NodeId=1006)]
    public class MachineComponentsModel : BaseObjectModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the instance.
        /// </summary>
        public MachineComponentsModel()
        :
            this(null)
        {
        }

        /// <summary>
        /// Initializes the instance using a template.
        /// </summary>
        public MachineComponentsModel(MachineComponentsModel template)
        : 
            base(template)
        {
        }
        #endregion
        
    }
}
