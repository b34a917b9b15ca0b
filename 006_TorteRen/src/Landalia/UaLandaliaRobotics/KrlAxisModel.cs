using System.Xml.Serialization;
using NormeTra.UaBase;
using NormeTra.UaServer;
using Landalia.OpcUaModel;

namespace Landalia.UaLandaliaRobotics
{
    #region KrlAxisModel Class


    /// <summary>
    /// A class that represents the KrlAxisType VariableType.
    /// </summary>
    [UaTypeDefinition(NodeId = 15132, NamespaceUri = "http://landalia.com/UA/Robotics/")]
    public class KrlAxisModel : BaseDataVariableModel
    {
    #region Constructors
    
        /// <summary>
        /// Initializes a new instance of the <see cref="KrlAxisModel"/> class.
        /// </summary>
        public KrlAxisModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KrlAxisModel"/> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public KrlAxisModel(KrlAxisModel template) : base(template)
        {
            // Only a non-null template copies values; otherwise A1 to A6 stay zero.
            if (template != null)
            {
                // The six axis fields are doubles, so assignment makes an independent copy.
                A1 = template.A1;
                A2 = template.A2;
                A3 = template.A3;
                A4 = template.A4;
                A5 = template.A5;
                A6 = template.A6;
            }
        }

        #endregion
    
    #region Public Properties


        /// <summary>
        /// Gets or sets the value of the <see cref="KrlAxis"/> variable.
        /// </summary>
        [UaInstanceDeclaration(IsValue = true, NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public new KrlAxis Value
        {
            get
            {
                // Throws if the stored value is not a KrlAxis; a null value gives null.
                return (KrlAxis)base.Value;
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

    #endregion
    }
    #endregion
}
