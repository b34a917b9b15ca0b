/*
 * Draws random numbers from one shared System.Random instance and turns them into values of OPC UA
 * built-in types. GetRandomByte and GetRandom both draw through NextBytes or NextInt32, so every
 * draw from any thread takes the same lock.
 */
#region Using Directives

using System;

using NormeTra.UaBase;

#endregion

namespace TorteRen.CTT.NodeManager.Demo
{
    /// <summary>
    /// Produces the random values of the simulated variables (numeric and Boolean built-in types).
    /// </summary>
    public class DataGenerator : IRandomSource
    {
        public byte GetRandomByte()
        {
            byte[] bytes = new byte[1];
            NextBytes(bytes, 0, 1);
            return bytes[0];
        }

        /// <summary>
        /// Always fills 8 bytes, enough for the widest integer type. Narrower types read only the
        /// leading bytes, in the byte order BitConverter uses on this machine.
        /// </summary>
        public object GetRandom(BuiltInType builtInType)
        {
            byte[] bytes = new byte[8];
            NextBytes(bytes, 0, bytes.Length);

            switch (builtInType)
            {
                case BuiltInType.Boolean: return (bytes[0] & 1) != 0;
                case BuiltInType.SByte: return (sbyte)bytes[0];
                case BuiltInType.Byte: return bytes[0];
                case BuiltInType.Int16: return BitConverter.ToInt16(bytes, 0);
                case BuiltInType.UInt16: return BitConverter.ToUInt16(bytes, 0);
                case BuiltInType.Int32: return BitConverter.ToInt32(bytes, 0);
                case BuiltInType.UInt32: return BitConverter.ToUInt32(bytes, 0);
                case BuiltInType.Int64: return BitConverter.ToInt64(bytes, 0);
                case BuiltInType.UInt64: return BitConverter.ToUInt64(bytes, 0);
                // Floating types come from a whole number below 100000 divided by 100, not from
                // the bytes. This gives 0.00 to 999.99 in steps of 0.01; for example, 12345 gives
                // 123.45.
                case BuiltInType.Float: return (float)(NextInt32(100000) / 100.0);
                case BuiltInType.Double: return NextInt32(100000) / 100.0;
                default: throw new StatusException(StatusCodes.BadTypeMismatch, "No random value for " + builtInType + ".");
            }
        }

        #region IRandomSource Members
        public void NextBytes(byte[] bytes, int offset, int count)
        {
            // System.Random is not thread-safe, so each call holds the lock on the instance
            // itself.
            lock (random)
            {
                random.NextBytes(new Span<byte>(bytes, offset, count));
            }
        }

        public int NextInt32(int max)
        {
            lock (random)
            {
                return random.Next(max);
            }
        }
        #endregion

        #region Private Fields
        private readonly Random random = new Random();
        #endregion
    }
}
