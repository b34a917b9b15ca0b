using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Xml.Linq;

namespace TorteRen.Framework.Components.KSS.EtherCat.Implementation
{
  /// <summary>
  /// Reads the hook file that the EtherCAT master writes with what it finds on the bus: one Slave element per device,
  /// with the attributes StationAddress, Online, SerialNo, HwVersion, SwVersion, DeviceName and ArticleNumber.
  /// </summary>
  public static class HookParser
  {
    public static IEnumerable<EcElement> ParseHook(IFileInfo hookFile)
    {
      XDocument document;
      using (var stream = hookFile.OpenRead())
      {
        document = XDocument.Load(stream);
      }

      return document.Descendants().Where(element => element.Name.LocalName == "Slave").Select(slave => new EcElement
      {
        StationAddress = EcElement.ToInt((string)slave.Attribute("StationAddress")),
        IsOnline = (bool?)slave.Attribute("Online") ?? false,
        SerialNo = (string)slave.Attribute("SerialNo"),
        HwVersion = (string)slave.Attribute("HwVersion"),
        SwVersion = (string)slave.Attribute("SwVersion"),
        DeviceName = (string)slave.Attribute("DeviceName"),
        ArticleNumber = (string)slave.Attribute("ArticleNumber")
      }).ToList();
    }
  }
}
