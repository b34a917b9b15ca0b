/*
 * Loads the ENI document, finds every element at any depth whose local name is Slave, and turns
 * each one into an EcElement from its Info, PreviousPort and HotConnect children. Names are
 * matched by local name only, so a namespace on the file does not stop the match. The bus id is
 * read once from the file name and shared by all elements, and the vendor and model texts are
 * looked up in EtherCatDataBase.
 */
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Xml.Linq;

namespace TorteRen.Framework.Components.KSS.EtherCat.Implementation
{
  /// <summary>
  /// Reads the configured slaves of an EtherCAT network information file (ENI, ETG.2100: EtherCATConfig/Config/Slave).
  /// The bus comes from the file name; the elements are offline until the hook file reports them.
  /// </summary>
  public static class EniParser
  {
    public static IEnumerable<EcElement> Parse(IFileInfo eniFile)
    {
      XDocument document;
      using (var stream = eniFile.OpenRead())
      {
        // The whole document is loaded while the stream is open, so nothing reads the file after
        // the using block ends.
        document = XDocument.Load(stream);
      }

      var busId = EcElement.GetBusId(eniFile.Name);
      // ToList converts every slave during this call instead of each time the result is
      // enumerated.
      return document.Descendants().Where(element => element.Name.LocalName == "Slave").Select(slave => ParseSlave(slave, busId)).ToList();
    }

    private static EcElement ParseSlave(XElement slave, EcElement.EcBusId busId)
    {
      var info = Child(slave, "Info");
      var previousPort = Child(slave, "PreviousPort");
      // Vendor id and product code are kept in locals because each one feeds both its stored
      // number and the text lookups below, which take them cast to uint.
      var vendorId = EcElement.ToInt(Value(info, "VendorId"));
      var productCode = EcElement.ToInt(Value(info, "ProductCode"));
      return new EcElement
      {
        BusId = busId,
        Name = Value(info, "Name"),
        StationAddress = EcElement.ToInt(Value(info, "PhysAddr")),
        VendorId = vendorId,
        VendorName = EtherCatDataBase.SlaveVendorText((uint)vendorId),
        ProdCode = productCode,
        Model = EtherCatDataBase.SlaveProdCodeText((EtherCatDataBase.EcVendor)(uint)vendorId, (EtherCatDataBase.EcProductCode)(uint)productCode),
        Revision = EcElement.ToInt(Value(info, "RevisionNo")),
        SerialNo = Value(info, "SerialNo") ?? string.Empty,
        HotConnect = Child(slave, "HotConnect") != null,
        ParentAddress = EcElement.ToInt(Value(previousPort, "PhysAddr")),
        ParentPort = Value(previousPort, "Port")
      };
    }

    /// <summary>
    /// A null parent gives null, so a slave without Info or PreviousPort yields null values here
    /// and does not throw.
    /// </summary>
    private static XElement Child(XElement element, string name) =>
      element?.Elements().FirstOrDefault(child => child.Name.LocalName == name);

    /// <summary>
    /// Gives the trimmed text of the named child or null when it is absent, e.g. a Port child " B "
    /// gives "B".
    /// </summary>
    private static string Value(XElement element, string name) => Child(element, name)?.Value.Trim();
  }
}
