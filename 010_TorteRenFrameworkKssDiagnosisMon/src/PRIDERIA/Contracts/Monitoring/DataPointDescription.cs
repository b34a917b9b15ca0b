using System;
using System.Runtime.Serialization;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring
{
    /// <summary>
    /// Documents a candidate for monitoring. This item describes the meaning of a data value, 
    /// such as it's unit, resolution, scale factor etc.
    /// </summary>
    [DataContract(Namespace = "LANDALIARoboter.Contracts")]
    [KnownType(typeof(EnumDataPointDescription))]
    [KnownType(typeof(BitFieldDataPointDescription))]
    public class DataPointDescription
    {
        /// <summary>
        /// Gets or sets the description of the DataPoint.
        /// </summary>
        [DataMember(Order = 1)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the displayname of the DataPoint.
        /// </summary>
        [DataMember(Order = 2)]
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the maximum error limit for data monitoring.
        /// </summary>
        [DataMember(Order = 3)]
        public double MaximumErrorLimit { get; set; }

        /// <summary>
        /// Gets or sets the maximum warning limit for data monitoring.
        /// </summary>
        [DataMember(Order = 4)]
        public double MaximumWarningLimit { get; set; }

		/// <summary>
		/// Gets or sets the minimum error limit for data monitoring.
		/// </summary>
		[DataMember(Order = 5)]
        public double MinimumErrorLimit { get; set; }

		/// <summary>
		/// Gets or sets the minimum warning limit for data monitoring.
		/// </summary>
		[DataMember(Order = 6)]
        public double MinimumWarningLimit { get; set; }

		/// <summary>
		/// Gets or sets the name of the DataPoint.
		/// </summary>
		[DataMember(Order = 7)]
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the path of the DataPoint.
		/// </summary>
		[DataMember(Order = 8)]
        public string Path { get; set; }

        /// <summary>
        /// Gets or sets the PhysicalQuantity of the DataPoint.
        /// </summary>
        [DataMember(Order = 9)]
        public PhysicalQuantity Quantity { get; set; }

        /// <summary>
        /// Gets or sets the ScaleFactor of the DataPoint.
        /// </summary>
        [DataMember(Order = 10)]
        public double ScaleFactor { get; set; }

        /// <summary>
        /// Gets or sets the type of the DataPoint.
        /// </summary>
        [DataMember(Order = 11)]
        public ValueType Type { get; set; }

        /// <summary>
        /// Gets or sets the MinimumSamplingInterval of the DataPoint.
        /// </summary>
        /// <value>The MinimumSamplingInterval of the DataPoint.</value>
		public TimeSpan MinimumSamplingInterval { get; set; }
	}
}
