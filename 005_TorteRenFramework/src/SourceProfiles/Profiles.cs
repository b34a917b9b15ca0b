/*
 * Defines the built-in source profiles and the framework's trace module. Each profile fixes a URI
 * scheme, a display name and a set of capability flags, and some also set a minimum sampling
 * interval. Every profile here sets Application and OperatingSystem to None. Each class offers a
 * shared static Instance but keeps a public parameterless constructor, so it can also satisfy
 * new() constraints such as those on the null sources.
 */
using System;
using JetBrains.Annotations;
using TorteRen.Core.Trace;
using TorteRen.Framework.DataSource.Object;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.DataSource.File;

namespace TorteRen.Framework.SourceProfiles
{
    public class IniVariableSourceProfile : VariableSourceProfile
    {
        /// <summary>
        /// Created once when the class is first used. Code that needs a separate object can still
        /// call the public constructor.
        /// </summary>
        public static readonly IniVariableSourceProfile Instance = new IniVariableSourceProfile();

        public IniVariableSourceProfile() : base(new Uri("ini://"), "IniVariable")
        {
            Application = AppDependency.None;
            OperatingSystem = OsDependency.None;
            Capabilities = SourceCapabilities.Read;
            // 100 ms here, against 1000 ms for the XML profile. The configuration and virtual
            // profiles leave MinimumSamplingInterval at whatever the base provides.
            MinimumSamplingInterval = TimeSpan.FromMilliseconds(100);
        }
    }

    public class ConfigurationSourceProfile : VariableSourceProfile
    {
        public static readonly ConfigurationSourceProfile Instance = new ConfigurationSourceProfile();

        public ConfigurationSourceProfile() : base(new Uri("configuration://"), "Configuration")
        {
            Application = AppDependency.None;
            OperatingSystem = OsDependency.None;
            Capabilities = SourceCapabilities.Read;
        }

    }

    public class VirtualVariableSourceProfile : VariableSourceProfile
    {
        public static readonly VirtualVariableSourceProfile Instance = new VirtualVariableSourceProfile();

        public VirtualVariableSourceProfile() : base(new Uri("virtual://"), "VirtualVariable")
        {
            Application = AppDependency.None;
            OperatingSystem = OsDependency.None;
            // Read and Write are combined with a bitwise OR, so the flags value holds both
            // capabilities at once.
            Capabilities = SourceCapabilities.Read | SourceCapabilities.Write;
        }
    }

    public class XmlVariableSourceProfile : VariableSourceProfile
    {
        public static readonly XmlVariableSourceProfile Instance = new XmlVariableSourceProfile();

        public XmlVariableSourceProfile() : base(new Uri("xml://"), "XmlVariable")
        {
            Application = AppDependency.None;
            OperatingSystem = OsDependency.None;
            Capabilities = SourceCapabilities.Read;
            MinimumSamplingInterval = TimeSpan.FromMilliseconds(1000);
        }
    }

    public class JsonDataSetSourceProfile : VariableSourceProfile
    {
        public static readonly JsonDataSetSourceProfile Instance = new JsonDataSetSourceProfile();

        /// <summary>
        /// The scheme opcj differs from the display name. This is the only profile here that grants
        /// Create, Delete and StructureChangeNotify.
        /// </summary>
        public JsonDataSetSourceProfile() : base(new Uri("opcj://"), "Json DataSet")
        {
            Application = AppDependency.None;
            OperatingSystem = OsDependency.None;
            Capabilities = SourceCapabilities.Read | SourceCapabilities.Write | SourceCapabilities.DataChangeNotify | SourceCapabilities.Create | SourceCapabilities.Delete | SourceCapabilities.StructureChangeNotify;
        }
    }

    public class SystemInfoSourceProfile : ObjectSourceProfile
    {
        public static readonly SystemInfoSourceProfile Instance = new SystemInfoSourceProfile();

        /// <summary>
        /// Derives from ObjectSourceProfile rather than VariableSourceProfile. Its flags add
        /// DataChangeNotify to Read but include no Write.
        /// </summary>
        public SystemInfoSourceProfile() : base(new Uri("system://"), "SystemInfo")
        {
            Application = AppDependency.None;
            OperatingSystem = OsDependency.None;
            Capabilities = SourceCapabilities.Read | SourceCapabilities.DataChangeNotify;
        }
    }

    public class SystemFileSourceProfile : FileSourceProfile
    {
        public static readonly SystemFileSourceProfile Instance = new SystemFileSourceProfile();

        /// <summary>
        /// No Capabilities are assigned here, so the value is whatever FileSourceProfile's
        /// constructor or the property default provides.
        /// </summary>
        public SystemFileSourceProfile() : base(new Uri("file://"), "SystemFile")
        {
            Application = AppDependency.None;
            OperatingSystem = OsDependency.None;
        }
    }
}

namespace TorteRen.Framework
{
    /// <summary>
    /// Binds the logger template to ModuleInfo, whose constructor passes the module identifier to
    /// its base. The TraceModule.Warning call in NullFileSource writes through this module.
    /// </summary>
    [UsedImplicitly]
    internal sealed class TraceModule : LandaliaLoggerTemplate<TraceModule.ModuleInfo>
    {
        public sealed class ModuleInfo : LandaliaTraceModuleInfo
        {
            public ModuleInfo() : base("DC.F") { }
        }
    }
}
