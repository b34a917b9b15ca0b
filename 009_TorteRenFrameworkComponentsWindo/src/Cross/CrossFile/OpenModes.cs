namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile
{
    using System;

    /// <summary>
    /// object open flags
    /// </summary>
    [Flags]
    public enum OpenModes
    {
        /// <summary>
        /// OpenMode.None - required to call "Open2/Open3/Open5"
        /// successful.
        /// </summary>
        None = 0,

        /// <summary>
        /// OpenMode.Read - object access for reading (opens the object for reading),
        /// all phases supported.
        /// </summary>
        Read = 0x1,

        /// <summary>
        /// OpenMode.Write - object acccess for writing (opens the object for writing),
        /// only phase 3
        /// </summary>
        Write = 0x2,
            
        /// <summary>
        /// OpenMode.ReadWrite - opens the object for reading and writing,
        /// only phase 3.
        /// </summary>
        ReadWrite = Read | Write,    
            
        /// <summary>
        /// OpenMode.Exclusive - no sharing of the object with other applications
        /// (blocks object access not related to these objects)
        /// </summary>
        Exclusive = 0x4,

        /// <summary>
        /// OpenMode.Data - opens an module with as binary (only PFC)
        /// </summary>
        Data = 0x8,

        /// <summary>
        /// OpenMode.Source - opens an module as source (only PFC)
        /// </summary>
        Source = 0x10,

        /// <summary>
        /// OpenMode.Raw - opens a binary object with data or source attribute
        /// at this level object data of sources are provided as uncompiled data. 
        /// Necessary for PFC_Sons.
        /// </summary>
        Raw = 0x20,

        /// <summary>
        /// Cancel0 - close, unlock and free the object with the std interpreter.
        /// </summary>
        Cancel0 = 0x40,

        /// <summary>
        /// Cancel1 - close, unlock and free the object with the submit interpreter
        /// </summary>
        Cancel1 = 0x80,

        /// <summary>
        /// ReSelect0 - switch item channel selection to standard interpreter
        /// </summary>
        ReSelect0 = 0x100,

        /// <summary>
        /// ReSelect1 - switch item channel selection to submit interpreter
        /// </summary>
        ReSelect1 = 0x200,

        /// <summary>
        /// AutoSelect - automatically allocate the item channel for which is matching the
        /// interpreter.
        /// </summary>
        AutoSelect = 0x400,
    }
}
