/*
 * Folder node for an event source that adds nothing to the base data info beyond implementing
 * IFolderInfo.
 */
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Event;

namespace TorteRen.Framework.DataInfo.Event
{
	public class EventFolderInfo<TProfile> : DataInfo, IFolderInfo where TProfile : EventSourceProfile
	{
		public EventFolderInfo(DataAddress address, TProfile eventSourceProfile) : base(address, eventSourceProfile)
		{
		}
	}
}
