using System.Xml.Serialization;
using NormeTra.UaBase;
using NormeTra.UaServer;
using Landalia.OpcUaModel;

namespace Landalia.UaLandaliaRobotics
{
    #region E3PosModel Class


    /// <summary>
    /// A class that represents the E3PosType VariableType.
    /// </summary>
    [UaTypeDefinition(NodeId = 15116, NamespaceUri = "http://landalia.com/UA/Robotics/")]
    public class E3PosModel : BaseDataVariableModel
    {
    #region Constructors
    
        /// <summary>
        /// Initializes a new instance of the <see cref="E3PosModel"/> class.
        /// </summary>
        public E3PosModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="E3PosModel"/> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public E3PosModel(E3PosModel template) : base(template)
        {
            // Without a template the nested models are created empty, so CartesianCoordinates and
            // Orientation are never null; E1 to E3, Status and Turn stay zero.
            if (template == null)
            {
                CartesianCoordinates = new ThreeDCartesianCoordinatesModel();
                Orientation = new ThreeDOrientationModel();
            }
            else
            {
                // The nested models are rebuilt from the template's ones rather than shared, so
                // changing one copy's coordinates leaves the template unchanged.
                CartesianCoordinates = new ThreeDCartesianCoordinatesModel(template.CartesianCoordinates);
                // The extra axis values, Status and Turn are value types and copy directly.
                E1 = template.E1;
                E2 = template.E2;
                E3 = template.E3;
                Orientation = new ThreeDOrientationModel(template.Orientation);
                Status = template.Status;
                Turn = template.Turn;
            }
        }

        #endregion
    
    #region Public Properties


        /// <summary>
        /// Gets or sets the value of the <see cref="E3Pos"/> variable.
        /// </summary>
        [UaInstanceDeclaration(IsValue = true, NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public new E3Pos Value
        {
            get
            {
                // Throws if the stored value is not an E3Pos; a null value gives null.
                return (E3Pos)base.Value;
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
        /// Gets or sets the value of the <see cref="E1"/> variable.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public double E1
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="E2"/> variable.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public double E2
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="E3"/> variable.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public double E3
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
