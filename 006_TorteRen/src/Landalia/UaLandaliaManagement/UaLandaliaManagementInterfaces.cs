#pragma warning disable CA2016

using NormeTra.UaBase;
using NormeTra.UaServer;

namespace Landalia.UaLandaliaManagement
{
	/// <summary>
	/// Methods for the AggregationDeviationsCounterType.
	/// </summary>
	public interface IAggregationDeviationsCounterMethods
	{
		/// <summary>
		/// Handles a Reset call.
		/// </summary>
		StatusCode Reset(
			RequestContext context,
			AggregationDeviationsCounterModel model);
	}

	/// <summary>
	/// Methods for the AggregationNumberOfOperationsCounterType.
	/// </summary>
	public interface IAggregationNumberOfOperationsCounterMethods
	{
		/// <summary>
		/// Handles a Reset call.
		/// </summary>
		StatusCode Reset(
			RequestContext context,
			AggregationNumberOfOperationsCounterModel model);
	}

	/// <summary>
	/// Methods for the FileLocationType.
	/// </summary>
	public interface IFileLocationMethods
	{
		/// <summary>
		/// Handles a AddFileLocationByNodeId call.
		/// </summary>
		StatusCode AddFileLocationByNodeId(
			RequestContext context,
			FileLocationModel model,
			string LocationName,
			NodeId NodeWithPathValue,
			string UserName,
			string Password);

		/// <summary>
		/// Handles a AddFileLocationByPath call.
		/// </summary>
		StatusCode AddFileLocationByPath(
			RequestContext context,
			FileLocationModel model,
			string LocationName,
			string Path,
			string UserName,
			string Password);

		/// <summary>
		/// Handles a DeleteFileLocation call.
		/// </summary>
		StatusCode DeleteFileLocation(
			RequestContext context,
			FileLocationModel model,
			string LocationName);
	}
}
