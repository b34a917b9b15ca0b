/*
 * Model class for the Machinery item vendor nameplate type (NodeId 1003) on top of the DI vendor
 * nameplate model. It adds the initial operation date and the construction month and year as
 * nullable values. It redeclares Manufacturer and SerialNumber with new and forwards them to the
 * base properties, so reads through either type see one value. The template constructor passes the
 * template to the base constructor first, then copies each member declared or redeclared here; the
 * machine vendor nameplate model chains into it the same way.
 */
using System;

using NormeTra.UaBase;
using NormeTra.UaServer;

using OpcFoundation.UaDi;

namespace OpcFoundation.UaMachinery
{
    /// <remarks />
    [UaTypeDefinition(NamespaceUri="http://opcfoundation.org/UA/Machinery/", NodeId=1003)]
    public class IMachineryItemVendorNameplateModel : IVendorNameplateModel
    {
        #region Constructors
        /// <summary>
        /// Initializes the instance.
        /// </summary>
        public IMachineryItemVendorNameplateModel()
        :
            this(null)
        {
        }

        /// <summary>
        /// Initializes the instance using a template.
        /// </summary>
        public IMachineryItemVendorNameplateModel(IMachineryItemVendorNameplateModel template)
        : 
            base(template)
        {
            if (template != null)
            {
                // A nullable DateTime is a value type, so assignment copies the date; when the
                // template has none, the property stays null.
                if (template.InitialOperationDate != null)
                {
                    this.InitialOperationDate = template.InitialOperationDate;
                }

                // The as cast gives null rather than an error if Clone returns something other
                // than LocalizedText. A null template value is written as null.
                this.Manufacturer = template.Manufacturer == null ? null : template.Manufacturer.Clone() as LocalizedText;

                // MonthOfConstruction is a byte with no range check here, so a value such as 0 or
                // 13 is copied unchanged.
                if (template.MonthOfConstruction != null)
                {
                    this.MonthOfConstruction = template.MonthOfConstruction;
                }

                this.SerialNumber = template.SerialNumber == null ? null : template.SerialNumber.Clone() as String;

                if (template.YearOfConstruction != null)
                {
                    this.YearOfConstruction = template.YearOfConstruction;
                }
             }
        }
        #endregion

        #region Public Properties

        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri="http://opcfoundation.org/UA/Machinery/")]
        public System.Nullable<DateTime> InitialOperationDate
        {
            get;
            set;
        }

        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri="http://opcfoundation.org/UA/DI/")]
        public new NormeTra.UaBase.LocalizedText Manufacturer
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
        [UaInstanceDeclarationAttribute(NamespaceUri="http://opcfoundation.org/UA/Machinery/")]
        public System.Nullable<System.Byte> MonthOfConstruction
        {
            get;
            set;
        }

        /// <remarks />
        [UaInstanceDeclarationAttribute(NamespaceUri="http://opcfoundation.org/UA/DI/")]
        public new System.String SerialNumber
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
        [UaInstanceDeclarationAttribute(NamespaceUri="http://opcfoundation.org/UA/Machinery/")]
        public System.Nullable<System.UInt16> YearOfConstruction
        {
            get;
            set;
        }
        #endregion
    }
}
