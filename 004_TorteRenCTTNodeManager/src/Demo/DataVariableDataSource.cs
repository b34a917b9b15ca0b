using System.CodeDom.Compiler;
using System.Xml.Serialization;

using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.CTT.NodeManager.Demo
{
    #region DataVariableChanged
    /// <summary>
    /// Raised when the underlying buffer is written to.
    /// </summary>
    /// <param name="dataSource">The source of the variable.</param>
    public delegate void DataVariableChanged(DataVariableDataSource dataSource);
    #endregion
}
