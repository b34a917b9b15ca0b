/*
 * Checks licence handling when no licence is present: a check answers Demo with no licence object,
 * and loading licences from an assembly that lacks the named resource throws.
 */
using System.Reflection;
using NormeTra.UaBase;
using Xunit;

namespace NormeTra.UaBase.Tests
{
    public class LicenceTests
    {
        [Fact]
        public void CheckLicense_WithoutLoadedLicence_AnswersDemo()
        {
            // Clears any licences that other tests loaded into this process.
            ApplicationLicenseManager.ClearProcessLicenses();

            LicenseActivationStatus status = LicenceManager.CheckLicense("LICENSE_CERTIFICATE_PLACEHOLDER", true, "urn:test:product", out ApplicationLicense license);

            Assert.Equal(LicenseActivationStatus.Demo, status);
            Assert.Null(license);
        }

        [Fact]
        public void AddProcessLicenses_WithoutLicenceResource_Throws()
        {
            Assert.Throws<ApplicationLicenseException>(() => ApplicationLicenseManager.AddProcessLicenses(typeof(LicenceTests).Assembly, "License.lic"));
        }
    }
}
