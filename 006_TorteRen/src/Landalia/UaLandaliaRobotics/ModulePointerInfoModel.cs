using System.Xml.Serialization;
using NormeTra.UaBase;
using NormeTra.UaServer;
using Landalia.OpcUaModel;

namespace Landalia.UaLandaliaRobotics
{
    #region ModulePointerInfoModel Class


    /// <summary>
    /// A class that represents the ModulePointerInfoType VariableType.
    /// </summary>
    [UaTypeDefinition(NodeId = 16479, NamespaceUri = "http://landalia.com/UA/Robotics/")]
    public class ModulePointerInfoModel : BaseDataVariableModel
    {
    #region Constructors
    
        /// <summary>
        /// Initializes a new instance of the <see cref="ModulePointerInfoModel"/> class.
        /// </summary>
        public ModulePointerInfoModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModulePointerInfoModel"/> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public ModulePointerInfoModel(ModulePointerInfoModel template) : base(template)
        {
            // Only a non-null template copies values; an empty model has Line zero and Module
            // null.
            if (template != null)
            {
                Line = template.Line;
                // Cloning a string returns the same immutable instance, so sharing it cannot let
                // one model change the other.
                Module = template.Module?.Clone() as string;
            }
        }

        #endregion
    
    #region Public Properties


        /// <summary>
        /// Gets or sets the value of the <see cref="ModulePointerInfo"/> variable.
        /// </summary>
        [UaInstanceDeclaration(IsValue = true, NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public new ModulePointerInfo Value
        {
            get
            {
                // Throws if the stored value is not a ModulePointerInfo; a null value gives null.
                return (ModulePointerInfo)base.Value;
            }

            set
            {
                base.Value = value;
            }
        }


        /// <summary>
        /// Gets or sets the value of the <see cref="Line"/> variable.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public uint Line
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="Module"/> variable.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public string Module
        {
            get;
            set;
        }

    #endregion
    }
    #endregion
}
