using System.Xml.Serialization;
using NormeTra.UaBase;
using NormeTra.UaServer;
using Landalia.OpcUaModel;

namespace Landalia.UaLandaliaRobotics
{
    #region E6PosModel Class


    /// <summary>
    /// A class that represents the E6PosType VariableType.
    /// </summary>
    [UaTypeDefinition(NodeId = 16508, NamespaceUri = "http://landalia.com/UA/Robotics/")]
    public class E6PosModel : BaseDataVariableModel
    {
    #region Constructors
    
        /// <summary>
        /// Initializes a new instance of the <see cref="E6PosModel"/> class.
        /// </summary>
        public E6PosModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="E6PosModel"/> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public E6PosModel(E6PosModel template) : base(template)
        {
            // Without a template the nested models are created empty so they are never null; the
            // six extra axes, Status and Turn stay zero.
            if (template == null)
            {
                CartesianCoordinates = new ThreeDCartesianCoordinatesModel();
                Orientation = new ThreeDOrientationModel();
            }
            else
            {
                // The nested models are copied into new instances, so the copy and template do not
                // share coordinate or orientation nodes.
                CartesianCoordinates = new ThreeDCartesianCoordinatesModel(template.CartesianCoordinates);
                // The six extra axis values are doubles and copy by value.
                E1 = template.E1;
                E2 = template.E2;
                E3 = template.E3;
                E4 = template.E4;
                E5 = template.E5;
                E6 = template.E6;
                Orientation = new ThreeDOrientationModel(template.Orientation);
                Status = template.Status;
                Turn = template.Turn;
            }
        }

        #endregion
    
    #region Public Properties


        /// <summary>
        /// Gets or sets the value of the <see cref="E6Pos"/> variable.
        /// </summary>
        [UaInstanceDeclaration(IsValue = true, NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public new E6Pos Value
        {
            get
            {
                // Throws if the stored value is not an E6Pos; a null value gives null.
                return (E6Pos)base.Value;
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
        /// Gets or sets the value of the <see cref="E4"/> variable.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public double E4
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="E5"/> variable.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public double E5
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="E6"/> variable.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public double E6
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
