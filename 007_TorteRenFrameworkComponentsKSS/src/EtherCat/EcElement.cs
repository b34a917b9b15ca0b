/*
 * Describes one EtherCAT device: its identity (vendor, product code, revision, serial number,
 * versions), its place on the bus (station address, parent address and port) and its state
 * (online, hot-connect). Static helpers translate between the bus enum, ENI configuration file
 * names, kscp_info bus text, display names and hook file names. Lookups from strings fall back to
 * None on unknown input, while lookups from the enum throw for values outside its five members.
 * Equality and hashing cover every stored property except VendorName, so copies of one device stop
 * being equal once IsOnline differs.
 */
using System;

namespace TorteRen.Framework.Components.KSS.EtherCat
{
    public class EcElement : IEquatable<EcElement>
    {
        #region Constants and Fields

        /// <summary>
        /// GetBusId lowercases its input before matching these names, so they must stay lowercase
        /// or they can never match.
        /// </summary>
        private const string EniKcb = "ecatms_config.xml";
        private const string EniSysX42 = "ecatms_sys_x42_config.xml";
        private const string EniSysX44 = "ecatms_sys_x44_config.xml";
        private const string EniSysX48 = "ecatms_sys_x48_config.xml";
        /// <summary>
        /// The only VendorId for which IsLandalia reports true.
        /// </summary>
        private const int LandaliaEsiVendorId = 24776;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Leaves numeric properties at 0, strings null, both flags false and BusId at None.
        /// </summary>
        public EcElement()
        {
        }

        /// <summary>
        /// Copies every identity, position and version property from source, but takes IsOnline
        /// from the argument instead of from source and leaves VendorName unset.
        /// </summary>
        public EcElement(EcElement source, bool isOnline = false)
        {
            // Reading a property first means a null source throws before any property of the new
            // instance is assigned.
            _ = source.BusId;
            IsOnline = isOnline;
            BusId = source.BusId;
            HotConnect = source.HotConnect;
            HwVersion = source.HwVersion;
            Model = source.Model;
            Name = source.Name;
            ParentAddress = source.ParentAddress;
            ParentPort = source.ParentPort;
            ProdCode = source.ProdCode;
            Revision = source.Revision;
            SerialNo = source.SerialNo;
            StationAddress = source.StationAddress;
            SwVersion = source.SwVersion;
            VendorId = source.VendorId;
            DeviceName = source.DeviceName;
            ArticleNumber = source.ArticleNumber;
        }

        #endregion

        #region Properties

        public string ArticleNumber { get; set; }

        public EcBusId BusId { get; set; }

        public string DeviceName { get; set; }

        public bool HotConnect { get; set; }

        public string HwVersion { get; set; }

        /// <summary>
        /// Computed from VendorId on every read, so it follows later changes to VendorId.
        /// </summary>
        public bool IsLandalia => IsLandaliaVendor(VendorId);

        public bool IsOnline { get; set; }
        
        public string Model { get; set; }

        public string Name { get; set; }

        public int ParentAddress { get; set; }

        public string ParentPort { get; set; }

        public int ProdCode { get; set; }

        public int Revision { get; set; }

        public string SerialNo { get; set; }

        public int StationAddress { get; set; }

        public string SwVersion { get; set; }

        public int VendorId { get; set; }

        public string VendorName { get; set; }

        #endregion

        #region Public methods and operators

        /// <summary>
        /// Matching ignores case, e.g. "ECATMS_Config.xml" becomes "ecatms_config.xml" and gives
        /// KCB. Any other text, including a name that still carries a directory, gives None, and a
        /// null argument throws.
        /// </summary>
        public static EcBusId GetBusId(string eniFileName)
        {
            switch (eniFileName.ToLowerInvariant())
            {
                case EniSysX42:
                    return EcBusId.SysX42;
                case EniSysX44:
                    return EcBusId.SysX44;
                case EniSysX48:
                    return EcBusId.SysX48;
                case EniKcb:
                    return EcBusId.KCB;
                default:
                    return EcBusId.None;
            }
        }

        /// <summary>
        ///     Converts <see cref="EcBusId" /> from kscp_info response to <see cref="EcBusId" />
        /// </summary>
        /// <param name="ecBusIdText"><see cref="EcBusId" /> in kscp_info response.</param>
        /// <returns>Converted <see cref="EcBusId" /> as enumeration member.</returns>
        public static EcBusId GetBusIdFromText(string ecBusIdText)
        {
            // Unlike GetBusId this match is exact and case-sensitive, so "sys-x42" gives None.
            switch (ecBusIdText)
            {
                case "ECAT-CTRLBUS":
                    return EcBusId.KCB;
                case "SYS-X42":
                    return EcBusId.SysX42;
                case "SYS-X44":
                    return EcBusId.SysX44;
                case "SYS-X48":
                    return EcBusId.SysX48;
                default:
                    return EcBusId.None;
            }
        }

        public static string GetBusIdText(EcBusId ecBusId)
        {
            switch (ecBusId)
            {
                case EcBusId.None:
                    return "<none>";
                case EcBusId.KCB:
                    return "ECAT-CTRLBUS";
                case EcBusId.SysX42:
                    return "SYS-X42";
                case EcBusId.SysX44:
                    return "SYS-X44";
                case EcBusId.SysX48:
                    return "SYS-X48";
                default:
                    throw new ArgumentOutOfRangeException(nameof(ecBusId), ecBusId, null);
            }
        }

        public static string GetBusName(string eniFileName)
        {
            return GetBusName(GetBusId(eniFileName));
        }

        public static string GetBusName(EcBusId ecBusId)
        {
            switch (ecBusId)
            {
                case EcBusId.None:
                    return "<none>";
                case EcBusId.KCB:
                    return "LANDALIA Controller Bus (KCB)";
                case EcBusId.SysX42:
                    return "LANDALIA Operator Panel Interface (SYS-X42)";
                case EcBusId.SysX44:
                    return "LANDALIA Extension Bus (SYS-X44)";
                case EcBusId.SysX48:
                    return "LANDALIA System Bus (SYS-X48)";
                default:
                    throw new ArgumentOutOfRangeException(nameof(ecBusId), ecBusId, null);
            }
        }

        public static string GetEniFileName(EcBusId ecBusId)
        {
            switch (ecBusId)
            {
                case EcBusId.None:
                    return "<none>";
                case EcBusId.KCB:
                    return EniKcb;
                case EcBusId.SysX42:
                    return EniSysX42;
                case EcBusId.SysX44:
                    return EniSysX44;
                case EcBusId.SysX48:
                    return EniSysX48;
                default:
                    throw new ArgumentOutOfRangeException(nameof(ecBusId), ecBusId, null);
            }
        }

        /// <summary>
        /// GetBusId does not recognise these names, so passing a hook file name there gives None.
        /// </summary>
        public static string GetHookFileName(EcBusId ecBusId)
        {
            switch (ecBusId)
            {
                case EcBusId.None:
                    return "<none>";
                case EcBusId.KCB:
                    return "EcOpc_CTRLBUS.xml";
                case EcBusId.SysX42:
                    return "EcOpc_X42.xml";
                case EcBusId.SysX44:
                    return "EcOpc_X44.xml";
                case EcBusId.SysX48:
                    return "EcOpc_X48.xml";
                default:
                    throw new ArgumentOutOfRangeException(nameof(ecBusId), ecBusId, null);
            }
        }

        /// <summary>
        /// Compares property by property; the string comparisons are ordinal and case-sensitive,
        /// and two nulls count as equal. This overload does not check the runtime type.
        /// </summary>
        public bool Equals(EcElement other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return
                BusId == other.BusId
                && string.Equals(Model, other.Model)
                && VendorId == other.VendorId
                && ProdCode == other.ProdCode
                && Revision == other.Revision
                && string.Equals(HwVersion, other.HwVersion)
                && IsOnline == other.IsOnline
                && string.Equals(SerialNo, other.SerialNo)
                && string.Equals(Name, other.Name)
                && StationAddress == other.StationAddress
                && string.Equals(SwVersion, other.SwVersion)
                && ParentAddress == other.ParentAddress
                && string.Equals(ParentPort, other.ParentPort)
                && HotConnect == other.HotConnect
                && string.Equals(ArticleNumber, other.ArticleNumber)
                && string.Equals(DeviceName, other.DeviceName);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Requires the exact same runtime type, so a derived instance never equals a base
            // instance through this overload.
            return obj.GetType() == GetType() && Equals((EcElement) obj);
        }

        public override int GetHashCode()
        {
            // Lets the repeated multiplication wrap on overflow instead of throwing when the build
            // checks arithmetic.
            unchecked
            {
                var hashCode = BusId.GetHashCode();
                // Mixes in the same properties that Equals compares, so equal elements get equal
                // hashes. All of them are settable, so an element must not be changed while it is
                // a key in a hash-based collection.
                hashCode = (hashCode * 397 * 397) ^ (Model?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ VendorId;
                hashCode = (hashCode * 397) ^ ProdCode;
                hashCode = (hashCode * 397) ^ Revision;
                hashCode = (hashCode * 397) ^ (HwVersion?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ IsOnline.GetHashCode();
                hashCode = (hashCode * 397) ^ (SerialNo?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (Name?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ StationAddress;
                hashCode = (hashCode * 397) ^ (SwVersion?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (DeviceName?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (ArticleNumber?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ ParentAddress;
                hashCode = (hashCode * 397) ^ (ParentPort?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ HotConnect.GetHashCode();
                return hashCode;
            }
        }

        public override string ToString()
        {
            // Tripled braces produce literal braces around the text. For example, VendorId 2,
            // ProdCode 255 and Revision 16 print as "V0x2 P0xff R0x10". HotConnect false with
            // IsOnline true prints just "Onl" before the closing brace.
            return
                $"{{{BusId}:{Name}({StationAddress})- '{Model}' V0x{VendorId:x} P0x{ProdCode:x} R0x{Revision:x} SN_{SerialNo} {(HotConnect ? "Hot" : "")}{(IsOnline ? "Onl" : "Dwn")}}}";
        }
        #endregion

        #region Methods
        /// <summary>
        /// Parses decimal text or hexadecimal text marked by an 'x'. For example, "0x1A" gives 26,
        /// "17" gives 17, and empty, null or unparsable text gives -1. Hex values above 0x7FFFFFFF
        /// wrap negative, so "0xFFFFFFFF" also gives -1.
        /// </summary>
        internal static int ToInt(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return -1;
            }
            int result;
            // Only the first 'x' counts and everything before it is ignored, so "12x10" parses the
            // "10" as hex and gives 16.
            var hexIndex = value.IndexOf("x", StringComparison.OrdinalIgnoreCase);
            if (hexIndex != -1)
            {
                return int.TryParse(value.Substring(hexIndex + 1), 
                    System.Globalization.NumberStyles.HexNumber, null, out result) ? result : -1;
            }
            // Decimal parsing uses the current culture. Values that overflow int make TryParse
            // fail, so they give -1.
            return int.TryParse(value, out result) ? result : -1;
        }
        private static bool IsLandaliaVendor(int vendorId)
        {
            return vendorId == LandaliaEsiVendorId;
        }

        /// <summary>
        /// None is the zero value, so a new element and any unmatched lookup both land on None.
        /// </summary>
        public enum EcBusId
        {
            None,
            KCB,
            SysX42,
            SysX44,
            SysX48
        }
        #endregion
    }
}
