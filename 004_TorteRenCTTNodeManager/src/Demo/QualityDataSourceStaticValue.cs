#region Using Directives

using System;

using NormeTra.UaBase;

#endregion

namespace TorteRen.CTT.NodeManager.Demo
{
    /// <summary>
    /// A data source that returns a random set of <c>StatusCodes</c>.
    /// </summary>
    /// <remarks>
    /// This version maintains a constant value and updates the Status and Timestamp on every read.
    /// </remarks>
    internal class QualityDataSourceStaticValue : DataVariableDataSource
    {
        /// <summary>
        /// Generates a random value for the component.
        /// </summary>
        public override void GenerateRandomValue(DataGenerator generator)
        {
            try
            {
                // The value is never touched. Readers see the same value with a rotating status
                // and a fresh timestamp.
                Status = helper.NextStatusCode();
                Timestamp = DateTime.UtcNow;
            }
            catch (Exception)
            {
                // On failure the previous Timestamp is kept.
                Status = StatusCodes.BadInternalError;
            }
        }

        #region Private Fields
        private readonly QualityHelper helper = new QualityHelper();
        #endregion
    }
}
