using System;

namespace TorteRen.CTT.NodeManager.Demo
{
    #region AccessPermissions Enumeration
    /// <summary>
    /// Flags stored in the Accesslevel attribute of a variable node.
    /// </summary>
    /// <exclude />
    [Flags]
    public enum AccessPermissions
    {
        /// <summary>
        /// The 'group' and 'other' users can read the variable.
        /// </summary>
        Read = 0x09,

        /// <summary>
        /// The 'group' and 'other' users can write the variable.
        /// </summary>
        Write = 0x12,

        /// <summary>
        /// The 'group' and 'other' users can browse under the variable.
        /// </summary>
        Browse = 0x24,

        /// <summary>
        /// The 'group' and 'other' users can read and write the variable.
        /// </summary>
        ReadWrite = 0x1B,
        
        /// <summary>
        /// The 'group's' can read and write the variable.
        /// </summary>
        GroupReadWrite = 0x03,
        
        /// <summary>
        /// 'other users' not in the group can read and write the variable.
        /// </summary>
        OtherReadWrite = 0x18,

        /// <summary>
        /// The 'group's' can read the variable.
        /// </summary>
        GroupRead = 0x01,

        /// <summary>
        /// The 'group's' can write the variable.
        /// </summary>
        GroupWrite = 0x02,

        /// <summary>
        /// The 'group's' can browse under the variable.
        /// </summary>
        GroupBrowse = 0x04,

        /// <summary>
        /// 'Other users' not in the group can read the variable.
        /// </summary>
        OtherRead = 0x08,

        /// <summary>
        /// 'Other users' not in the group can write the variable.
        /// </summary>
        OtherWrite = 0x10,

        /// <summary>
        /// 'Other users' not in the group can browse under the variable.
        /// </summary>
        OtherBrowse = 0x20
    }
    #endregion
}
