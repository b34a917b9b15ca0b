/*
 * Binds the generic file-structure provider to the system file source profile and resolves that
 * profile's file source from the repository when constructed.
 */
using System;
using JetBrains.Annotations;
using TorteRen.Core.Configuration;
using TorteRen.Core.Time;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.File;
using TorteRen.Framework.SourceProfiles;

namespace TorteRen.Framework.Components
{
    [UsedImplicitly]
    public class SystemFileProvider : FileStructureProvider<SystemFileSourceProfile>
    {
        public SystemFileProvider(
            IDataSourceRepository dataSourceRepository, 
            ITelbeliaUserAccessManager userAccessManager,
            IClock clock,
            TelbeliaComponentConfig configuration,
            IEnvironment environment) 
            : base(dataSourceRepository, SystemFileSourceProfile.Instance, userAccessManager, clock, environment, configuration)
        {
            // Construction throws InvalidOperationException when the repository returns nothing
            // for the profile, or returns a data source that is not an IFileSource.
            FileSource = dataSourceRepository.GetDataSource(SystemFileSourceProfile.Instance) as IFileSource ??
                         throw new InvalidOperationException( $"File source not found {SystemFileSourceProfile.Instance}");
        }
    }
}
