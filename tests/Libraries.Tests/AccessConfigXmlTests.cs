// Tests of 002: an access-config file is loaded (through 020, as 006 does) and validated.
using System;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using Landalia.AccessConfigXml;
using Landalia.SignXmlConfig;
using Xunit;

namespace Libraries.Tests
{
    public class AccessConfigXmlTests
    {
        /// <summary>
        /// Writes the XML to a temp file with a GUID name so separate runs don't collide, then
        /// reads it back through the path overload with a real file system. The finally deletes the
        /// file even when reading or deserializing throws.
        /// </summary>
        private static UserRightsConfiguration Load(string xml)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            File.WriteAllText(path, xml);
            try
            {
                var util = new SerializationUtil(new FileSystem());
                return util.Deserialize<UserRightsConfiguration>(util.ReadXmlDocument(path, out _));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void AccessConfigFileLoadsAndValidates()
        {
            // validBefore is set one year after today, so the file never expires between runs.
            // validFrom is fixed in the past, so neither Expired nor NotYetValid can fire.
            var configuration = Load($@"<opcUaAccess xmlns=""http://www.landalia.com"" validBefore=""{DateTime.Today.AddYears(1):yyyy-MM-dd}"" validFrom=""2020-01-01"">
  <descriptors>
    <node browsePath=""/Robot/Axis1"" dataAddress=""$AXIS_ACT"">
      <permissions><add permission=""read"" userGroup=""Operator"" minSampleRate=""100""/></permissions>
    </node>
  </descriptors>
  <permittedTo><serialNumber>123456</serialNumber></permittedTo>
</opcUaAccess>");

            configuration.Validate();
            Assert.Equal("$AXIS_ACT", configuration.Descriptors.Single().DataAddress);
            // The XML attribute minSampleRate comes back as the property MinSamplingRate: 100 in
            // the file reads back as 100.
            Assert.Equal(100, configuration.Descriptors.Single().Permissions.Single().MinSamplingRate);
            Assert.Equal(new[] { "123456" }, configuration.SerialNumbers);
            Assert.Equal(new DateTime(2020, 1, 1), configuration.ValidFrom);
        }

        [Fact]
        public void ValidationReportsEveryFailureAtOnce()
        {
            // This file has an expired date and no permittedTo element. Both failures must arrive
            // as combined flags in one exception, not only the first one found.
            var configuration = Load(@"<opcUaAccess xmlns=""http://www.landalia.com"" validBefore=""2001-01-01""><descriptors/></opcUaAccess>");

            var exception = Assert.Throws<UserRightsConfigurationException>(() => configuration.Validate());
            Assert.Equal(UserRightsConfigurationException.Failure.NoSerialNumbers | UserRightsConfigurationException.Failure.Expired, exception.Failures);

            // Built in code rather than parsed. A serial number and a ValidBefore ten days out
            // leave only ValidFrom, five days ahead, to fail, and the empty descriptor array adds
            // no flag.
            configuration = new UserRightsConfiguration
            {
                Descriptors = new NodeDescriptor[0], SerialNumbers = new[] { "1" },
                ValidBefore = DateTime.Today.AddDays(10), ValidFrom = DateTime.Today.AddDays(5)
            };
            exception = Assert.Throws<UserRightsConfigurationException>(() => configuration.Validate());
            Assert.Equal(UserRightsConfigurationException.Failure.NotYetValid, exception.Failures);
        }

        [Fact]
        public void UnknownAttributeRejectsTheFile()
        {
            // An attribute the schema doesn't know makes Load return null instead of throwing.
            Assert.Null(Load(@"<opcUaAccess xmlns=""http://www.landalia.com"" validBefore=""2030-01-01"" owner=""x""/>"));
        }

        [Fact]
        public void AbsentValidFromIsNotWritten()
        {
            var configuration = new UserRightsConfiguration { ValidBefore = new DateTime(2030, 1, 1) };
            // While ValidFrom is unset, validFrom is left off the serialized root; once set, it is
            // written as a date only.
            Assert.Null(SerializationUtil.Serialize(configuration).Root.Attribute("validFrom"));

            configuration.ValidFrom = new DateTime(2029, 1, 1);
            Assert.Equal("2029-01-01", SerializationUtil.Serialize(configuration).Root.Attribute("validFrom").Value);
        }
    }
}
