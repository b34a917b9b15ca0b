/*
 * Reads a license from XML into ApplicationLicense and exposes its fields for display. Deserialize
 * fills the nested XmlData from a stream and then calls updateFeatures. That call turns enabled
 * Feature entries with known names into derived flags, an expiry date and product URIs. These
 * derived values are not stored in the XML, so a license is only complete after the call.
 * GetStatusString and ToString build text from the same read-through properties. EncryptedLicense
 * is a separate XML container, and ApplicationLicenseException carries a product name and vendor
 * taken from a LicensedProduct.
 */
namespace NormeTra.UaBase {
using System;
using System.Text;
using System.Xml.Serialization;
using System.Xml;

using System.IO;


/// <summary>
/// Wraps one XmlData instance, and every public property reads through to it. A license made with
/// the parameterless constructor therefore has null strings, false flags and an ExpiryDate of
/// DateTime.MinValue until Deserialize replaces the data.
/// </summary>
public sealed class ApplicationLicense : object, IFormattable
{
	#region Public Members

	public String ProductId { get { return m_data.ProductId ; } }

	public String Guid { get { return m_data.Guid ; } set { m_data.Guid = value ; } }

	public String OwnerName { get { return m_data.OwnerName ; } }

	public String OwnerCompanyName { get { return m_data.OwnerCompanyName ; } }

	public String AdditionalData { get { return m_data.AdditionalData ; } }

	public Feature[] Features { get { return m_data.Features ; } }

	public Boolean ClientSDK { get { return m_data.ClientSDK ; } }

	public Boolean ServerSDK { get { return m_data.ServerSDK ; } }

	public Boolean IsTrial { get { return m_data.IsTrial ; } }

	public DateTime ExpiryDate { get { return m_data.ExpiryDate ; } }

	public String ProductUriClient { get { return m_data.ProductUriClient ; } }

	public String ProductUriServer { get { return m_data.ProductUriServer ; } }

	/// <summary>
	/// Builds a one-line summary from the properties. It starts with a marker and the product id.
	/// Each enabled SDK and each non-empty owner or URI field follows, each with a " - " separator.
	/// The expiry date comes last if one is set. For example, a non-trial license with product id P
	/// and only ClientSDK enabled gives ***VALID***P, then " - ", then " ClientSDK enabled - ".
	/// </summary>
	public string GetStatusString()
	{
		StringBuilder sb = new StringBuilder() ;

		// An enabled IsTrial feature and an expiry date already before UTC now both give the trial
		// marker. MinValue is excluded, so a license with no expiry date never counts as expired.
		if (IsTrial || ((ExpiryDate != DateTime.MinValue) && (ExpiryDate < DateTime.UtcNow)))
		{
			sb.Append("***TRIAL***") ;
		}
		else
		{
			sb.Append("***VALID***") ;
		}
		sb.Append(ProductId) ;

		sb.Append(" - ") ;

		if (ClientSDK)
		{
			sb.Append(" ClientSDK enabled") ;
			sb.Append(" - ") ;
		}

		if (ServerSDK)
		{
			sb.Append(" ServerSDK enabled") ;
			sb.Append(" - ") ;
		}

		if (!string.IsNullOrEmpty(OwnerName))
		{
			sb.Append(OwnerName) ;
			sb.Append(" - ") ;
		}

		if (!string.IsNullOrEmpty(OwnerCompanyName))
		{
			sb.Append(OwnerCompanyName) ;
			sb.Append(" - ") ;
		}

		if (!string.IsNullOrEmpty(ProductUriClient))
		{
			sb.Append(" ProductUriClient=") ;
			sb.Append(ProductUriClient) ;
			sb.Append(" - ") ;
		}

		if (!string.IsNullOrEmpty(ProductUriServer))
		{
			sb.Append(" ProductUriServer=") ;
			sb.Append(ProductUriServer) ;
			sb.Append(" - ") ;
		}

		if (ExpiryDate != DateTime.MinValue)
		{
			sb.Append(" EXPIRY=") ;
			sb.Append(ExpiryDate.ToString("yyyy-MM-dd")) ;
		}
		
		return sb.ToString() ;
	}

	public override string ToString() { return ToString(null, null) ; }

	/// <summary>
	/// Only a null or empty format is accepted, and the provider is ignored. For ProductId P,
	/// OwnerCompanyName C and Guid G the result is {Product=P|Owner=C|Guid=G}. Null values print as
	/// nothing.
	/// </summary>
	public string ToString(string format, IFormatProvider formatProvider)
	{
		if (!string.IsNullOrEmpty(format))
		{
			throw new FormatException("The format string is not supported. '" + format + "'") ;
		}

		StringBuilder sb = new StringBuilder() ;

		sb.Append("{Product=") ;
		sb.Append(ProductId) ;
		sb.Append("|Owner=") ;
		sb.Append(OwnerCompanyName) ;
		sb.Append("|Guid=") ;
		sb.Append(Guid) ;
		sb.Append("}") ;

		return sb.ToString() ;
	}

	#endregion Public Members

	#region Constructors
	public ApplicationLicense() { }
	#region Serialization/Deserialization methods

	internal void Serialize(Stream ostrm)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(XmlData)) ;
		serializer.Serialize(ostrm, m_data) ;
	}

	/// <summary>
	/// updateFeatures must run after deserializing, because XmlSerializer writes and reads only the
	/// settable elements; the get-only derived values exist only after this step. Malformed XML
	/// makes the serializer throw, and an expiry value in the wrong format throws from
	/// updateFeatures, both out of this method.
	/// </summary>
	public static ApplicationLicense Deserialize(Stream istrm)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(XmlData)) ;

		ApplicationLicense license = new ApplicationLicense() ;

		license.m_data = (ApplicationLicense.XmlData) serializer.Deserialize(istrm) ;

		license.m_data.updateFeatures() ;
		return license ;
	}
	#endregion

	#endregion Constructors

	#region private members

	private ApplicationLicense.XmlData m_data = new ApplicationLicense.XmlData() ;
	#endregion private members

	#region XmlData

	[XmlRoot(Namespace = "http://www.normetra.com/licensing/", ElementName = "ApplicationLicense")]
	public class XmlData
	{
		#region serializable elements

		[XmlElement(ElementName = "ProductId")]
		public String ProductId { get; set; }

		[XmlElement(ElementName = "Guid")]
		public string Guid { get; set; }

		[XmlElement(ElementName = "OwnerName")]
		public String OwnerName { get; set; }

		[XmlElement(ElementName = "OwnerCompanyName")]
		public String OwnerCompanyName { get; set; }

		[XmlElement(ElementName = "AdditionalData")]
		public String AdditionalData { get; set; }

		[XmlElement(ElementName = "Feature")]
		public ApplicationLicense.Feature[] Features { get; set; }

		#endregion

		#region updateFeatures

		/// <summary>
		/// Scans Features in document order. Each enabled entry with a known name is copied into
		/// the derived fields; unknown names and disabled entries are skipped. The flags can only
		/// be switched on, so a later disabled duplicate cannot clear an earlier enabled one. For
		/// ExpiryDate and the two URIs, the last enabled entry wins.
		/// </summary>
		public void updateFeatures()
		{
			foreach (Feature feat in this.Features)
			{
				switch (feat.name)
				{
					case "ClientSDK" :
						if (feat.isEnabled)
							m_ClientSDK = true ;
						break ;

					case "ServerSDK" :
						if (feat.isEnabled)
							m_ServerSDK = true ;
						break ;

					case "IsTrial" :
						if (feat.isEnabled)
							m_IsTrial = true ;
						break ;

					case "ExpiryDate" :
						// The value must match this exact pattern under the invariant culture:
						// dots between the date parts, a literal T and a trailing Z. Any other
						// text makes ParseExact throw a FormatException.
						if (feat.isEnabled)
							m_ExpiryDate = DateTime.ParseExact(feat.value, "yyyy.MM.ddTHH:mm:ssZ", System.Globalization.CultureInfo.InvariantCulture) ;
						break ;

					case "ProductUriClient" :
						if (feat.isEnabled)
							m_ProductUriClient = feat.value ;
						break ;

					case "ProductUriServer" :
						if (feat.isEnabled)
							m_ProductUriServer = feat.value ;
						break ;
				}
			}
		}
		#endregion

		#region derived elements

		public Boolean ClientSDK
		{
			get
			{
				return m_ClientSDK ;
			}
		}

		public Boolean ServerSDK
		{
			get
			{
				return m_ServerSDK ;
			}
		}

		public Boolean IsTrial
		{
			get
			{
				return m_IsTrial ;
			}
		}

		public DateTime ExpiryDate
		{
			get
			{
				return m_ExpiryDate ;
			}
		}

		public string ProductUriClient
		{
			get
			{
				return m_ProductUriClient ;
			}
		}

		public string ProductUriServer
		{
			get
			{
				return m_ProductUriServer ;
			}
		}

		#endregion

		#region private members

		private Boolean m_ClientSDK ;
		private Boolean m_ServerSDK ;
		private Boolean m_IsTrial ;
		private DateTime m_ExpiryDate = DateTime.MinValue ;
		private string m_ProductUriClient ;
		private string m_ProductUriServer ;
		#endregion private members
	}
	#endregion

	#region Feature

	/// <summary>
	/// Holds one licensed feature as XML attributes. updateFeatures reads only name, isEnabled and
	/// value; the other attributes are read and written without being interpreted.
	/// </summary>
	[XmlRoot(Namespace = "http://www.normetra.com/licensing/", ElementName = "Feature")]
	public class Feature
	{
		#region serializable attributes

		[XmlAttribute(AttributeName = "name")]
		public string name { get; set; }

		[XmlAttribute(AttributeName = "description")]
		public string description { get; set; }

		[XmlAttribute(AttributeName = "isEnabled")]
		public Boolean isEnabled { get; set; }

		[XmlAttribute(AttributeName = "isIdentifier")]
		public Boolean isIdentifier { get; set; }

		[XmlAttribute(AttributeName = "price")]
		public string price { get; set; }

		[XmlAttribute(AttributeName = "maintenancePrice")]
		public string maintenancePrice { get; set; }

		[XmlAttribute(AttributeName = "value")]
		public string value { get; set; }

		#endregion
	}
	#endregion
}

/// <summary>
/// Holds an encrypted license.
/// </summary>

[XmlRoot(Namespace = "http://www.normetra.com/licensing/", ElementName = "EncryptedLicense")]
public sealed class EncryptedLicense
{
	/// <summary>
	/// The product id.
	/// </summary>

	[XmlElement()]
	public string ProductId { get; set; }

	/// <summary>
	/// GUID that serves as key for the decryption.
	/// </summary>

	[XmlElement()]
	public string ProductKey { get; set; }

	/// <summary>
	/// The encrypted data.
	/// </summary>

	[XmlElement()]
	public string EncryptedData { get; set; }
}

/// <summary>
/// An exception associated with an invalid license.
/// </summary>

[System.Serializable()]
[XmlRoot(Namespace = "http://www.normetra.com/licensing/")]
public class ApplicationLicenseException : ApplicationException
{
	public ApplicationLicenseException(
		string message)
: this(null, message)
	{
	}

	/// <summary>
	/// Copies the product id and vendor name when a product is given. These constructors are the
	/// only places the two properties are set, so a null product leaves both null.
	/// </summary>
	public ApplicationLicenseException(
		LicensedProduct product,
		string message)
: base(message)
	{
		if (product != null)
		{
			this.ProductName = product.ProductId;
			this.ProductVendorName = product.ProductVendorName;
		}
	}

	public ApplicationLicenseException(
		LicensedProduct product,
		string message,
		Exception innerException)
: base(message, innerException)
	{
		if (product != null)
		{
			this.ProductName = product.ProductId;
			this.ProductVendorName = product.ProductVendorName;
		}
	}

	public string ProductName { get; private set; }
	public string ProductVendorName { get; private set; }
}

} // NormeTra.UaBase
