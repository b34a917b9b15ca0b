/*
 * Browses and reads the diagnosis tree through an in-process server, checking the sorted names of
 * sources and points, display names, values and engineering units. xUnit creates one class
 * instance per test, so the field initializer gives each test a fresh server, and Dispose stops
 * it. Names browses one node, keeps the references of one node class, and drops the NodeVersion
 * property so only sources or points remain. It sorts them ordinally so the expected arrays do not
 * depend on the order the server browses in.
 */
using System;
using System.Linq;
using NormeTra.UaBase;
using Xunit;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.Tests
{
    /// The diagnosis data sources and points that the TestMonitoringFacade serves, browsed and read through the server.
    public sealed class KssDiagnosisSourceTests : IDisposable
    {
        private readonly KssDiagnosisTestServer server = KssDiagnosisTestServer.Start();

        [Fact]
        public void TheDataSources_AreBrowsedWithTheirPoints_AndAPointIsRead()
        {
            // The objects directly below the Diagnosis root are the data sources. The ordinal sort
            // puts upper-case letters before lower-case ones, so "NGSharedODiag" comes before
            // "NextGen".
            Assert.Equal(new[]
            {
                "ApplGateAgent", "CFDiag", "DiagCabCtrl", "ECatIO", "HnfHlp", "IBusDrv", "KRC-IO", "MainBoardDrv", "NGSharedODiag", "NextGen",
                "Overview", "PNIODriver", "ProConOS", "RS232", "SysManDiag", "TransferAppIO"
            }, Names(NodeClass.Object));
            Assert.Equal(new[] { "1", "2", "3", "4", "5" }, Names(NodeClass.Variable, "SysManDiag"));

            DataValue value = server.Read(Attributes.Value, "SysManDiag", "3");

            Assert.True(StatusCode.IsGood(value.StatusCode), value.StatusCode.ToString());
            Assert.Equal(17, value.WrappedValue.Value);
        }

        [Fact]
        public void AGroupedSource_LiesBelowItsGroup_NamedByItsKindAndNumber_AndItsPointsAreRead()
        {
            Assert.Equal(new[] { "NextGenAxis#1", "NextGenAxis#2", "NextGenAxis#3", "NextGenAxis#4", "NextGenAxis#5", "NextGenAxis#6", "NextGenSupply#1" },
                Names(NodeClass.Object, "NextGen"));
            // Browse names keep the group prefix and display names drop it, so NextGenAxis#3 is
            // shown as Axis#3 and NextGenSupply#1 as Supply#1.
            Assert.Equal(new[] { "Axis#3", "Supply#1" }, new[] { "NextGenAxis#3", "NextGenSupply#1" }
                .Select(source => ((LocalizedText) server.Read(Attributes.DisplayName, "NextGen", source).WrappedValue.Value).Text));

            Assert.Equal(17, server.Read(Attributes.Value, "NextGen", "NextGenAxis#3", "25").WrappedValue.Value);
            // A path can pass through intermediate nodes. Here the source below HnfHlp is reached
            // through Controllerbus before its point "3" is read.
            Assert.Equal(17, server.Read(Attributes.Value, "HnfHlp", "Controllerbus", "LANDALIA Servo Pack (KSP)", "3").WrappedValue.Value);
        }

        [Fact]
        public void PointsOfASourceSharingADisplayName_AreToldApartByTheirNames()
        {
            // The points' browse names are "1" to "5", and their display names carry the source
            // name with the same number, so points that would otherwise look alike stay distinct.
            Assert.Equal(new[] { "testPoint_SysManDiag#1", "testPoint_SysManDiag#2", "testPoint_SysManDiag#3", "testPoint_SysManDiag#4", "testPoint_SysManDiag#5" },
                server.Browse("SysManDiag").Where(reference => reference.NodeClass == NodeClass.Variable && reference.BrowseName.Name != "NodeVersion")
                    .Select(reference => reference.DisplayName.Text).OrderBy(name => name, StringComparer.Ordinal));
        }

        [Fact]
        public void APointOfAPhysicalQuantity_CarriesItsEngineeringUnit()
        {
            // The EngineeringUnits property of point "1" holds an ExtensionObject whose body is
            // the EUInformation. Its UnitId must equal the Ampere entry and its display text must
            // be "A".
            var unit = (EUInformation) ((ExtensionObject) server.Read(Attributes.Value, "SysManDiag", "1", "EngineeringUnits").WrappedValue.Value).Body;

            Assert.Equal(EngineeringUnits.Ampere.UnitId, unit.UnitId);
            Assert.Equal("A", unit.DisplayName.Text);
        }

        public void Dispose()
        {
            ((IDisposable) server).Dispose();
        }

        private string[] Names(NodeClass nodeClass, params string[] path)
        {
            return server.Browse(path).Where(reference => reference.NodeClass == nodeClass && reference.BrowseName.Name != "NodeVersion")
                .Select(reference => reference.BrowseName.Name).OrderBy(name => name, StringComparer.Ordinal).ToArray();
        }
    }
}
