using System.Xml.Serialization;
using NormeTra.UaBase;
using NormeTra.UaServer;
using Landalia.OpcUaModel;

namespace Landalia.UaLandaliaRobotics
{
    #region ModuleCallerStackInfoModel Class


    /// <summary>
    /// A class that represents the ModuleCallerStackInfoType VariableType.
    /// </summary>
    [UaTypeDefinition(NodeId = 16473, NamespaceUri = "http://landalia.com/UA/Robotics/")]
    public class ModuleCallerStackInfoModel : BaseDataVariableModel
    {
    #region Constructors
    
        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleCallerStackInfoModel"/> class.
        /// </summary>
        public ModuleCallerStackInfoModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleCallerStackInfoModel"/> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public ModuleCallerStackInfoModel(ModuleCallerStackInfoModel template) : base(template)
        {
            // An empty model still gets a pointer child, so Pointer is never null after
            // construction; Interrupt and Visible default to false.
            if (template == null)
            {
                Pointer = new ModulePointerInfoModel();
            }
            else
            {
                Interrupt = template.Interrupt;
                // The pointer is copied into a new model, so the caller stack entry does not share
                // it with the template.
                Pointer = new ModulePointerInfoModel(template.Pointer);
                Visible = template.Visible;
            }
        }

        #endregion
    
    #region Public Properties


        /// <summary>
        /// Gets or sets the value of the <see cref="ModuleCallerStackInfo"/> variable.
        /// </summary>
        [UaInstanceDeclaration(IsValue = true, NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public new ModuleCallerStackInfo Value
        {
            get
            {
                // Throws if the stored value is not a ModuleCallerStackInfo; a null value gives
                // null.
                return (ModuleCallerStackInfo)base.Value;
            }

            set
            {
                base.Value = value;
            }
        }


        /// <summary>
        /// Gets or sets the value of the <see cref="Interrupt"/> variable.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public bool Interrupt
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the state of the <see cref="Pointer"/> variable.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public ModulePointerInfoModel Pointer
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="Visible"/> variable.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public bool Visible
        {
            get;
            set;
        }

    #endregion
    }
    #endregion
}
