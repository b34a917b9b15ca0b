/*
 * Loads the application settings from a configuration file or, failing that, from an embedded
 * resource, turns special-folder paths in them into absolute paths, and applies their trace
 * settings. Start parses the command line, handles /install and /uninstall, checks the
 * configuration and license, and then starts the server directly or runs it inside a Windows
 * service. Installing also exchanges certificates with a local discovery server, searching several
 * configuration sources in a fixed order. ApplicationSettings, CommandLine and
 * ConfigurationFilePath are state shared by these steps: a null ApplicationSettings means "not
 * loaded yet", and several paths reload it when they find it null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using TorteRen.Core.Configuration;
using TorteRen.Core.Trace;
using NormeTra.UaBase;
using NormeTra.UaSchema;
using IConfiguration = NormeTra.UaSchema.IConfiguration;

namespace TorteRen.Core.Application
{
    /// <summary>
    /// Application host that the constructor configures eagerly. Start is the main entry point and
    /// calls the other public operations in a fixed order. Install and Uninstall dereference
    /// ApplicationSettings, so they expect the settings to be loaded already.
    /// </summary>
    public sealed class ApplicationInstanceCore : ApplicationInstanceBase
    {
        #region private members

        /// <summary>
        /// Resolves environment-style paths and special folders; used both when locating the
        /// configuration file and when building the path symbols.
        /// </summary>
        readonly IEnvironment  environment;
        /// <summary>
        /// File-system abstraction used for existence checks and reads. GetIniSetting opens its
        /// file with a StreamReader instead.
        /// </summary>
        readonly IFileSystem   fileSystem;

        #endregion

        #region Constructor

        /// <summary>
        /// Both dependencies are required and are checked before anything else runs, so a null
        /// argument throws before any configuration is loaded.
        /// </summary>
        public ApplicationInstanceCore(IEnvironment environment, IFileSystem fileSystem)
        {
            this.environment = environment ?? throw new ArgumentNullException(nameof(environment));
            this.fileSystem  = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));

            // The configured path comes from the environment. If it resolves to nothing, the
            // file-based load returns null and the embedded resource is tried next.
            string opcApplicationConfiguration = environment.GetPath("%OpcApplicationConfiguration%");
            // Both loads run silently, so failures return null instead of throwing.
            // TranslateConfigPaths passes null through, which can leave ApplicationSettings null;
            // the later LoadConfiguration(bool, bool) then gets another chance to load it.
            ApplicationSettings = TranslateConfigPaths(
                LoadConfiguration(
                    opcApplicationConfiguration,
                    true
                ) ?? LoadConfiguration(true)
            );

            // Trace settings are applied globally only when a configuration was actually loaded
            // and it contains trace settings.
            if (ApplicationSettings?.TraceSettings != null)
            {
                TraceBase.ApplyGlobalSettings(ApplicationSettings.TraceSettings, false);
            }
        }

        #endregion

        #region ApplicationInstanceBase implementation

        /// <summary>
        /// Does nothing once settings exist, so repeated calls are cheap. Start and
        /// ParseCommandLine call it only while ApplicationSettings is null, for example after
        /// /configfile cleared it to force a reload.
        /// </summary>
        public override void LoadConfiguration(bool silent, bool isServer)
        {
            if (ApplicationSettings != null) return;

            ApplicationSettings = null;

            // update configuration path from command line.
            string optionValue;
            // CommandLine keys are lowercased by ParseCommandLine, so this matches /configFile in
            // any case; the value keeps its original case.
            if (CommandLine.TryGetValue("/configfile", out optionValue))
            {
                ConfigurationFilePath = optionValue;
            }

            // The path is expanded through the environment before the load, so it may contain
            // environment-style symbols.
            string configurationFile = environment.GetPath(ConfigurationFilePath);

            //  load file specified on the command line; its paths are made absolute as in the constructor.
            ApplicationSettings = TranslateConfigPaths(
                LoadConfiguration(configurationFile, true) ??
                LoadConfiguration(true));
            if (ApplicationSettings != null)
            {
                // Trace settings from the reloaded configuration become global right away, before
                // the default configuration path below is considered.
                TraceBase.ApplyGlobalSettings(ApplicationSettings.TraceSettings, false);
                return;
            }

            // use application defaults if file does not exist.
            LoadDefaultConfiguration(isServer);
            // Reached only when neither the file nor the embedded resource produced settings,
            // after the base class has generated defaults.
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("Generated default application settings.");
        }

        /// <summary>
        /// Runs for /install. It makes sure the protocol factory and security provider exist,
        /// checks the configuration with certificate generation taken from the installation
        /// settings, exchanges certificates with the local discovery server unless disabled, and
        /// commits any changes.
        /// </summary>
        public void Install(bool silent)
        {
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("=> ApplicationInstanceBase.Install");

            try
            {
                // create default factory objects
                if (ProtocolFactory == null)
                {
                    // The factory objects are created lazily and only when absent, so instances
                    // set earlier by the caller are kept.
                    CreateDefaultProtocolFactory();
                }

                if (SecurityProvider == null)
                {
                    CreateDefaultSecurityProvider();
                }

                // Missing installation settings are replaced by a default instance, so the flags
                // below read default values instead of failing.
                var installationSettings = ApplicationSettings.InstallationSettings
                                           ?? new InstallationSettings();

                // Set before CheckConfiguration runs, so the check sees the installation's choice
                // about generating a certificate.
                AutoCreateCertificate = installationSettings.GenerateCertificateIfNone;

                CheckConfiguration(silent);

                if (!installationSettings.DisableLdsCertificateExchange)
                {
                    // Runs after the configuration check, so ApplicationCertificate and
                    // TrustedStore already reflect the checked configuration.
                    ExchangeLdsCertificates();
                }

                if (ConfigurationDirty)
                {
                    // Changes are committed only when something marked the configuration dirty
                    // during this call.
                    ChangesCompleted();
                }
            }
            finally
            {
                // Logged in finally, so the exit trace appears even when an exception escapes.
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("<= ApplicationInstanceBase.Install");
            }
        }

        public override void SaveConfiguration(bool silent)
        {
            // Without a file path the settings object saves itself; otherwise the base class
            // writes to ConfigurationFilePath.
            if (string.IsNullOrEmpty(ConfigurationFilePath))
            {
                ApplicationSettings.Save();
                return;
            }

            base.SaveConfiguration(silent);
        }

        /// <summary>
        /// Order matters: factories, command-line parsing, configuration load, command handling,
        /// configuration check, license check, then server start. An /install or /uninstall command
        /// returns early without starting the server, setting IsStarted or invoking the callback.
        /// </summary>
        public override void Start(ServerBase server, WaitCallback callback, object userData, bool silent = false)
        {
            // Measures the whole start sequence; the elapsed time is written in the finally block,
            // even when Start fails or returns early.
            var timer = Stopwatch.StartNew();
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Debug("=> ApplicationInstance.Start");
            try
            {
                // create default factory objects
                if (ProtocolFactory == null)
                {
                    CreateDefaultProtocolFactory();
                }

                if (SecurityProvider == null)
                {
                    CreateDefaultSecurityProvider();
                }

                // parse the command line.
                ParseCommandLine(true, server != null);

                // load the application configuration.
                if (!silent)
                {
                    // The silent flag can only be turned on by the command line, never off.
                    // ParseCommandLine adds /silent itself when the process is not interactive.
                    silent = CommandLine.ContainsKey("/silent");
                }

                // Cleared before loading and checking, so ChangesCompleted below commits only
                // changes made during this start.
                ConfigurationDirty = false;

                // ParseCommandLine sets ApplicationSettings to null when a resolvable /configfile
                // was given, and that makes this call reload from the new file.
                if (ApplicationSettings == null)
                {
                    LoadConfiguration(silent, server != null);
                }

                // process commands.
                if (ProcessCommand(silent, CommandLine))
                {
                    // True when an install or uninstall command ran, or failed silently; the
                    // application then stops here without starting the server.
                    return;
                }

                // check the application configuration.
                CheckConfiguration(silent);

                if (ConfigurationDirty)
                {
                    ChangesCompleted();
                }

                // Set only after the check and commit, so the flag means the configuration has
                // been checked and its changes saved.
                ConfigurationLoaded = true;

                // check the application license.
                LicenseActivationStatus result = LicenceManager.CheckLicense(null, server != null, ProductUri, out ApplicationLicense license);

                if (result == LicenseActivationStatus.Demo)
                {
                    // The demo license is passed on so demo-mode handling can use it; any other
                    // status continues normally here.
                    ApplicationInDemoMode(license);
                }

                // Fixes performance issues when spontaneous high load
                // ref to documentation https://support.microsoft.com/en-us/kb/2530063
                System.Threading.ThreadPool.GetMinThreads(out int existingMinWorker, out int existingMinIOC);
                // Raises only the worker minimum, to at least 25, and keeps the I/O completion
                // minimum: an existing minimum of 8 becomes 25, one of 32 stays 32.
                System.Threading.ThreadPool.SetMinThreads(Math.Max(existingMinWorker, 25), existingMinIOC);

                // Interactive processes start the server in the calling thread. Non-interactive
                // ones on Windows run as a service, and on other platforms, including Linux,
                // nothing is started here and execution falls through to mark the application
                // started.
                if (Environment.UserInteractive)
                {
                    // start the server.
                    server?.Start(this);
                }
                else
                {
                    // start windows service.
                    if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                    {
                        // ServiceBase.Run blocks until the service stops, so Start returns then. The
                        // service starts the server, marks the application started and invokes the
                        // callback from its own start thread.
                        ServiceBase.Run(new WindowsService(server, this, state => { IsStarted = true; callback?.Invoke(state); }, userData));
                        // The service wrapper has already set IsStarted and invoked the callback,
                        // so this return keeps the code below from doing it a second time.
                        return;
                    }
                    else if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
                    {
                    }
                }

                // Reached after a direct server start, or with no start at all on platforms other
                // than Windows when not interactive; the callback receives the caller's userData.
                IsStarted = true;
                callback?.Invoke(userData);
            }
            finally
            {
                // The custom format prints seconds with up to three decimals and a literal s:
                // 1.23456 prints as 1.235s and 0.5 prints as .5s, because # digits drop a leading
                // zero.
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Debug($"<= ApplicationInstance.Start {timer.Elapsed.TotalSeconds:###.###'s}.");
            }
        }

        /// <summary>
        /// Runs for /uninstall. It checks the configuration without automatic certificate creation
        /// and, if the installation settings ask for it, deletes the application certificate from
        /// its own store and from the trust list.
        /// </summary>
        public void Uninstall(bool silent)
        {
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("=> ApplicationInstanceBase.Uninstall");
            try
            {
                // A missing section is replaced by defaults, and with default settings the
                // deletion flag below decides whether anything is removed.
                var installationSettings = ApplicationSettings.InstallationSettings;
                if (installationSettings == null)
                {
                    installationSettings = new InstallationSettings();
                }

                // Cleared before the check, so uninstalling runs CheckConfiguration with automatic
                // certificate creation turned off.
                AutoCreateCertificate = false;

                CheckConfiguration(silent);

                // Nothing is removed unless deletion is enabled and the checked configuration
                // actually has an application certificate.
                if (!installationSettings.DeleteCertificateOnUninstall || ApplicationCertificate == null)
                {
                    return;
                }

                // The own store is opened from the certificate's store path and disposed after
                // use. Removal is by thumbprint.
                using (ICertificateStore store = SecurityProvider.CreateCertificateStore(
                    ApplicationCertificate.StorePath,
                    false,
                    false))
                {
                    store.Remove(ApplicationCertificate.Thumbprint);
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info("Deleted Certificate: " + ApplicationCertificate.SubjectName);

                    // Without a trust list only the own store entry is deleted; the using block
                    // still disposes the store.
                    if (TrustedStore == null)
                    {
                        return;
                    }

                    // The same thumbprint is also removed from the trust list, so the application
                    // stops trusting its own deleted certificate.
                    TrustedStore.Remove(ApplicationCertificate.Thumbprint);
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info("Deleted Certificate from Trust List: " + ApplicationCertificate.SubjectName);

                }
            }
            finally
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("<= ApplicationInstanceBase.Uninstall");
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Exchanges the certificates with the local discovery server if needed.
        /// </summary>
        internal void ExchangeLdsCertificates()
        {
            // Entry and exit traces bracket the exchange; the exit trace is written in finally on
            // every path, including early returns.
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("=> ApplicationInstanceBase.ExchangeLdsCertificates");

            try
            {
                // With no endpoints there is nothing to register with a discovery server, so
                // neither direction of the exchange happens.
                if (Endpoints == null || Endpoints.Count <= 0)
                {
                    return;
                }

                // trust the application certificate in the store used by the LDS.
                if (ApplicationCertificate != null)
                {
                    // Adds this application's certificate to the store the discovery server
                    // trusts. FindTrustedStoreForLds may return null, which using accepts and the
                    // null-conditional call skips.
                    using (ICertificateStore store = FindTrustedStoreForLds())
                    {
                        store?.Add(ApplicationCertificate, true, false, null);
                    }
                }

                // check if the default trust list needs to be initialized from the LDS
                if (TrustedStore == null)
                {
                    // The discovery server's certificate is imported only when this application
                    // has its own trust list to put it in.
                    return;
                }

                // find LDS certificate.
                ICertificate certificate = FindCertificateForLds();
                // Every lookup source may fail; a null result leaves the trust list unchanged.
                if (certificate == null)
                {
                    return;
                }

                // Makes this application trust the discovery server, which completes the two-way
                // exchange.
                TrustedStore.Add(certificate, true, false, null);
            }
            finally
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("<= ApplicationInstanceBase.ExchangeLdsCertificates");
            }
        }

        /// <summary>
        /// Always replaces SecurityProvider with a new instance; callers invoke it only while the
        /// provider is null.
        /// </summary>
        protected override void CreateDefaultSecurityProvider()
        {
            // Traces entry and exit around the assignment; the exit trace comes from finally.
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("=> ApplicationInstance.CreateDefaultSecurityProvider");

            try
            {
                SecurityProvider = new BouncyCastleSecurityProvider();
            }
            finally
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("<= ApplicationInstance.CreateDefaultSecurityProvider");
            }
        }

        /// <summary>
        /// Builds a fresh settings object on each call, with four extra path symbols mapped to
        /// known folders. TranslateConfigPaths relies on getting its own copy because it changes
        /// the flags afterwards.
        /// </summary>
        private FilePathSettings CreateFilePathSettings(bool suppressExceptions = false)
        {
            return new FilePathSettings
            {
                AdditionalSymbols =
                {
                    {"CommonApplicationData", environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)},
                    {"LocalApplicationData", environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)},
                    {"ApplicationData", environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)},
                    {"SystemLogRootDirectory", environment.GetFolderPath(Configuration.PathMapping.KnownFolder.SystemLogRootDirectory)}
                },
                SuppressExceptions = suppressExceptions
            };
        }

        /// <summary>
        /// Finds the certificate for the LDS.
        /// </summary>
        private ICertificate FindCertificateForLds()
        {
            // Tries sources in order until one yields a certificate: the file named in the
            // installation settings, the ini CertificateFile, the store named in the discovery
            // server's XML configuration, then two default locations. Each failing source is
            // logged and the next one is tried.
            ICertificate certificate = null;

            // try certificate file configured in xml config files.
            var installationSettings = ApplicationSettings.InstallationSettings;
            
            // An unset or empty configured file skips straight to the ini lookup.
            if (installationSettings != null && !string.IsNullOrEmpty(installationSettings.LdsApplicationCertificateFile))
            {
                string configuredCertificateFile = installationSettings.LdsApplicationCertificateFile;
                try
                {
                    // The file is read through the abstraction and parsed; a missing or malformed
                    // file lands in the catch and leaves the certificate null.
                    certificate = SecurityUtils.LoadCertificate(fileSystem.File.ReadAllBytes(configuredCertificateFile), false);
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Debug("Found certificate of LDS using configured file : {0}", configuredCertificateFile);
                }
                catch (Exception e)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(e, "Error when reading configured certificate file of LDS : {0}", configuredCertificateFile);
                }
            }

            // check for certificate file configured in ini file.
            if (certificate == null)
            {
                // Returns null when the ini file or the PKI CertificateFile key is absent, which
                // skips this source.
                string certificateFile = GetIniSetting("PKI", "CertificateFile");
                if (certificateFile != null)
                {
                    try
                    {
                        certificate = SecurityUtils.LoadCertificate(fileSystem.File.ReadAllBytes(certificateFile), false);
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Debug("Found certificate of LDS using ini file : {0}", certificateFile);
                    }
                    catch (Exception e)
                    {
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(e, "Error when reading certificate file of LDS configured in ini file.");
                    }
                }
            }

            // check for certificate file configured in xml file.
            if (certificate == null)
            {
                // The subject name and thumbprint come from the same XML element as the store path
                // and are both used for the search below.
                string storePath = StorePathAndDataFromXmlConfig("ApplicationCertificate", out string subjectName, out string thumbprint);
                if (!string.IsNullOrEmpty(storePath))
                {
                    try
                    {
                        // The store is opened only for the lookup and is disposed before the
                        // search result is used.
                        using (ICertificateStore store = SecurityProvider.CreateCertificateStore(storePath, true, false))
                        {
                            certificate = store.Find(subjectName, thumbprint, false, null);
                        }

                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("Found certificate of LDS using XML config file. Potentially unreleased beta version of LDS is used.");
                    }
                    catch (Exception e)
                    {
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(e, "Error when reading certificate file of LDS configured in XML config file.");
                    }
                }
            }

            // return the certificate if found.
            if (certificate != null)
            {
                // Any configured source wins over the default locations below.
                return certificate;
            }

            // the default certificate file location.
            try
            {
                // try old variant (before v1.06.334).
                string store = FilePathUtils.GetAbsoluteFilePath(@"%CommonApplicationData%\OPC Foundation\UA\pki\own", CreateFilePathSettings(true));

                // The path is resolved with exceptions suppressed, so an unresolvable path gives
                // null and skips the store search.
                if (store != null)
                {
                    using (ICertificateStore ownStore = SecurityProvider.CreateCertificateStore(store, true, false))
                    {
                        // The default own store is searched by subject name only, with no
                        // thumbprint.
                        certificate = ownStore.Find("UA Local Discovery Server", null, false, null);
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Debug("Found certificate of LDS using default values : {0}", store);
                    }
                }

                // try new variant (since v1.06.334)
                if (certificate == null)
                {
                    // The second default location is a single certificate file rather than a store
                    // directory.
                    store = FilePathUtils.GetAbsoluteFilePath(@"%CommonApplicationData%\OPC Foundation\UA\Discovery\pki\own\ualdscert.der", CreateFilePathSettings(true));

                    // Checked before reading, so a missing default file leaves the certificate
                    // null without raising an exception.
                    if (fileSystem.File.Exists(store))
                    {
                        certificate = SecurityUtils.LoadCertificate(fileSystem.File.ReadAllBytes(store), false);
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Debug("Found certificate of LDS using default values : {0}", store);
                    }
                }

            }
            catch (Exception e)
            {
                // Both default locations share this handler, so an exception while searching the
                // first skips the second.
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(e, "Error when reading certificate file of LDS using default values.");
            }

            return certificate;
        }



        /// <summary>
        /// Finds the trusted store to use when trusting the certificates used by the LDS.
        /// </summary>
        private ICertificateStore FindTrustedStoreForLds()
        {
            // Tries the installation setting, then the ini TrustListPath, then the
            // TrustedPeerCertificates store in the discovery server's XML configuration, and
            // finally a default path. The first non-null value is used.
            string trustedPeersStore = null;

            // try certificate file configured in xml config files.
            var installationSettings = ApplicationSettings.InstallationSettings;

            // An empty configured value counts as unset and falls through to the ini file.
            if (installationSettings != null && !string.IsNullOrEmpty(installationSettings.LdsTrustedCertificateStore))
            {
                trustedPeersStore = installationSettings.LdsTrustedCertificateStore;

                // A trailing \certs segment (six characters) is dropped so the path names the
                // store root: C:\pki\trusted\certs becomes C:\pki\trusted.
                if (trustedPeersStore.EndsWith("\\certs"))
                {
                    trustedPeersStore = trustedPeersStore.Remove(trustedPeersStore.Length - 6);
                }

                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Debug("Found trusted store path for LDS in configuration: {0}", trustedPeersStore);
            }

            // try from the ini settings.
            if (trustedPeersStore == null)
            {
                // The ini value gets the same \certs trimming as the configured value.
                trustedPeersStore = GetIniSetting("PKI", "TrustListPath");
                if (trustedPeersStore != null)
                {
                    if (trustedPeersStore.EndsWith("\\certs"))
                    {
                        trustedPeersStore = trustedPeersStore.Remove(trustedPeersStore.Length - 6);
                    }

                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Debug("Found trusted store path for LDS in ini file: {0}", trustedPeersStore);
                }
            }

            // try from the configuration for this application.
            if (trustedPeersStore == null)
            {
                // Logged as a warning because this path comes from the discovery server's own XML
                // configuration rather than from an explicit setting.
                trustedPeersStore = StorePathFromXmlConfig("TrustedPeerCertificates");
                if (trustedPeersStore != null)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("Found trusted store path for LDS in XML configuration file: {0}", trustedPeersStore);
                }
            }

            // use the default for an LDS.
            if (trustedPeersStore == null)
            {
                // try old store (before v1.06.334).
                trustedPeersStore = FilePathUtils.GetAbsoluteFilePath(@"%CommonApplicationData%\OPC Foundation\UA\pki\trusted", CreateFilePathSettings(true));

                // Resolved with exceptions suppressed, so an unresolvable default yields null and
                // the store is not opened.
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Debug("Use default location for trusted store path for LDS: {0}", trustedPeersStore);
            }

            // open the store.
            if (trustedPeersStore == null)
            {
                // A null result tells the caller that no store is available; the caller's
                // null-conditional add then does nothing.
                return null;
            }

            // The caller owns the returned store and disposes it through its using block.
            return SecurityProvider.CreateCertificateStore(trustedPeersStore, true, false);
        }

        /// <summary>
        /// One CRLF-separated line per command, with the value syntax taken from the flags: for
        /// example /configfile:&lt;value&gt; Specifies the installation configuration file. An
        /// optional value shows as [:&lt;value&gt;], and no value shows only the name.
        /// </summary>
        private string GetHelpString(IEnumerable<CommandDescription> commands)
        {
            StringBuilder builder = new StringBuilder();

            builder.Append("These are the supported arguments:\r\n");

            foreach (var command in commands)
            {
                builder.Append("\r\n");
                if (command.ValueRequired)
                {
                    builder.AppendFormat("{0}:<value> {1}", command.Name, command.Description);
                }
                else if (command.ValueAllowed)
                {
                    builder.AppendFormat("{0}[:<value>] {1}", command.Name, command.Description);
                }
                else
                {
                    builder.AppendFormat("{0} {1}", command.Name, command.Description);
                }
            }

            builder.Append("\r\n");
            return builder.ToString();
        }

        /// <summary>
        /// Reads the discovery server's ini file line by line and returns the first value for the
        /// key in the section, or null. Section and key names are compared case-sensitively.
        /// </summary>
        private string GetIniSetting(string section, string key)
        {
            // convert the util file name to the os specific file name.
            string filePath = FilePathUtils.GetAbsoluteFilePath(@"%CommonApplicationData%\OPC Foundation\UA\Discovery\ualds.ini", CreateFilePathSettings(true));

            // Stays null when the ini path does not resolve or the key is never found.
            string value = null;

            if (filePath != null)
            {
                using (TextReader reader = new StreamReader(filePath))
                {
                    string line = reader.ReadLine();
                    // Lines before the first [section] header belong to the General section.
                    string currentSection = "General";

                    while (line != null)
                    {
                        // Lines are trimmed first, so indented comments and headers are
                        // recognized.
                        string input = line.Trim();

                        if (!input.StartsWith("#"))
                        {
                            if (input.StartsWith("[") && input.EndsWith("]"))
                            {
                                // The header name is trimmed inside the brackets: [ PKI ] selects
                                // section PKI.
                                currentSection = input.Substring(1, input.Length - 2).Trim();
                            }

                            else if (currentSection == section)
                            {
                                // A line with more than one equals sign splits into three or more
                                // parts and is ignored. TrustListPath = C:\pki\trusted gives key
                                // TrustListPath and value C:\pki\trusted after trimming.
                                string[] parsedInput = input.Split('=');

                                if (parsedInput.Length == 2 && parsedInput[0].Trim() == key)
                                {
                                    value = parsedInput[1].Trim();
                                    // The first match wins; later duplicates of the key in the
                                    // same section are never read.
                                    break;
                                }
                            }
                        }
                        line = reader.ReadLine();
                    }
                }
            }

            // One pair of surrounding double quotes is stripped: "C:\x" becomes C:\x. The length
            // check keeps a lone quote character as it is.
            if (!string.IsNullOrEmpty(value) && value.Length > 1 && value.StartsWith("\"") && value.EndsWith("\""))
            {
                value = value.Remove(value.Length - 1, 1).Remove(0, 1);
            }

            return value;
        }

        /// <summary>
        /// Resolves the path against the path symbols, then against the application base directory,
        /// then against the assembly location. In silent mode a failure returns null; otherwise it
        /// throws.
        /// </summary>
        private IConfiguration LoadConfiguration(string filePath, bool silent)
        {
            // Null or empty paths return null without logging, which lets callers fall back to the
            // embedded resource.
            if (string.IsNullOrEmpty(filePath))
            {
                return null;
            }

            string absoluteFilePath = FilePathUtils.GetAbsoluteFilePath(filePath, CreateFilePathSettings(silent));

            if (absoluteFilePath == null)
            {
                // Unresolvable paths are tried relative to the application base directory first.
                absoluteFilePath = fileSystem.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, filePath);

                // The assembly's directory is used only when the base-directory candidate is
                // missing and the assembly's CodeBase exists as a file.
                if (!fileSystem.File.Exists(absoluteFilePath)
                    && fileSystem.File.Exists(GetType().Assembly.CodeBase))
                {
                    string assemblyPath = fileSystem.Path.GetDirectoryName(GetType().Assembly.CodeBase);
                    absoluteFilePath = fileSystem.Path.Combine(assemblyPath ?? string.Empty, filePath);
                }
            }

            if (fileSystem.File.Exists(absoluteFilePath))
            {
                try
                {
                    // Recorded before the load, so ConfigurationFilePath points at this file even
                    // if loading it then fails.
                    ConfigurationFilePath = absoluteFilePath;

                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info("Loaded configuration from file {0}", absoluteFilePath);
                    // SecuredApplicationFile does the parsing; its exceptions are logged and
                    // rethrown only when not silent.
                    return SecuredApplicationFile.Load(absoluteFilePath);
                }
                catch (Exception e)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(e, "Unexpected error when loading configuration from file.");
                    // A silent load failure falls through to the error below and returns null.
                    if (!silent)
                    {
                        throw;
                    }
                }
            }

            // Reached when the resolved file does not exist or when a silent load failed.
            var error = new StatusCode(StatusCodes.BadConfigurationError,
                "Configured path for configuration file {0} does not exist",
                absoluteFilePath);

            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(error);

            if (!silent)
            {
                // Only non-silent callers get an exception; silent callers get null and the error
                // in the log.
                throw new StatusException(error);
            }

            return null;
        }

        /// <summary>
        /// Loads the embedded configuration.
        /// </summary>
        private IConfiguration LoadConfiguration(bool silent)
        {
            // Defaults to the entry assembly; a configured assembly name replaces it, and
            // Assembly.Load throws when that assembly cannot be found.
            Assembly assembly = Assembly.GetEntryAssembly();
            
            if (!string.IsNullOrEmpty(EmbeddedConfigurationAssemblyName))
            {
                assembly = Assembly.Load(EmbeddedConfigurationAssemblyName);
            }

            // The entry assembly can be null, for example when hosted from unmanaged code; then no
            // embedded configuration exists.
            if (assembly == null)
            {
                return null;
            }

            // Resource names are matched by a case-insensitive suffix, so any namespace prefix
            // before .ApplicationSettings.xml is accepted.
            string[] names = assembly.GetManifestResourceNames();

            foreach (string name in names)
            {
                if (!name.EndsWith(".ApplicationSettings.xml", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                Stream istrm = assembly.GetManifestResourceStream(name);

                if (istrm == null)
                {
                    // A null stream ends the search; no further resource is tried.
                    break;
                }

                try
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info("Loaded configuration from embedded resource");
                    // Only the first matching resource is tried. Whether it loads or fails
                    // silently, the loop ends.
                    return SecuredApplicationStream.Load(istrm);
                }
                catch (Exception e)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(e, "Unexpected error while loading configuration from embedded resource");
                    if (!silent)
                    {
                        throw;
                    }
                }

                // Reached after a silent load failure and ends the search with a null result.
                break;
            }

            return null;
        }

        /// <summary>
        /// Processes the command line argument associated with the server.
        /// </summary>
        private void ParseCommandLine(bool ignoreUnknownArguments, bool isServer)
        {

            // A fresh dictionary replaces earlier entries on every call, so the result reflects
            // only the current arguments.
            CommandLine = new Dictionary<string, string>();

            // With processing disabled the dictionary stays empty, so /install, /uninstall,
            // /silent and /configfile are all ignored.
            if (DisableCommandLineProcessing)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info("Processing Command Line skipped because DisableCommandLineProcessing=true");
                return;
            }

            // Makes sure settings exist before parsing; a later /configfile may clear them again
            // to force a reload.
            if (ApplicationSettings == null)
            {
                LoadConfiguration(true, isServer);
            }

            // Element 0 is the program path, so real arguments exist only when there are at least
            // two elements.
            string[] args = Environment.GetCommandLineArgs();

			LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info("Processing Command Line: " + TypeUtils.Format( CultureInfo.InvariantCulture, args));

            if (args.Length > 1)
            {
                ParseCommandLine(ignoreUnknownArguments, args);
            }
        }

        /// <summary>
        /// Processes the command line argument associated with the server.
        /// </summary>
        private void ParseCommandLine(bool ignoreUnknownArguments, params string[] args)
        {
            // Starts at 1 to skip the program path. Keys are lowercased, values keep their case,
            // and a repeated key keeps its last value.
            for (int ii = 1; ii < args.Length; ii++)
            {
                string arg = args[ii];

                if (string.IsNullOrEmpty(arg))
                {
                    continue;
                }

                // Splits at the first colon only: /configFile:C:\a.xml gives key /configfile and
                // value C:\a.xml, keeping the drive colon. /silent gives value empty, and a
                // trailing colon as in /port: keeps the whole argument as the key.
                int index = args[ii].IndexOf(':');

                if (index != -1 && index > 0 && index < arg.Length - 1)
                {
                    CommandLine[arg.Substring(0, index).ToLower()] = arg.Substring(index + 1);
                }
                else
                {
                    CommandLine[arg.ToLower()] = string.Empty;
                }
            }

            if (!Environment.UserInteractive)
            {
                // Non-interactive processes, such as services, are always treated as silent; a
                // null value still counts as present for ContainsKey.
                CommandLine["/silent"] = null;
            }
            
            bool silent = CommandLine.ContainsKey("/silent");

            // Start passes true here, so unknown arguments are skipped; an empty message means the
            // arguments are valid.
            string message = ValidateArguments(ignoreUnknownArguments, CommandLine);

            if (!string.IsNullOrEmpty(message))
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(StatusCodes.BadInvalidArgument, message);

                if (!silent)
                {
                    throw new StatusException(StatusCodes.BadInvalidArgument, message);
                }

                // In silent mode invalid arguments are only logged, and the /configfile handling
                // below is skipped.
                return;
            }
            

            string configFile;
            // Without /configfile the current settings are kept.
            if (!CommandLine.TryGetValue("/configfile", out configFile))
            {
                return;
            }

            // The settings are cleared only when the path resolves, so an unresolvable /configfile
            // leaves the loaded settings in place.
            string path = FilePathUtils.GetAbsoluteFilePath(configFile, CreateFilePathSettings(silent));
            if (path == null)
            {
                return;
            }

            // force reloading of config settings.
            ApplicationSettings = null;
        }

        /// <summary>
        /// Does any special processing required by the application.
        /// </summary>
        private bool ProcessCommand(bool silent, Dictionary<string, string> args)
        {
            // /install takes precedence when both commands are given. In silent mode a failure is
            // logged and still returns true, so Start stops without starting the server.
            try
            {
                if (CommandLine.ContainsKey("/install"))
                {
                    Install(silent);
                    return true;
                }

                if (CommandLine.ContainsKey("/uninstall"))
                {
                    Uninstall(silent);
                    return true;
                }

            }
            catch (Exception e)
            {
                var error = new StringBuilder();
                error.Append("Could not process the command line arguments. ");

                if (!silent)
                {
                    // Non-silent failures are wrapped with BadInvalidArgument and keep the
                    // original exception as the inner cause.
                    throw new StatusException(e, StatusCodes.BadInvalidArgument, error.ToString(), Array.Empty<object>());
                }

                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(e, error.ToString());
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reads a store element from the discovery server's XML configuration and returns its
        /// StorePath, passing the SubjectName and Thumbprint children out. Every failure returns
        /// null and is logged as a warning.
        /// </summary>
        private string StorePathAndDataFromXmlConfig(string storeName, out string subjectName, out string thumbprint)
        {
            // The out values are cleared first, so every early return leaves them null.
            subjectName = null;
            thumbprint = null;

            string configFile = FilePathUtils.GetAbsoluteFilePath(
                @"%CommonApplicationData%\OPC Foundation\Config\Opc.Ua.DiscoveryServer.Config.xml",
                CreateFilePathSettings(true));

            // The file path comes from a fixed location under the common application data symbol,
            // resolved with exceptions suppressed.
            if (configFile == null)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("Could not find the LDS configuration file.");
                return null;
            }

            // A resolvable path can still point at a missing file; that case is also a warning
            // rather than an error.
            if (!fileSystem.File.Exists(configFile))
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("Could not read the " + storeName + " element from LDS configuration file.");
                return null;
            }

            try
            {
            // All names are in the configuration schema namespace. First throws when no element
            // matches, and the catch turns that into a null result.
            var element = XElement.Load(configFile).Descendants(XName.Get(storeName, "http://opcfoundation.org/UA/SDK/Configuration.xsd")).Select(e => e).First();
                // Missing child elements give null through the null-conditional Value, so an
                // element without StorePath returns null.
                string storePath  = element.Element(XName.Get("StorePath", "http://opcfoundation.org/UA/SDK/Configuration.xsd"))?.Value;
                subjectName = element.Element(XName.Get("SubjectName", "http://opcfoundation.org/UA/SDK/Configuration.xsd"))?.Value;
                thumbprint  = element.Element(XName.Get("Thumbprint", "http://opcfoundation.org/UA/SDK/Configuration.xsd"))?.Value;
                return storePath;
            }
            catch (Exception e)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(e, "Could not parse LDS configuration file.");
                return null;
            }
        }

        /// <summary>
        /// Same lookup, discarding the subject name and thumbprint.
        /// </summary>
        private string StorePathFromXmlConfig(string storeName)
        {
            return StorePathAndDataFromXmlConfig(storeName, out string subjectName, out string thumbprint);
        }

        /// <summary>
        /// Turns special-folder and relative paths in a loaded configuration into absolute ones:
        /// the trace file, and the store paths of Directory-type certificate stores. It changes and
        /// returns the same object; a null configuration passes through.
        /// </summary>
        private IConfiguration TranslateConfigPaths(IConfiguration configuration)
        {
            if (configuration == null)
            {
                return null;
            }

            // The local functions below capture this variable, so they use the flags set further
            // down, which are assigned before any function is called.
            FilePathSettings filePathSettings = CreateFilePathSettings();

            // File paths and directory paths go through different resolvers after the same
            // special-folder replacement.
            string TranslateFile(string path)
            {
                return FilePathUtils.GetAbsoluteFilePath(ReplaceSpecialFolderNames(path, filePathSettings), filePathSettings);
            }


            string TranslatePath(string path)
            {
                return FilePathUtils.GetAbsoluteDirectoryPath(ReplaceSpecialFolderNames(path, filePathSettings), filePathSettings);
            }

            // Replaces a leading %name% with a folder path: %LocalApplicationData%\MyApp\logs
            // becomes that folder combined with MyApp\logs. Other inputs are returned as they are.
            string ReplaceSpecialFolderNames(string input, FilePathSettings settings)
            {
                if (string.IsNullOrEmpty(input))
                    return null;

                // Drive-letter paths such as C:\logs and UNC paths such as \\srv\share are already
                // absolute and returned unchanged.
                if (input.Length > 1 && ((input[0] == '\\' && input[1] == '\\') || input[1] == ':')) // test for <drive>: or \\  
                    return input;

                if (input[0] != '%') // all special forders start with a %.
                    return input;

                // Without a closing percent sign the whole remainder is the name and the suffix is
                // empty.
                int index = input.IndexOf('%', 1);
                string name;
                string suffix;

                if (index == -1)
                {
                    name = input.Substring(1); // drop the leading %.
                    suffix = string.Empty;
                }
                else
                {
                    name = input.Substring(1, index - 1);
                    suffix = input.Substring(index + 1);
                }

                bool replaced = false;
                string folderpath = string.Empty;
                // Symbols are matched case-insensitively against the extra symbols built in
                // CreateFilePathSettings.
                foreach (KeyValuePair<string, string> symbol in settings.AdditionalSymbols)
                {
                    if (string.Compare(name, symbol.Key, StringComparison.OrdinalIgnoreCase) != 0)
                        continue;

                    if (string.IsNullOrEmpty(symbol.Value))
                        break;

                    // A symbol value that does not start with a percent sign is a folder and is
                    // used directly.
                    if (symbol.Value[0] != '%')
                    {
                        folderpath = symbol.Value;
                        replaced = true;
                        break;
                    }
                    // A symbol whose value itself starts with '%' is not a folder. Its value
                    // replaces the name, and that name is looked up as an environment variable
                    // below. A null or empty value (a folder that does not exist) ends the
                    // search, and the original name is looked up instead.
                    name = symbol.Value; // new name is the target for the environment variable lookup
                    break;
                }

                if (!replaced)
                {
                    try
                    {
                        // Environment variables take precedence over the platform's special folder
                        // mapping. The mapping is tried only when the variable is unset or empty,
                        // and a failing mapping is only logged and leaves the folder empty.
                        folderpath = Environment.GetEnvironmentVariable(name) ?? string.Empty;
                        // special folder path required.
                        if (string.IsNullOrEmpty(folderpath))
                        {
                            folderpath = PlatformUtils.MapSpecialFolderPath(name);
                        }
                    }
                    catch (Exception e)
                    {
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(e, $"Cannot MapSpecialFolderPath {name}!");
                    }
                }

                // Leading slashes are trimmed because a rooted second argument would make
                // Path.Combine discard the folder. An empty folder leaves just the suffix.
                return fileSystem.Path.Combine(folderpath, suffix.TrimStart(new[] {'/', '\\'}));
            }

            // Set after creation so translation never throws and paths that are valid but missing
            // are still returned.
            filePathSettings.SuppressExceptions = true;
            filePathSettings.ReturnValidButMissing = true;

            // The trace file is translated as a file path, the certificate stores below as
            // directories.
            if (configuration.TraceSettings?.TraceFile != null)
            {
                configuration.TraceSettings.TraceFile = TranslateFile(configuration.TraceSettings.TraceFile);
            }

            // Only stores of type Directory hold file-system paths; store paths of any other type
            // are left untouched.
            if (configuration.ApplicationCertificate?.StoreType == "Directory")
            {
                if (configuration.ApplicationCertificate?.StorePath != null)
                {
                    configuration.ApplicationCertificate.StorePath = TranslatePath(configuration.ApplicationCertificate.StorePath);
                }
            }

            // The trusted store follows the same rule as the application certificate store.
            if (configuration.TrustedCertificateStore?.StoreType == "Directory")
            {
                if (configuration.TrustedCertificateStore?.StorePath != null)
                {
                    configuration.TrustedCertificateStore.StorePath = TranslatePath(configuration.TrustedCertificateStore.StorePath);
                }
            }

            // The issuer store follows the same rule.
            if (configuration.IssuerCertificateStore?.StoreType == "Directory")
            {
                if (configuration.IssuerCertificateStore?.StorePath != null)
                {
                    configuration.IssuerCertificateStore.StorePath = TranslatePath(configuration.IssuerCertificateStore.StorePath);
                }
            }

            // The rejected-certificates store follows the same rule.
            if (configuration.RejectedCertificatesStore?.StoreType == "Directory")
            {
                if (configuration.RejectedCertificatesStore?.StorePath != null)
                {
                    configuration.RejectedCertificatesStore.StorePath = TranslatePath(configuration.RejectedCertificatesStore.StorePath);
                }
            }

            return configuration;
        }

        /// <summary>
        /// Returns an empty string when the arguments are valid, or a CRLF-joined list of problems.
        /// /help returns the help text instead, which the caller logs as an error and throws in
        /// non-silent mode.
        /// </summary>
        private string ValidateArguments(bool ignoreUnknownArguments, Dictionary<string, string> args)
        {
            var supportedCommands = SupportedCommands;

            // /help is not in the supported table and is checked first, so it wins over every
            // other argument.
            if (args.ContainsKey("/help"))
            {
                return GetHelpString(supportedCommands);
            }

            var errors = new StringBuilder();

            foreach (var kv in args)
            {
                // Names are compared case-insensitively, although parsing has already lowercased
                // the keys.
                var command = supportedCommands.FirstOrDefault(
                    c => string.Compare(c.Name, kv.Key, StringComparison.OrdinalIgnoreCase) == 0);

                if (command == null)
                {
                    // Unknown arguments produce errors only when the caller asks for strict
                    // validation.
                    if (ignoreUnknownArguments)
                    {
                        continue;
                    }

                    if (errors.Length > 0)
                    {
                        errors.Append("\r\n");
                    }

                    errors.AppendFormat("Unrecognized argument: {0}", kv.Key);
                    continue;
                }

                // A required value that is missing is reported; otherwise a value given to a
                // command that allows none is reported.
                if (command.ValueRequired && string.IsNullOrEmpty(kv.Value))
                {
                    if (errors.Length > 0)
                    {
                        errors.Append("\r\n");
                    }

                    errors.AppendFormat("{0} requires a value to be specified (syntax {0}:<value>).", kv.Key);
                } else if (!command.ValueAllowed && !string.IsNullOrEmpty(kv.Value))
                {
                    if (errors.Length > 0)
                    {
                        errors.Append("\r\n");
                    }

                    errors.AppendFormat("{0} does not allow a value to be specified.", kv.Key);
                }
            }

            // Each message after the first starts on a new line, so an empty result means no
            // problems were found.
            return errors.ToString();
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Gets the command line arguments in a dictionary.
        /// </summary>
        private Dictionary<string, string> CommandLine { get; set; } = new Dictionary<string, string>();

        #endregion

        #region Public Properties

        /// <summary>
        /// Set by LoadConfiguration(string, bool) once a file is found, overwritten by /configfile,
        /// and read by SaveConfiguration to choose between the base save and saving through the
        /// settings object.
        /// </summary>
        public string ConfigurationFilePath
        {
            get;
            set;
        }

        /// <summary>
        /// When true, ParseCommandLine leaves the argument dictionary empty.
        /// </summary>
        public bool DisableCommandLineProcessing
        {
            get;
            set;
        }

        /// <summary>
        /// Names the assembly searched for the embedded configuration; empty means the entry
        /// assembly.
        /// </summary>
        public string EmbeddedConfigurationAssemblyName
        {
            get;
            set;
        }
        #endregion

        #region SupportedCommands

        /// <summary>
        /// Constructor arguments are name, value required, value allowed and description. Every
        /// command that requires a value here also allows one.
        /// </summary>
        private static readonly CommandDescription[] SupportedCommands =
        {
            new CommandDescription(BuiltInCommands.Install, false, false, "Installs the application (/install [/silent] [/configFile:<filepath>])."),
            new CommandDescription(BuiltInCommands.Uninstall, false, false, "Uninstalls the application (/uninstall [/silent] [/configFile:<filepath>])."),
            new CommandDescription(BuiltInCommands.Silent, false, false, "Performs operations without prompting user to confirm or displaying errors."),
            new CommandDescription(BuiltInCommands.ConfigFile, true, true, "Specifies the installation configuration file."),
            new CommandDescription(BuiltInCommands.OpcTcpPort, true, true, "Overrides the port used for the first opc.tcp endpoint."),
            new CommandDescription(BuiltInCommands.ApplicationCertificateStore, true, true, "Specifies the path to the certificate store containing the application certificate.")
        };

        /// <summary>
        /// All names are lowercase, matching the lowercased keys produced by ParseCommandLine.
        /// </summary>
        private static class BuiltInCommands
        {
            public const string ApplicationCertificateStore = "/ownstorepath";
            public const string ConfigFile = "/configfile";
            public const string Help = "/help";
            public const string Install = "/install";
            public const string OpcTcpPort = "/opctcpport";
            public const string Silent = "/silent";
            public const string Uninstall = "/uninstall";
        }

        /// <summary>
        /// Describes one command-line argument for validation and help output.
        /// </summary>
        private class CommandDescription
        {
            public CommandDescription(string name, bool valueRequired, bool valueAllowed, string description)
            {
                Name = name;
                ValueRequired = valueRequired;
                ValueAllowed = valueAllowed;
                Description = description;
            }

            public string Description { get; set; }

            public string Name { get; set; }

            public bool ValueAllowed { get; set; }

            public bool ValueRequired { get; set; }
        }
        #endregion

        #region Internal Members

        /// <summary>
        /// An object that manages the windows service.
        /// </summary>
        private sealed class WindowsService : ServiceBase
        {
            #region Constructors

            /// <summary>
            /// Initializes the service.
            /// </summary>
            public WindowsService(ServerBase server, ApplicationInstanceBase application,
                WaitCallback callback, object userData)
            {
                // Construction fails outside Windows, so a service object never exists on other
                // platforms.
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows) == false)
                {
                    throw new PlatformNotSupportedException($"This Platform {RuntimeInformation.OSDescription} doesn't support windows services!");
                }
                // The application is required for naming the event source and for starting the
                // server; the server may be null.
                this.application = application ?? throw new ArgumentNullException(nameof(application));
                this.server = server;
                this.callback = callback;
                this.userData = userData;

                // configure the source name.
                EventLog.Source = "OPC UA [" + FilePathUtils.MakeValidFileName(this.application.ApplicationName) + "]";
            }

            #endregion

            #region ServiceBase Members

            /// <summary>
            /// Called when the service starts.
            /// </summary>
            protected override void OnStart(string[] args)
            {
                // OnStart must return quickly to the service controller, so the server start runs
                // on a background thread that does not keep the process alive.
                var thread = new Thread(OnBackgroundStart);
                thread.IsBackground = true;
                thread.Start(null);
            }

            /// <summary>
            /// Called when the service stops.
            /// </summary>
            protected override void OnStop()
            {
                // Stops the server when the service stops; with no server there is nothing to
                // stop.
                server?.Stop();
            }

            #endregion

            #region Private Members
            /// <summary>
            /// Captured at construction and used by the background start.
            /// </summary>
            private readonly ApplicationInstanceBase application;
            private readonly WaitCallback callback;
            private readonly ServerBase server;
            private readonly object userData;

            /// <summary>
            /// Called to start the service in a background thread.
            /// </summary>
            private void OnBackgroundStart(object state)
            {
                // On failure the error is written to the event log and the trace, and the callback
                // is not invoked, so with the wrapper used by Start, IsStarted stays false.
                try
                {
                    server?.Start(application);

                    EventLog.WriteEntry(
                        "Started Service: " + FilePathUtils.MakeValidFileName(application.ApplicationName),
                        System.Diagnostics.EventLogEntryType.Information);

                    // Invoked only after the server has started and the start entry has been
                    // written.
                    callback?.Invoke(userData);
                }
                catch (Exception e)
                {
                    var error = new StatusCode(e, StatusCodes.BadConfigurationError, "Could not start UA Service.");
                    EventLog.WriteEntry(
                        error.Message,
                        System.Diagnostics.EventLogEntryType.Error);

                    TraceBase<TraceStackModuleInfo>.Error(error);
                }
            }
            #endregion
        }
        #endregion
    }
}
