/*
 * Decodes the two channel-property bytes into flags and small enums. It keeps the original array,
 * so Write returns exactly the bytes it was given. The second byte gives the type, with values
 * above 7 collapsing to Other. GetBits splits the first byte into bits, most significant first,
 * and the flags, specifier and direction are taken from those bits. Severity is derived from the
 * two maintenance flags.
 */
using LANDALIA.Fieldbus.Core.Base;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public class ChannelProperties : IRecordDataWrite
    {
        private const int FixedSize = 2;
        private readonly byte[] channelArray;

        public ChannelProperties(byte[] bytes)
        {
            if (bytes == null)
            {
                throw new ArgumentNullException(nameof(bytes));
            }
            if (bytes.Length != FixedSize)
            {
                throw new ArgumentException("Channel properties take two bytes.", nameof(bytes));
            }

            this.channelArray = bytes;
            byte typeValue = bytes[1];
            if (typeValue > 7)
            {
                this.Type = ChannelPropertiesType.Other;
            }
            else
            {
                this.Type = (ChannelPropertiesType)typeValue;
            }
            // properties[0] is bit 7 and properties[7] is bit 0. So Accumulative is bit 0,
            // MaintenanceRequired is bit 1 and MaintenanceDemanded is bit 2. The specifier comes
            // from bits 4 and 3, and the direction from bits 7, 6 and 5. Example: 0x05 sets
            // Accumulative and MaintenanceDemanded, which gives Severity Error.
            var properties = GetBits(bytes[0]).ToArray();
            this.Accumulative = properties[7];
            this.MaintenanceRequired = properties[6];
            this.MaintenanceDemanded = properties[5];
            var specifierBits = new BitArray(new bool[] {
                properties[3], properties[4]
            });
            this.Specifier = (ChannelSpecifier)BitHelper.GetIntFromBitArray(specifierBits);

            var directionBits = new BitArray(new bool[] {
                properties[0], properties[1], properties[2]
            });
            this.Direction = (ChannelDirection)BitHelper.GetIntFromBitArray(directionBits);
        }

        /// <summary>
        /// Returns the reference stored by the constructor rather than a copy, so it shares the
        /// array the caller passed in.
        /// </summary>
        public byte[] Write() => this.channelArray;

        public bool Accumulative { get; }

        public ChannelDirection Direction { get; }

        public bool MaintenanceDemanded { get; }

        public bool MaintenanceRequired { get; }

        /// <summary>
        ///MaintenanceDemanded and MaintenanceRequired combined 
        /// </summary>
        public AlarmSeverity Severity
        {
            get
            {
                if (!MaintenanceRequired && !MaintenanceDemanded) //both false
                {
                    return AlarmSeverity.OK;
                }
                else if (MaintenanceRequired && !MaintenanceDemanded) //maintenanceRequired
                {
                    return AlarmSeverity.Warning;
                }
                else if (!MaintenanceRequired && MaintenanceDemanded) //maintenanceDemanded
                {
                    return AlarmSeverity.Error;
                }

                return AlarmSeverity.OK; //default both required and demanded to OK as they should said opposite things
            }
        }

        public ChannelSpecifier Specifier { get; }

        public ChannelPropertiesType Type { get; }

        private static IEnumerable<bool> GetBits(byte b)
        {
            for (int i = 0; i < 8; i++)
            {
                yield return (b & 0x80) != 0;
                // Multiplying by 2 shifts left, and the compound assignment truncates back to a
                // byte, so the next lower bit moves into 0x80.
                b *= 2;
            }
        }
    }
}
