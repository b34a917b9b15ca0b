/*
 * Declares the signatures of three OPC UA method-call handlers, each taking the system context,
 * the called method and the object it was called on, then method-specific arguments, and returning
 * a ServiceResult.
 */
using Opc.Ua;

namespace Landalia.UaLandaliaManagement
{
    /// <summary>
    /// The only handler here with a ref parameter, through which it can hand a NodeId back to its
    /// caller.
    /// </summary>
    public delegate ServiceResult AddMethodStateMethodCallHandler(
    ISystemContext context,
    MethodState method,
    NodeId objectId,
    string path,
    string name,
    string value,
    ref NodeId nodeId);

    public delegate ServiceResult AddFileLocationByPathMethodStateMethodCallHandler(
    ISystemContext context,
    MethodState method,
    NodeId objectId,
    string locationName,
    string path,
    string userName,
    string password);

    /// <summary>
    /// Matches the by-path handler except that a NodeId takes the place of the path string.
    /// </summary>
    public delegate ServiceResult AddFileLocationByNodeIdMethodStateMethodCallHandler(
    ISystemContext context,
    MethodState method,
    NodeId objectId,
    string locationName,
    NodeId nodeWithPathValue,
    string userName,
    string password);
}
