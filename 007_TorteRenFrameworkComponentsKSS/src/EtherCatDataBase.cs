/*
 * Turns a raw EtherCAT slave identity, a vendor id plus a product code, into display text. The
 * uint overloads only cast to the EcVendor and EcProductCode enums and forward to the enum
 * overloads, so both entry points give the same text for the same numbers. SlaveProdCodeText first
 * builds a generic fallback from SlaveVendorText and the product code in hexadecimal. It then
 * looks the product up in a per-vendor switch and returns a model name when one matches. Any miss
 * yields that fallback, whether the product code is unnamed, the vendor has no branch or the
 * vendor's table lacks the product. These methods read and write no shared state, so they need no
 * particular call order.
 */
using System;

namespace TorteRen.Framework.Components.KSS
{
#pragma warning disable CS1591
    public static partial class EtherCatDataBase
    {

        /// <summary>
        /// use text to display slaveinfo
        /// </summary>
        public static string SlaveProdCodeText(uint vendor, uint product)
        {
            // Casting a uint to an enum type never checks that the value is named, so every number
            // passes through here unchanged. Whether a lookup happens at all is decided in the
            // enum overload. For example, a vendor number that EcVendor does not name still
            // arrives there as an EcVendor value, is treated as a vendor with no branch, and its
            // part of the result comes out in the V-Id=0x form from SlaveVendorText.
            return SlaveProdCodeText((EcVendor)vendor, (EcProductCode)product);
        }
        /// <summary>
        /// The lookup has two levels: the vendor picks the table, then the product code picks the
        /// name inside it. The same product number can therefore map to different text, or to none,
        /// depending on the vendor passed with it. Both parameters are value types, so there is no
        /// null input, and every path returns a non-null string: either a literal from a table or
        /// the formatted fallback. A matched name is the bare literal, without the vendor text or
        /// hex code that the fallback carries.
        /// </summary>
        public static string SlaveProdCodeText(EcVendor vendor, EcProductCode product)
        {
            // The fallback is built before any lookup so that every exit that finds no match can
            // return it unchanged. The product enum is formatted with X, which prints its
            // underlying value in hexadecimal with leading zeros, two digits per byte of the
            // enum's underlying type. For a four-byte underlying type, a code of 42 gives
            // "<vendor> / P-Code=0x0000002A". The vendor part comes from SlaveVendorText, so an
            // unnamed vendor shows up inside this string as its own V-Id hex text.
            string s = string.Format("{0} / P-Code=0x{1:X}", SlaveVendorText(vendor), product);
            // Early exit: a product value that EcProductCode does not name skips every vendor
            // table, even if a numeric case label below has the same value. A new numeric label in
            // the Beckhoff table therefore only takes effect when EcProductCode also names its
            // value. This check looks only at the product, not the vendor, so a named code is
            // still passed on to the vendor switch even when that vendor has no branch.
            if (!Enum.IsDefined(typeof(EcProductCode), product)) return s;
            // The outer switch has no default section. Vendors without a branch here, including
            // unnamed vendor ids, drop straight to the final return of the fallback.
            switch (vendor)
            {
                // Beckhoff codes are written as integer literals cast to EcProductCode rather than
                // as member names. Each label is compared with the underlying value of product, so
                // only the number matters, not what the matching member is called. The resulting
                // name carries no vendor word; the caller sees only the model text.
                case EcVendor.Beckhoff:
                    // Case labels in a C# switch match by value, not by position. The order of
                    // entries and the group comments above them have no effect on the result, and
                    // an entry placed under the wrong heading still returns its string. Two labels
                    // with the same value in this switch do not compile, so each code maps to at
                    // most one name within the Beckhoff table.
                    switch (product)
                    {
                        // extended drives (AX2000)
                        case (EcProductCode)131096596: return "AX2000-B110";
                        // AX51xx
                        case (EcProductCode)334323730: return "AX5101-0003";
                        case (EcProductCode)334454802: return "AX5103-0003";
                        case (EcProductCode)334651410: return "AX5106-0003";
                        // AX52xx
                        case (EcProductCode)340877330: return "AX5201-0003";
                        case (EcProductCode)341008402: return "AX5203-0003";
                        case (EcProductCode)341205010: return "AX5206-0003";
                        case (EcProductCode)335044626: return "AX5112-0006";
                        case (EcProductCode)335437842: return "AX5118-0007";
                        case (EcProductCode)335896594: return "AX5125-0007";
                        // AX58xx
                        case (EcProductCode)336879634: return "AX5140-0200";
                        case (EcProductCode)338190354: return "AX5160-0201";
                        case (EcProductCode)338976786: return "AX5172-0201";
                        // AX59xx
                        case (EcProductCode)340156434: return "AX5190-0203";
                        case (EcProductCode)340221970: return "AX5191-0203";
                        case (EcProductCode)340287506: return "AX5192-0203";
                        case (EcProductCode)340353042: return "AX5193-0203";
                        // AX50xx
                        case (EcProductCode)329080850: return "AX5021-0001";
                        // Beckhoff BKxxxx CPU terminals
                        case (EcProductCode)73411618: return "BK1120";
                        // The placeholder-looking name is returned exactly as written; no part of
                        // any returned name is built from the code or from other fields.
                        case (EcProductCode)517881906: return "CPXXXX-BK1150";
                        case (EcProductCode)75377698: return "BK1150";
                        case (EcProductCode)81931298: return "BK1250";
                        case (EcProductCode)150745236: return "IL2300-B110";
                        case (EcProductCode)150810772: return "IL2301-B110";
                        case (EcProductCode)150876308: return "IL2302-B110";

                        case (EcProductCode)73946162: return "CU1128";
                        case (EcProductCode)99701808: return "CU1521";
                        case (EcProductCode)99701810: return "CU1521-0010";
                        case (EcProductCode)102323250: return "CU1561";
                        case (EcProductCode)164385842: return "CU2508";
                        // The CX names here and below include a space-separated tail after the
                        // model, and that tail is part of the returned text. A caller comparing
                        // results with bare model strings will not match these entries.
                        case (EcProductCode)72114226: return "CX1100-0004";
                        case (EcProductCode)328359988: return "CX5010 EC-Slave";
                        case (EcProductCode)329015348: return "CX5020 EC-Slave";
                        case (EcProductCode)524967986: return "CX8010 EC-Slave";
                        case (EcProductCode)132407348: return "CX2020 EC-Slave";
                        case (EcProductCode)133062708: return "CX2030 EC-Slave";
                        case (EcProductCode)133718068: return "CX2040 EC-Slave";
                        case (EcProductCode)591159348: return "CX9020 EC-Slave";
                        case (EcProductCode)335568948: return "CX5120 EC-Slave";
                        case (EcProductCode)336224308: return "CX5130 EC-Slave";
                        case (EcProductCode)336879668: return "CX5140 EC-Slave";
                        case (EcProductCode)72166482: return "EK1101";
                        case (EcProductCode)73542738: return "EK1122-0080";
                        // EK-series couplers
                        case (EcProductCode)72100946: return "EK1100";
                        case (EcProductCode)72756306: return "EK1110";
                        case (EcProductCode)78654546: return "EK1200";
                        case (EcProductCode)98380882: return "EK1501";
                        case (EcProductCode)99691602: return "EK1521";
                        case (EcProductCode)101002322: return "EK1541";
                        case (EcProductCode)102313042: return "EK1561";
                        case (EcProductCode)118893650: return "EK1814";
                        case (EcProductCode)119155794: return "EK1818";
                        case (EcProductCode)119811154: return "EK1828";

                        // EL15xx
                        case (EcProductCode)98447442: return "EL1502";
                        case (EcProductCode)99102802: return "EL1512";
                        // EL10xx
                        case (EcProductCode)65679442: return "EL1002";
                        case (EcProductCode)65810514: return "EL1004";
                        case (EcProductCode)66072658: return "EL1008";
                        case (EcProductCode)66334802: return "EL1012";
                        case (EcProductCode)66465874: return "EL1014";
                        case (EcProductCode)66728018: return "EL1018";
                        case (EcProductCode)67121234: return "EL1024";
                        case (EcProductCode)67776594: return "EL1034";
                        case (EcProductCode)71053394: return "EL1084";
                        case (EcProductCode)71315538: return "EL1088";
                        case (EcProductCode)71708754: return "EL1094";
                        case (EcProductCode)71970898: return "EL1098";
                        case (EcProductCode)72364114: return "EL1104";
                        case (EcProductCode)73019474: return "EL1114";
                        case (EcProductCode)73674834: return "EL1124";
                        case (EcProductCode)74330194: return "EL1134";
                        case (EcProductCode)74985554: return "EL1144";
                        // EL12xx
                        case (EcProductCode)78786642: return "EL1202";
                        case (EcProductCode)82063442: return "EL1252";
                        case (EcProductCode)82718802: return "EL1262";
                        case (EcProductCode)82456658: return "EL1258";
                        case (EcProductCode)82522194: return "EL1259";
                        // EL17xx
                        case (EcProductCode)111554642: return "EL1702";
                        // This entry sits under the EL17xx heading, yet like every other entry it
                        // is found by its value alone. The heading does not restrict which codes
                        // may appear below it.
                        case (EcProductCode)90583122: return "EL1382";
                        case (EcProductCode)112210002: return "EL1712";
                        case (EcProductCode)112865362: return "EL1722";
                        // EL18xx
                        case (EcProductCode)118239314: return "EL1804";
                        case (EcProductCode)118501458: return "EL1808";
                        case (EcProductCode)118566994: return "EL1809";
                        case (EcProductCode)118894674: return "EL1814";
                        case (EcProductCode)119222354: return "EL1819";
                        case (EcProductCode)121843794: return "EL1859";
                        case (EcProductCode)122040402: return "EL1862";
                        case (EcProductCode)122695762: return "EL1872";
                        case (EcProductCode)123809874: return "EL1889";

                        // EL25xx
                        case (EcProductCode)163983442: return "EL2502";
                        case (EcProductCode)165228626: return "EL2521";
                        case (EcProductCode)165294162: return "EL2522";
                        case (EcProductCode)166146130: return "EL2535";
                        case (EcProductCode)170078290: return "EL2595";

                        // EL20xx
                        case (EcProductCode)131215442: return "EL2002";
                        case (EcProductCode)131346514: return "EL2004";
                        case (EcProductCode)131608658: return "EL2008";
                        case (EcProductCode)132526162: return "EL2022";
                        case (EcProductCode)132657234: return "EL2024";
                        case (EcProductCode)133181522: return "EL2032";
                        case (EcProductCode)133312594: return "EL2034";
                        case (EcProductCode)133836882: return "EL2042";
                        case (EcProductCode)136589394: return "EL2084";
                        case (EcProductCode)136851538: return "EL2088";
                        case (EcProductCode)139210834: return "EL2124";
                        // EL22xx
                        case (EcProductCode)144322642: return "EL2202";
                        case (EcProductCode)144978002: return "EL2212";
                        case (EcProductCode)147599442: return "EL2252";
                        case (EcProductCode)147992658: return "EL2258";
                        case (EcProductCode)148254802: return "EL2262";
                        // EL26xx
                        case (EcProductCode)170537042: return "EL2602";
                        case (EcProductCode)171192402: return "EL2612";
                        case (EcProductCode)171847762: return "EL2622";
                        case (EcProductCode)171978834: return "EL2624";
                        case (EcProductCode)173813842: return "EL2652";
                        // EL27xx
                        case (EcProductCode)177746002: return "EL2712";
                        case (EcProductCode)178401362: return "EL2722";
                        case (EcProductCode)179056722: return "EL2732";
                        // EL28xx
                        case (EcProductCode)183382098: return "EL2798";
                        case (EcProductCode)184037458: return "EL2808";
                        case (EcProductCode)184102994: return "EL2809";
                        case (EcProductCode)185348178: return "EL2828";
                        case (EcProductCode)188231762: return "EL2872";
                        case (EcProductCode)189345874: return "EL2889";

                        // EL3001
                        case (EcProductCode)196685906: return "EL3001";
                        case (EcProductCode)196751442: return "EL3002";
                        case (EcProductCode)196882514: return "EL3004";
                        case (EcProductCode)197144658: return "EL3008";
                        // EL3011
                        case (EcProductCode)197341266: return "EL3011";
                        case (EcProductCode)197406802: return "EL3012";
                        case (EcProductCode)197537874: return "EL3014";
                        case (EcProductCode)197996626: return "EL3021";
                        case (EcProductCode)198062162: return "EL3022";
                        case (EcProductCode)198193234: return "EL3024";
                        // EL3041
                        case (EcProductCode)199307346: return "EL3041";
                        case (EcProductCode)199372882: return "EL3042";
                        case (EcProductCode)199503954: return "EL3044";
                        case (EcProductCode)199766098: return "EL3048";
                        // EL3051
                        case (EcProductCode)199962706: return "EL3051";
                        case (EcProductCode)200028242: return "EL3052";
                        case (EcProductCode)200159314: return "EL3054";
                        case (EcProductCode)200421458: return "EL3058";
                        // EL3061
                        case (EcProductCode)200618066: return "EL3061";
                        case (EcProductCode)200683602: return "EL3062";
                        case (EcProductCode)200814674: return "EL3064";
                        case (EcProductCode)201076818: return "EL3068";
                        // EL3101
                        case (EcProductCode)203239506: return "EL3101";
                        case (EcProductCode)203305042: return "EL3102";
                        case (EcProductCode)203436114: return "EL3104";
                        // EL3111
                        case (EcProductCode)203894866: return "EL3111";
                        case (EcProductCode)203960402: return "EL3112";
                        case (EcProductCode)204091474: return "EL3114";
                        // EL3121
                        case (EcProductCode)204550226: return "EL3121";
                        case (EcProductCode)204615762: return "EL3122";
                        case (EcProductCode)204746834: return "EL3124";
                        // EL3141
                        case (EcProductCode)205860946: return "EL3141";
                        case (EcProductCode)205926482: return "EL3142";
                        case (EcProductCode)206057554: return "EL3144";
                        // EL3151
                        case (EcProductCode)206516306: return "EL3151";
                        case (EcProductCode)206581842: return "EL3152";
                        case (EcProductCode)206712914: return "EL3154";
                        // EL3161
                        case (EcProductCode)207171666: return "EL3161";
                        case (EcProductCode)207237202: return "EL3162";
                        case (EcProductCode)207368274: return "EL3164";
                        // EL3201
                        case (EcProductCode)209793106: return "EL3201";
                        case (EcProductCode)209858642: return "EL3202";
                        case (EcProductCode)209989714: return "EL3204";
                        case (EcProductCode)210251858: return "EL3208";
                        case (EcProductCode)210645074: return "EL3214";
                        // EL3255
                        case (EcProductCode)213332050: return "EL3255";
                        // EL3311
                        case (EcProductCode)217002066: return "EL3311";
                        case (EcProductCode)217067602: return "EL3312";
                        case (EcProductCode)217198674: return "EL3314";
                        case (EcProductCode)217460818: return "EL3318";
                        // EL3351
                        case (EcProductCode)219623506: return "EL3351";
                        case (EcProductCode)219951186: return "EL3356";
                        // EL3403
                        case (EcProductCode)223031378: return "EL3403";
                        case (EcProductCode)223686738: return "EL3413";
                        case (EcProductCode)224997458: return "EL3433";
                        // EL3702
                        case (EcProductCode)242626642: return "EL3702";
                        // EL3742
                        case (EcProductCode)245248082: return "EL3742";
                        // EL3773
                        case (EcProductCode)247279698: return "EL3773";
                        // EL36xx
                        case (EcProductCode)236073042: return "EL3602";
                        case (EcProductCode)236662866: return "EL3611-1030";
                        case (EcProductCode)236728402: return "EL3612";
                        case (EcProductCode)238039122: return "EL3632";
                        // EL3681
                        case (EcProductCode)241250386: return "EL3681";
                        // EL3692
                        case (EcProductCode)241971282: return "EL3692";

                        // From here the analog-output entries run without a group heading. The
                        // blank lines between blocks only separate them visually and do not change
                        // how any label is matched.
                        case (EcProductCode)308818002: return "EL4712";
                        case (EcProductCode)310128722: return "EL4732";
                        case (EcProductCode)262221906: return "EL4001";
                        case (EcProductCode)262287442: return "EL4002";
                        case (EcProductCode)262418514: return "EL4004";
                        case (EcProductCode)262680658: return "EL4008";
                        case (EcProductCode)262877266: return "EL4011";
                        case (EcProductCode)262942802: return "EL4012";
                        case (EcProductCode)263073874: return "EL4014";
                        case (EcProductCode)263336018: return "EL4018";
                        case (EcProductCode)263532626: return "EL4021";
                        case (EcProductCode)263598162: return "EL4022";
                        case (EcProductCode)263729234: return "EL4024";
                        case (EcProductCode)263991378: return "EL4028";
                        case (EcProductCode)264187986: return "EL4031";
                        case (EcProductCode)264253522: return "EL4032";
                        case (EcProductCode)264384594: return "EL4034";
                        case (EcProductCode)264646738: return "EL4038";
                        case (EcProductCode)268841042: return "EL4102";
                        case (EcProductCode)268972114: return "EL4104";
                        case (EcProductCode)269496402: return "EL4112";
                        case (EcProductCode)269627474: return "EL4114";
                        case (EcProductCode)270151762: return "EL4122";
                        case (EcProductCode)270282834: return "EL4124";
                        case (EcProductCode)270807122: return "EL4132";
                        case (EcProductCode)270938194: return "EL4134";

                        // These EL50xx and EL51xx entries follow the same rule as the rest of the
                        // table: each code returns one fixed literal and nothing else.
                        case (EcProductCode)327757906: return "EL5001";
                        case (EcProductCode)327823442: return "EL5002";
                        case (EcProductCode)329068626: return "EL5021";
                        case (EcProductCode)329789522: return "EL5032";
                        case (EcProductCode)334311506: return "EL5101";
                        case (EcProductCode)337588306: return "EL5151";
                        case (EcProductCode)337653842: return "EL5152";

                        // EL66xx
                        case (EcProductCode)432615506: return "EL6601";
                        case (EcProductCode)433467474: return "EL6614";
                        case (EcProductCode)434581586: return "EL6631";
                        case (EcProductCode)435957842: return "EL6652";
                        case (EcProductCode)438317138: return "EL6688";
                        case (EcProductCode)438448210: return "EL6690";
                        case (EcProductCode)438579282: return "EL6692";
                        case (EcProductCode)438775890: return "EL6695";
                        case (EcProductCode)440414290: return "EL6720";
                        case (EcProductCode)441135186: return "EL6731";
                        case (EcProductCode)441725010: return "EL6740-0010";
                        case (EcProductCode)442445906: return "EL6751";
                        case (EcProductCode)442511442: return "EL6752";
                        case (EcProductCode)444608594: return "EL6784";
                        case (EcProductCode)448999506: return "EL6851";
                        case (EcProductCode)452210770: return "EL6900";
                        case (EcProductCode)454176850: return "EL6930";

                        // EL60xx
                        case (EcProductCode)393293906: return "EL6001";
                        case (EcProductCode)393359442: return "EL6002";
                        case (EcProductCode)394604626: return "EL6021";
                        case (EcProductCode)394670162: return "EL6022";
                        case (EcProductCode)397815890: return "EL6070";
                        case (EcProductCode)398471250: return "EL6080";
                        case (EcProductCode)399126610: return "EL6090";

                        // EL62xx
                        case (EcProductCode)406401106: return "EL6201";
                        case (EcProductCode)407908434: return "EL6224";

                        // EL72xx
                        case (EcProductCode)471937106: return "EL7201";
                        case (EcProductCode)472592466: return "EL7211";
                        case (EcProductCode)480522322: return "EL7332";
                        case (EcProductCode)481177682: return "EL7342";

                        // EL7031 
                        case (EcProductCode)460795986: return "EL7031";
                        case (EcProductCode)461189202: return "EL7037";
                        case (EcProductCode)461451346: return "EL7041";
                        case (EcProductCode)461844562: return "EL7047";

                        // EL9xxx
                        case (EcProductCode)597045330: return "EL9110";
                        case (EcProductCode)600322130: return "EL9160";
                        case (EcProductCode)603598930: return "EL9210";
                        case (EcProductCode)606875730: return "EL9260";
                        case (EcProductCode)616706130: return "EL9410";
                        case (EcProductCode)622932050: return "EL9505";
                        case (EcProductCode)623128658: return "EL9508";
                        case (EcProductCode)623259730: return "EL9510";
                        case (EcProductCode)623390802: return "EL9512";
                        case (EcProductCode)623587410: return "EL9515";
                        case (EcProductCode)623915090: return "EL9520";
                        case (EcProductCode)626536530: return "EL9560";
                        case (EcProductCode)627585106: return "EL9576";

                        // The entries from here to the end of the Beckhoff table mix several model
                        // prefixes with no headings. They are looked up exactly like the grouped
                        // entries above, one label per value. Any new code added here must differ
                        // from every existing label in this switch, or the switch will not
                        // compile.
                        case (EcProductCode)124792914: return "EL1904";
                        case (EcProductCode)190328914: return "EL2904";
                        case (EcProductCode)125059154: return "EP1908";
                        case (EcProductCode)380461074: return "AX5805";
                        case (EcProductCode)380526610: return "AX5806";
                        case (EcProductCode)125447250: return "EK1914";
                        case (EcProductCode)133837906: return "EM2042";
                        case (EcProductCode)242562130: return "EM3701";
                        case (EcProductCode)242627666: return "EM3702";
                        case (EcProductCode)459027538: return "EM7004";
                        case (EcProductCode)66076754: return "EP1008-0001";
                        case (EcProductCode)66732114: return "EP1018-0001";
                        case (EcProductCode)71974994: return "EP1098-0001";
                        case (EcProductCode)72826962: return "EP1111";
                        case (EcProductCode)73547858: return "EP1122-0001";
                        case (EcProductCode)82460754: return "EP1258-0001";
                        case (EcProductCode)99500114: return "EP1518-0002";
                        case (EcProductCode)118571090: return "EP1809-0021";
                        case (EcProductCode)119029842: return "EP1816-0008";
                        case (EcProductCode)119226450: return "EP1819-0021";
                        case (EcProductCode)131154002: return "EP2001-1000";
                        case (EcProductCode)131612754: return "EP2008-0001";
                        case (EcProductCode)132923474: return "EP2028-0001";
                        case (EcProductCode)133578834: return "EP2038-0001";
                        case (EcProductCode)151273554: return "EP2308-0000";
                        case (EcProductCode)151797842: return "EP2316-0003";
                        case (EcProductCode)151928914: return "EP2318-0001";
                        case (EcProductCode)152584274: return "EP2328-0001";
                        case (EcProductCode)153239634: return "EP2338-0001";
                        case (EcProductCode)153305170: return "EP2339-0021";
                        case (EcProductCode)153960530: return "EP2349-0021";
                        case (EcProductCode)171982930: return "EP2624";
                        case (EcProductCode)184107090: return "EP2809-0021";
                        case (EcProductCode)184565842: return "EP2816-0004";
                        case (EcProductCode)184631378: return "EP2817-0008";
                        case (EcProductCode)207241298: return "EP3162-0002";
                        case (EcProductCode)208027730: return "EP3174-0002";
                        case (EcProductCode)208552018: return "EP3182-1002";
                        case (EcProductCode)208683090: return "EP3184-0002";
                        case (EcProductCode)209993810: return "EP3204-0002";
                        case (EcProductCode)217202770: return "EP3314-0002";
                        case (EcProductCode)219627602: return "EP3351-2022";
                        case (EcProductCode)245383250: return "EP3744-0041";
                        case (EcProductCode)273563730: return "EP4174-0002";
                        case (EcProductCode)286670930: return "EP4374-0002";
                        case (EcProductCode)334315602: return "EP5101-0002";
                        case (EcProductCode)337592402: return "EP5151-0002";
                        case (EcProductCode)393298002: return "EP6001-0002";
                        case (EcProductCode)393363538: return "EP6002-0002";
                        case (EcProductCode)407912530: return "EP6224-2022";
                        case (EcProductCode)461455442: return "EP7041-0002";
                        case (EcProductCode)481181778: return "EP7342-0002";
                        case (EcProductCode)544555090: return "EP8309-0022";
                        case (EcProductCode)598229074: return "EP9128-0020";
                        case (EcProductCode)603865170: return "EP9214-0023";
                        case (EcProductCode)604520530: return "EP9224-0023";
                        case (EcProductCode)623984722: return "EP9521-0020";

                        // The -0002 style suffixes in these names are fixed parts of the literals.
                        // They are not taken from the code or from any other input, so two
                        // products differing only in suffix each need their own label.
                        case (EcProductCode)66077778: return "EQ1008-0002";
                        case (EcProductCode)118572114: return "EQ1809-0022";
                        case (EcProductCode)131613778: return "EQ2008-0002";
                        case (EcProductCode)153306194: return "EQ2339-0022";
                        case (EcProductCode)184108114: return "EQ2809-0022";
                        case (EcProductCode)208028754: return "EQ3174-0002";
                        case (EcProductCode)209994834: return "EQ3204-0002";
                        case (EcProductCode)217203794: return "EQ3314-0002";

                        case (EcProductCode)66078802: return "ER1008-0001";
                        case (EcProductCode)131614802: return "ER2008-0002";
                        case (EcProductCode)153241682: return "ER2338-0001";
                        case (EcProductCode)208029778: return "ER3174-0002";
                        case (EcProductCode)642265170: return "EL9800";

                        // These names carry a short descriptive tail after the model, which is
                        // returned along with it. Text for these entries is therefore longer than
                        // the bare model names elsewhere in the table.
                        case (EcProductCode)72812642: return "FB1111 Dig In/Out";
                        case (EcProductCode)72092770: return "FC1100 PCI";
                        case (EcProductCode)73469026: return "FC1121 PCI";
                        // A Beckhoff product that is named in EcProductCode but not listed here
                        // leaves the inner switch through this default. It then hits the break
                        // below and ends at the fallback; it never reaches another vendor's table.
                        default: break;
                    }

                    // This break ends the Beckhoff section. C# does not allow control to fall from
                    // one non-empty switch section into the next, so removing it stops
                    // compilation; execution would not simply run on into the Landalia table.
                    break;

                // Landalia labels, unlike the Beckhoff ones, refer to named EcProductCode members.
                // The value of each such label is defined by the enum, so it always passes the
                // IsDefined check above.
                case EcVendor.Landalia:
                    // These labels are enum members, so two members that share one value would
                    // form duplicate labels and stop compilation. Every member listed here must
                    // have a value distinct from all the others in this switch.
                    switch (product)
                    {
                        // The vendor word in these names is part of each literal, not taken from
                        // SlaveVendorText. Renaming the Landalia member of EcVendor therefore does
                        // not change these strings, and the casing of that word is whatever each
                        // literal holds.
                        case EcProductCode.kr_em8905_1001: return "LANDALIA EM8905-1001";
                        case EcProductCode.kr_em8905_1002: return "LANDALIA EM8905-1002";

                        // Member names with the kr_ prefix are used as they stand. The display
                        // text is chosen per label, not derived from the member name, so renaming
                        // a member changes only the label and leaves the output the same.
                        case EcProductCode.kr_KPP_sr: return "LANDALIA KPP sr";
                        case EcProductCode.kr_KSP_sr: return "LANDALIA KSP sr";
                        case EcProductCode.kr_ksp_300: return "LANDALIA KSP_300";
                        case EcProductCode.kr_emd: return "LANDALIA EMD";

                        case EcProductCode.kr_cib: return "LANDALIA CIB";
                        case EcProductCode.kr_cib_sr: return "LANDALIA CIB-SR";
                        case EcProductCode.kr_ksp: return "LANDALIA KSP";
                        case EcProductCode.kr_kpp3: return "LANDALIA KPP3";

                        case EcProductCode.kr_kpp2: return "LANDALIA KPP2";
                        case EcProductCode.kr_kpp1: return "LANDALIA KPP1";
                        case EcProductCode.kr_kpp0: return "LANDALIA KPP0";
                        case EcProductCode.kr_mam_light_Beta: return "LANDALIA MAM_light_Beta";

                        case EcProductCode.kr_medienflansch: return "LANDALIA Medienflansch";
                        case EcProductCode.kr_pds1: return "LANDALIA PDS1";
                        // The returned text does not have to repeat the member name; here kr_pds
                        // yields a name ending in PDS23. Searching the output for a member name
                        // will therefore not always find it.
                        case EcProductCode.kr_pds: return "LANDALIA PDS23";
                        case EcProductCode.kr_rdc3: return "LANDALIA RDC";

                        case EcProductCode.kr_micro_rdc3: return "LANDALIA micro-RDC";
                        case EcProductCode.kr_cibsion: return "LANDALIA SION-CIB";
                        case EcProductCode.kr_kcp_40: return "Landalia KCP";
                        case EcProductCode.kr_kcp: return "LANDALIA SmartPad";

                        case EcProductCode.kr_kcp_pro: return "LANDALIA SmartPad Pro";
                        case EcProductCode.kr_sib_std: return "LANDALIA SION-SIB-STD";
                        case EcProductCode.kr_sib_ext: return "LANDALIA SION-SIB-EXT";
                        case EcProductCode.kr_cib_sr_sion: return "LANDALIA SION-CIB_SR";

                        // The two bridge members return different strings, so the two ends can be
                        // told apart from the display text alone, even though they share one model
                        // number in the literal.
                        case EcProductCode.kr_bridge_prim: return "LANDALIA EL6695-1001 Prim.";
                        case EcProductCode.kr_bridge_sec: return "LANDALIA EL6695-1001 Sec.";
                        case EcProductCode.kr_sionkpp: return "LANDALIA SION-KPP";
                        case EcProductCode.kr_sionksp: return "LANDALIA SION-KSP";

                        case EcProductCode.kr_KPP_sr_ssr: return "LANDALIA KPP-SR (SSR)";
                        case EcProductCode.kr_iob_16_16b: return "LANDALIA IOB-16-16b";
                        case EcProductCode.kr_mft: return "LANDALIA MFT";
                        case EcProductCode.kr_ifb: return "LANDALIA IFB";

                        case EcProductCode.kr_ifb_safe_krc5: return "LANDALIA IFBSafe";
                        case EcProductCode.kr_ifb_safe_ext_krc5: return "LANDALIA IFBSafeExt";
                        case EcProductCode.kr_trd: return "Landalia TRD";

                        case EcProductCode.kr_kmp_panel: return "Landalia KMP-Panel";
                        case EcProductCode.kr_commander: return "Landalia Commander";

                        case EcProductCode.kr_ifb_safe: return "Landalia IFBSafe";
                        case EcProductCode.kr_ifb_safe_ext: return "Landalia IFBSafeExt";
                        case EcProductCode.kr_pmb: return "Landalia PMB";
                        case EcProductCode.kr_tpc: return "Landalia TPC";
                        case EcProductCode.kr_emd_emt: return "Landalia EMD-EMT";
                        case EcProductCode.kr_ksp_kmp400: return "Landalia KSP_KMP400";
                        case EcProductCode.kr_kgd: return "Landalia KGD";

                        case EcProductCode.kr_youbot_845: return "Landalia youbot TMCM-KR-845";
                        case EcProductCode.kr_youbot_843: return "Landalia youbot TMCM-KR-843";

                        case EcProductCode.kr_youbot_841: return "Landalia youbot TMCM-KR-841";
                        // Dummy members have their own display text. A match on them returns that
                        // name instead of falling back to the hex product code.
                        case EcProductCode.kr_ksp_300_dummy: return "Landalia KSP_300_Dummy";

                        case EcProductCode.kr_ksp_600_dummy: return "Landalia KSP_600_Dummy";
                        case EcProductCode.kr_ksp_600_6m: return "Landalia KSP-600-6M";

                        case EcProductCode.kr_ksp_600_7m: return "Landalia KSP-600-7M";
                        case EcProductCode.kr_ksp_600_6l: return "Landalia KSP-600-6L";

                        case EcProductCode.kr_ksp_600_7l: return "Landalia KSP-600-7L";
                        case EcProductCode.kr_ksp_600_3l: return "Landalia KSP-600-3L";

                        case EcProductCode.kr_ksp_600_6s: return "Landalia KSP-600-6S";
                        case EcProductCode.kr_ksp_600_7s: return "Landalia KSP-600-7S";
                        case EcProductCode.kr_mam_gen: return "Landalia MAM";
                        case EcProductCode.kr_mam_ext_trd: return "Landalia MAM_EXT_TRD";

                        case EcProductCode.kr_mam_ext_ele: return "Landalia MAM_EXT_ELE";
                        case EcProductCode.kr_mam_ext_ele_trd: return "Landalia MAM_EXT_ELE_TRD";

                        case EcProductCode.kr_6d_kms: return "Landalia 6D-KMS";
                        case EcProductCode.kr_3d_kms: return "Landalia 3D-KMS";
                        case EcProductCode.kr_1d_kms: return "Landalia 1D-KMS";
                        case EcProductCode.kr_forttran_sg75_8: return "Landalia ForTTran_SG75-8_LbrIisy";
                        // A product that is named but not listed for this vendor ends at the
                        // fallback, the same as for Beckhoff. It is shown with the vendor text and
                        // the product code in hex.
                        default: break;
                    }

                    // This break ends the Landalia section; without it, control would have to fall
                    // into the Sigmatek case, which C# rejects at compile time.
                    break;

                // Sigmatek has a one-entry table. Adding a model means adding a label here that
                // names an EcProductCode member, since its value must be named to get past the
                // check at the top of the method.
                case EcVendor.Sigmatek:
                    switch (product)
                    {
                        case EcProductCode.sig_vbk121k: return "Sigmatek VBK-121-K";
                        // Any other product for this vendor leaves through this default and
                        // reaches the shared fallback return after the outer switch.
                        default: break;
                    }

                    break;
            }

            // Reached for every combination that found no name. Unnamed product codes already
            // returned the same string earlier, so what arrives here is a named code whose vendor
            // has no branch or whose vendor's table lacks it. For example, a named Landalia member
            // passed with the Sigmatek vendor misses the one-entry table and returns "Sigmatek /
            // P-Code=0x..." with the code in hex.
            return s;
        }

        /// <summary>
        /// The vendor's name; a vendor id without a named member is shown as its hex value.
        /// </summary>
        public static string SlaveVendorText(EcVendor vendor)
        {
            // For a named vendor, ToString gives the member name, so EcVendor.Beckhoff becomes
            // "Beckhoff". The IsDefined check comes first because ToString on an unnamed value
            // would print the bare number. The X format pads the value with leading zeros to two
            // hex digits per byte of the enum's underlying type. SlaveProdCodeText embeds this
            // result in its fallback, so both methods show an unnamed vendor the same way.
            return Enum.IsDefined(typeof(EcVendor), vendor) ? vendor.ToString() : string.Format("V-Id=0x{0:X}", vendor);
        }

        /// <summary>
        /// This overload is for callers that hold the vendor as a number rather than the enum. The
        /// cast never fails, so every uint produces text: a name when EcVendor defines the value
        /// and the V-Id hex form otherwise.
        /// </summary>
        public static string SlaveVendorText(uint vendor)
        {
            // Forwarding to the enum overload keeps the two forms consistent: the same number
            // gives identical text through either one.
            return SlaveVendorText((EcVendor)vendor);
        }
    }
#pragma warning restore CS1591

}
