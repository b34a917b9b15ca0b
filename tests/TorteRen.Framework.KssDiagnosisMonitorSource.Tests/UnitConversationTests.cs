using TorteRen.Framework.KssDiagnosisMonitorSource.Implementation;
using TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring;
using Xunit;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.Tests
{
    /// The engineering unit that takes up the prefix of a diagnosis point's scaling factor, and the rest factor left to apply.
    public sealed class UnitConversationTests
    {
        [Fact]
        public void AScalingFactorThatIsAMultipleOfAPrefix_KeepsTheMultipleInTheRestFactor()
        {
            UnitConversation.GetUnits(PhysicalQuantity.Time, 5e6, out double seconds);
            UnitConversation.GetUnits(PhysicalQuantity.Torque, 2e9, out double meganewtonMetres);

            Assert.Equal(5e6, seconds, 6);
            Assert.Equal(2e3, meganewtonMetres, 6);
        }
    }
}
