namespace TorteRen.CTT.NodeManager.Demo
{
    #region AccessControlGroup Enumeration
    /// <summary>
    /// Defines one or more access control groups that an action can be restricted to.
    /// </summary>
    /// <exclude />
    public enum AccessControlGroup
    {
        /// <summary>
        /// For the active user.
        /// </summary>
        None = 0,

        /// <summary>
        /// The current user is 'John'.
        /// </summary>
        John,

        /// <summary>
        /// The current user is a member of the 'Operators' group.
        /// </summary>
        Operators,

        /// <summary>
        /// The current user is a member of the 'Root' group.
        /// </summary>
        Root,
    }
    #endregion
}
