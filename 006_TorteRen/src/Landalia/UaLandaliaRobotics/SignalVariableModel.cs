using System.Xml.Serialization;
using NormeTra.UaBase;
using NormeTra.UaServer;
using Landalia.OpcUaModel;

namespace Landalia.UaLandaliaRobotics
{
    #region SignalVariableModel Class


    /// <summary>
    /// A class that represents the SignalVariableType VariableType.
    /// </summary>
    [UaTypeDefinition(NodeId = 16524, NamespaceUri = "http://landalia.com/UA/Robotics/")]
    public class SignalVariableModel : BaseDataVariableModel
    {
    #region Constructors
    
        /// <summary>
        /// Initializes a new instance of the <see cref="SignalVariableModel"/> class.
        /// </summary>
        public SignalVariableModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SignalVariableModel"/> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public SignalVariableModel(SignalVariableModel template) : base(template)
        {
            // Only a non-null template copies values; otherwise IsInput is false and StartIndex is
            // zero.
            if (template != null)
            {
                IsInput = template.IsInput;
                StartIndex = template.StartIndex;
            }
        }

        #endregion
    
    #region Public Properties


        /// <summary>
        /// Gets or sets the value of the <see cref="IsInput"/> variable.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public bool IsInput
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="StartIndex"/> variable.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public ushort StartIndex
        {
            get;
            set;
        }

    #endregion
    }
    #endregion

    #region SignalVariableModel<T> Class

    /// <summary>
    /// A strongly typed type class that represents the SignalVariableType VariableType.
    /// </summary>
    public class SignalVariableModel<T> : SignalVariableModel
    {
    #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SignalVariableModel{T}"/> class.
        /// </summary>
        public SignalVariableModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SignalVariableModel{T}"/> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public SignalVariableModel(SignalVariableModel<T> template) : base(template)
        {
            if (template != null)
            {
                // This goes through the typed setter; for a reference type T the copy shares the
                // same object as the template.
                Value = template.Value;
            }
        }

        #endregion
    
    #region Public Properties


        /// <summary>
        /// Gets or sets the value of the <see cref="Value"/> variable.
        /// </summary>
        [UaInstanceDeclaration(IsValue = true, NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public new T Value
        {
            get
            {
                // A null base value yields default(T), for example zero for int, instead of
                // throwing on unboxing; a non-null value of another type still throws.
                return base.Value == null ? default(T) : (T)base.Value;
            }

            set
            {
                base.Value = value;
            }
        }

    #endregion
    }
    #endregion

    #region SignalAnalogVariableModel Class


    /// <summary>
    /// A class that represents the SignalAnalogVariableType VariableType.
    /// </summary>
    [UaTypeDefinition(NodeId = 16534, NamespaceUri = "http://landalia.com/UA/Robotics/")]
    public class SignalAnalogVariableModel : SignalVariableModel
    {
    #region Constructors
    
        /// <summary>
        /// Initializes a new instance of the <see cref="SignalAnalogVariableModel"/> class.
        /// </summary>
        public SignalAnalogVariableModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SignalAnalogVariableModel"/> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public SignalAnalogVariableModel(SignalAnalogVariableModel template) : base(template)
        {
        }

        #endregion
    
    #region Public Properties


        /// <summary>
        /// Gets or sets the value of the <see cref="Value"/> variable.
        /// </summary>
        [UaInstanceDeclaration(IsValue = true, NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public new float Value
        {
            get
            {
                // A null base value reads as zero; a stored boxed value of another numeric type,
                // such as a double, throws instead of converting.
                return base.Value == null ? 0F : (float)base.Value;
            }

            set
            {
                // The float is boxed as float, so reading it back with the getter cast succeeds.
                base.Value = value;
            }
        }

    #endregion
    }
    #endregion

    #region SignalBinaryVariableModel Class


    /// <summary>
    /// A class that represents the SignalBinaryVariableType VariableType.
    /// </summary>
    [UaTypeDefinition(NodeId = 16531, NamespaceUri = "http://landalia.com/UA/Robotics/")]
    public class SignalBinaryVariableModel : SignalVariableModel
    {
    #region Constructors
    
        /// <summary>
        /// Initializes a new instance of the <see cref="SignalBinaryVariableModel"/> class.
        /// </summary>
        public SignalBinaryVariableModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SignalBinaryVariableModel"/> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public SignalBinaryVariableModel(SignalBinaryVariableModel template) : base(template)
        {
        }

        #endregion
    
    #region Public Properties


        /// <summary>
        /// Gets or sets the value of the <see cref="Value"/> variable.
        /// </summary>
        [UaInstanceDeclaration(IsValue = true, NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public new bool Value
        {
            get
            {
                // A null base value reads as false; any stored value that is not a boxed bool
                // throws.
                return base.Value == null ? false : (bool)base.Value;
            }

            set
            {
                base.Value = value;
            }
        }

    #endregion
    }
    #endregion

    #region SignalDigitalVariableModel Class


    /// <summary>
    /// A class that represents the SignalDigitalVariableType VariableType.
    /// </summary>
    [UaTypeDefinition(NodeId = 16527, NamespaceUri = "http://landalia.com/UA/Robotics/")]
    public class SignalDigitalVariableModel : SignalVariableModel
    {
    #region Constructors
    
        /// <summary>
        /// Initializes a new instance of the <see cref="SignalDigitalVariableModel"/> class.
        /// </summary>
        public SignalDigitalVariableModel() : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SignalDigitalVariableModel"/> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public SignalDigitalVariableModel(SignalDigitalVariableModel template) : base(template)
        {
            // Length is copied only from a non-null template; otherwise it stays zero. The signal
            // value itself is not copied here.
            if (template != null)
            {
                Length = template.Length;
            }
        }

        #endregion
    
    #region Public Properties


        /// <summary>
        /// Gets or sets the value of the <see cref="Value"/> variable.
        /// </summary>
        [UaInstanceDeclaration(IsValue = true, NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public new int Value
        {
            get
            {
                // A null base value reads as zero; a stored value boxed as another integer type,
                // such as a short, throws instead of converting.
                return base.Value == null ? 0 : (int)base.Value;
            }

            set
            {
                base.Value = value;
            }
        }


        /// <summary>
        /// Gets or sets the value of the <see cref="Length"/> variable.
        /// </summary>
        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Robotics/")]
        public ushort Length
        {
            get;
            set;
        }

    #endregion
    }
    #endregion
}
