/*
 * Holds one loaded access configuration with two tables mapping regex patterns to permissions, one
 * for browse paths and one for data addresses, which the manager fills after loading.
 */
using System.Collections.Generic;
using Landalia.AccessConfigXml;

namespace TorteRen.Framework.Components.UserRightsManagement
{
    public class UserRightsFile
    {
        public UserRightsFile(UserRightsConfiguration configuration)
        {
            Configuration = configuration;
        }

        public UserRightsConfiguration Configuration { get; }

        public IDictionary<string, Permission[]> BrowsePathPermissions { get; } =
            new Dictionary<string, Permission[]>();

        public IDictionary<string, Permission[]> DataAddressPermissions { get; } =
            new Dictionary<string, Permission[]>();
    }
}
