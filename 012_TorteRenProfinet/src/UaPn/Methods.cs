namespace TorteRen.Profinet.UaPn
{
    /// <summary>
    /// Defines constants for all known Methods.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("UaModeler", "1.6.4")]
    public static class Methods
    {
        #region ShowLocation_ Method Constants
        /// <summary>
        /// The identifier for the ShowLocation_ Method.
        /// </summary>
        public const uint ShowLocation_ = 7001;
        #endregion

        #region ShowLocation Method Constants
        /// <summary>
        /// The identifier for the ShowLocation Method.
        /// </summary>
        public const uint ShowLocation = 7002;
        #endregion
    }
}
