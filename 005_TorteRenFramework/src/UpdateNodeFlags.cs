/*
 * Node-tree change kinds, each a distinct power of two for OR-combining.
 */
namespace TorteRen.Framework
{
    public enum UpdateNodeFlags
    {
        NodeAdded = 1, NodeDeleted = 2, ReferenceAdded = 4, ReferenceDeleted = 8, DataTypeChanged = 16
    }
}
