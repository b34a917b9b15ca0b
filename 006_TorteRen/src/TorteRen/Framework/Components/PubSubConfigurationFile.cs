/*
 * Pairs a parsed PubSub configuration with the name of the file it came from; both are fixed at
 * construction.
 */
namespace TorteRen.Framework.Components
{
  using TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration;

  public class PubSubConfigurationFile
  {
    public PubSubConfigurationFile(string fileName, PubSubConfigDataType configuration)
    {
      ConfigFileName = fileName;
      Configuration = configuration;
    }

    public PubSubConfigDataType Configuration { get; }

    public string ConfigFileName { get; }
  }
}
