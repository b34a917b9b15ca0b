namespace TorteRen.CTT.NodeManager.Demo
{
    #region SimulationType Enumeration
    /// <summary>
    /// The types of simulation methods supported by the simulator.
    /// </summary>
    public enum SimulationType
    {
        /// <summary>
        /// Values will not be simulated.
        /// </summary>
        None,

        /// <summary>
        /// Values will be a random selection within a give set of vaules.
        /// </summary>
        Random,

        /// <summary>
        /// Values will choosen in sequence from a set of values.
        /// </summary>
        Sequence
    }
    #endregion
}
