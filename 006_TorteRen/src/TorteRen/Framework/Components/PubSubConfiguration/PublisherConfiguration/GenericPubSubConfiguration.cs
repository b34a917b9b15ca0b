using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Xml;
using TorteRen.Core.Trace;
using TorteRen.Framework.Components.ErrorStateManager;
using TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration.Json;
using TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration.Json.Converter;
using Landalia.OpcUaModel;
using Landalia.SignXmlConfig;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NormeTra.UaBase;
using KeyValuePair = NormeTra.UaBase.KeyValuePair;

namespace TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration {
  /// <summary>
  /// Loads, initializes and validates the generic PubSub config .pscj file containing data sets and connection parameters
  /// </summary>
  public class GenericPubSubConfiguration {
    private readonly IErrorStateListener errorStateListener;
    /// <summary>
    /// These counters are static, so ids keep rising across every configuration read by any
    /// instance in the process. A second file continues numbering where the first stopped instead
    /// of restarting at 1. As ushort they wrap to 0 after 65535.
    /// </summary>
    private static ushort dataSetWriterIdsCounter = 1;
    private static ushort writerGroupIdsCounter = 1;

    public GenericPubSubConfiguration(IErrorStateListener errorStateListener, IFrameworkNodeManager nodeManager) {
      NodeManager = nodeManager;
      this.errorStateListener = errorStateListener;
    }

    /// <summary>
    /// The node manager whose server provides the namespace URIs for the published data sets.
    /// </summary>
    private IFrameworkNodeManager NodeManager { get; }

    /// <summary>
    /// Reads the generic pubsub config file and returns the datasets and datavariables along with the info of the connection parameter
    /// </summary>
    /// <param name="genericConfigFile">pubsub configuration file including relative path</param>
    public PubSubConfigDataType ReadPubSubConfiguration(IFileInfo genericConfigFile) {
      // A missing file yields null without logging. Open or read errors are logged and also yield
      // null, so callers cannot tell the two cases apart.
      if (!genericConfigFile.Exists) {
        return null;
      }

      try {
        using var stream = genericConfigFile.OpenRead();
        return ReadPubSubConfiguration(stream, genericConfigFile.FullName);
      } catch (Exception ex) {
        LandaliaLogger.Error(ex, $"Error opening file {genericConfigFile.FullName}");
      }

      return null;
    }

    private static bool ValidateConfig(Stream configStream, bool isLandaliaConnect, string fileName, out JObject root) {
      root = null;
      var ser = new SerializationUtil(new FileSystem());
      XmlDocument document;
      try {
        document = ser.ReadXmlDocument(configStream, out _);
      } catch (Exception e) {
        LandaliaLogger.Error(e, $"The PubSubConfiguration file '{fileName}' is invalid! ({e.Message.Replace("\"", "")})");
        return false;
      }

      // The signature is checked on the parsed XML form before the JSON is read. Signing is
      // required only for the file named LandaliaConnect.pscj; a signature that other files carry
      // must verify too. The connection name is checked separately below.
      SerializationUtil.VerifySignatureFromDocument(document, !isLandaliaConnect);

      // The XML read above consumed the stream, so it is rewound for the JSON parse. A
      // non-seekable stream is read from its current position, which normally makes the JSON read
      // below fail.
      if (configStream.CanSeek) {
        configStream.Seek(0, SeekOrigin.Begin);
      }

      bool hasSignatures;
      try {
        var rootAllSigns = (JObject)JToken.ReadFrom(new JsonTextReader(new StreamReader(configStream)));
        // StripSignature removes the signature entries and reports through hasSignatures whether
        // any were present. A null result counts as a read failure.
        root = ser.StripSignature(rootAllSigns, out hasSignatures);
        if (root is null) {
          LandaliaLogger.Error("read failed " + fileName);
          return false;
        }
      } catch (Exception e) {
        LandaliaLogger.Error(e, "read failed " + fileName);
        return false;
      }

      var connectionName = (string)root["ConnectionParameter"]?["ConnectionName"];
      // A connection named "LandaliaConnect" (compared case-insensitively) is rejected when the
      // file carries no signature, whatever the file itself is called.
      if ("LandaliaConnect".Equals(connectionName, StringComparison.OrdinalIgnoreCase) && !hasSignatures) {
        LandaliaLogger.Error("file contains \"LandaliaConnect\" connection but is not signed (" + fileName + ")");
        return false;
      }

      return true;
    }

    /// <summary>
    /// Reads the generic pubsub config file and returns the datasets and datavariables along with the info of the connection parameter
    /// </summary>
    /// <param name="configFileStream">Stream of the pubsub configuration file containing the json data.</param>
    /// <param name="fullName">name of the config file.</param>
    private PubSubConfigDataType ReadPubSubConfiguration(Stream configFileStream, string fullName) {
      try {
        var dsConfig = ReadPubSubConfigurationDataType(configFileStream, fullName);
        // A configuration without ConnectionParameter is rejected, because
        // CreateDataSetConfiguration and GetWriterGroupsFromConfig dereference it unconditionally.
        if (dsConfig?.ConnectionParameter is null) {
          LandaliaLogger.Error($"ReadPubSubConfigurationDataType failed for {fullName}");
          return null;
        }

        var pubSubConfig = CreateDataSetConfiguration(dsConfig);
        LandaliaLogger.Debug($"successfully processed {fullName}");
        return pubSubConfig;
      } catch (Exception e) {
        LandaliaLogger.Error(e, $"unhandled exception for {fullName}!");
        return null;
      }
    }

    private PubSubGenericDataSetConfiguration ReadPubSubConfigurationDataType(Stream configFileStream, string fullName) {
      // The file name alone, without the path, decides whether the LandaliaConnect.pscj signing
      // rules apply, and it is the name reported in info messages.
      string fileName = Path.GetFileName(fullName);
      if (fileName is null) {
        return null;
      }

      var isLandaliaConnect = fileName.Equals("LandaliaConnect.pscj", StringComparison.OrdinalIgnoreCase);
      JObject jObjectWithoutSigning;
      try {
        if (!ValidateConfig(configFileStream, isLandaliaConnect, fullName, out jObjectWithoutSigning)) {
          errorStateListener.AddInfoMsg("DevCon_6", 6, fileName);
          return null;
        }
      } catch (SecureConfigurationException ex) {
        // A missing signature is logged without raising DevCon_6. Any other recorded failure
        // raises DevCon_6, and every SecureConfigurationException ends the read with null.
        if (ex.Failures == SecureConfigurationException.Failure.NoSignature) {
          LandaliaLogger.Error($"LandaliaConnect.pscj must have a signature ({fileName})");
          return null;
        }

        if (ex.Failures != SecureConfigurationException.Failure.None) {
          errorStateListener.AddInfoMsg("DevCon_6", 6, fileName);
        }

        LandaliaLogger.Error(ex, $"the file {fileName} is signed but the signature is invalid!");
        return null;
      }

      // The signature-free object is serialized back to text so that "|" can be replaced by ","
      // before deserializing. This replacement applies to every occurrence in the file, including
      // inside string values.
      var s = jObjectWithoutSigning.ToString();
      s = s.Replace("|", ",");
      try {
        var result = JsonConvert.DeserializeObject<PubSubGenericDataSetConfiguration>(s, new PubSubDataSetConverter());
        if (result is not null) {
          result.FileName = fileName;
        }

        // When a KRL variable is configured to drive enabling, the connection starts disabled
        // regardless of the Enabled value in the file.
        if (result?.ConnectionParameter?.EnabledKrlVar != null) {
          result.ConnectionParameter.Enabled = false;
        }

        return result;
      } catch (Exception e) {
        LandaliaLogger.Error(e, $"Failed to deserialize file {fileName}");
        errorStateListener.AddInfoMsg("DevCon_6", 6, fileName);
        return null;
      }
    }

    /// <summary>
    /// Converts a collection containing custom C# datasets to a collection containing OPC UA DataSetWriterDataType objects.
    /// A DataSetWriter combines DataSets (PublishedDataSet) and a MessageConfiguration.
    /// </summary>
    /// <param name="configDataSets"> a collection which will be converted to a DataSetWriterDataTypeCollection </param>
    /// <returns> an OPC UA conform collection which also contains the configuration for a DataSetWriter</returns>
    private static DataSetWriterDataTypeCollection ConvertConfigDataSetsToDataSetWriterDataTypes(IEnumerable<PubSubDataSet> configDataSets) {
      var result = new DataSetWriterDataTypeCollection();
      ushort counter = 1;

      // Data sets with a null or empty Topic get no writer, because a broker writer needs a queue
      // name. The local counter only advances for data sets that are kept, so writer name suffixes
      // stay consecutive.
      foreach (var set in configDataSets.Where(set => !string.IsNullOrEmpty(set.Topic))) {
        string queueName = set.Topic.Trim();
        var dataSetWriterDataType = new DataSetWriterDataType {
          Name = set.Name + "Writer_" + counter,
          Enabled = set.Enabled,
          DataSetFieldContentMask = set.FieldContentMask,
          DataSetName = set.Name, // associate to PublishedDataSet
          DataSetWriterId = dataSetWriterIdsCounter++,
          KeyFrameCount = (uint) set.KeyFrameCount,
          TransportSettings = new ExtensionObject(new BrokerDataSetWriterTransportDataType {
            QueueName = queueName
          }),
          MessageSettings = new ExtensionObject(new JsonDataSetWriterMessageDataType {
            DataSetMessageContentMask = set.MessageContentMask
          })
        };

        result.Add(dataSetWriterDataType);
        ++counter;
      }

      return result;
    }

    /// <summary>
    /// Constructs an OPC UA conform PubSubConfigurationDataType which contains the PubSubConnection (including clientconfiguration + datasetwriter), PublishedDataSets.
    /// </summary>
    /// dsConfig contains the DataSets (custom C# objects), DataVariables and ConnectionParameter (Uri, cert, certstore)
    private PubSubConfigDataType CreateDataSetConfiguration(PubSubGenericDataSetConfiguration dsConfig) {
      var writerGroups = GetWriterGroupsFromConfig(dsConfig);

      string address = dsConfig.ConnectionParameter.Address?.Trim();
      var pubSubConfigDataType = new PubSubConfigurationDataType {
        Connections = new PubSubConnectionDataTypeCollection
        {
          // we should only have a single connection on one client for this application
          new LandaliaPubSubConnectionDataType
          {
            // The connection name defaults to "DefaultConnectionName" only here. Writer group
            // names in GetWriterGroupsFromConfig use the raw value, which becomes an empty prefix
            // when it is null.
            EnabledVar = dsConfig.ConnectionParameter.EnabledKrlVar,
            FileName = dsConfig.FileName,
            Name = dsConfig.ConnectionParameter.ConnectionName ?? "DefaultConnectionName",
            Enabled = dsConfig.ConnectionParameter.Enabled,
            Address = new ExtensionObject(new NetworkAddressUrlDataType
            {
              Url = address,
              NetworkInterface = ""
            }),
            PublisherId = new Variant(dsConfig.ConnectionParameter.PublisherId),
            TransportProfileUri = address != null && address.StartsWith("mqtts") ? "http://opcfoundation.org/UAProfile/Transport/mqtts-uajson" : "http://opcfoundation.org/UAProfile/Transport/mqtt-uajson",
            WriterGroups = writerGroups,
            ConnectionProperties = GetConnectionProperties(dsConfig)
          }
        },
        PublishedDataSets = PublishedDataSetFactory.GetPublishedDataSets(dsConfig, NodeManager.Server.NamespaceUris)
      }; 

      return new PubSubConfigDataType(pubSubConfigDataType, dsConfig); ;
    }

    /// <summary>
    /// Creates the connection-related parameters which are used to log on to the message broker.
    /// This contains username and password. The password is in most use cases empty.
    /// Protocol version, TLSProtocol version, PreferredLanguages and TrustedCertificates are the rest of the parameters.
    /// </summary>
    /// <param name="dsConfig">pubsub config</param>
    /// <returns>the connection properties</returns>
    private static KeyValuePairCollection GetConnectionProperties(PubSubGenericDataSetConfiguration dsConfig) {
      var connectionProperties = new KeyValuePairCollection();
      if(dsConfig.ConnectionParameter == null) {
        return connectionProperties;
      }

      if (dsConfig.ConnectionParameter.UserName != null) {
        var usernameParam = new KeyValuePair {
          Key = EnumMqttClientConfigurationParameters.UserName.ToString(),
          Value = dsConfig.ConnectionParameter.UserName
        };
        connectionProperties.Add(usernameParam);
      }

      if (dsConfig.ConnectionParameter.Password != null) {
        var passwordParam = new KeyValuePair {
          Key = EnumMqttClientConfigurationParameters.Password.ToString(),
          Value = dsConfig.ConnectionParameter.Password
        };
        connectionProperties.Add(passwordParam);
      }

      if (dsConfig.ConnectionParameter.PreferredLanguage != null) {
        var languageParam = new KeyValuePair {
          Key = EnumMqttClientConfigurationParameters.PreferredLanguage.ToString(),
          Value = dsConfig.ConnectionParameter.PreferredLanguage
        };
        connectionProperties.Add(languageParam);
      }

      // TrustedCertificates is dereferenced without a null check, so the deserializer must always
      // supply a collection. Only the thumbprints are passed on.
      if (dsConfig.ConnectionParameter.TrustedCertificates.Count > 0) {
        var trustedCertificates = dsConfig.ConnectionParameter.TrustedCertificates.Select(certificate => certificate.Thumbprint);
        var trustedCertsParam = new KeyValuePair {
          Key = EnumMqttClientConfigurationParameters.TrustedCertificates.ToString(),
          Value = new Variant(trustedCertificates)
        };
        connectionProperties.Add(trustedCertsParam);
      }

      // Protocol and TLS versions are always added, as the integer values of their enums. User
      // name, password, language and certificates are added only when present.
      var protocolVersionParam = new KeyValuePair {
        Key = EnumMqttClientConfigurationParameters.ProtocolVersion.ToString(),
        Value = (int) dsConfig.ConnectionParameter.ProtocolVersion
      };
      connectionProperties.Add(protocolVersionParam);

      var tlsVersionParam = new KeyValuePair {
        Key = EnumMqttClientConfigurationParameters.TlsProtocolVersion.ToString(),
        Value = (int) dsConfig.ConnectionParameter.TlsProtocolVersion
      };
      connectionProperties.Add(tlsVersionParam);

      return connectionProperties;
    }

    /// <summary>
    /// Sorts and groups datasets into combinations of groups + datasets. Datasets having the same WriterGroup setting are grouped to a WriterGroupDataType
    /// object. All datasets having the same WriterGroup are assigned to the same WriterGroupDataType object.
    /// </summary>
    /// <param name="dsConfig">a PubSubGenericDataSetConfiguration config object containing to attribute DataSets, a collection with all custom C# DataSet objects</param>
    public static WriterGroupDataTypeCollection GetWriterGroupsFromConfig(PubSubGenericDataSetConfiguration dsConfig) {
      // Writer groups are keyed by publishing interval, network message content mask and requested
      // delivery guarantee. Each distinct combination becomes one WriterGroupDataType, and every
      // data set sharing those three values lands in that group.
      var groupCounter = 1;
      // this creates a unique object for all settings regarding a WriterGroup.
      // Every unique object is filled with a list of datasets having the same settings for that object.
      var writerGroups =
          from set in dsConfig.DataSets
          group set by new {set.PublishingInterval, set.NetworkMessageContentMask, set.RequestedDeliveryGuarantee}
          into writerGroup
          let dataSetsMatchingTheGroup = from ds in dsConfig.DataSets
            where ds.NetworkMessageContentMask.Equals(writerGroup.Key.NetworkMessageContentMask) && 
                  ds.PublishingInterval.Equals(writerGroup.Key.PublishingInterval) && 
                  ds.RequestedDeliveryGuarantee.Equals(writerGroup.Key.RequestedDeliveryGuarantee)
            select ds
          select new {writerGroup, configDataSets = dataSetsMatchingTheGroup}
        into combination
          // for each combination of groups+datasets, convert datasets to dataset writers
          // and later on also create a writergroup
          let dsWriterDataTypes = ConvertConfigDataSetsToDataSetWriterDataTypes(combination.configDataSets)
          select new {combination, dsWriterDataTypes}
        into wri
          // converts the configuration data extracted from the configfile to a writergroup settings object
          select new WriterGroupDataType {
            // groupCounter is incremented inside the query, so the "_1", "_2" name suffixes are
            // assigned when the result is enumerated. AddRange below enumerates it exactly once.
            Name = dsConfig.ConnectionParameter.ConnectionName + "WriterGroup_" + groupCounter++,
            Enabled = true,
            PublishingInterval = wri.combination.writerGroup.Key.PublishingInterval.TotalMilliseconds,
            KeepAliveTime = 120000,
            SecurityMode = MessageSecurityMode.None,
            Priority = 0,
            SecurityGroupId = "",
            MaxNetworkMessageSize = 100000,
            DataSetWriters = wri.dsWriterDataTypes, //DataSetWriterDataTypeCollection
            WriterGroupId = writerGroupIdsCounter++,
            MessageSettings = new ExtensionObject(
              new JsonWriterGroupMessageDataType {
                NetworkMessageContentMask = wri.combination.writerGroup.Key.NetworkMessageContentMask
              }
            ),
            TransportSettings = new ExtensionObject(new BrokerWriterGroupTransportDataType {
              RequestedDeliveryGuarantee = wri.combination.writerGroup.Key.RequestedDeliveryGuarantee
            })
          };

      var result = new WriterGroupDataTypeCollection();
      result.AddRange(writerGroups);
      return result;
    }
  }

  public class LandaliaPubSubConnectionDataType : PubSubConnectionDataType {
    public string EnabledVar { get; internal set; }
    public string FileName { get; set; }
  }
}
