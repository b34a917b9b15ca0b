/*
 * Asks a physical disk for its ATA IDENTIFY DEVICE data through the ATA pass-through IOCTL and
 * checks the nominal media rotation rate in it. The device path is opened with CreateFile, and one
 * AtaIdentify struct, a pass-through header followed by a 256-word data buffer, is passed as both
 * input and output of DeviceIoControl so the driver fills Data in place. Every failure, from the
 * platform check to the IOCTL, surfaces as a Win32Exception carrying a Win32 error code.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace TorteRen.Framework.Components.Windows.SystemInfo.Disk
{
    /// <summary>
    /// Reads the nominal media rotation rate of a disk (word 217 of its ATA IDENTIFY DEVICE data). Where the disk
    /// cannot be asked, also off Windows, a Win32Exception is thrown.
    /// </summary>
    internal static class Interop
    {
        private const uint GenericReadWrite = 0xC0000000;
        private const uint FileShareReadWrite = 3;
        private const uint OpenExisting = 3;
        private const uint IoctlAtaPassThrough = 0x0004D02C;
        private const ushort AtaFlagsDataIn = 2;
        private const byte IdentifyDevice = 0xEC;
        /// <summary>
        /// ERROR_NOT_SUPPORTED, used as the error code when the process is not running on Windows.
        /// </summary>
        private const int ErrorNotSupported = 50;

        /// <summary>
        /// True when the disk (e.g. \\.\PHYSICALDRIVE0) reports a rotation rate in rpm; false when it reports none or
        /// reports a non-rotating medium (1).
        /// </summary>
        public static bool HasNominalMediaRotationRate(string deviceId)
        {
            if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                throw new Win32Exception(ErrorNotSupported);
            }

            using SafeFileHandle disk = CreateFile(deviceId, GenericReadWrite, FileShareReadWrite, IntPtr.Zero, OpenExisting, 0, IntPtr.Zero);
            if (disk.IsInvalid)
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }

            // DataBufferOffset is the offset of Data within this same struct, so the driver writes
            // the 512 identify bytes right after the header; TimeOutValue is in seconds, and the
            // IDENTIFY DEVICE opcode sits in the command byte of CurrentTaskFile.
            var identify = new AtaIdentify
            {
                Header = new AtaPassThroughEx
                {
                    Length = (ushort)Marshal.SizeOf<AtaPassThroughEx>(),
                    AtaFlags = AtaFlagsDataIn,
                    DataTransferLength = 512,
                    TimeOutValue = 3,
                    DataBufferOffset = Marshal.OffsetOf<AtaIdentify>(nameof(AtaIdentify.Data)),
                    PreviousTaskFile = new byte[8],
                    CurrentTaskFile = new byte[] { 0, 0, 0, 0, 0, 0, IdentifyDevice, 0 }
                },
                Data = new ushort[256]
            };
            // One size serves both buffer arguments because the same struct is both input and
            // output.
            int size = Marshal.SizeOf<AtaIdentify>();
            if (!DeviceIoControl(disk, IoctlAtaPassThrough, ref identify, size, ref identify, size, out _, IntPtr.Zero))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }

            // Word 217 holds the rotation rate; e.g. 7200 (0x1C20) lies within 0x0401 to 0xFFFE
            // and gives true, while 1 for a non-rotating medium or 0 for none reported gives
            // false.
            ushort rotationRate = identify.Data[217];
            return rotationRate >= 0x0401 && rotationRate <= 0xFFFE;
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern SafeFileHandle CreateFile(string fileName, uint desiredAccess, uint shareMode, IntPtr securityAttributes, uint creationDisposition, uint flagsAndAttributes, IntPtr templateFile);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool DeviceIoControl(SafeFileHandle device, uint ioControlCode, ref AtaIdentify inBuffer, int inBufferSize, ref AtaIdentify outBuffer, int outBufferSize, out int bytesReturned, IntPtr overlapped);

        /// <summary>
        /// Mirrors the native pass-through header field by field, so the order and sizes must not
        /// change; DataBufferOffset is an IntPtr so it takes pointer width in both 32- and 64-bit
        /// processes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct AtaPassThroughEx
        {
            public ushort Length;
            public ushort AtaFlags;
            public byte PathId;
            public byte TargetId;
            public byte Lun;
            public byte ReservedAsUchar;
            public uint DataTransferLength;
            public uint TimeOutValue;
            public uint ReservedAsUlong;
            public IntPtr DataBufferOffset;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] PreviousTaskFile;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] CurrentTaskFile;
        }

        /// <summary>
        /// Header and data buffer lie in one sequential block, which is what lets DataBufferOffset
        /// point into it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct AtaIdentify
        {
            public AtaPassThroughEx Header;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public ushort[] Data;
        }
    }
}
