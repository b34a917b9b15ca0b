namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile
{
    using System;

    /// <summary>
    /// Flags which indicates the tasks of the TXX.ACP
    /// </summary>
    [Flags]
    public enum ModuleInfoPropertyFlags
    {
        /// <summary>
        /// source data type, see SourceType
        /// </summary>
        SourceType = 0x1,

        /// <summary>
        /// size of data buffer
        /// </summary>
        DataSize = 0x2,

        /// <summary>
        /// size of the module source (not with PFC files)
        /// </summary>
        SourceSize = 0x4,

        /// <summary>
        /// counter for PFC files
        /// </summary>
        SonCounter = 0x8,

        /// <summary>
        /// release number
        /// </summary>
        Release = 0x10,

        /// <summary>
        /// predefined module
        /// </summary>
        Predefined = 0x20,

        /// <summary>
        /// old local directory
        /// </summary>
        OldParent = 0x40,

        /// <summary>
        /// local directory
        /// </summary>
        Parent = 0x80,

        /// <summary>
        /// Visible flag
        /// </summary>
        Visible = 0x100,

        /// <summary>
        /// Readable flag
        /// </summary>
        Readable = 0x200,

        /// <summary>
        /// error flag; indicates that errors were reported during compilation
        /// </summary>
        Errors = 0x400,

        /// <summary>
        /// Changed flag; module changed since last compilation
        /// </summary>
        Changed = 0x800,

        /// <summary>
        /// HasData flag; means that the sources were already compiled
        /// </summary>
        HasData = 0x1000,

        /// <summary>
        /// user that generated the module
        /// </summary>
        User = 0x2000,

        /// <summary>
        /// a comment
        /// </summary>
        Comment = 0x4000,

        /// <summary>
        /// state of channel A or I
        /// </summary>
        ItemState0 = 0x8000,

        /// <summary>
        /// state of channel B or S
        /// </summary>
        ItemState1 = 0x10000,

        /// <summary>
        /// all flags are set.
        /// </summary>
        All = 0xfffff
    }
}
