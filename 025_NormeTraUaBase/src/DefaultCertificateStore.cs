using NormeTra.UaBase;
using System;
using System.ServiceModel;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;

namespace NormeTra.UaBase
{
	/// <summary>
	/// Defines methods used for storing and accessing certificates.
	/// </summary>
	/// <threadsafety static="false" instance="false"/>
	public class DefaultCertificateStore : ICertificateStore, IEnumerable<ICertificate>, IDisposable
	{
		/// <summary>
		/// An overrideable version by a derived class of the Dispose method.
		/// </summary>
		/// <param name="disposing">If disposing, clean the object</param>
		protected virtual void Dispose(bool disposing) {
			if (!m_disposed) {
				m_disposed = true;
			}
		} private bool m_disposed;

		/// <summary>
		/// Releases all resources associated with this instance.
		/// </summary>
		public void Dispose() { Dispose(true); }

		/// <summary>
		/// Gets the security provider associated with the certificate store.
		/// </summary>
		public ISecurityProvider SecurityProvider { get; private set; }

		/// <summary>
		/// Gets the settings used to configure the certificate store.
		/// </summary>
		public CertificateStoreSettings Settings { get; private set; }

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="provider">The provider that owns the store.</param>
		/// <param name="settings">The settings.</param>
		public DefaultCertificateStore(ISecurityProvider provider, CertificateStoreSettings settings)
		{
			if (provider == null)
			{
				throw new ArgumentNullException(nameof(provider));
			}

			if (settings == null)
			{
				throw new ArgumentNullException(nameof(settings));
			}

			SecurityProvider = provider;
			Settings = settings;

			if (String.IsNullOrEmpty(settings.StorePath))
			{
				throw new ArgumentException("A non-null StorePath must be specified", nameof(settings));
			}
		}

		#region ICertificateStore Members

		/// <summary>
		/// Gets the type of the certificate store.
		/// </summary>
		/// <value>
		/// The type of the store.
		/// </value>
		public string StoreType
		{
			get { return "InMemory"; }
		}

		/// <summary>
		/// Gets the store location.
		/// </summary>
		/// <value>
		/// The store path.
		/// </value>
		public string StorePath
		{
			get { return Settings.StorePath; }
		}

		/// <summary>
		/// Gets the certificate validation options.
		/// </summary>
		/// <value>
		/// The validation options.
		/// </value>
		public CertificateValidationOptions ValidationOptions
		{
			get { return Settings.ValidationOptions; }
		}

		/// <summary>
		/// Finds the certifcate with the specified thumbprint.
		/// </summary>
		/// <param name="thumbprint">The thumbprint.</param>
		/// <param name="needPrivateKey">if set to <c>true</c> the private key is required.</param>
		/// <returns>Returns the certificate. Return null if the certificate does not exist.</returns>
		public ICertificate Find(string thumbprint, bool needPrivateKey = false)
		{
			return Find(null, thumbprint, needPrivateKey);
		}

		/// <summary>
		/// Finds the specified subject name.
		/// </summary>
		/// <param name="subjectName">The subject name. If null then the thumbprint must be specified.</param>
		/// <param name="thumbprint">The thumbprint. If null then the subjectName must be specified.</param>
		/// <param name="needPrivateKey">if set to <c>true</c> the private key is required.</param>
		/// <param name="privateKeyPassword">The private key password.</param>
		/// <returns>
		/// Returns the certificate. Return null if the certificate does not exist.
		/// </returns>
		public ICertificate Find(string subjectName, string thumbprint, bool needPrivateKey = false, string privateKeyPassword = null)
		{
			lock (m_lock)
			{
				ICertificate certificate = null;

				// find by thumbprint.
				if (thumbprint != null)
				{
					thumbprint = thumbprint.ToUpper();

					if (!m_certificates.TryGetValue(thumbprint, out certificate))
					{
						return null;
					}

					// check subject name if specified.
					if (subjectName != null)
					{
						if (!SecurityUtils.CompareDistinguishedName(certificate.SubjectName, subjectName))
						{
							return null;
						}
					}
				}

				// find by subject name.
				else
				{
					foreach (var entry in m_certificates)
					{
						if (SecurityUtils.CompareDistinguishedName(entry.Value.SubjectName, subjectName))
						{
							// check for private key.
							if (needPrivateKey && !entry.Value.HasPrivateKey)
							{
								continue;
							}

							certificate = entry.Value;
							break;
						}
					}
				}

				// check if a certificate was found.
				if (certificate == null)
				{
					return null;
				}

				// return certificate without private key.
				if (!certificate.HasPrivateKey)
				{
					// can't get private key if requested.
					if (needPrivateKey)
					{
						return null;
					}

					return certificate;
				}

				// copy the certificate without private key.
				if (!needPrivateKey)
				{
					return new Certificate(certificate.GetRawData(false), true);
				}

				// check the supplied password.
				string password = null;

				if (m_passwords.TryGetValue(certificate.Thumbprint.ToUpper(), out password))
				{
					if (password != privateKeyPassword)
					{
						throw new StatusException(StatusCodes.BadUserAccessDenied);
					}

					return certificate;
				}

				// return certificate if no password was supplied.
				if (String.IsNullOrEmpty(privateKeyPassword))
				{
					return certificate;
				}

				// don't have the private key.
				return null;
			}
		}

		/// <summary>
		/// Adds a certificate to the store. Overwrites an existing certificate with the same thumbprint.
		/// </summary>
		/// <param name="certificate">The certificate.</param>
		/// <param name="replaceExisting">if set to <c>true</c> an existing certificate with the same thumbprint is replaced.</param>
		/// <param name="savePrivateKey">if set to <c>true</c> save the private key.</param>
		/// <param name="privateKeyPassword">The private key password.</param>
		public void Add(ICertificate certificate, bool replaceExisting = true, bool savePrivateKey = false, string privateKeyPassword = null)
		{ 
			if (certificate == null)
			{
				throw new ArgumentNullException(nameof(certificate));
			}

			if (Settings.ReadOnly)
			{
				throw new StatusException(StatusCodes.BadNotWritable, "Cannot update a read-only store.");
			}

			// check if private key can be saved.
			if (savePrivateKey)
			{
				if (!certificate.HasPrivateKey)
				{
					throw new ArgumentException("Certificate does not have a PrivateKey that can be saved.", nameof(certificate));
				}

				if (Settings.NoPrivateKeys)
				{
					throw new StatusException(StatusCodes.BadNotWritable, "Cannot save private keys in a store that does not support private keys.");
				}
			}

			// update existing entry.
			lock (m_lock)
			{
				var thumbprint = certificate.Thumbprint.ToUpper();

				if (!replaceExisting && m_certificates.ContainsKey(thumbprint))
				{
                    throw new StatusException(StatusCodes.BadEntryExists, "A certificate already exists.");
				}

				// do not save the private key if retaining to minimize the risk of
				// the private key being compromised.
				if (!savePrivateKey && certificate.HasPrivateKey)
				{
					certificate = new Certificate(certificate.GetRawData(false), true);
				}

				m_certificates[thumbprint] = certificate;

				// save or remove the password.
				if (savePrivateKey && !String.IsNullOrEmpty(privateKeyPassword))
				{
					m_passwords[thumbprint] = privateKeyPassword;
				}
				else
				{
					m_passwords.Remove(thumbprint);
				}
			}

			// update the store path.
			certificate.StorePath = StorePath;
		}

		/// <summary>
		/// Deletes a certifcate from the store.
		/// </summary>
		/// <param name="thumbprint">The thumbprint.</param>
		public void Remove(string thumbprint)
		{
			if (thumbprint == null)
			{
				throw new ArgumentNullException(nameof(thumbprint));
			}

			thumbprint = thumbprint.ToUpper();

			if (Settings.ReadOnly)
			{
				throw new StatusException(StatusCodes.BadNotWritable, "Cannot update a read-only store.");
			}

			// remove entry.
			lock (m_lock)
			{
				ICertificate certificate = null;

				if (!m_certificates.TryGetValue(thumbprint, out certificate))
				{
					throw new StatusException(StatusCodes.BadNoEntryExists, "A certificate does not exist.");
				}

				// update existing entry.
				m_certificates.Remove(thumbprint);
				m_passwords.Remove(thumbprint);
			}
		}

		/// <summary>
		/// Checks that certificate authority has not revoked the certificate.
		/// </summary>
		/// <param name="issuer">The issuer.</param>
		/// <param name="certificate">The certificate to check.</param>
		/// <returns>Returns the revocation status.</returns>
		/// <exception cref="NotImplementedException">Thrown because this store does not support it.</exception>
		public StatusCode IsRevoked(ICertificate issuer, ICertificate certificate)
		{
			throw new NotImplementedException();
		}


		/// <summary>
		/// Gets a certificate suitable path to a private key file.
		/// </summary>
		/// <param name="thumbprint">The certificate thumbprint.</param>
		/// <returns>Returns the file path.</returns>
		public string GetPrivateKeyFilePath(string thumbprint)
		{
			throw new NotImplementedException();
		}
		#endregion

		#region IEnumerable Members

		/// <summary>
		/// Returns an enumerator that can iterate the certificates.
		/// </summary>
		/// <returns>Returns an enumerator for the certificates.</returns>
		public IEnumerator<ICertificate> GetEnumerator()
		{
			return m_certificates.Values.GetEnumerator();
		}


		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
		#endregion

		#region ICRLStore Members

		/// <summary>
		/// Loads a Certificate Revocation List from a binary encoded buffer.
		/// </summary>
		/// <param name="derData">The DER encoded raw data.</param>
		public ICertificateRevocationList ParseCRL(byte[] derData)
		{
			return new EmptyCRL();
		}

		/// <summary>
		/// Gets the Certificate Revocation Lists stored in the store.
		/// </summary>
		/// <param name="issuer">The issuer.</param>
		public IList<ICertificateRevocationList> GetCRLs(ICertificate issuer = null)
		{
			var list = new List<ICertificateRevocationList>();

			foreach (var crl in m_crls)
			{
				if (issuer == null || (crl.Issuer != null && crl.Issuer.Thumbprint == issuer.Thumbprint))
				{
					list.Add(crl);
				}
			}

			return list;
		}

		/// <summary>
		/// Adds the CRLs to the store.
		/// </summary>
		/// <param name="crls">The list of CRLs.</param>
		/// <param name="deleteExisting">if set to <c>true</c> the existing CRLs are removed first.</param>
		public void AddCRLs(IList<ICertificateRevocationList> crls, bool deleteExisting = false)
		{
			if (deleteExisting)
			{
				m_crls.Clear();
			}

			if (crls != null)
			{
				m_crls.AddRange(crls);
			}
		}
		#endregion

		#region Private Members

		/// <summary>
		/// Stores an empty CRL.
		/// </summary>
		private class EmptyCRL : ICertificateRevocationList
		{
			public ICertificate Issuer { get; set; }
			public string IssuerName { get { return Issuer.SubjectName; } }
			public DateTime UpdateTime { get; set; }
			public DateTime NextUpdateTime { get; set; }

			public bool IsRevoked(ICertificate certificate)
			{
				return false;
			}

			public byte[] RawData { get { return new byte[0]; } }

			public bool VerifySignature(ICertificate certificate)
			{
				return true;
			}
		}

		private object m_lock = new object();
		private Dictionary<string, ICertificate> m_certificates = new Dictionary<string, ICertificate>();
		private Dictionary<string, string> m_passwords = new Dictionary<string, string>();
		private List<ICertificateRevocationList> m_crls = new List<ICertificateRevocationList>();
		#endregion
	}
}
