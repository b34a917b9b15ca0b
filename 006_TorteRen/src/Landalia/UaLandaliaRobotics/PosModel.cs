using System.Xml.Serialization;
using NormeTra.UaBase;
using NormeTra.UaServer;
using Landalia.OpcUaModel;

namespace Landalia.UaLandaliaRobotics
{
    #region PosModel Class


    /// <summary>
    /// A class that represents the PosType VariableType.
    /// </summary>
    [UaTypeDefinition(NodeId = 16503, NamespaceUri = "http://landalia.com/UA/Robotics/")]
    public class PosModel : BaseDataVariableModel
    {
    #region Constructors
    
        /// <summary>
        /// Initializes a new instance of the <see cref="PosModel"/> class.
        /// </summary>
        public PosModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PosModel"/> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public PosModel(PosModel template) : base(template)
        {
            // Without a template the coordinate and orientation children are still created, so
            // neither is null; Status and Turn stay zero.
            if (template == null)
            {
                CartesianCoordinates = new ThreeDCartesianCoordinatesModel();
                Orientation = new ThreeDOrientationModel();
            }
            else
            {
                // The children are built from the template's children, not shared, so each
                // position owns its own nodes.
                CartesianCoordinates = new ThreeDCartesianCoordinatesModel(template.CartesianCoordinates);
                Orientation = new ThreeDOrientationModel(template.Orientation);
                Status = template.Status;
                Turn = template.Turn;
            }
        }

        #endregion
    
    #region Public Properties


        /// <summary>
        /// Gets or sets the value of the <see cref="Pos"/> variable.
        /// </summary>
        [UaInstanceDeclaration(IsValue = true, NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public new Pos Value
        {
            get
            {
                // Throws if the stored value is not a Pos; a null value gives null.
                return (Pos)base.Value;
            }

            set
            {
                base.Value = value;
            }
        }


        /// <summary>
        /// Gets or sets the state of the <see cref="CartesianCoordinates"/> variable.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://opcfoundation.org/UA/")]
        public ThreeDCartesianCoordinatesModel CartesianCoordinates
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the state of the <see cref="Orientation"/> variable.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://opcfoundation.org/UA/")]
        public ThreeDOrientationModel Orientation
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="Status"/> variable.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public byte Status
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="Turn"/> variable.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public byte Turn
        {
            get;
            set;
        }

    #endregion
    }
    #endregion
}
