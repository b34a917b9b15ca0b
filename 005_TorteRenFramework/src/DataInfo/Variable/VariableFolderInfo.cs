using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using NormeTra.UaBase;

namespace TorteRen.Framework.DataInfo.Variable
{
	/// <summary>
	///     Adds information about a folder to the <see cref="VariableDataInfo" />.
	/// </summary>
	/// <seealso cref="VariableDataInfo" />
	public class VariableFolderInfo : DataInfo, IFolderInfo
	{
		/// <summary>
		///     Initializes a new instance of the <see cref="VariableFolderInfo" /> class with the name of the source.
		/// </summary>
		/// <param name="address">The address.</param>
		/// <param name="profile">The profile.</param>
		/// <param name="description">The description.</param>
		/// <param name="browseNameUpperCase">Defines the handling of the browse name.</param>
		public VariableFolderInfo(DataAddress address, VariableSourceProfile profile, string description = null,
			bool browseNameUpperCase = false) : base(address, profile)
		{
			Description = description;

			// Without the flag the browse name keeps the handling set by the base constructor.
			if (browseNameUpperCase) {
				NameHandling = NameHandlingFlag.BrowseNameUppercase;
			}
		}

		/// <summary>
		/// Takes an explicit browse and display name instead of deriving them from the address.
		/// </summary>
		public VariableFolderInfo(DataAddress address, VariableSourceProfile profile, string browseName,
			string displayNameText, string description) : base(address, profile, browseName, displayNameText)
		{
			Description = description;
		}
	}
}
