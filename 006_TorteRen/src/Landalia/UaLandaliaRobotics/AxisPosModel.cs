using System.Xml.Serialization;
using NormeTra.UaBase;
using NormeTra.UaServer;
using Landalia.OpcUaModel;

namespace Landalia.UaLandaliaRobotics
{
    #region AxisPosModel Class


    /// <summary>
    /// A class that represents the AxisPosType VariableType.
    /// </summary>
    [UaTypeDefinition(NodeId = 16506, NamespaceUri = "http://landalia.com/UA/Robotics/")]
    public class AxisPosModel : BaseDataVariableModel
    {
    #region Constructors
    
        /// <summary>
        /// Initializes a new instance of the <see cref="AxisPosModel"/> class.
        /// </summary>
        public AxisPosModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AxisPosModel"/> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public AxisPosModel(AxisPosModel template) : base(template)
        {
            // With no template the nested coordinate and orientation models are still created, so
            // they are never null after construction, while Axis stays null.
            if (template == null)
            {
                // Creating the child models here lets callers set their fields without a null
                // check on a freshly built position.
                CartesianCoordinates = new ThreeDCartesianCoordinatesModel();
                Orientation = new ThreeDOrientationModel();
            }
            else
            {
                // The array is cloned so that later writes to one model's axis values do not show
                // up in the template; a null template array stays null.
                Axis = template.Axis?.Clone() as double[];
                // The child models are built from the template's children, not shared, so each
                // copy owns its own coordinate and orientation nodes.
                CartesianCoordinates = new ThreeDCartesianCoordinatesModel(template.CartesianCoordinates);
                Orientation = new ThreeDOrientationModel(template.Orientation);
                Status = template.Status;
                Turn = template.Turn;
            }
        }

        #endregion
    
    #region Public Properties


        /// <summary>
        /// Gets or sets the value of the <see cref="AxisPos"/> variable.
        /// </summary>
        [UaInstanceDeclaration(IsValue = true, NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public new AxisPos Value
        {
            get
            {
                // Throws if the stored value is not an AxisPos; a null value gives null.
                return (AxisPos)base.Value;
            }

            set
            {
                base.Value = value;
            }
        }


        /// <summary>
        /// Gets or sets the value of the <see cref="Axis"/> variable.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public double[] Axis
        {
            get;
            set;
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
