/*
 * Model class for the Machinery item identification type (NodeId 1004) on top of the DI functional
 * group model. It holds nameplate fields as plain auto-properties: strings, LocalizedText values,
 * a nullable date, and a nullable construction month and year. It is the base of the machine and
 * component identification models, whose template constructors run this one first. A template copy
 * takes every field declared here; null template fields leave the target at null, and the
 * parameterless constructor passes null, so nothing is copied.
 */
using System;

using NormeTra.UaBase;
using NormeTra.UaServer;

using OpcFoundation.UaDi;

namespace OpcFoundation.UaMachinery
{
    /// <remarks />
    [UaTypeDefinition(NamespaceUri="http://opcfoundation.org/UA/Machinery/", NodeId=1004)]
    public class MachineryItemIdentificationModel : FunctionalGroupModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the instance.
        /// </summary>
        public MachineryItemIdentificationModel()
        :
            this(null)
        {
        }

        /// <summary>
        /// Initializes the instance using a template.
        /// </summary>
        public MachineryItemIdentificationModel(MachineryItemIdentificationModel template)
        : 
            base(template)
        {
            // A null template skips all copying, so every property keeps its default of null.
            if (template != null)
            {
                if (template.AssetId != null)
                {
                    // String.Clone returns the same instance, so string fields are shared rather
                    // than duplicated; since strings are immutable, later setting the copy's
                    // property only replaces its own reference.
                    this.AssetId = template.AssetId.Clone() as String;
                }

                if (template.ComponentName != null)
                {
                    // LocalizedText is copied through its own Clone, and the as cast yields null
                    // instead of throwing if that returns another type.
                    this.ComponentName = template.ComponentName.Clone() as LocalizedText;
                }

                if (template.DeviceClass != null)
                {
                    this.DeviceClass = template.DeviceClass.Clone() as String;
                }

                if (template.HardwareRevision != null)
                {
                    this.HardwareRevision = template.HardwareRevision.Clone() as String;
                }

                if (template.InitialOperationDate != null)
                {
                    // Nullable value types copy by assignment, so the date, month and year need no
                    // Clone.
                    this.InitialOperationDate = template.InitialOperationDate;
                }

                // The ternary and the guarded form give the same result here, because the property
                // starts null on a new instance either way.
                this.Manufacturer = template.Manufacturer == null ? null : template.Manufacturer.Clone() as LocalizedText;

                if (template.ManufacturerUri != null)
                {
                    this.ManufacturerUri = template.ManufacturerUri.Clone() as String;
                }

                if (template.Model != null)
                {
                    this.Model = template.Model.Clone() as LocalizedText;
                }

                if (template.MonthOfConstruction != null)
                {
                    this.MonthOfConstruction = template.MonthOfConstruction;
                }

                if (template.ProductCode != null)
                {
                    this.ProductCode = template.ProductCode.Clone() as String;
                }

                if (template.ProductInstanceUri != null)
                {
                    // MachineIdentificationModel's redeclared ProductInstanceUri forwards to this
                    // property, so the value copied here is what it reads.
                    this.ProductInstanceUri = template.ProductInstanceUri.Clone() as String;
                }

                this.SerialNumber = template.SerialNumber == null ? null : template.SerialNumber.Clone() as String;

                if (template.SoftwareRevision != null)
                {
                    this.SoftwareRevision = template.SoftwareRevision.Clone() as String;
                }

                if (template.YearOfConstruction != null)
                {
                    this.YearOfConstruction = template.YearOfConstruction;
                }
             }
        }
        #endregion

        #region Public Properties

        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri="http://opcfoundation.org/UA/DI/")]
        public System.String AssetId
        {
            get;
            set;
        }

        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri="http://opcfoundation.org/UA/DI/")]
        public NormeTra.UaBase.LocalizedText ComponentName
        {
            get;
            set;
        }

        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri="http://opcfoundation.org/UA/DI/")]
        public System.String DeviceClass
        {
            get;
            set;
        }

        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri="http://opcfoundation.org/UA/DI/")]
        public System.String HardwareRevision
        {
            get;
            set;
        }

        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri="http://opcfoundation.org/UA/Machinery/")]
        public System.Nullable<DateTime> InitialOperationDate
        {
            // Nullable, so a missing date is null rather than DateTime.MinValue.
            get;
            set;
        }

        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri="http://opcfoundation.org/UA/DI/")]
        public NormeTra.UaBase.LocalizedText Manufacturer
        {
            get;
            set;
        }

        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri="http://opcfoundation.org/UA/DI/")]
        public System.String ManufacturerUri
        {
            get;
            set;
        }

        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri="http://opcfoundation.org/UA/DI/")]
        public NormeTra.UaBase.LocalizedText Model
        {
            get;
            set;
        }

        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri="http://opcfoundation.org/UA/Machinery/")]
        public System.Nullable<System.Byte> MonthOfConstruction
        {
            // A byte, so any value from 0 to 255 fits, and nothing here limits it to months 1 to
            // 12.
            get;
            set;
        }

        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri="http://opcfoundation.org/UA/DI/")]
        public System.String ProductCode
        {
            get;
            set;
        }

        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri="http://opcfoundation.org/UA/DI/")]
        public System.String ProductInstanceUri
        {
            get;
            set;
        }

        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri="http://opcfoundation.org/UA/DI/")]
        public System.String SerialNumber
        {
            get;
            set;
        }

        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri="http://opcfoundation.org/UA/DI/")]
        public System.String SoftwareRevision
        {
            get;
            set;
        }

        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri="http://opcfoundation.org/UA/Machinery/")]
        public System.Nullable<System.UInt16> YearOfConstruction
        {
            // UInt16 holds 0 to 65535, and no range check is applied when it is set or copied.
            get;
            set;
        }
        #endregion
    }
}
