using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;

// ReSharper disable InconsistentNaming

namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    /// <summary>
    /// Extension methods for RPC packet parsing.
    /// </summary>
    public static class Extensions
    {
        #region private methods
        /// <summary>
        /// Maps a read/write error pair (error1 selects the class, error2 carries detail) to text,
        /// or returns null when error1 is not listed so the caller can fall back to the raw hex
        /// form.
        /// </summary>
        private static string PnioRwErrorToString(byte error1, byte error2)
        {
            string errorText = null;

            switch (error1)
            {
                case 0xA0:
                    errorText = "read error";
                    break;
                case 0xA1:
                    errorText = "write error";
                    break;
                case 0xA2:
                    errorText = "module failure";
                    break;
                case 0xA7:
                    errorText = "busy";
                    break;
                case 0xA8:
                    errorText = "version conflict";
                    break;
                case 0xA9:
                    errorText = "feature not supported";
                    break;
                case 0xAA:
                case 0xAB:
                case 0xAC:
                case 0xAD:
                case 0xAE:
                case 0xAF:
                    // Label number is error2 minus 9, so an error2 of 12 gives "error 3"; error1
                    // only selects the branch and never enters the number.
                    errorText = string.Format("user specific appclication error {0}", error2 - 9);
                    break;
                case 0xB0:
                    errorText = "invalid index";
                    break;
                case 0xB1:
                    errorText = "write length error";
                    break;
                case 0xB2:
                    errorText = "invalid slot/subslot";
                    break;
                case 0xB3:
                    errorText = "type conflict";
                    break;
                case 0xB4:
                    errorText = "invalid area/API";
                    break;
                case 0xB5:
                    errorText = "state conflict";
                    break;
                case 0xB6:
                    errorText = "access denied";
                    break;
                case 0xB7:
                    errorText = "invalid range";
                    break;
                case 0xB8:
                    errorText = "invalid parameter";
                    break;
                case 0xB9:
                    errorText = "invalid type";
                    break;
                case 0xBA:
                    errorText = "backup";
                    break;
                case 0xBB:
                case 0xBC:
                case 0xBD:
                case 0xBE:
                case 0xBF:
                    // Same user-specific label as the 0xAA range but offset by 4 instead of 9, so
                    // an error2 of 12 gives "error 8".
                    errorText = string.Format("user specific appclication error {0}", error2 - 4);
                    break;
                case 0xC0:
                    errorText = "read constrain conflict";
                    break;
                case 0xC1:
                    errorText = "write constrain conflict";
                    break;
                case 0xC2:
                    errorText = "resource busy";
                    break;
                case 0xC3:
                    errorText = "resource unavailable";
                    break;
                case 0xC8:
                case 0xC9:
                case 0xCA:
                case 0xCB:
                case 0xCC:
                case 0xCD:
                case 0xCE:
                case 0xCF:
                    // Label number is error2 plus 4; since error2 is promoted to int before
                    // adding, 255 gives 259 and never wraps.
                    errorText = string.Format("user specific resource error {0}", error2 + 4);
                    break;
            }

            // Any matched text gets the raw error2 appended when it is non-zero, so a
            // user-specific entry shows both the derived and the raw number, e.g. "... error 3
            // (12)".
            if (errorText != null)
            {
                if (error2 > 0)
                {
                    errorText += $" ({error2})";
                }
            }

            return errorText;
        }

        /// <summary>
        /// Maps a PNIO error pair to text. Block codes (1 to 54) name the faulty block and error2
        /// is the parameter number; the 60 and higher codes select a fixed message by error2 and
        /// return it at once.
        /// </summary>
        private static string PnioErrorToString(byte error1, byte error2)
        {
            string errt = null;
            switch (error1)
            {
                case 1:
                    errt = "ARBlockReq";
                    break;
                case 2:
                    errt = "IOCRBlockReq";
                    break;
                case 3:
                    errt = "ExpectedSubmoduleBlockReq";
                    break;
                case 4:
                    errt = "AlarmCRBlockReq";
                    break;
                case 5:
                    errt = "PrmServerBlockReq";
                    break;
                case 6:
                    errt = "MCRBlockReq";
                    break;
                case 7:
                    errt = "ARRPCBlockReq";
                    break;
                case 8:
                    errt = "Record";
                    break;
                case 9:
                    errt = "IRInfoBlock";
                    break;
                case 10:
                    errt = "SRInfoBlock";
                    break;
                case 11:
                    errt = "ARFSUBlock";
                    break;
                case 20:
                    errt = "ControlBlockConnect";
                    break;
                case 21:
                    errt = "ControlBlockPlug";
                    break;
                case 22:
                    errt = "ControlBlock after connection establishment";
                    break;
                case 23:
                    errt = "ControlBlock after a plug alarm";
                    break;
                case 40:
                    errt = "ReleaseBlock";
                    break;
                case 50:
                    errt = "ARBlockRes";
                    break;
                case 51:
                    errt = "IOCRBlockRes";
                    break;
                case 52:
                    errt = "AlarmCRBlockRes";
                    break;
                case 53:
                    errt = "ModuleDiffBlock";
                    break;
                case 54:
                    errt = "ARRPCBlockRes";
                    break;
                // For this and every later code, an error2 with no inner case breaks out with errt
                // still null, so the method returns null instead of a "Faulty ... parameter"
                // message.
                case 60:
                    switch (error2)
                    {
                        case 0x00:
                            return "Alarm Type not Supported";
                        case 0x01:
                            return "Wrong Submodule State";
                    }
                    break;
                case 61:
                    switch (error2)
                    {
                        case 0x00:
                            return "CMDEV: State conflict";
                        case 0x01:
                            return "CMDEV: Resource";
                    }
                    break;
                case 62:
                    switch (error2)
                    {
                        case 0x01:
                            return "CMCTL: Timeout";
                        case 0x02:
                            return "CMCTL: No data send";
                    }
                    break;
                case 63:
                    switch (error2)
                    {
                        case 0x01:
                            return "DNS unknown RealStationName";
                        case 0x02:
                            return "DCP no RealStationName";
                        case 0x03:
                            return "DCP multiple RealStationName";
                        case 0x04:
                            return "DCP no StationName";
                        case 0x05:
                            return "No IP address";
                        case 0x06:
                            return "DCP set error";
                    }
                    break;
                case 64:
                    switch (error2)
                    {
                        case 0x00:
                            return "CMRPC: ArgsLength invalid";
                        case 0x01:
                            return "CMRPC: Unknown Blocks";
                        case 0x02:
                            return "CMRPC: IOCR Missing";
                        case 0x03:
                            return "CMRPC: Wrong AlarmCRBlock count";
                        case 0x04:
                            return "CMRPC: Out of AR Resources";
                        case 0x05:
                            return "CMRPC: AR UUID unknown";
                        case 0x06:
                            return "CMRPC: State Conflict";
                        case 0x07:
                            return "CMRPC: Out of provider, consumer, or alaram resources";
                        case 0x08:
                            return "CMRPC: Out of memory";
                    }
                    break;
                case 65:
                    switch (error2)
                    {
                        case 0x00:
                            return "ALPMI: Invalid State";
                        case 0x01:
                            return "Wrong ACK-PDU";
                    }
                    break;
                case 66:
                    switch (error2)
                    {
                        case 0x00:
                            return "ALPMR: Invalid State";
                        case 0x01:
                            return "Wrong Notification PDU";
                    }
                    break;
                case 69:
                    switch (error2)
                    {
                        case 0x01:
                            return "Endpoint mapper or server did reject the call.";
                        case 0x02:
                            return "Server had a fault while executing the call.";
                        case 0x03:
                            return "Endpoint mapper or server did not respond";
                        case 0x04:
                            return "Broadcast or maybe \"ndr_data\" too large";
                        case 0x05:
                            return "Server sent back more than \"alloc_len\"";
                        case 0x06:
                            return "Result of endpoint mapper \"lookup\" could not be decoded";
                        case 0x07:
                            return "Out-args not “PN IO signature”, too short or inconsistent";
                        case 0x08:
                            return "RPC call was terminated after RPC application timeout";
                    }
                    break;
                case 70:
                    switch (error2)
                    {
                        case 0x00:
                            return "APMR: Invalid State";
                        case 0x01:
                            return "APMR: LMPM signaled an error";
                    }
                    break;

                case 71:
                    switch (error2)
                    {
                        case 0x00:
                            return "APMS: Invalid State";
                        case 0x01:
                            return "APMS: LMPM signaled an error";
                        case 0x02:
                            return "APMS: Timeout";
                    }
                    break;
                case 72:
                    switch (error2)
                    {
                        case 0x00:
                            return "CPM: Invalid State";
                    }
                    break;
                case 73:
                    switch (error2)
                    {
                        case 0x00:
                            return "PPM: Invalid State";
                    }
                    break;

                case 74:
                    switch (error2)
                    {
                        case 0x00:
                            return "DCPUCS: Invalid State";
                        case 0x01:
                            return "DCPUCS: LMPM signaled an error";
                        case 0x02:
                            return "DCPUCS: Timeout";
                    }
                    break;

                case 75:
                    switch (error2)
                    {
                        case 0x00:
                            return "DCPUCR: Invalid State";
                        case 0x01:
                            return "DCPUCR: LMPM signaled an error";
                    }
                    break;
                case 76:
                    switch (error2)
                    {
                        case 0x00:
                            return "DCPMCS: Invalid State";
                        case 0x01:
                            return "DCPMCS: LMPM signaled an error";
                    }
                    break;
                case 77:
                    switch (error2)
                    {
                        case 0x00:
                            return "DCPMCR: Invalid State";
                        case 0x01:
                            return "DCPMCR: LMPM signaled an error";
                    }
                    break;
                case 100:
                    switch (error2)
                    {
                        case 0x00:
                            return "CTLSM: Invalid State";
                        case 0x01:
                            return "CTLSM signaled error";
                    }
                    break;
                case 101:
                    switch (error2)
                    {
                        case 0x00:
                            return "CTLRDI: Invalid State";
                        case 0x01:
                            return "CTLRDI signaled an error";
                    }
                    break;
                case 102:
                    switch (error2)
                    {
                        case 0x00:
                            return "CTLRDR: Invalid State";
                        case 0x01:
                            return "CTLRDR signaled an error";
                    }
                    break;
                case 103:
                    switch (error2)
                    {
                        case 0x00:
                            return "CTLWRI: Invalid State";
                        case 0x01:
                            return "CTLWRI signaled an error";
                    }
                    break;
                case 104:
                    switch (error2)
                    {
                        case 0x00:
                            return "CTLWRR: Invalid State";
                        case 0x01:
                            return "CTLWRR signaled an error";
                    }
                    break;
                case 105:
                    switch (error2)
                    {
                        case 0x00:
                            return "CTLIO: Invalid State";
                        case 0x01:
                            return "CTLIO signaled an error";
                    }
                    break;
                case 106:
                    switch (error2)
                    {
                        case 0x00:
                            return "CTLSU: Invalid State";

                        case 0x01:
                            return "CTLSU: AR add provider or consumer failed";
                        case 0x02:
                            return "CTLSU: AR alarm-open failed";
                        case 0x03:
                            return "CTLSU: AR alarm-ack-send";
                        case 0x04:
                            return "CTLSU: AR alarm-send";
                        case 0x05:
                            return "CTLSU: AR alarm-ind";
                    }
                    break;
                case 107:
                    switch (error2)
                    {
                        case 0x00:
                            return "CTLRPC: Invalid State";
                        case 0x01:
                            return "CTLRPC signaled an error";
                    }
                    break;

                case 108:
                    switch (error2)
                    {
                        case 0x00:
                            return "CTLPBE: Invalid State";
                        case 0x01:
                            return "CTLBE signaled an error";
                    }
                    break;
                case 200:
                    switch (error2)
                    {
                        case 0x00:
                            return "CMSM: Invalid State";
                        case 0x01:
                            return "CMSM signaled an error";
                    }
                    break;
                case 202:
                    switch (error2)
                    {
                        case 0x00:
                            return "CMRDR: Invalid State";
                        case 0x01:
                            return "CMRDR signaled an error";
                    }
                    break;
                case 204:
                    switch (error2)
                    {
                        case 0x00:
                            return "CMWRR: Invalid State";
                        case 0x01:
                            return "CMWRR: AR is not in state Primary.";
                        case 0x02:
                            return "CMWRR signaled an error";
                    }
                    break;
                case 205:
                    switch (error2)
                    {
                        case 0x00:
                            return "CMIO: Invalid state";
                        case 0x01:
                            return "CMIO signaled an error";
                    }
                    break;
                case 206:
                    switch (error2)
                    {
                        case 0x00:
                            return "CMSU: Invalid state";
                        case 0x01:
                            return "CMSU: AR add provider or consumer failed";
                        case 0x02:
                            return "CMSU: AR alarm-open failed";
                        case 0x03:
                            return "CMSU: AR alarm-send";
                        case 0x04:
                            return "CMSU: alarm-ack-send";
                        case 0x05:
                            return "CMSU: alarm-ind";
                    }
                    break;
                case 208:
                    switch (error2)
                    {
                        case 0x00:
                            return "CMINA: Invalid state";
                        case 0x01:
                            return "CMINA signaled an error";
                    }
                    break;

                case 209:
                    switch (error2)
                    {
                        case 0x00:
                            return "CMPBE: Invalid state";
                        case 0x01:
                            return "CMPBE signaled an error";
                    }
                    break;
                case 210:
                    switch (error2)
                    {
                        case 0x00:
                            return "CMDMC: Invalid State";
                        case 0x01:
                            return "CMDMC signaled an error";
                    }
                    break;
                case 253:
                    switch (error2)
                    {
                        case 0x01:
                            return "RTA: Error within the coordination of sequence numbers";
                        case 0x02:
                            return "RTA: Instance closed";
                        case 0x03:
                            return "RTA: AR out of memory";
                        case 0x04:
                            return "RTA: AR add provider or consumer failed";
                        case 0x05:
                            return "RTA: AR consumer DHT/WDT expired";
                        case 0x06:
                            return "RTA: AR CMI timeout";
                        case 0x07:
                            return "RTA: AR alarm-open failed";
                        case 0x08:
                            return "RTA: AR alarm-send.cnf(-)";
                        case 0x09:
                            return "RTA: AR alarm-ack-send.cnf(-)";
                        case 0x0A:
                            return "RTA: AR alarm data too long";
                        case 0x0B:
                            return "RTA: AR alarm.ind(err)";
                        case 0x0C:
                            return "RTA: AR rpc-client call.cnf(-)";
                        case 0x0D:
                            return "RTA: AR abort.req";
                        case 0x0E:
                            return "RTA: AR re-run aborts existing";
                        case 0x0F:
                            return "RTA: AR release.ind received";
                        case 0x10:
                            return "RTA: AR device deactivated";
                        case 0x11:
                            return "RTA: AR removed";
                        case 0x12:
                            return "RTA: AR protocol violation";
                        case 0x13:
                            return "RTA: AR name resolution error";
                        case 0x14:
                            return "AR RPC-Bind error";
                        case 0x15:
                            return "AR RPC-Connect error";
                        case 0x16:
                            return "AR RPC-Read error";
                        case 0x17:
                            return "AR RPC-Write error";
                        case 0x18:
                            return "AR RPC-Control error";
                        case 0x19:
                            return "AR forbidden pull or plug after check.rsp and before in-data.ind";
                        case 0x1A:
                            return "AR AP removed";
                        case 0x1B:
                            return "AR link down";
                        case 0x1C:
                            return "AR could not register multicast-mac address";
                        case 0x1D:
                            return "Not synchronized (cannot start companion-ar)";
                        case 0x1E:
                            return "Wrong topology (cannot start companion-ar)";
                        case 0x1F:
                            return "DCP, station-name changed";
                        case 0x20:
                            return "DCP, reset to factory-settings";
                        case 0x21:
                            return "Can't start companion-AR because a 0x8ipp submodule in the first AR...";
                        case 0x22:
                            return "No irdata record yet.";
                        case 0x23:
                            return "PDev";
                        case 0x24:
                            return "PDev, no port offers required speed/duplexity";
                        case 0x25:
                            return "IP-Suite [of the IOC] changed by means of DCP_set(IPParameter) or local engineering";
                        case 0x26:
                            return "IOCARSR RDHT expired";
                    }
                    break;
            }

            // Only the block-name codes reach this point with errt set, e.g. error1 3 and error2 7
            // give "Faulty ExpectedSubmoduleBlockReq parameter no. 7".
            if (errt != null)
            {
                return $"Faulty {errt} parameter no. {error2}";
            }
            else
            {
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Converts error codes to readable text.
        /// </summary>
        /// <param name="errorCode">Error code</param>
        /// <param name="errorDecode">Error Decode field</param>
        /// <param name="error1">Error code 1</param>
        /// <param name="error2">Error code 2</param>
        /// <returns>Error text</returns>
        public static string ErrorToString(byte errorCode, byte errorDecode, byte error1, byte error2)
        {
            // An all-zero status is the only input reported as success; any non-zero byte is
            // treated as an error.
            if (errorCode == 0x00 && errorDecode == 0x00 && error1 == 0x00 && error2 == 0x00)
            {
                return "No error.";
            }

            string errorText = null;

            // Only errorCode 0xCF with decode 0x80 or 0x81 is translated; every other combination
            // goes straight to the hex fallback.
            if (errorCode == 0xCF)
            {
                if (errorDecode == 0x80)
                {
                    // rw error
                    errorText = PnioRwErrorToString(error1, error2);
                }
                else if (errorDecode == 0x81)
                {
                    // pnio error
                    errorText = PnioErrorToString(error1, error2);
                }
            }

            if (errorText != null)
            {
                return errorText;
            }
            else
            {
                // Fallback when nothing matched, e.g. bytes DE, 81, 40, 01 give "DE.81.40.01", so
                // a result is never null.
                return $"{errorCode:X2}.{errorDecode:X2}.{error1:X2}.{error2:X2}";
            }
        }

        #region Reading methods
        /// <summary>
        /// Reads 8 bit unsigned byte.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="offset">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <returns>Value</returns>
        public static byte ReadByte(this byte[] content, ref int offset)
        {
            // All readers throw IndexOutOfRangeException when the data ends early; on that path
            // offset may already have moved past the bytes that were read.
            return content[offset++];
        }

        /// <summary>
        /// Reads 8 bit unsigned byte.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="offset">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <returns>Value</returns>
        public static byte ReadByte(this byte[] content, int offset)
        {
            // Takes the offset by value, so the caller's position is left unchanged; every non-ref
            // overload below follows the same pattern.
            return content.ReadByte(ref offset);
        }

        /// <summary>
        /// Reads 16 bit unsigned integer.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <returns>Value</returns>
        public static ushort ReadUshort(this byte[] content, ref int pos)
        {
            // Big-endian: the first byte is the high byte, so 0x12 0x34 reads as 0x1234. C#
            // evaluates operands left to right, which keeps the two increments in the correct
            // order.
            return (ushort)(content[pos++] << 8
                          | content[pos++]);
        }

        /// <summary>
        /// Reads 16 bit unsigned integer.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <returns>Value</returns>
        public static ushort ReadUshort(this byte[] content, int pos)
        {
            return content.ReadUshort(ref pos);
        }

        /// <summary>
        /// Reads 32 bit unsigned integer.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <returns>Value</returns>
        public static uint ReadUint(this byte[] content, ref int pos)
        {
            // The shift is done in int, so a first byte of 0x80 or higher makes a negative int,
            // and the uint cast then gives back the intended bit pattern.
            return (uint)(
                      content[pos++] << 24
                    | content[pos++] << 16
                    | content[pos++] <<  8
                    | content[pos++]);
        }

        /// <summary>
        /// Reads 32 bit unsigned integer.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <returns>Value</returns>
        public static uint ReadUint(this byte[] content, int pos)
        {
            return content.ReadUint(ref pos);
        }

        /// <summary>
        /// Reads 64 bit unsigned integer.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <returns>Value</returns>
        public static ulong ReadUlong(this byte[] content, ref int pos)
        {
            ulong v = 0;
            // Shifts in one byte per step, highest byte first; the ulong accumulator avoids the
            // sign problem of the 32-bit form.
            for (int i = 0; i < 8; i++)
            {
                v <<= 8;
                v |= content[pos++];
            }

            return v;
        }

        /// <summary>
        /// Reads 64 bit unsigned integer.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <returns>Value</returns>
        public static ulong ReadUlong(this byte[] content, int pos)
        {
            return content.ReadUlong(ref pos);
        }

        /// <summary>
        /// Reads character.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <returns>Value</returns>
        public static char ReadChar(this byte[] content, ref int pos)
        {
            // Each byte becomes the char with the same code, so a byte 0x41 gives 'A'; no text
            // encoding is applied.
            return (char)content.ReadByte(ref pos);
        }

        /// <summary>
        /// Reads character.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <returns>Value</returns>
        public static char ReadChar(this byte[] content, int pos)
        {
            return content.ReadChar(ref pos);
        }

        /// <summary>
        /// Reads string.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <param name="length">Number of bytes to read</param>
        /// <param name="trim">Passed string is trimmed</param>
        /// <returns>Value</returns>
        public static string ReadString(this byte[] content, ref int pos, int length, bool trim = true)
        {
            // ASCII decoding turns bytes above 0x7F into '?'. Trim only removes whitespace, so
            // zero-byte padding stays in the string.
            var s = Encoding.ASCII.GetString(content.ReadByteArray(ref pos, length));
            if (trim)
            {
                s = s.Trim();
            }

            return s;
        }

        /// <summary>
        /// Reads string.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <param name="length">Number of bytes to read</param>
        /// <param name="trim">Passed string is trimmed</param>
        /// <returns>Value</returns>
        public static string ReadString(this byte[] content, int pos, int length, bool trim = true)
        {
            return content.ReadString(ref pos, length, trim);
        }

        /// <summary>
        /// Skips string.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <param name="doubleLength">Length is double word length</param>
        public static void SkipString(this byte[] content, ref int pos, bool doubleLength)
        {
            // The length prefix is one byte, or two big-endian bytes when doubleLength is set, and
            // it counts only the text that follows. With a prefix of 5, pos moves forward by 6 or
            // 7 in total.
            int l = doubleLength ? content.ReadUshort(ref pos) : content.ReadByte(ref pos);
            pos += l;
        }

        /// <summary>
        /// Reads string.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <param name="doubleLength">Length is double word length</param>
        /// <returns>Value</returns>
        public static string ReadString(this byte[] content, ref int pos, bool doubleLength)
        {
            int l = doubleLength ? content.ReadUshort(ref pos) : content.ReadByte(ref pos);

            // The text is always trimmed here, so a string written with space padding does not
            // read back as the same length.
            return content.ReadString(ref pos, l);
        }

        /// <summary>
        /// Reads string.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <param name="doubleLength">Length is double word length</param>
        /// <returns>Value</returns>
        public static string ReadString(this byte[] content, int pos, bool doubleLength)
        {
            return content.ReadString(ref pos, doubleLength);
        }

        /// <summary>
        /// Reads byte array.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <param name="length">Number of bytes to read</param>
        /// <returns>Value</returns>
        public static byte[] ReadByteArray(this byte[] content, ref int pos, int length)
        {
            // Always allocates a new array, so the caller can change the result without touching
            // content; a negative length or a range past the end throws before pos moves.
            var buffer = new byte[length];
            Array.Copy(content, pos, buffer, 0, length);
            pos += length;

            return buffer;
        }

        /// <summary>
        /// Reads byte array.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <param name="length">Number of bytes to read</param>
        /// <returns>Value</returns>
        public static byte[] ReadByteArray(this byte[] content, int pos, int length)
        {
            return content.ReadByteArray(ref pos, length);
        }

        /// <summary>
        /// Reads UUID.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <returns>Value</returns>
        public static Guid ReadUuid(this byte[] content, ref int pos)
        {
            // The Guid byte-array constructor reads the first three fields little-endian, so the
            // 16 bytes are taken in .NET order, not big-endian UUID field order.
            return new Guid(content.ReadByteArray(ref pos, 16));
        }

        /// <summary>
        /// Reads UUID.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <returns>Value</returns>
        public static Guid ReadUuid(this byte[] content, int pos)
        {
            return content.ReadUuid(ref pos);
        }

        /// <summary>
        /// Reads array of unsigned 32 bit integers.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <returns>Value</returns>
        public static uint[] ReadUintArray(this byte[] content, ref int pos)
        {
            // A 16-bit big-endian count comes first, followed by that many 4-byte values, so a
            // count of 3 uses 2 + 12 bytes.
            int l = content.ReadUshort(ref pos);
            var v = new uint[l];

            for (var i = 0; i < l; i++)
            {
                v[i] = content.ReadUint(ref pos);
            }

            return v;
        }

        /// <summary>
        /// Reads array of unsigned 32 bit integers.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <returns>Value</returns>
        public static uint[] ReadUintArray(this byte[] content, int pos)
        {
            return content.ReadUintArray(ref pos);
        }

        /// <summary>
        /// Reads MAC address.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <param name="padding">Data is padded</param>
        /// <returns>Value</returns>
        public static PhysicalAddress ReadMacAddress(this byte[] content, ref int pos, bool padding)
        {
            var b = content.ReadByteArray(ref pos, 6);
            if (padding)
            {
                // In padded form the 6 address bytes are followed by 2 filler bytes that are
                // skipped, so 8 bytes are used in total.
                pos += 2;
            }

            return new PhysicalAddress(b);
        }

        /// <summary>
        /// Reads MAC address.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <returns>Value</returns>
        public static PhysicalAddress ReadMacAddress(this byte[] content, int pos)
        {
            return content.ReadMacAddress(ref pos, false);
        }

        /// <summary>
        /// Reads IP address.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <returns>Value</returns>
        public static IPAddress ReadIpAddress(this byte[] content, ref int pos)
        {
            // Always reads 4 bytes, so only IPv4 addresses can be read here.
            return new IPAddress(content.ReadByteArray(ref pos, 4));
        }

        /// <summary>
        /// Reads IP address.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <returns>Value</returns>
        public static IPAddress ReadIpAddress(this byte[] content, int pos)
        {
            return content.ReadIpAddress(ref pos);
        }
        #endregion

        #region Writing methods
        /// <summary>
        /// Writes 8 bit unsigned byte.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <param name="value">Value</param>
        public static void WriteByte(this byte[] content, ref int pos, byte value)
        {
            content[pos++] = value;
        }

        /// <summary>
        /// Writes 8 bit unsigned byte.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <param name="value">Value</param>
        public static void WriteByte(this byte[] content, int pos, byte value)
        {
            content.WriteByte(ref pos, value);
        }

        /// <summary>
        /// Writes 16 bit unsigned integer.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <param name="value">Value</param>
        public static void WriteUshort(this byte[] content, ref int pos, ushort value)
        {
            // High byte first, the mirror of ReadUshort, so 0x1234 is written as 0x12 0x34.
            content[pos++] = (byte)(value >> 8);
            content[pos++] = (byte)value;
        }

        /// <summary>
        /// Writes 16 bit unsigned integer.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <param name="value">Value</param>
        public static void WriteUshort(this byte[] content, int pos, ushort value)
        {
            content.WriteUshort(ref pos, value);
        }

        /// <summary>
        /// Writes 64 bit unsigned integer.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <param name="value">Value</param>
        public static void WriteUlong(this byte[] content, ref int pos, ulong value)
        {
            content[pos++] = (byte)(value >> 56);
            content[pos++] = (byte)(value >> 48);
            content[pos++] = (byte)(value >> 40);
            content[pos++] = (byte)(value >> 32);
            content[pos++] = (byte)(value >> 24);
            content[pos++] = (byte)(value >> 16);
            content[pos++] = (byte)(value >>  8);
            content[pos++] = (byte)(value);
        }

        /// <summary>
        /// Writes 64 bit unsigned integer.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <param name="value">Value</param>
        public static void WriteUlong(this byte[] content, int pos, ulong value)
        {
            content.WriteUlong(ref pos, value);
        }

        /// <summary>
        /// Writes 32 bit unsigned integer.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <param name="value">Value</param>
        public static void WriteUint(this byte[] content, ref int pos, uint value)
        {
            content[pos++] = (byte)(value >> 24);
            content[pos++] = (byte)(value >> 16);
            content[pos++] = (byte)(value >> 8);
            content[pos++] = (byte)(value);
        }

        /// <summary>
        /// Writes 32 bit unsigned integer.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <param name="value">Value</param>
        public static void WriteUint(this byte[] content, int pos, uint value)
        {
            content.WriteUint(ref pos, value);
        }

        /// <summary>
        /// Writes byte array.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <param name="data">Data</param>
        public static void WriteByteArray(this byte[] content, ref int pos, byte[] data)
        {
            // Throws ArgumentException if data does not fit after pos, and pos is then left
            // unchanged.
            data.CopyTo(content, pos);
            pos += data.Length;
        }

        /// <summary>
        /// Writes byte array.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <param name="data">Data</param>
        public static void WriteByteArray(this byte[] content, int pos, byte[] data)
        {
            content.WriteByteArray(ref pos, data);
        }

        /// <summary>
        /// Writes string.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <param name="value">Value</param>
        /// <param name="doubleLength">Double length field</param>
        public static void WriteString(this byte[] content, ref int pos, string value, bool doubleLength)
        {
            if (doubleLength)
            {
                // The length prefix uses the char count, so a non-ASCII string still gets a prefix
                // that matches the padded field. The casts keep only the low bits, so a 300-char
                // string gets a one-byte prefix of 44.
                content.WriteUshort(ref pos, (ushort)value.Length);
            }
            else
            {
                content.WriteByte(ref pos, (byte)value.Length);
            }

            content.WriteString(ref pos, value, value.Length);
        }

        /// <summary>
        /// Writes string.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <param name="value">Value</param>
        /// <param name="doubleLength">Double length field</param>
        public static void WriteString(this byte[] content, int pos, string value, bool doubleLength)
        {
            content.WriteString(ref pos, value, doubleLength);
        }

        /// <summary>
        /// Writes string.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <param name="value">Value</param>
        /// <param name="length">Length in bytes</param>
        public static void WriteString(this byte[] content, ref int pos, string value, int length)
        {
            // The field is padded with ASCII spaces (0x20), and longer text is cut to length, so
            // the field always uses exactly length bytes.
            var v = new byte[length];
            for (var i = 0; i < length; i++)
            {
                v[i] = 0x20;
            }

            var asciiEncoding = Encoding.ASCII.GetBytes(value);
            Array.Copy(asciiEncoding, 0, v, 0, Math.Min(length, asciiEncoding.Length));

            content.WriteByteArray(ref pos, v);
        }

        /// <summary>
        /// Writes string.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <param name="value">Value</param>
        /// <param name="length">Length in bytes</param>
        public static void WriteString(this byte[] content, int pos, string value, int length)
        {
            content.WriteString(ref pos, value, length);
        }

        /// <summary>
        /// Writes UUID.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <param name="data">Value</param>
        public static void WriteUuid(this byte[] content, ref int pos, Guid data)
        {
            // Writes the Guid in .NET byte order, the mirror of ReadUuid, so a round trip keeps
            // the value.
            content.WriteByteArray(ref pos, data.ToByteArray());
        }

        /// <summary>
        /// Writes UUID.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <param name="data">Value</param>
        public static void WriteUuid(this byte[] content, int pos, Guid data)
        {
            content.WriteUuid(ref pos, data);
        }

        /// <summary>
        /// Writes MAC address.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <param name="macAddress">Value</param>
        /// <param name="padding">Data needs to be padded</param>
        public static void WriteMacAddress(this byte[] content, ref int pos, PhysicalAddress macAddress, bool padding)
        {
            content.WriteByteArray(ref pos, macAddress.GetAddressBytes());
            if (padding)
            {
                // The 2 filler bytes are skipped without being written, so they keep whatever the
                // buffer already holds.
                pos += 2;
            }
        }

        /// <summary>
        /// Writes MAC address.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <param name="macAddress">Value</param>
        public static void WriteMacAddress(this byte[] content, int pos, PhysicalAddress macAddress)
        {
            content.WriteMacAddress(ref pos, macAddress, false);
        }

        /// <summary>
        /// Writes IP address.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <param name="value">Value</param>
        public static void WriteIpAddress(this byte[] content, ref int pos, IPAddress value)
        {
            // Writes as many bytes as the address has, so an IPv6 address uses 16 bytes, not the 4
            // that ReadIpAddress reads back.
            content.WriteByteArray(ref pos, value.GetAddressBytes());
        }

        /// <summary>
        /// Writes IP address.
        /// </summary>
        /// <param name="content">Data</param>
        /// <param name="pos">Byte offset, will be incremented by the number of bytes consumed</param>
        /// <param name="value">Value</param>
        public static void WriteIpAddress(this byte[] content, int pos, IPAddress value)
        {
            content.WriteIpAddress(ref pos, value);
        }
        #endregion
    }
}
