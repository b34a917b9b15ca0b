/*
 * Represents a folder node in the diagnosis variable tree. It hands the address, the shared
 * diagnosis profile and the source's description text to the base folder. It keeps the whole
 * description object and shows the given folder name.
 */
using TorteRen.Framework.DataSource;
using TorteRen.Framework.Components.Windows.KSS;
using TorteRen.Framework.DataInfo.Variable;
using TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.Implementation
{
	internal class KssDiagnosisFolderDataInfo : VariableFolderInfo
	{
		public KssDiagnosisFolderDataInfo(DataAddress address, DataSourceDescription dataSourceDescription, string folderName)
			: base(address, KssDiagnosisVariableSourceProfile.Instance, dataSourceDescription.Description)
		{
			DataSourceDescription = dataSourceDescription;

			DisplayName = folderName;
		}

		public DataSourceDescription DataSourceDescription { get; }
	}
}
