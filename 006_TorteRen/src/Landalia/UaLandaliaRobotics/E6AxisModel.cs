using System.Xml.Serialization;
using NormeTra.UaBase;
using NormeTra.UaServer;
using Landalia.OpcUaModel;

namespace Landalia.UaLandaliaRobotics
{
    #region E6AxisModel Class


    /// <summary>
    /// A class that represents the E6AxisType VariableType.
    /// </summary>
    [UaTypeDefinition(NodeId = 15103, NamespaceUri = "http://landalia.com/UA/Robotics/")]
    public class E6AxisModel : BaseDataVariableModel
    {
    #region Constructors
    
        /// <summary>
        /// Initializes a new instance of the <see cref="E6AxisModel"/> class.
        /// </summary>
        public E6AxisModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="E6AxisModel"/> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public E6AxisModel(E6AxisModel template) : base(template)
        {
            // Only a non-null template copies values; otherwise all twelve axis values stay zero.
            if (template != null)
            {
                // Each of the twelve double fields must be listed here; a field left out would
                // silently reset to zero in every copy.
                A1 = template.A1;
                A2 = template.A2;
                A3 = template.A3;
                A4 = template.A4;
                A5 = template.A5;
                A6 = template.A6;
                E1 = template.E1;
                E2 = template.E2;
                E3 = template.E3;
                E4 = template.E4;
                E5 = template.E5;
                E6 = template.E6;
            }
        }

        #endregion
    
    #region Public Properties


        /// <summary>
        /// Gets or sets the value of the <see cref="E6Axis"/> variable.
        /// </summary>
        [UaInstanceDeclaration(IsValue = true, NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public new E6Axis Value
        {
            get
            {
                // Throws if the stored value is not an E6Axis; a null value gives null.
                return (E6Axis)base.Value;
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

    #endregion
    }
    #endregion
}
