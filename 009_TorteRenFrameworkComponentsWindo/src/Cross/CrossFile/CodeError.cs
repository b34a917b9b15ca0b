namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile
{
    using System;
    using TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc;

    /// <summary>
    ///   <para>
    ///     Allows you to read the error list created during the translation.
    ///   </para>
    /// </summary>
    public sealed class CodeError
    {
        #region Methods

        #region Public

        /// <summary>
        ///   <para>Gets the list of errors that occurred while translating a file.</para>
        /// </summary>
        /// <param name="fullName">Name of the file from which the error list is to be read. </param>
        /// <returns>The list of the errors.</returns>
        public static ErrorItem[] GetList(String fullName) => KrcSyncCodeErrorCommands.List(fullName);

        #endregion Public

        #endregion Methods
    }
}
