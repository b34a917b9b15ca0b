namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile
{
    using System;

    /// <summary>
    /// Type of item
    /// </summary>
    [Flags]
    public enum ItemTypes
    {
        /// <summary>
        /// invalid item types, means that no item found.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// ItemType.Directory - item is a directory. The compilation
        /// of that type is not implemented.  
        /// </summary>
        Dir = 1,
        
        /// <summary>
        /// ItemType.VirtualDir
        /// type is not implemented, this is not a true item, but used as a directory representation
        /// of cross connections with a channel state for both interpreters channel.  
        /// </summary>
        VirtualDir = 2,
        
        /// <summary>
        /// ItemType.Archiv - item is a ZIP type archiv, not implemented.
        /// </summary>
        Archiv = 4,

        /// <summary>
        /// ItemType.BinFile - object is a binary data item or a
        /// binary value file for SPS values or machine data.
        /// </summary>
        BinFile = 8,

        /// <summary>
        /// ItemType.TextFile - item is a text data item like
        /// a TEC or INI file.
        /// </summary>
        TextFile = 16,

        /// <summary>
        /// ItemType.KrlModule - item is a KRL module with
        /// type string "Module" in the module properties.
        /// </summary>
        Module = 32,

        /// <summary>
        /// all directories types with Dir, VirtualDir and Archiv.
        /// </summary>
        AllDirectories = Dir | VirtualDir | Archiv,

        /// <summary>
        /// all file types with BinFile, TextFile and KrlModule.
        /// </summary>
        AllFiles = BinFile | Module | TextFile,

        /// <summary>
        /// any type.
        /// </summary>
        All = AllDirectories | AllFiles,    }
}
