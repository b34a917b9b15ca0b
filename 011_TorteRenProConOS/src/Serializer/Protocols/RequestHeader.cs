/*
 * Defines the four-byte header that starts each request frame, packed with no padding: a one-byte
 * bid, a one-byte service code and a two-byte data length. Each service code has a prepared header
 * as a static readonly value with bid and datalen left at zero. Because the type is a struct, a
 * caller copies a prepared header and fills in the per-frame fields on that copy.
 */
using System.Runtime.InteropServices;

namespace TorteRen.ProConOS.Serializer.Protocols
{
    /// <summary>
    /// The header of a request frame; one static instance per service, the bid is set per frame.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RequestHeader
    {
        /// <summary>
        /// First byte of the packed layout; the fields are laid out in declaration order.
        /// </summary>
        public byte bid;
        public ServiceCode service;
        public ushort datalen;

        /// <summary>
        /// Static fields are not part of the instance layout, so these values leave the four-byte
        /// size unchanged.
        /// </summary>
        public static readonly RequestHeader Login = new RequestHeader { service = ServiceCode.Login };
        public static readonly RequestHeader Logout = new RequestHeader { service = ServiceCode.Logout };
        public static readonly RequestHeader GetMaxDataSize = new RequestHeader { service = ServiceCode.GetMaxDataSize };
        public static readonly RequestHeader SetDataSize = new RequestHeader { service = ServiceCode.SetDataSize };
        public static readonly RequestHeader GetState = new RequestHeader { service = ServiceCode.GetState };
        public static readonly RequestHeader GetExtState = new RequestHeader { service = ServiceCode.GetExtState };
        public static readonly RequestHeader GetLongState = new RequestHeader { service = ServiceCode.GetLongState };
        public static readonly RequestHeader DefineVariables = new RequestHeader { service = ServiceCode.DefineVariables };
        public static readonly RequestHeader ReceiveMoreData = new RequestHeader { service = ServiceCode.ReceiveMoreData };
        public static readonly RequestHeader GetDefinedVariables = new RequestHeader { service = ServiceCode.GetDefinedVariables };
        public static readonly RequestHeader AskForValues = new RequestHeader { service = ServiceCode.AskForValues };
        public static readonly RequestHeader GetMoreData = new RequestHeader { service = ServiceCode.GetMoreData };
        public static readonly RequestHeader Empty = new RequestHeader { service = ServiceCode.Empty };

        /// <summary>
        /// The byte underlying type keeps service to one byte in the packed layout.
        /// </summary>
        public enum ServiceCode : byte
        {
            Login = 0x01,
            Logout = 0x02,
            GetMaxDataSize = 0x03,
            SetDataSize = 0x04,
            GetState = 0x05,
            GetExtState = 0x06,
            GetLongState = 0x07,
            DefineVariables = 0x10,
            ReceiveMoreData = 0x11,
            GetDefinedVariables = 0x12,
            AskForValues = 0x13,
            GetMoreData = 0x14,
            Empty = 0x20
        }

        /// <summary>
        /// For example, the Login header with bid 5 prints "Login bid 5"; a code with no enum name
        /// prints its number instead.
        /// </summary>
        public override string ToString()
        {
            return $"{service} bid {bid}";
        }
    }
}
