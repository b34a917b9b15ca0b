using System.Xml.Serialization;
using NormeTra.UaBase;
using NormeTra.UaServer;
using Landalia.OpcUaModel;

namespace Landalia.UaLandaliaRobotics
{
    #region E3AxisModel Class


    /// <summary>
    /// A class that represents the E3AxisType VariableType.
    /// </summary>
    [UaTypeDefinition(NodeId = 15093, NamespaceUri = "http://landalia.com/UA/Robotics/")]
    public class E3AxisModel : BaseDataVariableModel
    {
    #region Constructors
    
        /// <summary>
        /// Initializes a new instance of the <see cref="E3AxisModel"/> class.
        /// </summary>
        public E3AxisModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="E3AxisModel"/> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public E3AxisModel(E3AxisModel template) : base(template)
        {
            // Only a non-null template copies values; otherwise all nine axis values keep their
            // default of zero.
            if (template != null)
            {
                // All nine axis fields are doubles, so plain assignment gives an independent copy;
                // a field added to the type must also be added here or copies will lose it.
                A1 = template.A1;
                A2 = template.A2;
                A3 = template.A3;
                A4 = template.A4;
                A5 = template.A5;
                A6 = template.A6;
                E1 = template.E1;
                E2 = template.E2;
                E3 = template.E3;
            }
        }

        #endregion
    
    #region Public Properties


        /// <summary>
        /// Gets or sets the value of the <see cref="E3Axis"/> variable.
        /// </summary>
        [UaInstanceDeclaration(IsValue = true, NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public new E3Axis Value
        {
            get
            {
                // Throws if the stored value is not an E3Axis; a null value gives null.
                return (E3Axis)base.Value;
            }

            set
            {
                base.Value = value;
            }
        }


        /// <summary>
        /// Gets or sets the value of the <see cref="A1"/> variable.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public double A1
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="A2"/> variable.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public double A2
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="A3"/> variable.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public double A3
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="A4"/> variable.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public double A4
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="A5"/> variable.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public double A5
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="A6"/> variable.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public double A6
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

    #endregion
    }
    #endregion
}
