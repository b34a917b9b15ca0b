#region Using Directives

using System;

using NormeTra.UaBase;

#endregion

namespace TorteRen.CTT.NodeManager.Demo
{
    /// <summary>
    /// A data source that returns a random set of <c>DataValue</c>.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This version assigns a random DataValue on every call to read.
    /// </para>
    /// <para>
    /// It also does not update the timestamps (i.e. it does not keep track of state). 
    /// </para>
    /// </remarks>
    internal class QualityDataSourceDynamicValue : DataVariableDataSource
    {
        /// <summary>
        /// Generates a random value for the component.
        /// </summary>
        public override void GenerateRandomValue(DataGenerator generator)
        {
            // The status advances only after the base class has produced a new value, so value and
            // status change together.
            try
            {
                base.GenerateRandomValue(generator);
                Status = helper.NextStatusCode();
            }
            catch (Exception)
            {
                // On failure the value falls back to the default of the variable's built-in type.
                // BadInternalError marks it as unusable.
                Value = TypeUtils.GetDefaultValue(TypeInfo.BuiltInType);
                Status = StatusCodes.BadInternalError;
            }
        }

        #region Private Fields
        private readonly QualityHelper helper = new QualityHelper();
        #endregion
    }
}
