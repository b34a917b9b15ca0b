using System;

namespace NormeTra.UaBase
{
	/// <summary>
	/// Defines methods for creating a certificate.
	/// </summary>
	/// <threadsafety static="false" instance="false"/>
	public abstract class DefaultCertificateFactory : ICertificateFactory, IDisposable
	{
		/// <summary>
		/// Creates the factory.
		/// </summary>
		/// <param name="provider">The provider.</param>
		public DefaultCertificateFactory(ISecurityProvider provider) { SecurityProvider = provider; }

		/// <summary>
		/// An overrideable version by a derived class of the Dispose method.
		/// </summary>
		/// <param name="disposing">If disposing, clean the object</param>
		protected virtual void Dispose(bool disposing)
		{
			if (!m_disposed)
			{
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
		/// Creates a certificate.
		/// </summary>
		/// <param name="storePath">The store path.</param>
		/// <param name="settings">The settings.</param>
		/// <returns>Returns the certificate.</returns>
		public virtual ICertificate CreateCertificate(string storePath, CreateCertificateSettings settings) { throw new NotImplementedException(); }

		/// <summary>
		/// Creates a certificate request.
		/// </summary>
		/// <param name="requestor">The private key that will sign the request.</param>
		/// <param name="settings">The settings.</param>
		/// <returns>Returns the certificate.</returns>
		public virtual byte[] CreateCertificateRequest(CertificateKeyPair requestor, CreateRequestSettings settings) { throw new NotImplementedException(); }

		/// <summary>
		/// Updates a certificate.
		/// </summary>
		/// <param name="certificateWithoutPrivateKey">The certificate without the new private key.</param>
		/// <param name="oldCertificate">The old certificate.</param>
		/// <exception cref="NotImplementedException">Thrown always because this factory cannot update certificates.</exception>
		/// <returns>Returns the updated certificate.</returns>
		public virtual ICertificate UpdateCertificate(ICertificate certificateWithoutPrivateKey, ICertificate oldCertificate) { throw new NotImplementedException(); }

		/// <summary>
		/// Loads a Certificate Revocation List from a binary encoded buffer.
		/// </summary>
		/// <param name="derData">The DER encoded raw data.</param>
		public virtual ICertificateRevocationList LoadCRL(byte[] derData) { throw new NotImplementedException(); }

		#region Protected Functions
		/// <summary>
		/// Applies suitable defaults to an X509 certificate being created.
		/// </summary>
		/// <param name="settings">The settings.</param>
		/// <returns>Returns a copy of the settings with the defaults applied.</returns>
		/// <exception cref="ArgumentException">Thrown if an argument is not valid.</exception>
		protected static CreateCertificateSettings SetSuitableDefaults(CreateCertificateSettings settings)
		{
			var newSettings = new CreateCertificateSettings
			{
				ApplicationUri = settings.ApplicationUri,
				CommonName = settings.CommonName,
				DomainNames = settings.DomainNames,
				HashSizeInBits = settings.HashSizeInBits,
				IsCA = settings.IsCA,
				Issuer = settings.Issuer,
				KeySize = settings.KeySize,
				LifetimeInMonths = settings.LifetimeInMonths,
				PrivateKeyFormat = settings.PrivateKeyFormat,
				PrivateKeyPassword = settings.PrivateKeyPassword,
				StartTime = settings.StartTime,
				SubjectName = settings.SubjectName
			};

			if (newSettings.StartTime == DateTime.MinValue)
			{
				var dt = DateTime.UtcNow.AddDays(-1);
				newSettings.StartTime = new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0, DateTimeKind.Utc);
			}

			if (newSettings.KeySize < 1*1024)
			{
				newSettings.KeySize = 2*1024;
			}

			if (newSettings.KeySize%1024 != 0)
			{
				throw new ArgumentException("KeySize must be a multiple of 1024.", "keySize");
			}

			if (newSettings.HashSizeInBits < 20*8)
			{
				newSettings.HashSizeInBits = 32*8;
			}

			if (newSettings.HashSizeInBits%32 != 0)
			{
				throw new ArgumentException("HashSizeInBits must be a multiple of 32.", "hashSizeInBits");
			}

			if (newSettings.LifetimeInMonths < 1)
			{
				newSettings.LifetimeInMonths = 1;
			}

			// extract common name from subject name.
			System.Collections.Generic.List<string> subjectName = null;

			if (!String.IsNullOrEmpty(newSettings.SubjectName))
			{
				subjectName = SecurityUtils.ParseDistinguishedName(newSettings.SubjectName);
			}

			if (String.IsNullOrEmpty(newSettings.CommonName))
			{
				if (subjectName == null)
				{
					throw new ArgumentException("Must specify a applicationName or a subjectName.", "commonName");
				}

				for (var ii = 0; ii < subjectName.Count; ii++)
				{
					if (subjectName[ii].StartsWith("CN="))
					{
						newSettings.CommonName = subjectName[ii].Substring(3).Trim();
						break;
					}
				}
			}

			// remove invalid characters from the common name.
			var buffer = new System.Text.StringBuilder();

			for (var ii = 0; ii < newSettings.CommonName.Length; ii++)
			{
				var c = newSettings.CommonName[ii];

				if (char.IsControl(c) || c == '/' || c == ',' || c == ';')
				{
					c = '+';
				}

				buffer.Append(c);
			}

			newSettings.CommonName = buffer.ToString();

			// provide a default domain name.
			if ((newSettings.DomainNames == null) || (newSettings.DomainNames.Count == 0))
			{
				newSettings.DomainNames = new System.Collections.Generic.List<string>();
				newSettings.DomainNames.Add(System.Net.Dns.GetHostName().ToLower());
			}

			// ensure ApplicationURI is defined.
			if (String.IsNullOrEmpty(newSettings.ApplicationUri))
			{
				var buffer2 = new System.Text.StringBuilder();
				buffer2.Append("urn:");
				buffer2.Append(newSettings.DomainNames[0]);
				buffer2.Append(":");

				for (var ii = 0; ii < newSettings.CommonName.Length; ii++)
				{
					var c = newSettings.CommonName[ii];

					if (char.IsWhiteSpace(c))
					{
						c = '_';
					}

					buffer2.Append(c);
				}

				newSettings.ApplicationUri = buffer2.ToString();
			}

			if (!Uri.IsWellFormedUriString(newSettings.ApplicationUri, UriKind.Absolute))
			{
				throw new ArgumentException("Must specify a valid URL.", "applicationUri");
			}

			if (String.IsNullOrEmpty(newSettings.SubjectName))
			{
				newSettings.SubjectName = "CN=";
				newSettings.SubjectName += newSettings.CommonName;
				newSettings.SubjectName += "/DC=";
				newSettings.SubjectName += newSettings.DomainNames[0];
			}

			// done
			return newSettings;
		}
		#endregion
	}
}
