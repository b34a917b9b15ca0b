using System.Xml.Serialization;
using NormeTra.UaBase;
using NormeTra.UaServer;
using Landalia.OpcUaModel;

namespace Landalia.UaLandaliaRobotics
{
    #region LoadDataModel Class


    /// <summary>
    /// A class that represents the LoadDataType VariableType.
    /// </summary>
    [UaTypeDefinition(NodeId = 16482, NamespaceUri = "http://landalia.com/UA/Robotics/")]
    public class LoadDataModel : BaseDataVariableModel
    {
    #region Constructors
    
        /// <summary>
        /// Initializes a new instance of the <see cref="LoadDataModel"/> class.
        /// </summary>
        public LoadDataModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadDataModel"/> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public LoadDataModel(LoadDataModel template) : base(template)
        {
            // All three child models are created even without a template, so CenterOfMass, Inertia
            // and Mass are never null after construction.
            if (template == null)
            {
                CenterOfMass = new ThreeDFrameModel();
                Inertia = new ThreeDVectorModel();
                Mass = new AnalogUnitModel<double>();
            }
            else
            {
                // Each child is rebuilt from the template's child, so the copy owns separate
                // frame, vector and mass nodes.
                CenterOfMass = new ThreeDFrameModel(template.CenterOfMass);
                Inertia = new ThreeDVectorModel(template.Inertia);
                // The mass keeps the generic double element type of the template's analog unit
                // model.
                Mass = new AnalogUnitModel<double>(template.Mass);
            }
        }

        #endregion
    
    #region Public Properties


        /// <summary>
        /// Gets or sets the value of the <see cref="LoadData"/> variable.
        /// </summary>
        [UaInstanceDeclaration(IsValue = true, NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public new LoadData Value
        {
            get
            {
                // Throws if the stored value is not a LoadData; a null value gives null.
                return (LoadData)base.Value;
            }

            set
            {
                base.Value = value;
            }
        }


        /// <summary>
        /// Gets or sets the state of the <see cref="CenterOfMass"/> variable.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public ThreeDFrameModel CenterOfMass
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the state of the <see cref="Inertia"/> variable.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public ThreeDVectorModel Inertia
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the state of the <see cref="Mass"/> variable.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public AnalogUnitModel<double> Mass
        {
            get;
            set;
        }

    #endregion
    }
    #endregion
}
