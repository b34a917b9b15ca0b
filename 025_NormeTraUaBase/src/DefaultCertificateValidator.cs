#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using NormeTra.UaSchema;

#endregion

namespace NormeTra.UaBase
{
	#region Default Certificate Validator Class

	/// <summary>
	/// Provides a basic certificate validator implementation.
	/// </summary>
	public class DefaultCertificateValidator : ICertificateValidator, IDisposable
	{
		#region Private Class
		//============================================================================
		// CertificateWrapper
		private class CertificateWrapper
		{
			#region Properties

			public ICertificate Certificate { get; set; }

			public StatusCode ValidationError { get; set; }

			#endregion
		}
		#endregion

		#region Private Constants
		/// <summary>
		/// OPC UA status codes. The code sits in the upper 16 bits, which are compared against
		/// CodeBits.
		/// </summary>
		private const uint BadCertificateInvalid = 0x80120000;
		private const uint BadSecurityChecksFailed = 0x80130000;
		private const uint BadCertificateTimeInvalid = 0x80140000;
		private const uint BadCertificateIssuerTimeInvalid = 0x80150000;
		private const uint BadCertificateHostNameInvalid = 0x80160000;
		private const uint BadCertificateUriInvalid = 0x80170000;
		private const uint BadCertificateUseNotAllowed = 0x80180000;
		private const uint BadCertificateIssuerUseNotAllowed = 0x80190000;
		private const uint BadCertificateUntrusted = 0x801A0000;
		private const uint BadCertificateRevocationUnknown = 0x801B0000;
		private const uint BadCertificateIssuerRevocationUnknown = 0x801C0000;
		private const uint BadCertificateRevoked = 0x801D0000;
		private const uint BadCertificateIssuerRevoked = 0x801E0000;
		private const uint BadNotSupported = 0x803D0000;
		private const uint BadCertificateChainIncomplete = 0x810D0000;
		#endregion

		#region Public Constructors
		//============================================================================
		// DefaultCertificateValidator

		/// <summary>
		/// Connects the validator with its settings.
		/// </summary>
		/// <exception cref="ArgumentNullException">The provider or the settings are null or settings TrustedStore or IssuersStore are null</exception>
		public DefaultCertificateValidator(ISecurityProvider provider, CertificateValidatorSettings settings)
		{
			if (provider == null) { throw new ArgumentNullException("provider"); }
			if (settings == null) { throw new ArgumentNullException("settings"); }
			// A missing store is reported as an invalid settings argument, not as a null argument.
			if (settings.TrustedStore == null) { throw new ArgumentException("A TrustedStore must be provided.", "settings"); }
			if (settings.IssuersStore == null) { throw new ArgumentException("A IssuersStore must be provided.", "settings"); }
			SecurityProvider = provider;
			Settings = settings;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// The security provider used to open certificate stores.
		/// </summary>
		public ISecurityProvider SecurityProvider { get; private set; }

		/// <summary>
		/// The settings of the validator.
		/// </summary>
		public CertificateValidatorSettings Settings { get; private set; }
		#endregion
		
		#region IDisposable Members
		//============================================================================
		// Dispose
	
		/// <summary>
		/// An overrideable version of the Dispose.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			// The validator holds no unmanaged resources; disposing only sets the flag.
			if (!m_disposed)
			{
				m_disposed = true;
			}
		}

		/// <summary>
		/// Frees any unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		#region Private Fields
        /// <summary>
        /// Flag to ensure Dispose() only called once
        /// </summary>
        private bool m_disposed;
		#endregion
		#endregion

		#region ICertificateValidator Members
		//============================================================================
		// Validate

		/// <summary>
		/// Occurs when certificate validation has encountered an error. Listening to the event allows to look into the error, and change the error status.
		/// </summary>
		public event EventHandler<CertificateValidationEventArgs> ValidationError;

		/// <summary>
		/// A member that is not used for anything than simple text description of the validator, for UI.
		/// </summary>
		public object UserData { get; set; }

		//============================================================================
		// Validate

		/// <summary>
		/// Validates the specified certificate.
		/// </summary>
		/// <param name="certificate">The certificate to validate.</param>
		/// <param name="chain">A chain of issuer certificates.</param>
		/// <param name="applicationUri">Specify the expected application URI. Use null if this information is not provided.</param>
		/// <param name="endpointUrl">Specify the expected endpoint URL. Use null if this information is not provided.</param>
		public void Validate(ICertificate certificate, IList<ICertificate> chain, string applicationUri = null, string endpointUrl = null)
		{
			// Per-certificate settings are looked up by thumbprint; when none match, the default
			// settings apply, and a null result means every optional check runs.
			if (certificate == null) { throw new ArgumentNullException("certificate"); }

			SingleCertificateCheckSettings certificateCheckSettings = null;

			if (Settings != null)
			{
				if (Settings.PerCertificateCheckSettings == null || !Settings.PerCertificateCheckSettings.TryGetValue(certificate.Thumbprint, out certificateCheckSettings))
				{
					certificateCheckSettings = Settings.DefaultCheckSettings;
				}
			}

			IList<ICertificate> validatedChain = null;


			// check if the certificate has been rejected or is unknown
			StatusCode validationError = 0;
			bool validationErrorSet = false;
			// Errors from the chain check are caught rather than thrown so the URI and host name
			// checks still run and all problems are reported together.
			try
			{
				validatedChain = InternalValidate(certificate, chain, certificateCheckSettings);
			}
			catch (StatusException e)
			{
				validationError = e.StatusCode;
				validationErrorSet = true;
			}

			// The URI check runs only when the caller supplies an expected application URI; a null
			// applicationUri skips it entirely.
			if (certificateCheckSettings == null || certificateCheckSettings.DisableApplicationUriCheck == false)
			{
				if (applicationUri != null)
				{
					if (certificate.IsApplicationCertificate == false)
					{
						SetValidationError(new StatusCode(BadCertificateUseNotAllowed, "Certificate is not an ApplicationInstanceCertificate"), ref validationError, ref validationErrorSet);
					}

					// A certificate without an application URI yields a value that differs from
					// any non-null expected URI, so it is reported as a mismatch.
					string certificateApplicationUri = SecurityUtils.GetApplicationUriFromCertficate(certificate.InternalCertificate);
					if (certificateApplicationUri != applicationUri)
					{
						SetValidationError(new StatusCode(BadCertificateUriInvalid, "Certificate Application URI is {0}. It does not match the expected URI.", certificateApplicationUri, applicationUri), ref validationError, ref validationErrorSet);
					}
				}
			}

			if (certificateCheckSettings == null || certificateCheckSettings.DisableDomainCheck == false)
			{
				// The host name check needs an absolute endpoint URL; a null or empty URL skips
				// it.
				if (!String.IsNullOrEmpty(endpointUrl))
				{
					if (!Uri.IsWellFormedUriString(endpointUrl, UriKind.Absolute))
					{
						SetValidationError(new StatusCode(BadCertificateHostNameInvalid, "Cannot check certificate host name because the supplied endpoint URL is invalid: {0}", endpointUrl), ref validationError, ref validationErrorSet);
					}

					// This still runs after a malformed URL has been reported, so the Uri
					// constructor may throw UriFormatException for the same input.
					if (!SecurityUtils.DoesUrlMatchCertificate(certificate.InternalCertificate, new Uri(endpointUrl)))
					{
						IList<string> hostnames = SecurityUtils.GetDomainsFromCertficate(certificate.InternalCertificate);

						SetValidationError(new StatusCode(BadCertificateHostNameInvalid, "Certificate domains are {0}. They do not match the expected endpoint URL {1}.", new Variant(hostnames), endpointUrl), ref validationError, ref validationErrorSet);
					}
				}
			}

			// When no error was collected, the method returns without raising the event or
			// touching the cache.
			if (validationErrorSet)
			{
				// dispatch rejected errors.
				foreach (StatusCode code in validationError.Flattened)
				{
					if (!code.IsGood())
					{
						// Only these codes may be overridden by the application. Any other bad
						// code, such as a revocation or a general invalid certificate, is thrown
						// at once, without raising the event and without writing to the rejected
						// store.
						switch (code.CodeBits)
						{
							case BadCertificateTimeInvalid:
							case BadCertificateIssuerTimeInvalid:
							case BadCertificateHostNameInvalid:
							case BadCertificateUriInvalid:
							case BadCertificateUseNotAllowed:
							case BadCertificateIssuerUseNotAllowed:
							case BadCertificateUntrusted:
							case BadCertificateRevocationUnknown:
							case BadCertificateIssuerRevocationUnknown:
							case BadCertificateChainIncomplete:
							{
								break;
							}

							default:
							{
								throw new StatusException(validationError);
							}
						}
					}
				}

				// Fire validation event.
				EventHandler<CertificateValidationEventArgs> certificateValidation = ValidationError;
				if (certificateValidation != null)
				{
					// The event is raised once for each bad code in the combined error, so a
					// handler decides on each problem separately.
					foreach (StatusCode code in validationError.Flattened)
					{
						if (!code.IsGood())
						{
							CertificateValidationEventArgs args = new CertificateValidationEventArgs(this, endpointUrl, Settings.TrustedStore, Settings.IssuersStore, code, certificate, validatedChain);
							certificateValidation(this, args);

							// Declining any single code rejects the whole certificate, even if
							// earlier codes were accepted.
							if (!args.Accept && !args.AcceptAll)
							{
								// reject the certificate. move it to the rejected store.
								OnCertificateRejected(ref validationError, certificate);

								// throw status with rejected error. do not suppress this error.
								throw new StatusException(code);
							}

							// 'trusted and untrusted certificate' errors can be accepted
							if (args.AcceptAll)
							{
								// AcceptAll accepts every remaining code, so no further events are
								// raised for this certificate.
								break;
							}
						}
					}
				}

				// no validation event. thrown generic error
				else
				{
					// reject the certificate.
					OnCertificateRejected(ref validationError, certificate);

					// do not suppress this error.
					throw new StatusException(validationError);
				}

				// Accepted errors are remembered per thumbprint. On later calls the cache lets
				// InternalValidate skip the expiry errors that were already accepted.
				CertificateWrapper entry = null;
				if (m_validatedCertificates.TryGetValue(certificate.Thumbprint, out entry))
				{
					// An existing entry is extended with the new codes instead of being replaced,
					// so earlier accepted codes are kept.
					entry.ValidationError = new StatusCode(entry.ValidationError, validationError);
					return;
				}

				// cache the persisted error result.
				m_validatedCertificates[certificate.Thumbprint] = new CertificateWrapper
				{
					Certificate = certificate,
					ValidationError = validationError
				};
			}
		}

		/// <summary>
		/// Shortcut for callers that supply no issuer chain; issuers are then searched only in the
		/// stores.
		/// </summary>
		public void Validate(ICertificate certificate, string applicationUri = null, string endpointUrl = null)
		{
			Validate(certificate, null, applicationUri, endpointUrl);
		}


		/// <summary>
		/// Validates the specified certificate. Throws an exception if the certificate is not valid.
		/// </summary>
		/// <param name="certificate">The certificate.</param>
		/// <param name="certificateChain">The chain of certificates that issued the specified certificate.</param>
		/// <param name="settings">The check settings for the certificate.</param>
		protected virtual IList<ICertificate> InternalValidate(ICertificate certificate, IList<ICertificate> certificateChain, SingleCertificateCheckSettings settings)
		{
			// All cache and store access below runs under m_lock, so concurrent validations of one
			// certificate see the same cache state.
			if (TraceBase<TraceStackModuleInfo>.IncludeInterfaceCall) TraceBase<TraceStackModuleInfo>.InterfaceCall("=> DefaultCertificateValidator.InternalValidate");

			try
			{
				lock (m_lock)
				{
					StatusCode validationError = 0;
					bool validationErrorSet = false;

					ICertificate applicationCertificate = null;

					// need to check if the certificate is in the cache. (i.e. has been certified on application start up...).
					CertificateWrapper entry = null;
					// A cache hit skips the full chain build. Only the expiry of the certificate
					// and of the supplied issuers is checked again.
					if (m_validatedCertificates.TryGetValue(certificate.Thumbprint, out entry))
					{
						applicationCertificate = entry.Certificate;

						// The thumbprint only selects the entry. The raw bytes must also match
						// before the cached result is reused; otherwise full validation runs.
						if (TypeUtils.IsEqual(applicationCertificate.GetRawData(false), certificate.GetRawData(false)))
						{
							StatusCode result = 0;

							// check if the trusted certificate has expired.
							if (DateTime.Now > applicationCertificate.ValidTo)
							{
								// An expiry that was already part of the accepted error is not
								// raised again. For example, a certificate accepted while expired
								// keeps passing once it is cached with BadCertificateTimeInvalid.
								if (!entry.ValidationError.Flattened.Contains((StatusCode)BadCertificateTimeInvalid))
								{
									result = BadCertificateTimeInvalid;
								}
							}

							// check if trusted issuer certificates have expired.
							if (certificateChain != null)
							{
								if (!entry.ValidationError.Flattened.Contains((StatusCode)BadCertificateIssuerTimeInvalid))
								{
									foreach (ICertificate issuer in certificateChain)
									{
										if (DateTime.Now > issuer.ValidTo)
										{
											// The first expired issuer sets the code; each further
											// expired issuer appends another
											// BadCertificateIssuerTimeInvalid to it.
											result = (result.IsGood()) ? (StatusCode)BadCertificateIssuerTimeInvalid : new StatusCode(result, BadCertificateIssuerTimeInvalid);
										}
									}
								}
							}

							// check for good status.
							if (result.IsGood())
							{
								TraceBase<TraceStackModuleInfo>.System("Certificate is trusted because it was previously verified. Certificate={0}/{1}", certificate.SubjectName, certificate.Thumbprint);
								// A cache hit returns null instead of the issuer list, so event
								// handlers get no validated chain in this case.
								return null;
							}

							// throw error that was memorized.
							throw new StatusException(result);
						}
					}

					// check if certificate is explicitly trusted.
					ICertificate trustedCertificate = GetTrustedCertificate(certificate);

					// get the chain of issuer certificates needed to create the chain.
					List<ICertificate> issuers = new List<ICertificate>();
					ICertificate firstTrustedCertificate = null;
					StatusCode revocationUnknownStatus = 0;
					// This walks the issuers from the supplied chain and then from the stores. It
					// reports whether any issuer came from the trusted store and records the first
					// revocation problem it finds.
					bool trustedRootIssuerFound = GetIssuers(certificate, issuers, certificateChain, 0, settings, ref firstTrustedCertificate, ref revocationUnknownStatus);

					// check if the certificate or one of its issuers has been revoked.
					if (revocationUnknownStatus == BadCertificateRevoked ||
						revocationUnknownStatus == BadCertificateIssuerRevoked)
					{
						// if neither the certificate nor an issuer is trusted, the security checks failed.
						if (trustedCertificate == null && !trustedRootIssuerFound)
						{
							revocationUnknownStatus = BadSecurityChecksFailed;
						}
						SetValidationError(new StatusCode(revocationUnknownStatus.Code, "Certificate is not trusted AND revoked. SubjectName={0} Thumbprint={1}", certificate.SubjectName, certificate.Thumbprint), ref validationError, ref validationErrorSet);
						// The status is cleared so the same revocation is not reported a second
						// time at the end of the method.
						revocationUnknownStatus = 0;
					}

					// check for revocation unknown.
					if (revocationUnknownStatus == BadCertificateIssuerRevocationUnknown)
					{
						if (trustedCertificate == null && !trustedRootIssuerFound)
						{
							revocationUnknownStatus = BadSecurityChecksFailed;
						}
						SetValidationError(new StatusCode(revocationUnknownStatus.Code, "Certificate Issuer Revocation Unknown. SubjectName={0} Thumbprint={1}", certificate.SubjectName, certificate.Thumbprint), ref validationError, ref validationErrorSet);
						revocationUnknownStatus = 0;
					}

					// mask revocation unknown with new flag.
					X509ChainPolicy policy = new X509ChainPolicy();
					policy.RevocationFlag = X509RevocationFlag.EntireChain;
					// Revocation is checked through the certificate stores during the issuer
					// search, not by the platform chain engine. NoCheck avoids a second, online
					// check here.
					policy.RevocationMode = X509RevocationMode.NoCheck;
					policy.VerificationFlags = X509VerificationFlags.NoFlag;

					foreach (ICertificate issuer in issuers)
					{
						if ((issuer.ValidationOptions & CertificateValidationOptions.SuppressRevocationStatusUnknown) != 0)
						{
							// If any issuer asks to suppress unknown revocation, the ignore flags
							// apply to the whole chain, not only to that issuer.
							policy.VerificationFlags |= X509VerificationFlags.IgnoreCertificateAuthorityRevocationUnknown;
							policy.VerificationFlags |= X509VerificationFlags.IgnoreCtlSignerRevocationUnknown;
							policy.VerificationFlags |= X509VerificationFlags.IgnoreEndRevocationUnknown;
							policy.VerificationFlags |= X509VerificationFlags.IgnoreRootRevocationUnknown;
						}
						policy.RevocationMode = X509RevocationMode.NoCheck;

						// The issuers are added as extra certificates so the chain can be built
						// from them even when they are not in a system store.
						policy.ExtraStore.Add(issuer.InternalCertificate);
					}

					// check the chain.
					X509Chain chain = new X509Chain();
					chain.ChainPolicy = policy;
					chain.Build(certificate.InternalCertificate);

					// check for errors.
					foreach (X509ChainStatus status in chain.ChainStatus)
					{
						// A partial chain is reported here only. CheckChainStatus ignores it per
						// element so it is not counted twice.
						if (status.Status == X509ChainStatusFlags.PartialChain)
						{
							SetValidationError(new StatusCode(BadCertificateChainIncomplete, "Cannot validate certificate because the chain is not available."), ref validationError, ref validationErrorSet);
						}
					}

					// For element 0 the certificate itself is checked; then each found issuer
					// becomes the certificate for the following element.
					ICertificate issuerCertificate = trustedCertificate ?? certificate;

					// Without an explicitly trusted certificate and without a trusted issuer, the
					// certificate is untrusted. The configured application certificate is the only
					// exception.
					if (trustedCertificate == null && !trustedRootIssuerFound)
					{
						// The application certificate is compared by raw bytes, so a different
						// certificate with a matching subject is still untrusted.
						if (Settings.ApplicationCertificate == null || !TypeUtils.IsEqual(Settings.ApplicationCertificate.GetRawData(false), certificate.GetRawData(false)))
						{
							if (TraceBase<TraceStackModuleInfo>.IncludeSystem)
							{
								if (Settings.ApplicationCertificate == null)
								{
									TraceBase<TraceStackModuleInfo>.System("Settings.ApplicationCertificate == null");
								}
								else
								{
									TraceBase<TraceStackModuleInfo>.System("Settings.ApplicationCertificate != certificate, {0} != {1}", Settings.ApplicationCertificate.Thumbprint, certificate.Thumbprint);
								}
							}
							SetValidationError(new StatusCode(BadCertificateUntrusted, "Certificate is not trusted. SubjectName={0} Thumbprint={1}", certificate.SubjectName, certificate.Thumbprint), ref validationError, ref validationErrorSet);
						}
						else
						{
							if (TraceBase<TraceStackModuleInfo>.IncludeSystem) TraceBase<TraceStackModuleInfo>.System("Settings.ApplicationCertificate == certificate, {0}", certificate.Thumbprint);

							// we do not set that flag because this is the application certificate that we have allowed to reach the validation step.
						}
					}
					else if (trustedCertificate != null)
					{
						TraceBase<TraceStackModuleInfo>.System("Certificate is Trusted explicitly. Certificate={0}/{1}", trustedCertificate.SubjectName, trustedCertificate.Thumbprint);
					}
					else if (firstTrustedCertificate != null)
					{
						TraceBase<TraceStackModuleInfo>.System("Certificate chain is Trusted. Issuer={0}/{1}.", firstTrustedCertificate.SubjectName, firstTrustedCertificate.Thumbprint);
					}

					// check each status in element element.
					for (int ii = 0; ii < chain.ChainElements.Count; ii++)
					{
						X509ChainElement element = chain.ChainElements[ii];

						// may not be enough elements in the test chain.
						ICertificate issuer = null;
						// The platform chain may contain more elements than the found issuers
						// list, for example a root taken from a system store. Those elements are
						// checked with a null issuer.
						if (ii < issuers.Count)
						{
							issuer = issuers[ii];
						}

						// check for errors.
						foreach (X509ChainStatus status in element.ChainElementStatus)
						{
							// ii != 0 tells CheckChainStatus that the element is an issuer, so the
							// issuer variants of the codes are used and the issuer flags in the
							// settings apply.
							StatusCode error = CheckChainStatus(status, issuerCertificate, issuer, (ii != 0), settings);

							if (StatusCode.IsBad(error))
							{
								if (TraceBase<TraceStackModuleInfo>.IncludeSystem) TraceBase<TraceStackModuleInfo>.System("ChainStatus is Bad: {0}", error);
								SetValidationError(error, ref validationError, ref validationErrorSet);
							}
						}

						if (issuer != null)
						{
							issuerCertificate = issuer;
						}
					}

					// report a remaining revocation error.
					if (revocationUnknownStatus.IsBad())
					{
						SetValidationError(revocationUnknownStatus, ref validationError, ref validationErrorSet);
					}

					// save results.
					if (validationErrorSet)
					{
						throw new StatusException(validationError);
					}

					// The returned list holds only the issuers found by GetIssuers, ordered from
					// the direct issuer upward.
					return issuers;
				}
			}
			finally
			{
				if (TraceBase<TraceStackModuleInfo>.IncludeInterfaceCall) TraceBase<TraceStackModuleInfo>.InterfaceCall("<= DefaultCertificateValidator.InternalValidate");
			}
		}
		#endregion

		#region Public Methods

		//============================================================================
		// ChangeApplicationCertificate

		/// <summary>
		/// Changes the application certificate used to identify the certificate validator.
		/// </summary>
		/// <param name="certificate">application certificate</param>
		public void ChangeApplicationCertificate(ICertificate certificate)
		{
			// This replaces the certificate in the shared settings object, so it affects every
			// validator that uses the same settings instance.
			Settings.ApplicationCertificate = certificate;
		}

		//============================================================================
		// Accept

		/// <summary>
		/// Accepts the specified certificate.
		/// </summary>
		public void Accept(ICertificate certificate)
		{
			Accept(certificate, 0);
		}

		//============================================================================
		// Accept

		/// <summary>
		/// Accepts the specified certificate and its issuers.
		/// </summary>
		public void Accept(ICertificate certificate, StatusCode validationError)
		{
			if (certificate == null) { throw new ArgumentNullException("certificate"); }

			lock (m_lock)
			{
				// When CacheAfterValidation is off, accepting a certificate only writes a trace
				// entry and nothing is remembered.
				if (Settings.CacheAfterValidation == true)
				{
					// An entry with the same thumbprint is replaced, including any error codes it
					// had collected.
					m_validatedCertificates[certificate.Thumbprint] = new CertificateWrapper
					{
						Certificate = certificate,
						ValidationError = validationError
					};
				}
			}

			TraceBase<TraceStackModuleInfo>.System("Certificate has been programmatically added to the validation list. Certificate={0}/{1}", certificate.SubjectName, certificate.Thumbprint);
		}

		//============================================================================
		// RemoveAcceptance

		/// <summary>
		/// Removes the acceptance criteria for the certificate.
		/// </summary>
		public void RemoveAcceptance(ICertificate certificate)
		{
			if (certificate == null) { throw new ArgumentNullException("certificate"); }

			lock (m_lock)
			{
				// Removing an unknown thumbprint is not an error; only a successful removal is
				// traced.
				if (m_validatedCertificates.Remove(certificate.Thumbprint) == true)
				{
					TraceBase<TraceStackModuleInfo>.System("Certificate has been programmatically removed from the validation list. Certificate={0}/{1}", certificate.SubjectName, certificate.Thumbprint);
				}
			}
		}

		//============================================================================
		// GetIssuers

		/// <summary>
		/// Finds the issuers for the specified certificate in the issuer store and the trusted store.
		/// The issuers will be found even if their validity time is not ok.
		/// </summary>
		/// <param name="certificate">certificate with issuers</param>
		/// <returns>List of found issuers</returns>
		public IList<ICertificate> GetIssuers(ICertificate certificate)
		{
			if (certificate == null) { throw new ArgumentNullException("certificate"); }

			ICertificate issuer = null;
			List<ICertificate> issuers = new List<ICertificate>();

			// check if the certificate is self-signed.
			if (SecurityUtils.CompareDistinguishedName(certificate.IssuerName, certificate.SubjectName))
			{
				return issuers;
			}

			// process the chain.
			do
			{
				// extract issuer information.
				string expectedSubjectName = certificate.IssuerName;
				string expectedKeyId = null;
				string exceptedSerialNumber = null;

				X509AuthorityKeyIdentifierExtension authority = FindAuthorityKeyIdentifier(certificate);

				if (authority != null)
				{
					expectedKeyId = authority.KeyId;
					exceptedSerialNumber = authority.SerialNumber;
				}

				StatusCode revocationUnknownStatus = 0;

				// Search for the issuer in the trusted store and the issuers store.
				issuer = GetIssuer(certificate, Settings.TrustedStore, expectedSubjectName, expectedKeyId, exceptedSerialNumber, false, null, ref revocationUnknownStatus);

				if (issuer == null)
				{
					issuer = GetIssuer(certificate, Settings.IssuersStore, expectedSubjectName, expectedKeyId, exceptedSerialNumber, false, null, ref revocationUnknownStatus);
				}

				if (issuer != null)
				{
					issuers.Add(issuer);

					// The walk stops at the first self-signed issuer, or when no issuer is found
					// for the current certificate.
					if (SecurityUtils.CompareDistinguishedName(issuer.SubjectName, issuer.IssuerName))
					{
						// reached a self signed certificate.
						break;
					}

					certificate = issuer;
				}
			} while (issuer != null);

			// return the list of issuers.
			return issuers;
		}

        /// <summary>
        /// This copies the given settings under the thumbprint and turns off the check that matches
        /// the status. It returns null for a status that has no matching check to turn off.
        /// </summary>
        private SingleCertificateCheckSettings UpdateCertificateCheckSettings(string thumbprint, StatusCode status, SingleCertificateCheckSettings settings)
        {
            // Settings are copied when they belong to another thumbprint, so shared default
            // settings are not changed.
            if (settings == null || settings.Thumbprint != thumbprint)
            {
                SingleCertificateCheckSettings updatedSettings = new SingleCertificateCheckSettings
                {
                    Thumbprint = thumbprint
                };

                if (settings != null)
                {
                    updatedSettings.DisableApplicationUriCheck = settings.DisableApplicationUriCheck;
                    updatedSettings.DisableDomainCheck = settings.DisableDomainCheck;
                    updatedSettings.DisableCertificateTimeInvalid = settings.DisableCertificateTimeInvalid;
                    updatedSettings.DisableCertificateIssuerTimeInvalid = settings.DisableCertificateIssuerTimeInvalid;
                    updatedSettings.DisableCertificateRevocationUnknown = settings.DisableCertificateRevocationUnknown;
                    updatedSettings.DisableCertificateIssuerRevocationUnknown = settings.DisableCertificateIssuerRevocationUnknown;
                }

                settings = updatedSettings;
            }

            switch (status.CodeBits)
            {
                case BadCertificateTimeInvalid:
                    {
                        settings.DisableCertificateTimeInvalid = true;
                        break;
                    }

                case BadCertificateIssuerTimeInvalid:
                    {
                        settings.DisableCertificateIssuerTimeInvalid = true;
                        break;
                    }

                case BadCertificateHostNameInvalid:
                    {
                        settings.DisableDomainCheck = true;
                        break;
                    }

                case BadCertificateUriInvalid:
                    {
                        settings.DisableApplicationUriCheck = true;
                        break;
                    }

                case BadCertificateRevocationUnknown:
                    {
                        settings.DisableCertificateRevocationUnknown = true;
                        break;
                    }

                case BadCertificateIssuerRevocationUnknown:
                    {
                        settings.DisableCertificateIssuerRevocationUnknown = true;
                        break;
                    }

                default:
                    {
                        return null;
                    }
            }

            return settings;
        }

        /// <summary>
        /// Gets the trusted certificate matching the specified certificate.
        /// </summary>
        /// <param name="certificate">Certificate to search for in the trustedstore</param>
        /// <returns>Trusted certificate. null if not found</returns>
        protected ICertificate GetTrustedCertificate(ICertificate certificate)
        {
            certificate.Thumbprint.ToUpper();

            if (Settings.TrustedStore != null)
            {
                // The trusted store is looked up by thumbprint, and the raw bytes must also match
                // before the certificate counts as trusted.
                ICertificate trusted = Settings.TrustedStore.Find(certificate.Thumbprint, false);

                if (trusted != null && TypeUtils.IsEqual(trusted.GetRawData(false), certificate.GetRawData(false)))
                {
                    return certificate;
                }
            }

            return null;
        }
        
        /// <summary>
        /// Searches for the first X509AuthorityKeyIdentifier extension. 
        /// </summary>
        private X509AuthorityKeyIdentifierExtension FindAuthorityKeyIdentifier(ICertificate certificate)
        {
            for (int ii = 0; ii < certificate.Extensions.Count; ii++)
            {
                X509Extension extension = certificate.Extensions[ii];

                // Both the older and the current authority key identifier extension OIDs are
                // accepted; the first one found is used.
                if (extension.Oid.Value == "2.5.29.1" || extension.Oid.Value == "2.5.29.35")
                {
                    return new X509AuthorityKeyIdentifierExtension(extension, extension.Critical);
                }
            }

            return null;
        }
        
        /// <summary>
        /// Searches for the first X509SubjectKeyIdentifierExtension extension. 
        /// </summary>
        private X509SubjectKeyIdentifierExtension FindSubjectKeyIdentifierExtension(ICertificate certificate)
        {
            for (int ii = 0; ii < certificate.Extensions.Count; ii++)
            {
                X509SubjectKeyIdentifierExtension extension = certificate.Extensions[ii] as X509SubjectKeyIdentifierExtension;

                if (extension != null)
                {
                    return extension;
                }
            }

            return null;
        }
        
        /// <summary>
        /// Checks if the certificate matches the criteria for an issuer.
        /// </summary>
        private bool IsIssuer(ICertificate certificate, string subjectName, string serialNumber, string authorityKeyId)
        {
            if (certificate == null)
            {
                return false;
            }

            // A certificate with no basic constraints extension passes this test. Only an explicit
            // non-authority constraint disqualifies it as an issuer.
            X509BasicConstraintsExtension caConstraint = new X509BasicConstraintsExtension();

            // check extended criteria for issuer certificates.
            for (int ii = 0; ii < certificate.Extensions.Count; ii++)
            {
                caConstraint = certificate.Extensions[ii] as X509BasicConstraintsExtension;

                if (caConstraint != null && !caConstraint.CertificateAuthority)
                {
                    return false;
                }
            }

            // check subject name.
            if (!SecurityUtils.CompareDistinguishedName(certificate.SubjectName, subjectName))
            {
                return false;
            }

            // check serial number.
            if (!String.IsNullOrEmpty(serialNumber))
            {
                if (certificate.SerialNumber != serialNumber)
                {
                    return false;
                }
            }

            // check authority key.
            if (!String.IsNullOrEmpty(authorityKeyId))
            {
                X509SubjectKeyIdentifierExtension subjectKeyIdExtension = FindSubjectKeyIdentifierExtension(certificate);

                // A candidate without a subject key identifier is not rejected on the key id
                // check.
                if (subjectKeyIdExtension != null)
                {
                    if (subjectKeyIdExtension.SubjectKeyIdentifier != authorityKeyId)
                    {
                        return false;
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// Validates the chain of issuers for the certificate.
        /// </summary>
        /// <param name="certificate">The certificate</param>
        /// <param name="issuers">Found issuers</param>
        /// <param name="chain">The chain</param>
        /// <param name="chainIndex">The entry index at which to start comparing issuer certificates with the chain.</param>
        /// <param name="settings">The settings</param>
        /// <param name="firstTrustedCertificate">The first trusted certificate</param>
        /// <param name="revocationUnknownStatus">The validation error</param>
        protected bool GetIssuers(
            ICertificate certificate,
            List<ICertificate> issuers,
            IList<ICertificate> chain,
            int chainIndex,
            SingleCertificateCheckSettings settings,
            ref ICertificate firstTrustedCertificate,
            ref StatusCode revocationUnknownStatus)
        {
            bool trustedRootIssuerFound = false;
            ICertificate issuer = null;

            // process the chain.
            do
            {
                // check for self signed certificate.
                if (SecurityUtils.CompareDistinguishedName(certificate.SubjectName, certificate.IssuerName))
                {
                    break;
                }

                // extract issuer information.
                string expectedSubjectName = certificate.IssuerName;
                string expectedKeyId = null;
                string exceptedSerialNumber = null;

                X509AuthorityKeyIdentifierExtension authority = FindAuthorityKeyIdentifier(certificate);

                if (authority != null)
                {
                    expectedKeyId = authority.KeyId;
                    exceptedSerialNumber = authority.SerialNumber;
                }

                // check if the issuer was supplied.
                if (chain != null && chain.Count > 0 && chain.Count > chainIndex)
                {
                    issuer = chain[chainIndex];

                    // need to check if the supplied issuer matches the search criteria.
                    if (IsIssuer(issuer, expectedSubjectName, exceptedSerialNumber, expectedKeyId))
                    {
                        // An issuer from the supplied chain is resolved against the stores, and
                        // its revocation is checked with a store created from its path.
                        issuer = CheckRevocationStatus(null, issuer, certificate, true, settings, ref revocationUnknownStatus);
                    }
                    else
                    {
                        // the supplied chain does not match; do not use it any further.
                        chainIndex = chain.Count;
                    }
                    chainIndex++;
                }
                else
                {
                    // Search for the issuer in the trusted store and the issuers store.
                    issuer = GetIssuer(certificate, Settings.TrustedStore, expectedSubjectName, expectedKeyId, exceptedSerialNumber, true, settings, ref revocationUnknownStatus);

                    if (issuer == null)
                    {
                        issuer = GetIssuer(certificate, Settings.IssuersStore, expectedSubjectName, expectedKeyId, exceptedSerialNumber, true, settings, ref revocationUnknownStatus);
                    }
                }

                if (issuer != null)
                {
                    // Only an issuer whose store path equals the trusted store path makes the path
                    // trusted; issuers from the issuers store do not.
                    if (issuer.StorePath == Settings.TrustedStore.StorePath)
                    {
                        if (firstTrustedCertificate == null)
                        {
                            firstTrustedCertificate = issuer;
                        }
                        trustedRootIssuerFound = true;
                    }

                    issuers.Add(issuer);
                    certificate = issuer;
                }
            }
            while (issuer != null);

            return trustedRootIssuerFound;
        }

        /// <summary>
        /// Checks the certificates revocation status.
        /// </summary>
        private ICertificate CheckRevocationStatus(
            ICertificateStore store,
            ICertificate issuer,
            ICertificate certificate,
            bool checkRevocationStatus,
            SingleCertificateCheckSettings settings,
            ref StatusCode revocationUnknownStatus)
        {
            // check if the issuer is trusted.
            if (String.IsNullOrEmpty(issuer.StorePath))
            {
                ICertificate trustedIssuer = Settings.TrustedStore.Find(issuer.Thumbprint, false);

                if (trustedIssuer == null)
                {
                    trustedIssuer = Settings.IssuersStore.Find(issuer.Thumbprint, false);

                    // The issuer still could not be found. Report the revocation status as unknown.
                    if (trustedIssuer == null)
                    {
                        // Only the first revocation problem is kept; later unknown results do not
                        // overwrite an earlier one.
                        if (revocationUnknownStatus.IsGood())
                        {
                            // The certificate being checked decides the code: for an authority the
                            // issuer variant is used, otherwise the end certificate variant.
                            if (certificate.IsCertificateAuthority)
                            {
                                if (settings == null || !settings.DisableCertificateIssuerRevocationUnknown)
                                {
                                    revocationUnknownStatus = BadCertificateIssuerRevocationUnknown;
                                }
                            }

                            else
                            {
                                if (settings == null || !settings.DisableCertificateRevocationUnknown)
                                {
                                    revocationUnknownStatus = BadCertificateRevocationUnknown;
                                }
                            }
                        }
                        // An issuer found in neither store is still returned, so the chain walk
                        // continues past it.
                        return issuer;
                    }
                }

                issuer = trustedIssuer;
            }

            if (store == null)
            {
                // Without a given store, one is opened from the issuer's own path so its
                // revocation list can be used.
                store = SecurityProvider.CreateCertificateStore(issuer.StorePath, true, false);
            }

            if (checkRevocationStatus)
            {
                StatusCode revocationStatus = store.IsRevoked(issuer, certificate);

                // BadNotSupported means the store cannot answer about revocation and is treated
                // like a good result.
                if (StatusCode.IsBad(revocationStatus) && revocationStatus != BadNotSupported)
                {
                    // cannot check revocation without a CRL. This error will be handled later if the chain can be
                    // built without a CRL.
                    if (revocationStatus == BadCertificateRevocationUnknown)
                    {
                        if (revocationUnknownStatus.IsGood())
                        {
                            if (certificate.IsCertificateAuthority)
                            {
                                if (settings == null || !settings.DisableCertificateIssuerRevocationUnknown)
                                {
                                    revocationUnknownStatus = BadCertificateIssuerRevocationUnknown;
                                }
                            }

                            else
                            {

                                if (settings == null || !settings.DisableCertificateRevocationUnknown)
                                {
                                    revocationUnknownStatus = BadCertificateRevocationUnknown;
                                }
                            }
                        }
                    }

                    // all other status codes indicate issuer certificates that have been revoked.
                    else
                    {
                        // Any other bad result, such as revoked, overwrites an earlier unknown
                        // status, so a revocation is never hidden by it.
                        revocationUnknownStatus = revocationStatus;
                    }
                }
            }

            return issuer;
        }


        /// <summary>
        /// Gets the issuer for the certificate.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="storeToSearch">Store with potential issuer certificates</param>
        /// <param name="expectedSubjectName">The expected subject name</param>
        /// <param name="expectedKeyId">The expected key id.</param>
        /// <param name="exceptedSerialNumber">The expected serial number.</param>
        /// <param name="checkRevocationStatus">If true the revocation status should be checked.</param>
        /// <param name="settings">Single certificate check settings</param>
        /// <param name="revocationUnknownStatus">Revocation unknown status code</param>
        private ICertificate GetIssuer(ICertificate target, ICertificateStore storeToSearch, string expectedSubjectName, string expectedKeyId, string exceptedSerialNumber, bool checkRevocationStatus, SingleCertificateCheckSettings settings, ref StatusCode revocationUnknownStatus)
        {
            if (storeToSearch != null)
            {
                foreach (ICertificate issuer in storeToSearch)
                {
                    if (issuer == null)
                    {
                        continue;
                    }

                    // check if certificate is a match.
                    if (IsIssuer(issuer, expectedSubjectName, exceptedSerialNumber, expectedKeyId))
                    {
                        // The first matching certificate in store order is used, even if a later
                        // one would also match.
                        return CheckRevocationStatus(storeToSearch, issuer, target, checkRevocationStatus, settings, ref revocationUnknownStatus);
                    }
                }
            }

            return null;
        }
		#endregion

		#region Private Helper Methods

		/// <summary>
		/// Processes the validation result.
		/// </summary>
		private static void SetValidationError(StatusCode newError, ref StatusCode validationError, ref bool validationErrorSet)
		{
			// saves the last error (they can be accumulated).
			if (validationErrorSet)
			{
				// && binds tighter than ||. BadSecurityChecksFailed is always put first, and
				// BadCertificateUntrusted is put first unless the current error already is
				// BadSecurityChecksFailed. Every other code is appended after the existing ones.
				if (newError == BadSecurityChecksFailed || newError == BadCertificateUntrusted && validationError != BadSecurityChecksFailed)
				{
					validationError = new StatusCode(newError, validationError);
				}
				else
				{
					validationError = new StatusCode(validationError, newError);
				}
			}

			else
			{
				validationError = newError;
				validationErrorSet = true;
			}
		}

		/// <summary>
		/// A general event for rejected errors.
		/// </summary>
		private void OnCertificateRejected(ref StatusCode validationError, ICertificate certificate)
		{
			TraceBase<TraceStackModuleInfo>.Error("Certificate '{0}' rejected. Reason={1}", certificate.SubjectName, validationError);

			// write the rejected certificate to disk - rejected in a sense that the certificate has NOT been added to the 'trusted store'.
			if (validationError == BadCertificateUntrusted)
			{
				lock (m_lock)
				{
					if (Settings.RejectedStore != null)
					{
						TraceBase<TraceStackModuleInfo>.System("Writing rejected certificate to directory: {0}", Settings.RejectedStore.StorePath);
						Settings.RejectedStore.Add(certificate);
					}
				}
			}
		}

		/// <summary>
		/// Maps the status of a chain element to a status code.
		/// </summary>
		private static StatusCode CheckChainStatus(X509ChainStatus status, ICertificate certificate, ICertificate issuer, bool isIssuer, SingleCertificateCheckSettings settings)
		{
			if (settings != null && TraceBase<TraceStackModuleInfo>.IncludeData)
			{
				TraceBlock block = TraceBase<TraceStackModuleInfo>.StartDataBlock();
				TraceBase<TraceStackModuleInfo>.Data(block, "CheckChainStatus.Status={0}", status.Status);
				TraceBase<TraceStackModuleInfo>.Data(block, "CheckChainStatus.Settings {");
				TraceBase<TraceStackModuleInfo>.Data(block, "    DisableApplicationUriCheck={0}", settings.DisableApplicationUriCheck);
				TraceBase<TraceStackModuleInfo>.Data(block, "    DisableDomainCheck={0}", settings.DisableDomainCheck);
				TraceBase<TraceStackModuleInfo>.Data(block, "    DisableCertificateTimeInvalid={0}", settings.DisableCertificateTimeInvalid);
				TraceBase<TraceStackModuleInfo>.Data(block, "    DisableCertificateIssuerTimeInvalid={0}", settings.DisableCertificateIssuerTimeInvalid);
				TraceBase<TraceStackModuleInfo>.Data(block, "    DisableCertificateRevocationUnknown={0}", settings.DisableCertificateRevocationUnknown);
				TraceBase<TraceStackModuleInfo>.Data(block, "    DisableCertificateIssuerRevocationUnknown={0}", settings.DisableCertificateIssuerRevocationUnknown);
				TraceBase<TraceStackModuleInfo>.Data(block, "}");
				TraceBase<TraceStackModuleInfo>.EndDataBlock(block);
			}

			switch (status.Status)
			{
				case X509ChainStatusFlags.NotValidForUsage:
				{
					return new StatusCode(isIssuer ? BadCertificateIssuerUseNotAllowed : BadCertificateUseNotAllowed, "Certificate may not be used as an application instance certificate. {0}: {1}", status.Status, status.StatusInformation);
				}

				case X509ChainStatusFlags.RevocationStatusUnknown:
				{
					// Unknown revocation is ignored for self-signed certificates, and whenever the
					// matching certificate or issuer flag in the settings is set.
					if (issuer != null && settings != null && settings.DisableCertificateRevocationUnknown ||
						SecurityUtils.CompareDistinguishedName(certificate.IssuerName, certificate.SubjectName) ||
						settings != null && (isIssuer && settings.DisableCertificateIssuerRevocationUnknown || !isIssuer && settings.DisableCertificateRevocationUnknown))
					{
						return 0;
					}

					return new StatusCode(isIssuer ? BadCertificateIssuerRevocationUnknown : BadCertificateRevocationUnknown, "Certificate revocation status cannot be verified. {0}: {1}", status.Status, status.StatusInformation);
				}

				case X509ChainStatusFlags.Revoked:
				{
					return new StatusCode(isIssuer ? BadCertificateIssuerRevoked : BadCertificateRevoked, "Certificate has been revoked. {0}: {1}", status.Status, status.StatusInformation);
				}

				case X509ChainStatusFlags.NotTimeNested:
				{
					// Issuer time nesting is governed by the issuer time flag alone.
					if (settings != null && settings.DisableCertificateIssuerTimeInvalid)
					{
						return 0;
					}

					return new StatusCode(BadCertificateIssuerTimeInvalid, "Certificate issuer validatity time does not overhas is expired or not yet valid. {0}: {1}", status.Status, status.StatusInformation);
				}

				case X509ChainStatusFlags.NotTimeValid:
				{
					if (settings != null && (isIssuer && settings.DisableCertificateIssuerTimeInvalid || !isIssuer && settings.DisableCertificateTimeInvalid))
					{
						return 0;
					}

					return new StatusCode(isIssuer ? BadCertificateIssuerTimeInvalid : BadCertificateTimeInvalid, "Certificate has is expired or not yet valid. {0}: {1}", status.Status, status.StatusInformation);
				}

				case X509ChainStatusFlags.InvalidBasicConstraints:
				{
					return new StatusCode(isIssuer ? BadCertificateIssuerUseNotAllowed : BadCertificateUseNotAllowed, "Certificate basic constraints do not allow its use in the chain. {0}: {1}", status.Status, status.StatusInformation);
				}

				// Trust is decided from the trusted store rather than the platform roots, so an
				// untrusted root is not an error here. A partial chain was already reported by the
				// caller, and offline revocation is covered by the store revocation checks.
				case X509ChainStatusFlags.NoError:
				case X509ChainStatusFlags.UntrustedRoot:
				case X509ChainStatusFlags.PartialChain:
				case X509ChainStatusFlags.OfflineRevocation:
				{
					return 0;
				}

				default:
				{
					// Any status not listed above, such as a bad signature, maps to
					// BadCertificateInvalid, which the application cannot accept.
					return new StatusCode(BadCertificateInvalid, "Certificate validation failed. {0}: {1}", status.Status, status.StatusInformation);
				}
			}
		}
		#endregion

		#region Private Fields
		private object m_lock = new object();
		/// <summary>
		/// Keyed by thumbprint. Holds certificates accepted by the application or through Accept,
		/// together with the error codes they were accepted with.
		/// </summary>
		private Dictionary<string, CertificateWrapper> m_validatedCertificates = new Dictionary<string, CertificateWrapper>();
		#endregion
	}

	#endregion
}
