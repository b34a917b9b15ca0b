namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc
{
    /// <summary>
    /// A struct for describing every error which is returned by the KRL syntax checker.  
    /// </summary>
    public struct ErrorItem
    {
        /// <summary>
        /// Column - the column of the error
        /// </summary>
        public int Column;

        /// <summary>
        /// ErrorNumber - the number of the specific KRL error
        /// </summary>
        public int ErrorNumber;

        /// <summary>
        /// KrlModule - the name of the KRL module
        /// </summary>
        public string KrlModule;

        /// <summary>
        /// Line - the line of the error
        /// </summary>
        public int Line;

        /// <summary>
        /// Parameter - the parameter of the error
        /// </summary>
        public string Parameter;
    }
}
