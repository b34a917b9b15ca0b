using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

using NormeTra.UaServer;
using NormeTra.UaBase;

namespace TorteRen.CTT.NodeManager.Demo
{
    #region IRandomSource
    /// <summary>
    /// An interface to a pseudo random number generator.
    /// </summary>
    public interface IRandomSource
    {
        /// <summary>
        /// Fills the byte array with random bytes.
        /// </summary>
        /// <param name="bytes">an array of bytes to contain random values.</param>
        /// <param name="offset">the index of the first byte in the array.</param>
        /// <param name="count">the number of characters to return.</param>
        void NextBytes(Byte[] bytes, int offset, int count);

        /// <summary>
        /// Returns an non-negative random integer up to the specified maximum.
        /// </summary>
        /// <param name="max">The exclusive upper bound for the random number.</param>
        int NextInt32(int max);
    }
    #endregion
}
