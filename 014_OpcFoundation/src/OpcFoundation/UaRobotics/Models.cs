#region

using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using NormeTra.UaBase;
using NormeTra.UaServer;
using OpcFoundation.UaDi;

#endregion

namespace OpcFoundation.UaRobotics
{
    #region ObjectType EmergencyStopFunctionModel Class
    #if (!OPCUA_EXCLUDE_EmergencyStopFunctionModel)
    /// <remarks />
    [UaTypeDefinition(NodeId = 17230u, NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
    public class EmergencyStopFunctionModel : BaseObjectModel
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="EmergencyStopFunctionModel"/> class.
        /// </summary>
        public EmergencyStopFunctionModel() : this(null)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="EmergencyStopFunctionModel"/> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public EmergencyStopFunctionModel(EmergencyStopFunctionModel template) : base(template)
        {
            if (template != null)
            {
                Active = template.Active;
                Name = template.Name?.Clone() as string;
            }
        }
        #endregion
        
        #region Public Properties
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
        public bool Active { get; set; }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
        public string Name { get; set; }
        #endregion
    }
    #endif
    #endregion
    
    #region ObjectType LoadModel Class
    #if (!OPCUA_EXCLUDE_LoadModel)
    /// <remarks />
    [UaTypeDefinition(NodeId = 1018u, NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
    public class LoadModel : BaseObjectModel
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="LoadModel"/> class.
        /// </summary>
        public LoadModel() : this(null)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="LoadModel"/> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public LoadModel(LoadModel template) : base(template)
        {
            if (template != null)
            {
                if (template.CenterOfMass != null)
                {
                    CenterOfMass = new ThreeDFrameModel(template.CenterOfMass);
                }
                
                if (template.Inertia != null)
                {
                    Inertia = new ThreeDVectorModel(template.Inertia);
                }
                
                Mass = new AnalogUnitModel<double>(template.Mass);
            }
            else
            {
                Mass = new AnalogUnitModel<double>();
            }
        }
        #endregion
        
        #region Public Properties
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
        public ThreeDFrameModel CenterOfMass { get; set; }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
        public ThreeDVectorModel Inertia { get; set; }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
        public AnalogUnitModel<double> Mass { get; set; }
        #endregion
    }
    #endif
    #endregion
    
    #region ObjectType ProtectiveStopFunctionModel Class
    #if (!OPCUA_EXCLUDE_ProtectiveStopFunctionModel)
    /// <remarks />
    [UaTypeDefinition(NodeId = 17233u, NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
    public class ProtectiveStopFunctionModel : BaseObjectModel
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ProtectiveStopFunctionModel"/> class.
        /// </summary>
        public ProtectiveStopFunctionModel() : this(null)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ProtectiveStopFunctionModel"/> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public ProtectiveStopFunctionModel(ProtectiveStopFunctionModel template) : base(template)
        {
            if (template != null)
            {
                Active = template.Active;
                Enabled = template.Enabled;
                Name = template.Name?.Clone() as string;
            }
        }
        #endregion
        
        #region Public Properties
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
        public bool Active { get; set; }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
        public bool Enabled { get; set; }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
        public string Name { get; set; }
        #endregion
    }
    #endif
    #endregion
    
    #region ObjectType AxisModel Class
    #if (!OPCUA_EXCLUDE_AxisModel)
    /// <remarks />
    [UaTypeDefinition(NodeId = 16601u, NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
    public class AxisModel : ComponentModel
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="AxisModel"/> class.
        /// </summary>
        public AxisModel() : this(null)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="AxisModel"/> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public AxisModel(AxisModel template) : base(template)
        {
            if (template != null)
            {
                if (template.AdditionalLoad != null)
                {
                    AdditionalLoad = new LoadModel(template.AdditionalLoad);
                }
                
                MotionProfile = template.MotionProfile;
                ParameterSet = new BaseObjectModel(template.ParameterSet);
            }
            else
            {
                ParameterSet = new BaseObjectModel();
            }
        }
        #endregion
        
        #region Public Properties
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
        public LoadModel AdditionalLoad { get; set; }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
        public AxisMotionProfileEnumeration MotionProfile { get; set; }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/DI/")]
#if !(CLASSIC)
        new public BaseObjectModel ParameterSet
#else
        public BaseObjectModel ParameterSet
#endif
        {
            get
            {
                return base.ParameterSet;
            }
            
            set
            {
                base.ParameterSet = value;
            }
        }
        #endregion
    }
    #endif
    #endregion
    
    #region ObjectType ControllerModel Class
    #if (!OPCUA_EXCLUDE_ControllerModel)
    /// <remarks />
    [UaTypeDefinition(NodeId = 1003u, NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
    public class ControllerModel : ComponentModel
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ControllerModel"/> class.
        /// </summary>
        public ControllerModel() : this(null)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ControllerModel"/> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public ControllerModel(ControllerModel template) : base(template)
        {
            if (template != null)
            {
                if (template.Components != null)
                {
                    Components = new FolderModel(template.Components);
                }
                
                CurrentUser = new UserModel(template.CurrentUser);
                Manufacturer = template.Manufacturer?.Clone() as LocalizedText;
                Model = template.Model?.Clone() as LocalizedText;
                
                if (template.ParameterSet != null)
                {
                    ParameterSet = new BaseObjectModel(template.ParameterSet);
                }
                
                ProductCode = template.ProductCode?.Clone() as string;
                SerialNumber = template.SerialNumber?.Clone() as string;
                Software = new FolderModel(template.Software);
                TaskControls = new FolderModel(template.TaskControls);
            }
            else
            {
                CurrentUser = new UserModel();
                Software = new FolderModel();
                TaskControls = new FolderModel();
            }
        }
        #endregion
        
        #region Public Properties
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
        public FolderModel Components { get; set; }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
        public UserModel CurrentUser { get; set; }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/DI/")]
#if !(CLASSIC)
        new public LocalizedText Manufacturer
#else
        public LocalizedText Manufacturer
#endif
        {
            get
            {
                return base.Manufacturer;
            }
            
            set
            {
                base.Manufacturer = value;
            }
        }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/DI/")]
#if !(CLASSIC)
        new public LocalizedText Model
#else
        public LocalizedText Model
#endif
        {
            get
            {
                return base.Model;
            }
            
            set
            {
                base.Model = value;
            }
        }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/DI/")]
#if !(CLASSIC)
        new public BaseObjectModel ParameterSet
#else
        public BaseObjectModel ParameterSet
#endif
        {
            get
            {
                return base.ParameterSet;
            }
            
            set
            {
                base.ParameterSet = value;
            }
        }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/DI/")]
#if !(CLASSIC)
        new public string ProductCode
#else
        public string ProductCode
#endif
        {
            get
            {
                return base.ProductCode;
            }
            
            set
            {
                base.ProductCode = value;
            }
        }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/DI/")]
#if !(CLASSIC)
        new public string SerialNumber
#else
        public string SerialNumber
#endif
        {
            get
            {
                return base.SerialNumber;
            }
            
            set
            {
                base.SerialNumber = value;
            }
        }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
        public FolderModel Software { get; set; }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
        public FolderModel TaskControls { get; set; }
        #endregion
    }
    #endif
    #endregion
    
    #region ObjectType AuxiliaryComponentModel Class
    #if (!OPCUA_EXCLUDE_AuxiliaryComponentModel)
    /// <remarks />
    [UaTypeDefinition(NodeId = 17725u, NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
    public class AuxiliaryComponentModel : DeviceModel
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="AuxiliaryComponentModel"/> class.
        /// </summary>
        public AuxiliaryComponentModel() : this(null)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="AuxiliaryComponentModel"/> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public AuxiliaryComponentModel(AuxiliaryComponentModel template) : base(template)
        {
            if (template != null)
            {
                ProductCode = template.ProductCode?.Clone() as string;
            }
        }
        #endregion
        
        #region Public Properties
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/DI/")]
#if !(CLASSIC)
        new public string ProductCode
#else
        public string ProductCode
#endif
        {
            get
            {
                return base.ProductCode;
            }
            
            set
            {
                base.ProductCode = value;
            }
        }
        #endregion
    }
    #endif
    #endregion
    
    #region ObjectType DriveModel Class
    #if (!OPCUA_EXCLUDE_DriveModel)
    /// <remarks />
    [UaTypeDefinition(NodeId = 17793u, NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
    public class DriveModel : DeviceModel
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="DriveModel"/> class.
        /// </summary>
        public DriveModel() : this(null)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="DriveModel"/> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public DriveModel(DriveModel template) : base(template)
        {
            if (template != null)
            {
                ProductCode = template.ProductCode?.Clone() as string;
            }
        }
        #endregion
        
        #region Public Properties
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/DI/")]
#if !(CLASSIC)
        new public string ProductCode
#else
        public string ProductCode
#endif
        {
            get
            {
                return base.ProductCode;
            }
            
            set
            {
                base.ProductCode = value;
            }
        }
        #endregion
    }
    #endif
    #endregion
    
    #region ObjectType GearModel Class
    #if (!OPCUA_EXCLUDE_GearModel)
    /// <remarks />
    [UaTypeDefinition(NodeId = 1022u, NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
    public class GearModel : ComponentModel
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="GearModel"/> class.
        /// </summary>
        public GearModel() : this(null)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="GearModel"/> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public GearModel(GearModel template) : base(template)
        {
            if (template != null)
            {
                GearRatio = new RationalNumberModel(template.GearRatio);
                Manufacturer = template.Manufacturer?.Clone() as LocalizedText;
                Model = template.Model?.Clone() as LocalizedText;
                
                if (template.Pitch.HasValue)
                {
                    Pitch = template.Pitch;
                }
                
                ProductCode = template.ProductCode?.Clone() as string;
                SerialNumber = template.SerialNumber?.Clone() as string;
            }
            else
            {
                GearRatio = new RationalNumberModel();
            }
        }
        #endregion
        
        #region Public Properties
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
        public RationalNumberModel GearRatio { get; set; }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/DI/")]
#if !(CLASSIC)
        new public LocalizedText Manufacturer
#else
        public LocalizedText Manufacturer
#endif
        {
            get
            {
                return base.Manufacturer;
            }
            
            set
            {
                base.Manufacturer = value;
            }
        }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/DI/")]
#if !(CLASSIC)
        new public LocalizedText Model
#else
        public LocalizedText Model
#endif
        {
            get
            {
                return base.Model;
            }
            
            set
            {
                base.Model = value;
            }
        }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
        public double? Pitch { get; set; }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/DI/")]
#if !(CLASSIC)
        new public string ProductCode
#else
        public string ProductCode
#endif
        {
            get
            {
                return base.ProductCode;
            }
            
            set
            {
                base.ProductCode = value;
            }
        }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/DI/")]
#if !(CLASSIC)
        new public string SerialNumber
#else
        public string SerialNumber
#endif
        {
            get
            {
                return base.SerialNumber;
            }
            
            set
            {
                base.SerialNumber = value;
            }
        }
        #endregion
    }
    #endif
    #endregion
    
    #region ObjectType MotionDeviceSystemModel Class
    #if (!OPCUA_EXCLUDE_MotionDeviceSystemModel)
    /// <remarks />
    [UaTypeDefinition(NodeId = 1002u, NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
    public class MotionDeviceSystemModel : ComponentModel
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="MotionDeviceSystemModel"/> class.
        /// </summary>
        public MotionDeviceSystemModel() : this(null)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MotionDeviceSystemModel"/> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public MotionDeviceSystemModel(MotionDeviceSystemModel template) : base(template)
        {
            if (template != null)
            {
                Controllers = new FolderModel(template.Controllers);
                MotionDevices = new FolderModel(template.MotionDevices);
                SafetyStates = new FolderModel(template.SafetyStates);
            }
            else
            {
                Controllers = new FolderModel();
                MotionDevices = new FolderModel();
                SafetyStates = new FolderModel();
            }
        }
        #endregion
        
        #region Public Properties
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
        public FolderModel Controllers { get; set; }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
        public FolderModel MotionDevices { get; set; }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
        public FolderModel SafetyStates { get; set; }
        #endregion
    }
    #endif
    #endregion
    
    #region ObjectType MotionDeviceModel Class
    #if (!OPCUA_EXCLUDE_MotionDeviceModel)
    /// <remarks />
    [UaTypeDefinition(NodeId = 1004u, NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
    public class MotionDeviceModel : ComponentModel
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="MotionDeviceModel"/> class.
        /// </summary>
        public MotionDeviceModel() : this(null)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MotionDeviceModel"/> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public MotionDeviceModel(MotionDeviceModel template) : base(template)
        {
            if (template != null)
            {
                if (template.AdditionalComponents != null)
                {
                    AdditionalComponents = new FolderModel(template.AdditionalComponents);
                }
                
                Axes = new FolderModel(template.Axes);
                
                if (template.FlangeLoad != null)
                {
                    FlangeLoad = new LoadModel(template.FlangeLoad);
                }
                
                Manufacturer = template.Manufacturer?.Clone() as LocalizedText;
                Model = template.Model?.Clone() as LocalizedText;
                MotionDeviceCategory = template.MotionDeviceCategory;
                ParameterSet = new BaseObjectModel(template.ParameterSet);
                PowerTrains = new FolderModel(template.PowerTrains);
                ProductCode = template.ProductCode?.Clone() as string;
                SerialNumber = template.SerialNumber?.Clone() as string;
            }
            else
            {
                Axes = new FolderModel();
                ParameterSet = new BaseObjectModel();
                PowerTrains = new FolderModel();
            }
        }
        #endregion
        
        #region Public Properties
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
        public FolderModel AdditionalComponents { get; set; }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
        public FolderModel Axes { get; set; }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
        public LoadModel FlangeLoad { get; set; }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/DI/")]
#if !(CLASSIC)
        new public LocalizedText Manufacturer
#else
        public LocalizedText Manufacturer
#endif
        {
            get
            {
                return base.Manufacturer;
            }
            
            set
            {
                base.Manufacturer = value;
            }
        }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/DI/")]
#if !(CLASSIC)
        new public LocalizedText Model
#else
        public LocalizedText Model
#endif
        {
            get
            {
                return base.Model;
            }
            
            set
            {
                base.Model = value;
            }
        }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
        public MotionDeviceCategoryEnumeration MotionDeviceCategory { get; set; }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/DI/")]
#if !(CLASSIC)
        new public BaseObjectModel ParameterSet
#else
        public BaseObjectModel ParameterSet
#endif
        {
            get
            {
                return base.ParameterSet;
            }
            
            set
            {
                base.ParameterSet = value;
            }
        }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
        public FolderModel PowerTrains { get; set; }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/DI/")]
#if !(CLASSIC)
        new public string ProductCode
#else
        public string ProductCode
#endif
        {
            get
            {
                return base.ProductCode;
            }
            
            set
            {
                base.ProductCode = value;
            }
        }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/DI/")]
#if !(CLASSIC)
        new public string SerialNumber
#else
        public string SerialNumber
#endif
        {
            get
            {
                return base.SerialNumber;
            }
            
            set
            {
                base.SerialNumber = value;
            }
        }
        #endregion
    }
    #endif
    #endregion
    
    #region ObjectType MotorModel Class
    #if (!OPCUA_EXCLUDE_MotorModel)
    /// <remarks />
    [UaTypeDefinition(NodeId = 1019u, NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
    public class MotorModel : ComponentModel
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="MotorModel"/> class.
        /// </summary>
        public MotorModel() : this(null)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MotorModel"/> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public MotorModel(MotorModel template) : base(template)
        {
            if (template != null)
            {
                Manufacturer = template.Manufacturer?.Clone() as LocalizedText;
                Model = template.Model?.Clone() as LocalizedText;
                ParameterSet = new BaseObjectModel(template.ParameterSet);
                ProductCode = template.ProductCode?.Clone() as string;
                SerialNumber = template.SerialNumber?.Clone() as string;
            }
            else
            {
                ParameterSet = new BaseObjectModel();
            }
        }
        #endregion
        
        #region Public Properties
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/DI/")]
#if !(CLASSIC)
        new public LocalizedText Manufacturer
#else
        public LocalizedText Manufacturer
#endif
        {
            get
            {
                return base.Manufacturer;
            }
            
            set
            {
                base.Manufacturer = value;
            }
        }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/DI/")]
#if !(CLASSIC)
        new public LocalizedText Model
#else
        public LocalizedText Model
#endif
        {
            get
            {
                return base.Model;
            }
            
            set
            {
                base.Model = value;
            }
        }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/DI/")]
#if !(CLASSIC)
        new public BaseObjectModel ParameterSet
#else
        public BaseObjectModel ParameterSet
#endif
        {
            get
            {
                return base.ParameterSet;
            }
            
            set
            {
                base.ParameterSet = value;
            }
        }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/DI/")]
#if !(CLASSIC)
        new public string ProductCode
#else
        public string ProductCode
#endif
        {
            get
            {
                return base.ProductCode;
            }
            
            set
            {
                base.ProductCode = value;
            }
        }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/DI/")]
#if !(CLASSIC)
        new public string SerialNumber
#else
        public string SerialNumber
#endif
        {
            get
            {
                return base.SerialNumber;
            }
            
            set
            {
                base.SerialNumber = value;
            }
        }
        #endregion
    }
    #endif
    #endregion
    
    #region ObjectType PowerTrainModel Class
    #if (!OPCUA_EXCLUDE_PowerTrainModel)
    /// <remarks />
    [UaTypeDefinition(NodeId = 16794u, NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
    public class PowerTrainModel : ComponentModel
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="PowerTrainModel"/> class.
        /// </summary>
        public PowerTrainModel() : this(null)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PowerTrainModel"/> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public PowerTrainModel(PowerTrainModel template) : base(template)
        {
        }
        #endregion
    }
    #endif
    #endregion
    
    #region ObjectType SafetyStateModel Class
    #if (!OPCUA_EXCLUDE_SafetyStateModel)
    /// <remarks />
    [UaTypeDefinition(NodeId = 1013u, NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
    public class SafetyStateModel : ComponentModel
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="SafetyStateModel"/> class.
        /// </summary>
        public SafetyStateModel() : this(null)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SafetyStateModel"/> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public SafetyStateModel(SafetyStateModel template) : base(template)
        {
            if (template != null)
            {
                if (template.EmergencyStopFunctions != null)
                {
                    EmergencyStopFunctions = new FolderModel(template.EmergencyStopFunctions);
                }
                
                ParameterSet = new BaseObjectModel(template.ParameterSet);
                
                if (template.ProtectiveStopFunctions != null)
                {
                    ProtectiveStopFunctions = new FolderModel(template.ProtectiveStopFunctions);
                }
            }
            else
            {
                ParameterSet = new BaseObjectModel();
            }
        }
        #endregion
        
        #region Public Properties
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
        public FolderModel EmergencyStopFunctions { get; set; }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/DI/")]
#if !(CLASSIC)
        new public BaseObjectModel ParameterSet
#else
        public BaseObjectModel ParameterSet
#endif
        {
            get
            {
                return base.ParameterSet;
            }
            
            set
            {
                base.ParameterSet = value;
            }
        }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
        public FolderModel ProtectiveStopFunctions { get; set; }
        #endregion
    }
    #endif
    #endregion
    
    #region ObjectType TaskControlModel Class
    #if (!OPCUA_EXCLUDE_TaskControlModel)
    /// <remarks />
    [UaTypeDefinition(NodeId = 1011u, NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
    public class TaskControlModel : ComponentModel
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="TaskControlModel"/> class.
        /// </summary>
        public TaskControlModel() : this(null)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="TaskControlModel"/> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public TaskControlModel(TaskControlModel template) : base(template)
        {
            if (template != null)
            {
                ComponentName = template.ComponentName?.Clone() as LocalizedText;
                ParameterSet = new BaseObjectModel(template.ParameterSet);
            }
            else
            {
                ParameterSet = new BaseObjectModel();
            }
        }
        #endregion
        
        #region Public Properties
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/DI/")]
#if !(CLASSIC)
        new public LocalizedText ComponentName
#else
        public LocalizedText ComponentName
#endif
        {
            get
            {
                return base.ComponentName;
            }
            
            set
            {
                base.ComponentName = value;
            }
        }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/DI/")]
#if !(CLASSIC)
        new public BaseObjectModel ParameterSet
#else
        public BaseObjectModel ParameterSet
#endif
        {
            get
            {
                return base.ParameterSet;
            }
            
            set
            {
                base.ParameterSet = value;
            }
        }
        #endregion
    }
    #endif
    #endregion
    
    #region ObjectType UserModel Class
    #if (!OPCUA_EXCLUDE_UserModel)
    /// <remarks />
    [UaTypeDefinition(NodeId = 18175u, NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
    public class UserModel : BaseObjectModel
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="UserModel"/> class.
        /// </summary>
        public UserModel() : this(null)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="UserModel"/> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public UserModel(UserModel template) : base(template)
        {
            if (template != null)
            {
                Level = template.Level?.Clone() as string;
                
                if (template.Name != null)
                {
                    Name = template.Name.Clone() as string;
                }
            }
        }
        #endregion
        
        #region Public Properties
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
        public string Level { get; set; }
        
        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri = "http://opcfoundation.org/UA/Robotics/")]
        public string Name { get; set; }
        #endregion
    }
    #endif
    #endregion
    
    #region DataTypeIdentifiers Class
    /// <summary>
    /// A class that declares constants for all DataTypes in the Server Address Space.
    /// </summary>
    [GeneratedCodeAttribute("UaModeler", "1.6.5")]
    public static class DataTypeIds
    {
        #region Public Constants
        /// <summary>
        /// The identifier for the AxisMotionProfileEnumeration Data Type.
        /// </summary>
        public static readonly ExpandedNodeId AxisMotionProfileEnumeration = new ExpandedNodeId(3008u, "http://opcfoundation.org/UA/Robotics/");
        
        /// <summary>
        /// The identifier for the ExecutionModeEnumeration Data Type.
        /// </summary>
        public static readonly ExpandedNodeId ExecutionModeEnumeration = new ExpandedNodeId(18191u, "http://opcfoundation.org/UA/Robotics/");
        
        /// <summary>
        /// The identifier for the MotionDeviceCategoryEnumeration Data Type.
        /// </summary>
        public static readonly ExpandedNodeId MotionDeviceCategoryEnumeration = new ExpandedNodeId(18193u, "http://opcfoundation.org/UA/Robotics/");
        
        /// <summary>
        /// The identifier for the OperationalModeEnumeration Data Type.
        /// </summary>
        public static readonly ExpandedNodeId OperationalModeEnumeration = new ExpandedNodeId(3006u, "http://opcfoundation.org/UA/Robotics/");
        #endregion
    }
    #endregion
}
