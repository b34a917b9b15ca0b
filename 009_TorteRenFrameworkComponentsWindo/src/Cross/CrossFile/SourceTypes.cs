namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile
{
    /// <summary>
    /// Used to decide how to compile a KRL module, it declares the type of header ("Declaration SRC,-SUB")
    /// of the SRC/SUB.  
    /// </summary>
    public enum SourceTypes
    {
        /// <summary>
        /// unknown KRL module type with no Src/SUB type.
        /// </summary>
        None = -1,

        /// <summary>
        /// standard KRL module
        /// </summary>
        Src = 0,

        /// <summary>
        /// Submit KRL module
        /// </summary>
        Sub = 1
    }
}
