/*
 * Turns a physical quantity and a numeric scaling factor into an EUInformation unit descriptor
 * plus a leftover multiplier (restFactor) for raw values. GetUnits first has the private GetScale
 * split the factor into a decimal prefix and a remainder. It then switches on the quantity to pick
 * a unit that carries that prefix. Where the code uses no unit for that prefix, it returns a
 * nearby unit and multiplies the missing power of ten into the remainder. Several quantities
 * ignore the prefix and return a base unit with the whole factor as the remainder, and the two
 * jerk quantities return the class's own static descriptors.
 */
namespace TorteRen.Framework.KssDiagnosisMonitorSource.Implementation
{
    using System;
    using TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring;
    using NormeTra.UaBase;

    /// <summary>
    /// Holds no mutable state: the only fields are two read-only unit descriptors, and GetUnits and
    /// GetScale compute everything from their arguments.
    /// </summary>
    public static class UnitConversation
    {
        #region public fields

        /// <summary>
        /// Returned only for PhysicalQuantity.AngularJerk, always with the whole scaling factor
        /// left in restFactor, so jerk values are reported in degrees per second cubed without any
        /// prefix.
        /// </summary>
        public static readonly EUInformation Degree_Unit_Of_Angle_Jerk = new EUInformation
        {
            UnitId = 5059637,
            DisplayName = new LocalizedText("°/s³"),
            Description = new LocalizedText("angular jerk (degree [unit of angle] acceleration per second)"),
            NamespaceUri = "http://www.robotvendor.example/UA/units/robotic"
        };

        /// <summary>
        /// Returned only for PhysicalQuantity.LinearJerk, again with the whole scaling factor as
        /// restFactor, so values are reported in metres per second cubed.
        /// </summary>
        public static readonly EUInformation Linear_Jerk = new EUInformation
        {
            UnitId = 4339763,
            DisplayName = new LocalizedText("m/s³"),
            Description = new LocalizedText("jerk (acceleration per second)"),
            NamespaceUri = "http://www.robotvendor.example/UA/units/robotic"
        };

        #endregion

        #region public api

        /// <summary>
        /// Returns the unit, with restFactor holding the multiplier still to apply to raw values.
        /// Null is returned for NoUnit and for some unmatched scales, so callers must handle
        /// a null unit. A PhysicalQuantity value not listed here throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static EUInformation GetUnits(PhysicalQuantity physicalQuantity, double scalingFactor, out double restFactor)
        {
            // The out parameter must be assigned before the early return, so NoUnit always
            // reports a rest factor of 1.
            restFactor = 1;

            // NoUnit is tested before GetScale runs, so its scaling factor is never examined, not
            // even when it is zero.
            if (physicalQuantity == PhysicalQuantity.NoUnit)
            {
                return null;
            }

            // GetScale already leaves the remainder in restFactor for the chosen prefix. Cases
            // below that move a prefix into the factor multiply that remainder by it; cases that
            // assign the raw scaling factor replace it.
            var scale = GetScale(scalingFactor, out restFactor);

            // A quantity's unit times the final restFactor always equals the scaling factor
            // applied to the base unit. For example, Time with factor 5e6: GetScale returns Mega
            // with remainder 5; the Mega case multiplies by 1e6, giving seconds with restFactor
            // 5e6.
            switch (physicalQuantity)
            {
                // Time uses a prefixed second for pico through milli and for kilo. Centi, mega,
                // giga and tera fold into plain seconds through restFactor.
                case PhysicalQuantity.Time:
                    switch (scale)
                    {
                        case Scale.Pico:
                            return EngineeringUnits.Picosecond;
                        case Scale.Nano:
                            return EngineeringUnits.Nanosecond;
                        case Scale.Micro:
                            return EngineeringUnits.Microsecond;
                        case Scale.Milli:
                            return EngineeringUnits.Millisecond;
                        // Factor 0.005 reaches Centi with remainder 0.5 from GetScale; multiplying
                        // by 1e-2 gives restFactor 0.005 in seconds, which matches the original
                        // factor.
                        case Scale.Centi:
                            restFactor *= 1e-2;
                            return EngineeringUnits.Second_Unit_Of_Time;
                        case Scale.One:
                            return EngineeringUnits.Second_Unit_Of_Time;
                        case Scale.Kilo:
                            return EngineeringUnits.Kilosecond;
                        case Scale.Mega:
                            restFactor *= 1e6;
                            return EngineeringUnits.Second_Unit_Of_Time;
                        case Scale.Giga:
                            restFactor *= 1e9;
                            return EngineeringUnits.Second_Unit_Of_Time;
                        case Scale.Tera:
                            restFactor *= 1e12;
                            return EngineeringUnits.Second_Unit_Of_Time;
                        // None means the factor was within 1e-15 of zero. The unit is seconds with
                        // restFactor still 1 from GetScale, so a zero factor is reported like an
                        // unscaled one.
                        case Scale.None:
                            return EngineeringUnits.Second_Unit_Of_Time;
                        default:
                            restFactor = scalingFactor;
                            return EngineeringUnits.Second_Unit_Of_Time;
                    }

                // Frequency uses prefixed hertz only from kilo up. Every smaller prefix is pushed
                // into restFactor against plain hertz. Example: factor 2e-6 gives Milli with
                // remainder 2e-3 from GetScale; multiplying by 1e-3 yields restFactor 2e-6 in Hz.
                case PhysicalQuantity.Frequency:
                    switch (scale)
                    {
                        case Scale.Pico:
                            restFactor *= 1e-12;
                            return EngineeringUnits.Hertz;

                        case Scale.Nano:
                            restFactor *= 1e-9;
                            return EngineeringUnits.Hertz;

                        case Scale.Micro:
                            restFactor *= 1e-6;
                            return EngineeringUnits.Hertz;

                        case Scale.Milli:
                            restFactor *= 1e-3;
                            return EngineeringUnits.Hertz;

                        case Scale.Centi:
                            restFactor *= 1e-2;
                            return EngineeringUnits.Hertz;

                        case Scale.One:
                            return EngineeringUnits.Hertz;

                        case Scale.Kilo:
                            return EngineeringUnits.Kilohertz;

                        case Scale.Mega:
                            return EngineeringUnits.Megahertz;

                        case Scale.Giga:
                            return EngineeringUnits.Gigahertz;

                        case Scale.Tera:
                            return EngineeringUnits.Terahertz;

                        case Scale.None:
                            return EngineeringUnits.Hertz;

                        default:
                            restFactor = scalingFactor;
                            return EngineeringUnits.Hertz;
                    }

                // Length has direct units from pico to kilo, including centimetre. Larger prefixes
                // stay in kilometres and carry the extra power of ten.
                case PhysicalQuantity.Length:
                    switch (scale)
                    {
                        case Scale.Pico:
                            return EngineeringUnits.Picometre;
                        case Scale.Nano:
                            return EngineeringUnits.Nanometre;
                        case Scale.Micro:
                            return EngineeringUnits.Micrometre_Micron;
                        case Scale.Milli:
                            return EngineeringUnits.Millimetre;
                        case Scale.Centi:
                            return EngineeringUnits.Centimetre;
                        case Scale.One:
                            return EngineeringUnits.Metre;
                        case Scale.Kilo:
                            return EngineeringUnits.Kilometre;
                        // Factor 2e7 gives Mega with remainder 20; multiplying by 1e3 yields 2e4
                        // kilometres, which is 2e7 metres.
                        case Scale.Mega:
                            restFactor *= 1e3;
                            return EngineeringUnits.Kilometre;
                        case Scale.Giga:
                            restFactor *= 1e6;
                            return EngineeringUnits.Kilometre;
                        case Scale.Tera:
                            restFactor *= 1e9;
                            return EngineeringUnits.Kilometre;
                        case Scale.None:
                            restFactor = scalingFactor;
                            return EngineeringUnits.Metre;
                        default:
                            restFactor = scalingFactor;
                            return null;
                    }

                // Angle discards the prefix GetScale chose and puts the raw factor into
                // restFactor, so values are always reported in degrees. For example, factor 0.001
                // gives restFactor 0.001.
                case PhysicalQuantity.Angle:
                    restFactor = scalingFactor;
                    return EngineeringUnits.Degree_Unit_Of_Angle;

                // Linear speed keeps millimetres per second for every prefix at or below milli,
                // and kilometres per second from kilo up. The gap in powers of ten goes into
                // restFactor.
                case PhysicalQuantity.LinearSpeed:
                    switch (scale)
                    {
                        // A pico factor in metres per second is 1e-9 millimetres per second, hence
                        // the 1e-9 multiplier. The nano and micro cases use 1e-6 and 1e-3 for the
                        // same reason.
                        case Scale.Pico:
                            restFactor *= 1e-9;
                            return EngineeringUnits.Millimetre_Per_Second;
                        case Scale.Nano:
                            restFactor *= 1e-6;
                            return EngineeringUnits.Millimetre_Per_Second;
                        case Scale.Micro:
                            restFactor *= 1e-3;
                            return EngineeringUnits.Millimetre_Per_Second;
                        case Scale.Milli:
                            return EngineeringUnits.Millimetre_Per_Second;
                        // Factor 0.005 gives Centi with remainder 0.5; multiplying by 10 yields 5
                        // mm/s, which is 0.005 m/s.
                        case Scale.Centi:
                            restFactor *= 1e1;
                            return EngineeringUnits.Millimetre_Per_Second;
                        case Scale.One:
                            return EngineeringUnits.Metre_Per_Second;
                        case Scale.Kilo:
                            return EngineeringUnits.Kilometre_Per_Second_;
                        case Scale.Mega:
                            restFactor *= 1e3;
                            return EngineeringUnits.Kilometre_Per_Second_;
                        case Scale.Giga:
                            restFactor *= 1e6;
                            return EngineeringUnits.Kilometre_Per_Second_;
                        case Scale.Tera:
                            restFactor *= 1e9;
                            return EngineeringUnits.Kilometre_Per_Second_;
                        case Scale.None:
                            return EngineeringUnits.Metre_Per_Second;
                        default:
                            restFactor = scalingFactor;
                            return null;
                    }

                // Like Angle, the prefix is ignored and the whole factor is carried against
                // degrees per second.
                case PhysicalQuantity.AngularSpeed:
                    restFactor = scalingFactor;
                    return EngineeringUnits.Degree_Per_Second;

                // Unlike linear speed, linear acceleration has a centimetre unit, so Centi maps
                // directly without touching restFactor.
                case PhysicalQuantity.LinearAcceleration:
                    switch (scale)
                    {
                        case Scale.None:
                            return EngineeringUnits.Metre_Per_Second_Squared;
                        case Scale.Pico:
                            restFactor *= 1e-9;
                            return EngineeringUnits.Millimetre_Per_Second_Squared;
                        case Scale.Nano:
                            restFactor *= 1e-6;
                            return EngineeringUnits.Millimetre_Per_Second_Squared;
                        case Scale.Micro:
                            restFactor *= 1e-3;
                            return EngineeringUnits.Millimetre_Per_Second_Squared;
                        case Scale.Milli:
                            return EngineeringUnits.Millimetre_Per_Second_Squared;
                        case Scale.Centi:
                            return EngineeringUnits.Centimetre_Per_Second_Squared;
                        case Scale.One:
                            return EngineeringUnits.Metre_Per_Second_Squared;
                        case Scale.Kilo:
                            return EngineeringUnits.Kilometre_Per_Second_Squared;
                        case Scale.Mega:
                            restFactor *= 1e3;
                            return EngineeringUnits.Kilometre_Per_Second_Squared;
                        case Scale.Giga:
                            restFactor *= 1e6;
                            return EngineeringUnits.Kilometre_Per_Second_Squared;
                        case Scale.Tera:
                            restFactor *= 1e9;
                            return EngineeringUnits.Kilometre_Per_Second_Squared;
                        default:
                            restFactor = scalingFactor;
                            return null;
                    }

                // The whole factor is carried against degrees per second squared, whatever prefix
                // GetScale found.
                case PhysicalQuantity.AngularAcceleration:
                    restFactor = scalingFactor;
                    return EngineeringUnits.Degree_Unit_Of_Angle_Per_Second_Squared;

                // Temperature is never prefixed; the raw factor becomes restFactor against degrees
                // Celsius.
                case PhysicalQuantity.Temperature:
                    restFactor = scalingFactor;
                    return EngineeringUnits.Degree_Celsius;

                // Current has prefixed amperes for pico through milli and kilo through mega. Centi
                // folds into milliamperes (1e-2 A = 10 mA), and giga and tera fold into
                // megaamperes.
                case PhysicalQuantity.Current:
                    switch (scale)
                    {
                        case Scale.None:
                            return EngineeringUnits.Ampere;
                        case Scale.Pico:
                            return EngineeringUnits.Picoampere;
                        case Scale.Nano:
                            return EngineeringUnits.Nanoampere;
                        case Scale.Micro:
                            return EngineeringUnits.Microampere;
                        case Scale.Milli:
                            return EngineeringUnits.Milliampere;
                        case Scale.Centi:
                            restFactor *= 1e1;
                            return EngineeringUnits.Milliampere;
                        case Scale.One:
                            return EngineeringUnits.Ampere;
                        case Scale.Kilo:
                            return EngineeringUnits.Kiloampere;
                        case Scale.Mega:
                            return EngineeringUnits.Megaampere;
                        case Scale.Giga:
                            restFactor *= 1e3;
                            return EngineeringUnits.Megaampere;
                        case Scale.Tera:
                            restFactor *= 1e6;
                            return EngineeringUnits.Megaampere;
                        default:
                            restFactor = scalingFactor;
                            return EngineeringUnits.Ampere;
                    }

                // Charge starts at ampere-hours, so no smaller unit is used. For every prefix
                // below One the GetScale remainder is discarded and the raw factor becomes
                // restFactor. Example: 0.005 gives restFactor 0.005 in ampere-hours.
                case PhysicalQuantity.Charge:
                    switch (scale)
                    {
                        case Scale.None:
                        case Scale.Pico:
                        case Scale.Nano:
                        case Scale.Micro:
                        case Scale.Milli:
                        case Scale.Centi:
                            restFactor = scalingFactor;
                            return EngineeringUnits.Ampere_Hour;

                        // Only the exact factor 1 reaches One, so the remainder is 1.
                        case Scale.One:
                            return EngineeringUnits.Ampere_Hour;
                        case Scale.Kilo:
                            return EngineeringUnits.Kiloampere_Hour_Thousand_Ampere_Hour;
                        // Mega and above stay in kiloampere-hours and carry 1e3, 1e6 or 1e9 on top
                        // of GetScale's remainder.
                        case Scale.Mega:
                            restFactor *= 1e3;
                            return EngineeringUnits.Kiloampere_Hour_Thousand_Ampere_Hour;
                        case Scale.Giga:
                            restFactor *= 1e6;
                            return EngineeringUnits.Kiloampere_Hour_Thousand_Ampere_Hour;
                        case Scale.Tera:
                            restFactor *= 1e9;
                            return EngineeringUnits.Kiloampere_Hour_Thousand_Ampere_Hour;

                        default:
                            restFactor = scalingFactor;
                            return EngineeringUnits.Ampere_Hour;
                    }

                // Power rounds prefixes below micro up to microwatts and centi up to milliwatts,
                // multiplying by the ratio. Tera folds into gigawatts. Example: 1e-12 W is 1e-6
                // µW.
                case PhysicalQuantity.Power:
                    switch (scale)
                    {
                        case Scale.None:
                            return EngineeringUnits.Watt;
                        case Scale.Pico:
                            restFactor *= 1e-6;
                            return EngineeringUnits.Microwatt;
                        case Scale.Nano:
                            restFactor *= 1e-3;
                            return EngineeringUnits.Microwatt;
                        case Scale.Micro:
                            return EngineeringUnits.Microwatt;
                        case Scale.Milli:
                            return EngineeringUnits.Milliwatt;
                        case Scale.Centi:
                            restFactor *= 1e1;
                            return EngineeringUnits.Milliwatt;
                        case Scale.One:
                            return EngineeringUnits.Watt;
                        case Scale.Kilo:
                            return EngineeringUnits.Kilowatt;
                        case Scale.Mega:
                            return EngineeringUnits.Megawatt;
                        case Scale.Giga:
                            return EngineeringUnits.Gigawatt;
                        case Scale.Tera:
                            restFactor *= 1e3;
                            return EngineeringUnits.Gigawatt;

                        default:
                            restFactor = scalingFactor;
                            return EngineeringUnits.Watt;
                    }

                // Voltage rounds nano down to picovolts, not up: 1 nV is 1000 pV, hence the
                // multiplier of 1e3.
                case PhysicalQuantity.Voltage:
                    switch (scale)
                    {
                        case Scale.None:
                            return EngineeringUnits.Volt;
                        case Scale.Pico:
                            return EngineeringUnits.Picovolt;
                        // Factor 5e-10 gives Nano with remainder 0.5; multiplying by 1e3 yields
                        // 500 picovolts, which is 5e-10 volts.
                        case Scale.Nano:
                            restFactor *= 1e3;
                            return EngineeringUnits.Picovolt;
                        case Scale.Micro:
                            return EngineeringUnits.Microvolt;
                        case Scale.Milli:
                            return EngineeringUnits.Millivolt;
                        case Scale.Centi:
                            restFactor *= 1e1;
                            return EngineeringUnits.Millivolt;
                        case Scale.One:
                            return EngineeringUnits.Volt;
                        case Scale.Kilo:
                            return EngineeringUnits.Kilovolt;
                        case Scale.Mega:
                            return EngineeringUnits.Megavolt;
                        case Scale.Giga:
                            restFactor *= 1e3;
                            return EngineeringUnits.Megavolt;
                        case Scale.Tera:
                            restFactor *= 1e6;
                            return EngineeringUnits.Megavolt;

                        default:
                            restFactor = scalingFactor;
                            return EngineeringUnits.Volt;
                    }

                // Energy maps pico and nano down to femtojoules (×1e3 and ×1e6) and micro up to
                // millijoules (×1e-3). Example: factor 2e-12 gives Nano with remainder 2e-3; ×1e6
                // yields 2000 fJ.
                case PhysicalQuantity.Energy:
                    switch (scale)
                    {
                        case Scale.None:
                            return EngineeringUnits.Joule;
                        case Scale.Pico:
                            restFactor *= 1e3;
                            return EngineeringUnits.Femtojoule;
                        case Scale.Nano:
                            restFactor *= 1e6;
                            return EngineeringUnits.Femtojoule;
                        case Scale.Micro:
                            restFactor *= 1e-3;
                            return EngineeringUnits.Millijoule;
                        case Scale.Milli:
                            return EngineeringUnits.Millijoule;
                        case Scale.Centi:
                            restFactor *= 1e1;
                            return EngineeringUnits.Millijoule;
                        case Scale.One:
                            return EngineeringUnits.Joule;
                        case Scale.Kilo:
                            return EngineeringUnits.Kilojoule;
                        case Scale.Mega:
                            return EngineeringUnits.Megajoule;
                        case Scale.Giga:
                            return EngineeringUnits.Gigajoule;
                        case Scale.Tera:
                            return EngineeringUnits.Terajoule;

                        default:
                            restFactor = scalingFactor;
                            return EngineeringUnits.Joule;
                    }

                // Force uses the same shape as power: micronewtons absorb pico and nano,
                // millinewtons absorb centi, and meganewtons absorb giga and tera.
                case PhysicalQuantity.Force:
                    switch (scale)
                    {
                        case Scale.None:
                            return EngineeringUnits.Newton;
                        case Scale.Pico:
                            restFactor *= 1e-6;
                            return EngineeringUnits.Micronewton;
                        case Scale.Nano:
                            restFactor *= 1e-3;
                            return EngineeringUnits.Micronewton;
                        case Scale.Micro:
                            return EngineeringUnits.Micronewton;
                        case Scale.Milli:
                            return EngineeringUnits.Millinewton;
                        case Scale.Centi:
                            restFactor *= 1e1;
                            return EngineeringUnits.Millinewton;
                        case Scale.One:
                            return EngineeringUnits.Newton;
                        case Scale.Kilo:
                            return EngineeringUnits.Kilonewton;
                        case Scale.Mega:
                            return EngineeringUnits.Meganewton;
                        case Scale.Giga:
                            restFactor *= 1e3;
                            return EngineeringUnits.Meganewton;
                        case Scale.Tera:
                            restFactor *= 1e6;
                            return EngineeringUnits.Meganewton;

                        default:
                            restFactor = scalingFactor;
                            return EngineeringUnits.Newton;
                    }

                // Torque has a centinewton-metre unit, so Centi maps directly. The other missing
                // prefixes fold into micro- or meganewton-metres.
                case PhysicalQuantity.Torque:
                    switch (scale)
                    {
                        case Scale.None:
                            return EngineeringUnits.Newton_Metre;
                        case Scale.Pico:
                            restFactor *= 1e-6;
                            return EngineeringUnits.Micronewton_Metre;
                        case Scale.Nano:
                            restFactor *= 1e-3;
                            return EngineeringUnits.Micronewton_Metre;
                        case Scale.Micro:
                            return EngineeringUnits.Micronewton_Metre;
                        case Scale.Milli:
                            return EngineeringUnits.Millinewton_Metre;
                        case Scale.Centi:
                            return EngineeringUnits.Centinewton_Metre;
                        case Scale.One:
                            return EngineeringUnits.Newton_Metre;
                        case Scale.Kilo:
                            return EngineeringUnits.Kilonewton_Metre;
                        case Scale.Mega:
                            return EngineeringUnits.Meganewton_Metre;
                        case Scale.Giga:
                            restFactor *= 1e3;
                            return EngineeringUnits.Meganewton_Metre;
                        case Scale.Tera:
                            restFactor *= 1e6;
                            return EngineeringUnits.Meganewton_Metre;

                        default:
                            restFactor = scalingFactor;
                            return EngineeringUnits.Newton_Metre;
                    }

                // Pressure keeps millipascals for everything from pico to centi, with powers of
                // ten from 1e-9 up to 1e1 in restFactor, and megapascals from mega up.
                case PhysicalQuantity.Pressure:
                    switch (scale)
                    {
                        case Scale.None:
                            return EngineeringUnits.Pascal;
                        case Scale.Pico:
                            restFactor *= 1e-9;
                            return EngineeringUnits.Millipascal;
                        case Scale.Nano:
                            restFactor *= 1e-6;
                            return EngineeringUnits.Millipascal;
                        case Scale.Micro:
                            restFactor *= 1e-3;
                            return EngineeringUnits.Millipascal;
                        case Scale.Milli:
                            return EngineeringUnits.Millipascal;
                        case Scale.Centi:
                            restFactor *= 1e1;
                            return EngineeringUnits.Millipascal;
                        case Scale.One:
                            return EngineeringUnits.Pascal;
                        case Scale.Kilo:
                            return EngineeringUnits.Kilopascal;
                        case Scale.Mega:
                            return EngineeringUnits.Megapascal;
                        case Scale.Giga:
                            restFactor *= 1e3;
                            return EngineeringUnits.Megapascal;
                        case Scale.Tera:
                            restFactor *= 1e6;
                            return EngineeringUnits.Megapascal;

                        default:
                            restFactor = scalingFactor;
                            return EngineeringUnits.Pascal;
                    }

                // Area is never prefixed; the whole factor is carried against square metres.
                case PhysicalQuantity.Area:
                    restFactor = scalingFactor;
                    return EngineeringUnits.Square_Metre;

                // Mass is scaled relative to grams, not kilograms: factor 1e3 gives Kilo with
                // remainder 1 and so Kilogram, while factor 1 gives Gram.
                case PhysicalQuantity.Mass:
                    switch (scale)
                    {
                        case Scale.None:
                            return EngineeringUnits.Gram;
                        case Scale.Pico:
                            restFactor *= 1e-6;
                            return EngineeringUnits.Microgram;
                        case Scale.Nano:
                            restFactor *= 1e-3;
                            return EngineeringUnits.Microgram;
                        case Scale.Micro:
                            return EngineeringUnits.Microgram;
                        case Scale.Milli:
                            return EngineeringUnits.Milligram;
                        case Scale.Centi:
                            return EngineeringUnits.Centigram;
                        case Scale.One:
                            return EngineeringUnits.Gram;
                        case Scale.Kilo:
                            return EngineeringUnits.Kilogram;
                        case Scale.Mega:
                            return EngineeringUnits.Megagram;
                        case Scale.Giga:
                            restFactor *= 1e3;
                            return EngineeringUnits.Megagram;
                        case Scale.Tera:
                            restFactor *= 1e6;
                            return EngineeringUnits.Megagram;

                        default:
                            restFactor = scalingFactor;
                            return EngineeringUnits.Gram;
                    }

                // Like Area, volume, area inertia, linear momentum and angular momentum below each
                // return a single base unit, with the raw factor as restFactor.
                case PhysicalQuantity.Volume:
                    restFactor = scalingFactor;
                    return EngineeringUnits.Cubic_Metre;

                case PhysicalQuantity.AreaInertia:
                    restFactor = scalingFactor;
                    return EngineeringUnits.Metre_To_The_Fourth_Power;

                case PhysicalQuantity.LinearMomentum:
                    restFactor = scalingFactor;
                    return EngineeringUnits.Newton_Second;

                case PhysicalQuantity.AngularMomentum:
                    restFactor = scalingFactor;
                    return EngineeringUnits.Joule_Second;

                // Stiffness keeps millinewtons per metre for pico through centi and kilonewtons
                // per metre for kilo and above, carrying the remaining power of ten.
                case PhysicalQuantity.Stiffness:
                    switch (scale)
                    {
                        case Scale.None:
                            return EngineeringUnits.Newton_Per_Metre;
                        case Scale.Pico:
                            restFactor *= 1e-9;
                            return EngineeringUnits.Millinewton_Per_Metre;
                        case Scale.Nano:
                            restFactor *= 1e-6;
                            return EngineeringUnits.Millinewton_Per_Metre;
                        case Scale.Micro:
                            restFactor *= 1e-3;
                            return EngineeringUnits.Millinewton_Per_Metre;
                        case Scale.Milli:
                            return EngineeringUnits.Millinewton_Per_Metre;
                        case Scale.Centi:
                            restFactor *= 1e1;
                            return EngineeringUnits.Millinewton_Per_Metre;
                        case Scale.One:
                            return EngineeringUnits.Newton_Per_Metre;
                        case Scale.Kilo:
                            return EngineeringUnits.Kilonewton_Per_Metre;
                        case Scale.Mega:
                            restFactor *= 1e3;
                            return EngineeringUnits.Kilonewton_Per_Metre;
                        case Scale.Giga:
                            restFactor *= 1e6;
                            return EngineeringUnits.Kilonewton_Per_Metre;
                        case Scale.Tera:
                            restFactor *= 1e9;
                            return EngineeringUnits.Kilonewton_Per_Metre;
                        default:
                            restFactor = scalingFactor;
                            return EngineeringUnits.Newton_Per_Metre;
                    }

                // Damping is reported in decibels with the raw factor as the multiplier,
                // regardless of scale.
                case PhysicalQuantity.Damping:
                    restFactor = scalingFactor;
                    return EngineeringUnits.Decibel;

                case PhysicalQuantity.LinearJerk:
                    restFactor = scalingFactor;
                    return Linear_Jerk;

                case PhysicalQuantity.AngularJerk:
                    restFactor = scalingFactor;
                    return Degree_Unit_Of_Angle_Jerk;

                // Any PhysicalQuantity value without a case above reaches this, including integers
                // cast to the enum type.
                default:
                    throw new ArgumentOutOfRangeException(nameof(physicalQuantity), physicalQuantity, null);
            }
        }

        #endregion

        #region private implementation

        /// <summary>
        /// None marks a factor within 1e-15 of zero, and One a factor equal to 1 within that
        /// tolerance. The rest are decimal prefixes from 1e-12 to 1e12. There is no member for
        /// deci, deca or hecto, so GetScale sends factors between 1e-2 and 1e6, other than 1, to
        /// Kilo.
        /// </summary>
        private enum Scale
        {
            None,
            Pico,
            Nano,
            Micro,
            Milli,
            Centi,
            One,
            Kilo,
            Mega,
            Giga,
            Tera
        }

        /// <summary>
        /// Splits a factor into a prefix and a remainder such that prefix value times remainder
        /// equals the factor. Checks run from the smallest decade upward, and each "less than" test
        /// relies on all earlier tests having excluded smaller values, so reordering them would
        /// misassign prefixes. Below 1 the remainder lies between 0.001 and 1. From mega up it lies
        /// between 1 and 1000. The Kilo range yields remainders from 1e-5 up to 1000.
        /// </summary>
        private static Scale GetScale(double factor, out double restFactor)
        {
            // An exact decade leaves this 1. Only the range branches overwrite it.
            restFactor = 1;

            // Factors closer to zero than 1e-15 are classed as None before any decade test, so
            // they never reach the Pico range.
            if (Math.Abs(factor) < 1e-15)
            {
                return Scale.None;
            }

            // The exact-one test is needed because no later range branch maps to One; without it,
            // 1 would fall into Kilo with remainder 0.001.
            if (Math.Abs(factor - 1) < 1e-15)
            {
                return Scale.One;
            }

            // The exact test must come before the range test. Otherwise a factor of exactly 1e-12
            // would fail "factor < 1e-12" and land on Nano with remainder 0.001. Because the
            // tolerance is absolute, 1.0005e-12 also counts as exact Pico with remainder 1.
            if (Math.Abs(factor - 1e-12) < 1e-15)
            {
                return Scale.Pico;
            }

            // Anything between 1e-15 and 1e-12 is expressed in pico. For example, 5e-13 gives Pico
            // with remainder 0.5.
            if (factor < 1e-12)
            {
                restFactor = factor * 1e12;
                return Scale.Pico;
            }

            if (Math.Abs(factor - 1e-9) < 1e-15)
            {
                return Scale.Nano;
            }
            // Factors from just above 1e-12 up to just below 1e-9 become Nano. For example, 5e-10
            // gives remainder 0.5.
            if (factor < 1e-9)
            {
                restFactor = factor * 1e9;
                return Scale.Nano;
            }

            if (Math.Abs(factor - 1e-6) < 1e-15)
            {
                return Scale.Micro;
            }
            // Same pattern for micro: 2e-7 gives Micro with remainder 0.2.
            if (factor < 1e-6)
            {
                restFactor = factor * 1e6;
                return Scale.Micro;
            }

            if (Math.Abs(factor - 1e-3) < 1e-15)
            {
                return Scale.Milli;
            }
            // 2e-6 gives Milli with remainder 0.002, since it lies between 1e-6 and 1e-3.
            if (factor < 1e-3)
            {
                restFactor = factor * 1e3;
                return Scale.Milli;
            }

            if (Math.Abs(factor - 1e-2) < 1e-15)
            {
                return Scale.Centi;
            }
            // Factors between 1e-3 and 1e-2 become Centi. For example, 0.005 gives remainder 0.5.
            if (factor < 1e-2)
            {
                restFactor = factor * 1e2;
                return Scale.Centi;
            }

            // From 1e3 upward the 1e-15 tolerance is far smaller than the spacing of doubles, so
            // these exact tests amount to equality. A factor off by rounding still lands on the
            // same prefix through the next range test, with a remainder near 1.
            if (Math.Abs(factor - 1e3) < 1e-15)
            {
                return Scale.Kilo;
            }
            // Everything from 1e-2 to just under 1e6 lands here. For example, 0.5 gives Kilo with
            // remainder 0.0005, 250 gives 0.25, and 999999.9 gives about 1000.
            if (factor < 1e6)
            {
                restFactor = factor * 1e-3;
                return Scale.Kilo;
            }

            if (Math.Abs(factor - 1e6) < 1e-15)
            {
                return Scale.Mega;
            }
            // Factors from just above 1e6 to just under 1e9 become Mega. For example, 2e7 gives
            // remainder 20.
            if (factor < 1e9)
            {
                restFactor = factor * 1e-6;
                return Scale.Mega;
            }

            if (Math.Abs(factor - 1e9) < 1e-15)
            {
                return Scale.Giga;
            }
            // Same pattern for giga: 3e10 gives remainder 30.
            if (factor < 1e12)
            {
                restFactor = factor * 1e-9;
                return Scale.Giga;
            }

            if (Math.Abs(factor - 1e12) < 1e-15)
            {
                return Scale.Tera;
            }
            // Everything above 1e12 stays in Tera with a remainder that can exceed 1000. For
            // example, 5e15 gives 5000.
            restFactor = factor * 1e-12;
            return Scale.Tera;
        }

        #endregion
    }
}
