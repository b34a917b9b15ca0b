// Stand-in for the OPC UA SDK (NormeTra.UaBase): UNECE engineering units as EUInformation (codes of UN/CEFACT Rec. 20).
namespace NormeTra.UaBase
{
    /// <summary>
    /// This stub holds only the units listed here, a small part of the codes in UN/CEFACT Rec. 20,
    /// so any other unit has no field.
    /// </summary>
    public static class EngineeringUnits
    {
        private const string UnitsNamespaceUri = "http://www.opcfoundation.org/UA/units/un/cefact";

        public static readonly EUInformation Ampere = Create(4279632, "A", "ampere"); // AMP
        public static readonly EUInformation Ampere_Hour = Create(4279624, "A·h", "ampere hour"); // AMH
        public static readonly EUInformation Centigram = Create(4409165, "cg", "centigram"); // CGM
        public static readonly EUInformation Centimetre = Create(4410708, "cm", "centimetre"); // CMT
        public static readonly EUInformation Centimetre_Per_Second_Squared = Create(5059385, "cm/s²", "centimetre per second squared"); // M39
        public static readonly EUInformation Centinewton_Metre = Create(4863794, "cN·m", "centinewton metre"); // J72
        public static readonly EUInformation Cubic_Metre = Create(5067857, "m³", "cubic metre"); // MTQ
        public static readonly EUInformation Decibel = Create(12878, "dB", "decibel"); // 2N
        public static readonly EUInformation Degree_Celsius = Create(4408652, "°C", "degree Celsius"); // CEL
        public static readonly EUInformation Degree_Per_Second = Create(4536630, "°/s", "degree per second"); // E96
        public static readonly EUInformation Degree_Unit_Of_Angle = Create(17476, "°", "degree [unit of angle]"); // DD
        public static readonly EUInformation Degree_Unit_Of_Angle_Per_Second_Squared = Create(5059637, "°/s²", "degree [unit of angle] per second squared"); // M45
        public static readonly EUInformation Femtojoule = Create(4273968, "fJ", "femtojoule"); // A70
        public static readonly EUInformation Gigahertz = Create(4274230, "GHz", "gigahertz"); // A86
        public static readonly EUInformation Gigajoule = Create(18262, "GJ", "gigajoule"); // GV
        public static readonly EUInformation Gigawatt = Create(4274480, "GW", "gigawatt"); // A90
        public static readonly EUInformation Gram = Create(4674125, "g", "gram"); // GRM
        public static readonly EUInformation Hertz = Create(4740186, "Hz", "hertz"); // HTZ
        public static readonly EUInformation Joule = Create(4869973, "J", "joule"); // JOU
        public static readonly EUInformation Joule_Second = Create(4337976, "J·s", "joule second"); // B18
        public static readonly EUInformation Kelvin = Create(4932940, "K", "kelvin"); // KEL
        public static readonly EUInformation Kiloampere = Create(4338226, "kA", "kiloampere"); // B22
        public static readonly EUInformation Kiloampere_Hour_Thousand_Ampere_Hour = Create(5521736, "kA·h", "kiloampere hour (thousand ampere hour)"); // TAH
        public static readonly EUInformation Kilogram = Create(4933453, "kg", "kilogram"); // KGM
        public static readonly EUInformation Kilogram_Metre_Squared = Create(4338482, "kg·m²", "kilogram metre squared"); // B32
        public static readonly EUInformation Kilohertz = Create(4933722, "kHz", "kilohertz"); // KHZ
        public static readonly EUInformation Kilojoule = Create(4934223, "kJ", "kilojoule"); // KJO
        public static readonly EUInformation Kilometre = Create(4934996, "km", "kilometre"); // KMT
        public static readonly EUInformation Kilometre_Per_Second_ = Create(5060146, "km/s", "kilometre per second"); // M62
        public static readonly EUInformation Kilometre_Per_Second_Squared = Create(5059384, "km/s²", "kilometre per second squared"); // M38
        public static readonly EUInformation Kilonewton = Create(4338743, "kN", "kilonewton"); // B47
        public static readonly EUInformation Kilonewton_Metre = Create(4338744, "kN·m", "kilonewton metre"); // B48
        public static readonly EUInformation Kilonewton_Per_Metre = Create(5124913, "kN/m", "kilonewton per metre"); // N31
        public static readonly EUInformation Kilopascal = Create(4935745, "kPa", "kilopascal"); // KPA
        public static readonly EUInformation Kilosecond = Create(4338994, "ks", "kilosecond"); // B52
        public static readonly EUInformation Kilovolt = Create(4937300, "kV", "kilovolt"); // KVT
        public static readonly EUInformation Kilowatt = Create(4937556, "kW", "kilowatt"); // KWT
        public static readonly EUInformation Megaampere = Create(4731704, "MA", "megaampere"); // H38
        public static readonly EUInformation Megagram = Create(12885, "Mg", "megagram"); // 2U
        public static readonly EUInformation Megahertz = Create(5064794, "MHz", "megahertz"); // MHZ
        public static readonly EUInformation Megajoule = Create(13122, "MJ", "megajoule"); // 3B
        public static readonly EUInformation Meganewton = Create(4339507, "MN", "meganewton"); // B73
        public static readonly EUInformation Meganewton_Metre = Create(4339508, "MN·m", "meganewton metre"); // B74
        public static readonly EUInformation Megapascal = Create(5066817, "MPa", "megapascal"); // MPA
        public static readonly EUInformation Megavolt = Create(4339512, "MV", "megavolt"); // B78
        public static readonly EUInformation Megawatt = Create(5062999, "MW", "megawatt"); // MAW
        public static readonly EUInformation Metre = Create(5067858, "m", "metre"); // MTR
        public static readonly EUInformation Metre_Per_Second = Create(5067859, "m/s", "metre per second"); // MTS
        public static readonly EUInformation Metre_Per_Second_Squared = Create(5067595, "m/s²", "metre per second squared"); // MSK
        public static readonly EUInformation Metre_To_The_Fourth_Power = Create(4339763, "m⁴", "metre to the fourth power"); // B83
        public static readonly EUInformation Microampere = Create(4339764, "µA", "microampere"); // B84
        public static readonly EUInformation Microgram = Create(19779, "µg", "microgram"); // MC
        public static readonly EUInformation Micrometre_Micron = Create(13384, "µm", "micrometre (micron)"); // 4H
        public static readonly EUInformation Micronewton = Create(4340018, "µN", "micronewton"); // B92
        public static readonly EUInformation Micronewton_Metre = Create(4340019, "µN·m", "micronewton metre"); // B93
        public static readonly EUInformation Microsecond = Create(4340024, "µs", "microsecond"); // B98
        public static readonly EUInformation Microvolt = Create(4470834, "µV", "microvolt"); // D82
        public static readonly EUInformation Microwatt = Create(4470832, "µW", "microwatt"); // D80
        public static readonly EUInformation Milliampere = Create(13387, "mA", "milliampere"); // 4K
        public static readonly EUInformation Milligram = Create(5064525, "mg", "milligram"); // MGM
        public static readonly EUInformation Millijoule = Create(4403509, "mJ", "millijoule"); // C15
        public static readonly EUInformation Millimetre = Create(5066068, "mm", "millimetre"); // MMT
        public static readonly EUInformation Millimetre_Per_Second = Create(4403510, "mm/s", "millimetre per second"); // C16
        public static readonly EUInformation Millimetre_Per_Second_Squared = Create(5059633, "mm/s²", "millimetre per second squared"); // M41
        public static readonly EUInformation Millinewton = Create(4403760, "mN", "millinewton"); // C20
        public static readonly EUInformation Millinewton_Metre = Create(4470835, "mN·m", "millinewton metre"); // D83
        public static readonly EUInformation Millinewton_Per_Metre = Create(4403762, "mN/m", "millinewton per metre"); // C22
        public static readonly EUInformation Millipascal = Create(14132, "mPa", "millipascal"); // 74
        public static readonly EUInformation Millisecond = Create(4403766, "ms", "millisecond"); // C26
        public static readonly EUInformation Millivolt = Create(12890, "mV", "millivolt"); // 2Z
        public static readonly EUInformation Milliwatt = Create(4404017, "mW", "milliwatt"); // C31
        public static readonly EUInformation Nanoampere = Create(4404025, "nA", "nanoampere"); // C39
        public static readonly EUInformation Nanometre = Create(4404277, "nm", "nanometre"); // C45
        public static readonly EUInformation Nanosecond = Create(4404279, "ns", "nanosecond"); // C47
        public static readonly EUInformation Newton = Create(5129559, "N", "newton"); // NEW
        public static readonly EUInformation Newton_Metre = Create(20053, "N·m", "newton metre"); // NU
        public static readonly EUInformation Newton_Per_Metre = Create(13392, "N/m", "newton per metre"); // 4P
        public static readonly EUInformation Newton_Second = Create(4404535, "N·s", "newton second"); // C57
        public static readonly EUInformation Pascal = Create(5259596, "Pa", "pascal"); // PAL
        public static readonly EUInformation Picoampere = Create(4405040, "pA", "picoampere"); // C70
        public static readonly EUInformation Picometre = Create(4404530, "pm", "picometre"); // C52
        public static readonly EUInformation Picosecond = Create(4732720, "ps", "picosecond"); // H70
        public static readonly EUInformation Picovolt = Create(5126457, "pV", "picovolt"); // N99
        public static readonly EUInformation Second_Unit_Of_Time = Create(5457219, "s", "second [unit of time]"); // SEC
        public static readonly EUInformation Square_Metre = Create(5067851, "m²", "square metre"); // MTK
        public static readonly EUInformation Terahertz = Create(4469305, "THz", "terahertz"); // D29
        public static readonly EUInformation Terajoule = Create(4469552, "TJ", "terajoule"); // D30
        public static readonly EUInformation Volt = Create(5655636, "V", "volt"); // VLT
        public static readonly EUInformation Watt = Create(5723220, "W", "watt"); // WTT

        private static EUInformation Create(int unitId, string displayName, string description)
        {
            return new EUInformation { NamespaceUri = UnitsNamespaceUri, UnitId = unitId, DisplayName = new LocalizedText(displayName), Description = new LocalizedText(description) };
        }
    }
}
