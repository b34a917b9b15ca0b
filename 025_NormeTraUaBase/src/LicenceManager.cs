using System;
using NormeTra.UaSchema;

namespace NormeTra.UaBase
{
    /// <summary>
    /// Manages license files.
    /// </summary>
    public static class LicenceManager
    {
        // The activation states under the name the application start compares with.
        public static class LicenseState
        {
            public const LicenseActivationStatus Valid = LicenseActivationStatus.Valid;
        }

        /// <summary>
        /// Checks the license for the product key and returns the activation status.
        /// </summary>
        public static LicenseActivationStatus CheckLicense(string productKey, bool serverEnabled, string productUri, out ApplicationLicense license)
        {
            // A license that fails the client or server check is set to null, so the caller
            // receives null through the out parameter and the Demo status.
            license = ApplicationLicenseManager.FindLicense(productKey);
            if (license != null)
            {
                if (!serverEnabled)
                {
                    // This is a client
                    if (!license.ClientSDK)
                    {
                        TraceBase<TraceStackModuleInfo>.Error("LICENSE NOT ENABLED for client side SDK");
                        license = null;
                    }
                    else if (!String.IsNullOrEmpty(license.ProductUriClient))
                    {
                        // The product URI is checked only when the license names one; an empty URI
                        // on the license allows any product.
                        if (productUri != license.ProductUriClient)
                        {
                            TraceBase<TraceStackModuleInfo>.Error("LICENSE NOT VALID for Client Product URI=" + productUri);
                            license = null;
                        }
                    }
                }
                else
                {
                    // This is a server
                    if (!license.ServerSDK)
                    {
                        TraceBase<TraceStackModuleInfo>.Error("LICENSE NOT ENABLED for server side SDK");
                        license = null;
                    }
                    else if (!String.IsNullOrEmpty(license.ProductUriServer))
                    {
                        if (productUri != license.ProductUriServer)
                        {
                            TraceBase<TraceStackModuleInfo>.Error("LICENSE NOT VALID for Server Product URI="+ productUri);
                            license = null;
                        }
                    }
                }
            }

            if (license != null) { 

               // Any expiry date other than MinValue counts as Demo, even when the date has not
               // passed, because the date is never compared with the current time.
               if (license.IsTrial || license.ExpiryDate != System.DateTime.MinValue)
               {
                    // Indicates that  this is  a license with an expiration date or it is a temporary license.
                    return LicenseActivationStatus.Demo;
               }

               // License is valid - do not enable the Demo mode.
               return LicenseActivationStatus.Valid;

            }
            // Do Enable the Demo mode.
            return LicenseActivationStatus.Demo;
        }

    }
}
