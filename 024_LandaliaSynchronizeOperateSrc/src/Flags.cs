/*
 * Bit-flag and state enumerations for items, module properties and open, copy, delete and list
 * operations. Composite members are unions of lower bits. CopyFlags reach CopyFile2Mem as a plain
 * int, so the numeric values must stay fixed.
 */
using System;

namespace Landalia.SynchronizeOperateSrc
{
    [Flags]
    public enum ItemAttributes
    {
        None,
        ReadOnly = 1,
        System = 2,
        Hidden = 4,
        Archive = 16,
        Directory = 32
    }

    public enum ItemStates
    {
        Unknown,
        Free,
        Selected,
        Active
    }

    [Flags]
    public enum ItemTypes
    {
        Unknown,
        Dir = 1,
        VirtualDir = 2,
        Archiv = 4,
        /// <summary>
        /// 7 = Dir 1 | VirtualDir 2 | Archiv 4.
        /// </summary>
        AllDirectories = 7,
        BinFile = 8,
        TextFile = 16,
        /// <summary>
        /// 56 = BinFile 8 | TextFile 16 | Module 32, so AllFiles also matches modules.
        /// </summary>
        AllFiles = 56,
        Module = 32,
        All = 63
    }

    [Flags]
    public enum ModuleInfoPropertyFlags
    {
        SourceType = 1,
        DataSize = 2,
        SourceSize = 4,
        SonCounter = 8,
        Release = 16,
        Predefined = 32,
        OldParent = 64,
        Parent = 128,
        Visible = 256,
        Readable = 512,
        Errors = 1024,
        Changed = 2048,
        HasData = 4096,
        User = 8192,
        Comment = 16384,
        ItemState0 = 32768,
        ItemState1 = 65536,
        /// <summary>
        /// 1048575 is 2^20 - 1, so it sets all twenty low bits, wider than the highest named flag
        /// 65536.
        /// </summary>
        All = 1048575
    }

    [Flags]
    public enum OpenModes
    {
        None,
        Read = 1,
        Write = 2,
        ReadWrite = 3,
        Exclusive = 4,
        Data = 8,
        Source = 16,
        Raw = 32,
        Cancel0 = 64,
        Cancel1 = 128,
        ReSelect0 = 256,
        ReSelect1 = 512,
        AutoSelect = 1024
    }

    [Flags]
    public enum CopyFlags
    {
        None,
        /// <summary>
        /// Implicit 1, following None = 0; Modify = 3 contains this bit.
        /// </summary>
        Archive,
        Modify = 3,
        Continue = 4,
        Recursive = 8,
        Refresh = 16,
        /// <summary>
        /// 48 = Refresh 16 plus bit 32, which has no member of its own here.
        /// </summary>
        Update = 48,
        OverwriteExist = 64,
        NoDirEntries = 128,
        JunkDir = 256,
        ForceBinary = 512,
        ForceText = 1024,
        NoVersionCheck = 2048,
        OverwriteReadonly = 4096,
        /// <summary>
        /// 0x2000 is 8192; DeleteFlags uses the same bit for NoKrlAnalysis.
        /// </summary>
        NoKrlAnalysis = unchecked(0x2000)
    }

    [Flags]
    public enum DeleteFlags
    {
        None,
        DeleteAlways = 1,
        NoKrlAnalysis = unchecked(0x2000)
    }

    [Flags]
    public enum ItemListFlags
    {
        None,
        /// <summary>
        /// Implicit 1, following None = 0.
        /// </summary>
        Recursive,
        Expand = 2,
        LongFormat = 4,
        OldLongFormat = 8,
        NoPFC = 16,
        PFCAsFile = 32,
        ZIPAsFile = 64
    }
}
