/*
 * Resolves WMI addresses to variable infos that read through the WMI reader. Get accepts an
 * address only when some instance of the WMI class named by its local path has a non-null value
 * for the property named by its fragment; otherwise it returns null. Query never lists anything,
 * so variables come only from Get.
 */
using System.Collections.Generic;
using System.Management;
using JetBrains.Annotations;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.Variable;
using TorteRen.Framework.DataSource.Variable;

namespace TorteRen.Framework.Components.Windows.Wmi
{
    [UsedImplicitly]
    public class WmiVariableSource : VariableSource<WinWmiVariableSourceProfile>
	{
		public override IDataInfo Get(Framework.DataSource.DataAddress address)
		{
            Profile.VerifyAddress(address);
            var queryPath = address.LocalPath;
            var query = address.Fragment;
            var managementClass = new ManagementClass(queryPath);
            var instances = managementClass.GetInstances();
            var found = false;
            // Every instance is scanned even after a match; the resulting info is read-only and
            // starts with a Null value until the reader supplies one.
            foreach (ManagementBaseObject mo in instances)
                if (mo[query] != null)
                    found = true;
            return found ? new VariableDataInfo<WinWmiVariableSourceProfile>(address, WinWmiVariableSourceProfile.Instance, (IVariableReader<WinWmiVariableSourceProfile>)Reader, (IVariableWriter<WinWmiVariableSourceProfile>)Writer, AccessLevels.CurrentRead, NormeTra.UaBase.Variant.Null) : null;
        }

        public override IEnumerable<IDataInfo> Query(Framework.DataSource.DataAddress startAddress, int maxDepth)
        {
            return new DataInfo.DataInfo[] { };
        }

	    public WmiVariableSource(IMonitoringGroup<WinWmiVariableSourceProfile> monitoring, IVariableReader<WinWmiVariableSourceProfile> reader,
            IVariableWriter<WinWmiVariableSourceProfile> writer)
            : base(WinWmiVariableSourceProfile.Instance, monitoring, reader, writer)
	    {
	    }
	}
}
