namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile
{
    using System;

    /// <summary>
    /// flags for item list call
    /// </summary>
    [Flags]
    public enum ItemListFlags
    {
        /// <summary>
        /// no flags, no recursive listing.
        /// </summary>
        None,

        /// <summary>
        /// with flag "Recursive" all file items are
        /// listed (even if they are nested arbitrarily deep)
        /// </summary>
        Recursive = 0x1,

        /// <summary>
        /// flag Expand; every directory is examined. If a touch directory is found, its
        /// content is listed too.
        /// </summary>
        Expand = 0x2,

        /// <summary>
        /// with LongFormat a "ModuleProperties" struct is allocated for each item and
        /// filled with data if requested. 
        /// </summary>
        LongFormat = 0x4,

        /// <summary>
        /// with this flag invalid KRL modules are created with KrlModule type and an ParseError
        /// is reported. Normally a module with problems is converted to a VirtualDirectory type list item.
        /// LongFormat must not be set!
        /// </summary>
        OldLongFormat = 0x8,

        /// <summary>
        /// with this flag no directory on the PCF server is returned.
        /// </summary>
        NoPFC = 0x10,

        /// <summary>
        /// with this flag directories on the PCF server are returend as TextFiles.
        /// </summary>
        PFCAsFile = 0x20,

        /// <summary>
        /// with this flag directories for ZIP files on the CF, V2 or USB stick are returned as zip files.
        /// </summary>
        ZIPAsFile = 0x40,
    }
}
