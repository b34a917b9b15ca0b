/*
 * Data info types for object sources: one carries the ComponentInfo that describes the object, and
 * the other marks a folder and adds nothing else.
 */
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Object;

namespace TorteRen.Framework.DataInfo.Object
{
	public class ObjectDataInfo<TProfile> : DataInfo, IObjectDataInfo where TProfile : ObjectSourceProfile
	{
		/// <summary>
		/// The component is stored as given, with no null check.
		/// </summary>
		public ObjectDataInfo(DataAddress address, TProfile objectSourceProfile, ComponentInfo component) :
			base(address, objectSourceProfile) => Component = component;

		public ComponentInfo Component { get; }
	}

	public class ObjectFolderInfo<TProfile> : DataInfo, IFolderInfo where TProfile : ObjectSourceProfile
	{
		public ObjectFolderInfo(DataAddress address, TProfile fileSourceProfile) : base(address, fileSourceProfile)
		{
		}
	}
}
