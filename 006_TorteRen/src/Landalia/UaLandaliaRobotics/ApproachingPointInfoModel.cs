using System.Xml.Serialization;
using NormeTra.UaBase;
using NormeTra.UaServer;
using Landalia.OpcUaModel;

namespace Landalia.UaLandaliaRobotics
{
    #region ApproachingPointInfoModel Class


    /// <summary>
    /// A class that represents the ApproachingPointInfoType VariableType.
    /// </summary>
    [UaTypeDefinition(NodeId = 16515, NamespaceUri = "http://landalia.com/UA/Robotics/")]
    public class ApproachingPointInfoModel : BaseDataVariableModel
    {
    #region Constructors
    
        /// <summary>
        /// Initializes a new instance of the <see cref="ApproachingPointInfoModel"/> class.
        /// </summary>
        public ApproachingPointInfoModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApproachingPointInfoModel"/> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public ApproachingPointInfoModel(ApproachingPointInfoModel template) : base(template)
        {
            // Null is passed by the parameterless constructor, so this branch only runs when
            // copying; an empty model leaves both strings null.
            if (template != null)
            {
                // Clone on a string returns the same instance, so this shares the template's
                // string; strings are immutable, so the copy still cannot change the template.
                Name = template.Name?.Clone() as string;
                State = template.State?.Clone() as string;
            }
        }

        #endregion
    
    #region Public Properties


        /// <summary>
        /// Gets or sets the value of the <see cref="ApproachingPointInfo"/> variable.
        /// </summary>
        [UaInstanceDeclaration(IsValue = true, NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public new ApproachingPointInfo Value
        {
            get
            {
                // The cast throws InvalidCastException if the base holds a value of another type;
                // a null base value casts to null without error.
                return (ApproachingPointInfo)base.Value;
            }

            set
            {
                base.Value = value;
            }
        }


        /// <summary>
        /// Gets or sets the value of the <see cref="Name"/> variable.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="State"/> variable.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public string State
        {
            get;
            set;
        }

    #endregion
    }
    #endregion
}
