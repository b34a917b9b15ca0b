/*
 * Defines how successive EtherCAT device lists are merged. Elements are matched by station address
 * and count as changed when hardware version, software version, serial number or online state
 * differ. A merged element is always a new one built from the previous element.
 */
using System;
using System.Collections.Generic;
using Landalia.Reactive.MergeChanges;

namespace TorteRen.Framework.Components.KSS.EtherCat.Implementation
{
  public class EcMergeStrategy : MergeStrategy<EcElement, int>
  {
    public EcMergeStrategy() : base(e => e.StationAddress, HasContentChangeComparer.Default, Update)
    {
    }

    /// <summary>
    /// With no current element, the result is a copy of prev with false passed where the online
    /// state goes. Otherwise it takes current's online state and its five string values, turning
    /// null into an empty string. Elements at different station addresses throw.
    /// </summary>
    private static EcElement Update(EcElement prev, EcElement current)
    {
      if (current != null && current.StationAddress != prev.StationAddress)
        throw new ArgumentException($"The EcElements aren't equal! '{current}' cannot update '{prev}'!");

      var update = current == null ? new EcElement(prev, false) : new EcElement(prev, current.IsOnline) {HwVersion = current.HwVersion ?? string.Empty, SwVersion = current.SwVersion ?? string.Empty, SerialNo = current.SerialNo ?? string.Empty, DeviceName = current.DeviceName ?? string.Empty, ArticleNumber = current.ArticleNumber ?? string.Empty};
      return update;
    }

    private sealed class HasContentChangeComparer : IEqualityComparer<EcElement>
    {
      public static HasContentChangeComparer Default { get; } = new HasContentChangeComparer();

      public bool Equals(EcElement x, EcElement y)
      {
        if (ReferenceEquals(x, y)) return true;
        if (ReferenceEquals(x, null)) return false;
        if (ReferenceEquals(y, null)) return false;
        if (x.GetType() != y.GetType()) return false;

        // DeviceName and ArticleNumber are not compared, so two elements differing only in those
        // count as equal here.
        return string.Equals(x.HwVersion, y.HwVersion) && string.Equals(x.SwVersion, y.SwVersion) && string.Equals(x.SerialNo, y.SerialNo) && x.IsOnline == y.IsOnline;
      }

      public int GetHashCode(EcElement obj)
      {
        unchecked
        {
          var hashCode = obj.HwVersion != null ? obj.HwVersion.GetHashCode() : 0;
          hashCode = (hashCode * 397) ^ (obj.SwVersion != null ? obj.SwVersion.GetHashCode() : 0);
          hashCode = (hashCode * 397) ^ (obj.SerialNo != null ? obj.SerialNo.GetHashCode() : 0);
          hashCode = (hashCode * 397) ^ obj.IsOnline.GetHashCode();
          return hashCode;
        }
      }
    }
  }
}
