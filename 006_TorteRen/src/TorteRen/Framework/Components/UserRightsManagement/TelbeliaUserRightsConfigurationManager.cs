/*
 * Watches three access-configuration folders for signed XML files and turns each valid file into a
 * UserRightsFile of regex-keyed permissions, stored in UserRightsList under the file's full path.
 * Startup merges an initial scan of the folders with their later change events, and each event
 * goes through AddUserRightsConfig, which loads, moves or removes entries. A load runs in a fixed
 * order: XML parse, schema validation, signature check, deserialization, validity checks, serial
 * number check, then pattern building. Each successful store and each removal that finds an entry
 * increments AccessConfigsVersion. Startup reads the robot serial number that the serial checks
 * need, and Shutdown clears the rules and ends the subscription.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Xml;
using System.Xml.Schema;
using JetBrains.Annotations;
using Landalia.AccessConfigXml;
using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Core.String;
using TorteRen.Core.Trace;
using TorteRen.Framework.Components.ErrorStateManager;
using Landalia.Reactive;
using Landalia.Reactive.FileSystem;
using Landalia.Reactive.Logger;
using Landalia.SignXmlConfig;
using Environment = System.Environment;

namespace TorteRen.Framework.Components.UserRightsManagement
{
    /// <summary>
    /// Keeps, per watched access-config file path, the permission rules taken from signed XML files
    /// in three folders. AccessConfigsVersion goes up after each successful load and each removal.
    /// </summary>
    [UsedImplicitly]
    public class TelbeliaUserRightsConfigurationManager : IUserRightsConfigurationManager
    {
        /// <summary>
        /// Fixed pattern for an "Events" descriptor; the trailing $ anchors it so only the KRC node
        /// itself matches, not paths below it.
        /// </summary>
        private static readonly string KrcPathRegex =
            "Objects\\/DeviceSet\\/MotionDeviceSystem\\/Controllers\\/KRC$";

        /// <summary>
        /// Second fixed pattern for an "Events" descriptor; the trailing .* lets it match every
        /// path below LogBook.
        /// </summary>
        private static readonly string LogBookPathRegex =
            "Objects\\/DeviceSet\\/MotionDeviceSystem\\/Diagnosis\\/LogBook\\/.*$";

        private readonly Core.Configuration.IEnvironment applicationEnvironment;
        private readonly IErrorStateListener errorStateListener;
        private readonly IFileSystem fileSystem;

        /// <summary>
        /// Changed only through Interlocked.Increment, after a successful store or a removal that
        /// found an entry.
        /// </summary>
        private int accessConfigsVersion;
        /// <summary>
        /// Starting from Disposable.Empty lets Shutdown call Dispose even when Startup never ran.
        /// </summary>
        private IDisposable disposable = Disposable.Empty;
        /// <summary>
        /// -1 is the value before Startup and after Shutdown, and IsValidSerialNumber rejects every
        /// file while it holds.
        /// </summary>
        private int robotSerialNumber = -1;

        /// <summary>
        /// Keyed by the full path of the file whose rules the entry holds; a rename between two
        /// .xml names moves the entry to the new key.
        /// </summary>
        public ConcurrentDictionary<string, UserRightsFile> UserRightsList { get; } =
            new ConcurrentDictionary<string, UserRightsFile>();

        public TelbeliaUserRightsConfigurationManager(
            IFileSystem fileSystem,
            IErrorStateListener errorStateListener,
            Core.Configuration.IEnvironment applicationEnvironment
        )
        {
            this.errorStateListener = errorStateListener ?? throw new ArgumentNullException(nameof(errorStateListener));
            this.applicationEnvironment = applicationEnvironment;
            this.fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));

            // The version starts at zero, so the first successful load makes it 1.
            accessConfigsVersion = 0;

            this.applicationEnvironment =
                applicationEnvironment ?? throw new ArgumentNullException(nameof(applicationEnvironment));
        }

        public int AccessConfigsVersion => accessConfigsVersion;

        public void Startup()
        {
            // TryParse writes robotSerialNumber whether or not the text parses, and that value is
            // used by every IsValidSerialNumber call until Shutdown.
            int.TryParse(applicationEnvironment.RobotSerialNumber, out robotSerialNumber);
            // SpecialFolderOption.Create asks for each folder to be created when absent, so the
            // watchers below have a directory to observe.
            var localAccessConfigDirectory =
                applicationEnvironment.GetDirectoryInfo(
                    KnownFolder.UserConfigurationAccessConfigurationFolder,
                    Environment.SpecialFolderOption.Create
                );
            var sysAccessConfigDirectory =
                applicationEnvironment.GetDirectoryInfo(
                    KnownFolder.SystemKrcConfigurationAccessConfigurationFolder,
                    Environment.SpecialFolderOption.Create,
                    "AccessConfigurations"
                );
            var redundantServerConfigDirectory =
                applicationEnvironment.GetDirectoryInfo(
                    KnownFolder.RedundantServerConfigFolder,
                    Environment.SpecialFolderOption.Create
                );

            var paths = new[]
            {
                localAccessConfigDirectory, sysAccessConfigDirectory,
                redundantServerConfigDirectory
            };
            // Both the initial scan and the change watchers report only *.xml names, but a rename
            // can still move a file into or out of that pattern, which AccessConfigFileChanged
            // checks.
            var extensionFilter = new Wildcard("*.xml");
            var logger = OpcTraceRxLogger<TraceModule.ModuleInfo>.Instance;

            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info(
                $"The path for accessConfigFiles is '{localAccessConfigDirectory}'");

            // One initial-state stream per folder, merged into one and with directory entries
            // removed; Publish with RefCount shares a single scan among subscribers.
            var existingFiles =
                paths.Select(p => ObservableFileSystemWatcher.ObserveFolderInitialState(p.FullName, extensionFilter,
                        true, DefaultScheduler.Instance))
                    .Merge()
                    .Where(changed => !changed.IsDirectory)
                    .Log(logger, "foundAccessConfigFile", LogLevel.Trace, null,
                        d => $"Name: {d.Name}")
                    .Publish()
                    .RefCount();

            // Change events from the same three folders, merged and logged at trace level with
            // their change type and directory flag.
            var changeObservers = paths.Select(p =>
                    ObservableFileSystemWatcher.ObserveFileChanges(p.FullName, extensionFilter,
                        TimeSpan.FromSeconds(5), true, 4, DefaultScheduler.Instance))
                .Merge()
                .Log(logger, "receivedFileChange", LogLevel.Trace, null,
                    d => $"Name: {d.Name} changeType: {d.ChangeType} isDirectory: {d.IsDirectory}");

            // Directory events are dropped here as in the initial scan, so only file events reach
            // AddUserRightsConfig.
            var currentAccessConfFiles = changeObservers
                .Where(changed => !changed.IsDirectory);

            // Concat subscribes to the change stream only after every initial scan has completed,
            // so existing files are handled before later changes. An error ends the whole
            // subscription once it is logged, and no file events are processed after that.
            disposable = existingFiles
                .Concat(currentAccessConfFiles).Subscribe(AddUserRightsConfig, ex =>
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ex, "Unexpected Stream Error!");
                });
        }

        /// <summary>
        /// Clears all rules, resets the serial number to -1 and stops the watchers; clearing does
        /// not change AccessConfigsVersion.
        /// </summary>
        public void Shutdown()
        {
            UserRightsList.Clear();
            robotSerialNumber = -1;
            disposable.Dispose();
        }

        /// <summary>
        /// Adds one embedded XSD to the set. A resource name that is not found is skipped without a
        /// log, and validation then runs against the schemas that were found. Passing null as the
        /// namespace takes the target namespace from the schema itself.
        /// </summary>
        private static void AddSchema(XmlSchemaSet schema, string schemaFileName)
        {
            using (var embSchema = System.Reflection.Assembly.GetExecutingAssembly()
                .GetManifestResourceStream(schemaFileName))
            {
                if (embSchema == null)
                {
                    return;
                }

                using var reader = XmlReader.Create(embSchema);
                schema.Add(null, reader);
            }
        }

        /// <summary>
        /// Builds the pattern tables for one file and logs how many rules were added. An "Events"
        /// browse path maps to the two fixed patterns and counts as one rule, and its data address
        /// is not read. Any other descriptor can add one browse-path rule and one data-address
        /// rule, so it counts as zero, one or two.
        /// </summary>
        private static UserRightsFile GetUserRightsFile(UserRightsConfiguration userRightsConfig, string fileName)
        {
            UserRightsFile currentUserRightsFile = new UserRightsFile(userRightsConfig);
            var noOfRules = 0;
            foreach (var userRightsDescriptor in currentUserRightsFile.Configuration.Descriptors)
            {
                // The comparison is exact and case-sensitive, so only the literal text "Events"
                // takes this branch.
                if (userRightsDescriptor.BrowsePath == "Events")
                {
                    // Handle special case of "Events", which BrowsePath should be "Objects/DeviceSet/MotionDeviceSystem/Controllers/KRC"
                    currentUserRightsFile.BrowsePathPermissions.Add(KrcPathRegex, userRightsDescriptor.Permissions);

                    // Events contains also LogBook path!
                    currentUserRightsFile.BrowsePathPermissions.Add(LogBookPathRegex,
                        userRightsDescriptor.Permissions);
                    noOfRules++;
                }
                else
                {
                    noOfRules += AddBrowsePathPermissions(fileName, userRightsDescriptor, currentUserRightsFile);
                    noOfRules += AddDataAddressPermissions(fileName, userRightsDescriptor, currentUserRightsFile);
                }
            }

            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info(
                $"successfully added {noOfRules} permission definitions from {fileName}");

            return currentUserRightsFile;
        }

        /// <summary>
        /// Turns a descriptor's browse path into a regex key. Otherwise / is escaped, + matches one
        /// segment, # matches anything, $ is escaped, and the pattern is anchored at its end; for
        /// example "Objects/+/KRC" becomes "Objects\/[^\/]+\/KRC$" and "Objects/#" becomes
        /// "Objects\/.*$". Returns 1 when the rule was added and 0 otherwise.
        /// </summary>
        private static int AddBrowsePathPermissions(string fileName, NodeDescriptor userRightsDescriptor,
            UserRightsFile currentUserRightsFile)
        {
            var noOfRules = 0;
            string regex;
            string browsePath = userRightsDescriptor.BrowsePath;
            if (browsePath == null)
            {
                return noOfRules;
            }

            if (browsePath.StartsWith("regex:"))
            {
                // The text after the prefix is used as written, with no $ appended.
                regex = browsePath.Substring("regex:".Length);
            }
            else
            {
                // Order matters: / is escaped before + inserts [^\/]+, so the slash inside that
                // class is not escaped again, and $ runs last, so only dollar signs from the path
                // itself are escaped.
                regex = browsePath.Replace("/", "\\/").Replace("+", "[^\\/]+").Replace("#", ".*")
                    .Replace("$", "\\$");
                regex += "$";
            }

            try
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Debug("Adding browse path pattern=\"" + regex + "\"");
                currentUserRightsFile.BrowsePathPermissions.Add(regex, userRightsDescriptor.Permissions);
                noOfRules++;
            }
            catch (ArgumentException ex)
            {
                // An ArgumentException from Add skips only this rule; the file still loads with
                // its other rules.
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(ex,
                    $"Inconsistent Regex defined. Rule will be ignored ({browsePath} in {fileName})");
            }

            return noOfRules;
        }

        /// <summary>
        /// Same conversion as for browse paths except for '#'. When the converted text ends in '#',
        /// every '#' becomes .*, otherwise every '#' is escaped as a literal; for example "$x/#"
        /// becomes "\$x\/.*$" and "a#b" becomes "a\#b$". Returns 1 when the rule was added and 0
        /// otherwise.
        /// </summary>
        private static int AddDataAddressPermissions(string fileName, NodeDescriptor userRightsDescriptor,
            UserRightsFile currentUserRightsFile)
        {
            var noOfRules = 0;
            string regex;
            string dataAddress = userRightsDescriptor.DataAddress;
            if (dataAddress == null)
            {
                return noOfRules;
            }

            if (dataAddress.StartsWith("regex:"))
            {
                regex = dataAddress.Substring("regex:".Length);
            }
            else
            {
                regex = dataAddress.Replace("/", "\\/").Replace("+", "[^\\/]+").Replace("$", "\\$");
                // Replace changes every occurrence, so "a#b#" becomes "a.*b.*$" because its last
                // character is '#'.
                regex = regex.Replace("#",
                    regex.Last() == '#'
                        ? ".*"
                        : "\\#"); // '#' at the end -> everything should match. '#' somewhere else is an ordinary escape character.
                regex += "$";
            }

            try
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Debug(
                    "Adding data address path pattern=\"" + regex + "\"");
                currentUserRightsFile.DataAddressPermissions.Add(regex, userRightsDescriptor.Permissions);
                noOfRules++;
            }
            catch (ArgumentException)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(
                    $"Inconsistent Regex defined. Rule will be ignored ({userRightsDescriptor.BrowsePath} in {fileName})");
            }

            return noOfRules;
        }

        /// <summary>
        /// Handles rename events only. When both names end in .xml, the stored rules move to the
        /// new path without reparsing. When only the new name ends in .xml, the file gets a full
        /// load under the new path. When the new name does not end in .xml, the old entry is
        /// removed. Any other event type is only logged.
        /// </summary>
        private void AccessConfigFileChanged(FileSystemChanged fileSystemChanged)
        {
            if (fileSystemChanged is FileSystemRenamed renamed)
            {
                var oldNameIsXmlFile = renamed.OldName.EndsWith(".xml");
                var newNameIsXmlFile = renamed.Name.EndsWith(".xml");

                if (oldNameIsXmlFile && newNameIsXmlFile)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info("Changing AccessConfig {0} to {1}",
                        renamed.OldName,
                        renamed.Name);
                    // The rules stored under the old path move to the new path.
                    if (UserRightsList.ContainsKey(renamed.OldFullPath))
                    {
                        // The move leaves AccessConfigsVersion unchanged.
                        var userRightsFile = UserRightsList[renamed.OldFullPath];
                        UserRightsList.TryRemove(renamed.OldFullPath, out _);
                        UserRightsList.TryAdd(renamed.FullPath, userRightsFile);
                        return;
                    }
                }
                else if (newNameIsXmlFile)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info(
                        "now .xml file => add it ({0} to {1})",
                        renamed.OldName, renamed.Name);
                    // AddNewAccessConfig reads FullPath, which is the new name here.
                    AddNewAccessConfig(fileSystemChanged);
                }
                else
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info(
                        "no .xml file anymore => remove it ({0} to {1})",
                        renamed.OldName, renamed.Name);
                    // The rules stored under the old path are removed, and the version is bumped.
                    if (UserRightsList.ContainsKey(renamed.OldFullPath))
                    {
                        UserRightsList.TryRemove(renamed.OldFullPath, out _);
                        Interlocked.Increment(ref accessConfigsVersion);
                    }
                }

                // A rename between two .xml names whose old path has no entry also ends here, so
                // nothing is loaded for it.
                return;
            }

            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("no FileSystemRenamed type");
        }

        /// <summary>
        /// Loads one file into UserRightsList. A stage that fails logs a warning and returns,
        /// leaving the path with no entry. Parse, schema and signature failures raise info message
        /// 9, and validator failures raise 8, serial mismatches 10, while a failed deserialization
        /// or a null result only logs. A replaced file that loads again bumps the version twice,
        /// for example from 4 to 5 on removal and to 6 on store.
        /// </summary>
        private void AddNewAccessConfig(FileSystemChanged fileSystemChanged)
        {
            var util = new SerializationUtil(fileSystem);
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                "Adding accessConfigFile '" + fileSystemChanged.FullPath + "'");
            XmlDocument doc;
            UserRightsConfiguration newUserRights;
            UserRightsFile currentUserRightsFile;
            // The old rules are dropped first, so a replaced file that fails to load loses its
            // earlier permissions instead of keeping them.
            if (UserRightsList.TryRemove(fileSystemChanged.FullPath, out _))
            {
                // Only a removal that found an entry bumps the version.
                Interlocked.Increment(ref accessConfigsVersion);
            }

            try
            {
                // The signature is checked on the same XmlDocument instance that was
                // schema-validated, so the parsed tree is not rebuilt. Access configurations are XML only,
                // so a file that is not well-formed fails with its XML error.
                doc = new XmlDocument { PreserveWhitespace = true, XmlResolver = null };
                // The stream is disposed at the end of the try block, after validation has run.
                using var input = fileSystem.File.OpenRead(fileSystemChanged.FullPath);
                doc.Load(input);

                // The schema set is built again for every file load.
                var xmlSchemaSet = new XmlSchemaSet();
                AddSchema(xmlSchemaSet, "TorteRen.Framework.Components.UserRightsManagement.AccessConfigSchema1.xsd");
                AddSchema(xmlSchemaSet, "TorteRen.Framework.Components.UserRightsManagement.AccessConfigSchema2.xsd");
                AddSchema(xmlSchemaSet, "TorteRen.Framework.Components.UserRightsManagement.AccessConfigSchema.xsd");

                doc.Schemas = xmlSchemaSet;
                // Validate reports each problem to ValidateResult, and an exception thrown there
                // lands in the catch below just like a parse error.
                doc.Validate(ValidateResult);
            }
            catch (Exception ex)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(ex,
                    "Failed to load accessConfigFile '" + fileSystemChanged.FullPath + "'!");

                errorStateListener.AddInfoMsg("LicInvalid_9", 9,
                    fileSystemChanged.FullPath);
                return;
            }

            // The signature is checked only after the schema has passed, on the document loaded
            // above.
            if (!VerifySignatureDocument(doc, fileSystemChanged.FullPath))
            {
                return;
            }

            try
            {
                newUserRights = util.Deserialize<UserRightsConfiguration>(doc);
            }
            catch (Exception ex)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(ex,
                    $"Failed to deserialize '{fileSystemChanged.FullPath}'!");
                return;
            }

            if (!IsValidConfiguration(newUserRights, fileSystemChanged.FullPath))
            {
                return;
            }

            if (!IsValidSerialNumber(newUserRights, robotSerialNumber, fileSystemChanged.FullPath))
            {
                return;
            }

            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info(
                "The accessConfigFile '" + fileSystemChanged.FullPath + "' is valid.");

            // Patterns are built only here, so a stored entry has passed every check above.
            currentUserRightsFile = GetUserRightsFile(newUserRights, fileSystemChanged.FullPath);

            // Indexer assignment stores the entry whether or not the key already exists.
            UserRightsList[fileSystemChanged.FullPath] = currentUserRightsFile;
            Interlocked.Increment(ref accessConfigsVersion);
        }

        /// <summary>
        /// Dispatches each watcher event. Created and changed files are both reloaded from scratch
        /// through the same path, deleted files lose their entry, and renames go to
        /// AccessConfigFileChanged. Any other change type is ignored without a log.
        /// </summary>
        private void AddUserRightsConfig(FileSystemChanged fileSystemChanged)
        {
            switch (fileSystemChanged.ChangeType)
            {
                case WatcherChangeTypes.Created:
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info(
                        "AccessConfigFile '" + fileSystemChanged.Name + "' Created");
                    AddNewAccessConfig(fileSystemChanged);
                    break;
                }
                case WatcherChangeTypes.Changed:
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info(
                        "AccessConfigFile '" + fileSystemChanged.Name + "' Changed");
                    AddNewAccessConfig(fileSystemChanged);
                    break;
                }
                case WatcherChangeTypes.Deleted:
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info(
                        "AccessConfigFile '" + fileSystemChanged.Name + "' Deleted");
                    // Deleting a path with no entry, such as a file that failed to load, only logs
                    // a warning and leaves the version unchanged.
                    if (UserRightsList.ContainsKey(fileSystemChanged.FullPath))
                    {
                        UserRightsList.TryRemove(fileSystemChanged.FullPath, out _);
                        Interlocked.Increment(ref accessConfigsVersion);
                    }
                    else
                    {
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(
                            "AccessConfigFile '" + fileSystemChanged.Name + "' not found. Delete failed.");
                    }

                    break;
                }
                case WatcherChangeTypes.Renamed:
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info(
                        "AccessConfigFile '" + fileSystemChanged.Name + "' Renamed");
                    AccessConfigFileChanged(fileSystemChanged);
                    break;
                }
            }
        }

        /// <summary>
        /// Returns false for a null result or when the validator throws
        /// UserRightsConfigurationException. Failures is tested as a flag set, so a file that is
        /// both expired and without descriptors logs both warnings yet raises info message 8 only
        /// once. Other exception types from the validator are not caught here.
        /// </summary>
        private bool IsValidConfiguration(UserRightsConfiguration userRightsConfig, string fileName)
        {
            if (userRightsConfig == null)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("Failed to deserialize AccessConfig '" +
                                                                   fileName +
                                                                   "'. File will be ignored!");
                return false;
            }

            try
            {
                UserRightsConfigurationValidator.Validate(userRightsConfig);
                return true;
            }
            catch (UserRightsConfigurationException failedValidation)
            {
                if ((failedValidation.Failures & UserRightsConfigurationException.Failure.Expired) != 0)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(string.Format(
                        "The input file '{0}' is already expired! The document is only valid before {1:D}!",
                        fileName, userRightsConfig.ValidBefore));
                }

                if ((failedValidation.Failures & UserRightsConfigurationException.Failure.NotYetValid) != 0)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(string.Format(
                        "The input file '{0}' is already valid! The document is valid from {1:D}!",
                        fileName, userRightsConfig.ValidFrom));
                }

                if ((failedValidation.Failures & UserRightsConfigurationException.Failure.NoSerialNumbers) != 0)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(
                        "The input file '" + fileName + "' doesn't define any serial numbers!");
                }

                if ((failedValidation.Failures & UserRightsConfigurationException.Failure.NoDescriptors) != 0)
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(
                        "The input file '" + fileName + "' doesn't define any descriptors!");
                }

                errorStateListener.AddInfoMsg("LicExp_8", 8, fileName);

                return false;
            }
        }

        /// <summary>
        /// Accepts a file whose serial list is empty, contains "*", or contains the robot number
        /// written as a decimal string; for example robot 123456 matches the entry "123456" but not
        /// "0123456". With -1 every file is rejected before the list is looked at.
        /// </summary>
        private bool IsValidSerialNumber(UserRightsConfiguration currentUserRights, int serialNumber, string filePath)
        {
            if (serialNumber == -1)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(
                    $"RobotSerialNumber '{serialNumber}' not a valid serial number!");

                return false;
            }

            if (!currentUserRights.SerialNumbers.Any() ||
                currentUserRights.SerialNumbers.Contains(serialNumber.ToString()) ||
                currentUserRights.SerialNumbers.Contains("*"))
            {
                return true;
            }

            errorStateListener.AddInfoMsg("LicInvalidSerial_10", 10, filePath);
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(
                $"The accessConfigFile '{filePath}' is not valid for RobotSerialNumber '{serialNumber}'!");

            return false;
        }

        /// <summary>
        /// Schema problems whose message mentions both "validBefore" and "datatype" are ignored.
        /// Every other warning or error is rethrown, which ends the load in AddNewAccessConfig.
        /// </summary>
        private void ValidateResult(object sender, ValidationEventArgs args)
        {
            if (args.Message.Contains("validBefore") && args.Message.Contains("datatype"))
            {
                return;
            }

            throw args.Exception;
        }

        /// <summary>
        /// Returns true only when the library check throws nothing. A SecureConfigurationException
        /// logs a reason for the listed failure kinds, raises info message 9 and an error log, then
        /// returns false; three failure kinds skip the specific warning but still take that path.
        /// An unlisted failure value throws ArgumentOutOfRangeException out of this method, and
        /// other exception types are not caught here.
        /// </summary>
        private bool VerifySignatureDocument(XmlDocument doc, string filePath)
        {
            try
            {
                SerializationUtil.VerifySignatureFromDocument(doc, false);

                return true;
            }
            catch (SecureConfigurationException ex)
            {
                switch (ex.Failures)
                {
                    case SecureConfigurationException.Failure.NoSignature:
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(
                            "VerifySignature failed for '" + filePath + "' because no signature was provided!");
                        break;
                    case SecureConfigurationException.Failure.InvalidSignatureElement:
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("VerifySignature failed for '" + filePath +
                                                                           "' because the document has an invalid signature element!");
                        break;
                    case SecureConfigurationException.Failure.NoCertificatesInSignature:
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(
                            "VerifySignature failed for '" + filePath +
                            "' because there is no certificate in the signature!");
                        break;
                    case SecureConfigurationException.Failure.CorruptedCertificatesInSignature:
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("VerifySignature failed for '" +
                                                                           filePath +
                                                                           "' because there are corrupted certificates in the signature!");
                        break;
                    case SecureConfigurationException.Failure.InvalidCertificatesInSignature:
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("VerifySignature failed for '" +
                                                                           filePath +
                                                                           "' because there are invalid certificates in the signature!");
                        break;
                    case SecureConfigurationException.Failure.NoLandaliaSignedCertificate:
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(
                            "VerifySignature failed for '" + filePath +
                            "' because a certificate is not signed by landalia!"
                        );
                        break;
                    case SecureConfigurationException.Failure.SignatureInvalid:
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning("VerifySignature failed for '" +
                                                                           filePath +
                                                                           "' because the signature is invalid!");
                        break;
                    case SecureConfigurationException.Failure.CorruptedCertificateFile:
                    case SecureConfigurationException.Failure.NoNameDefined:
                    case SecureConfigurationException.Failure.CertificateNotFoundInStore:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                errorStateListener.AddInfoMsg("LicInvalid_9", 9, filePath);
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error("Verifying AccessConfiguration failed for '" +
                                                                 filePath + "'. \"" + ex.Message + "\"");

                return false;
            }
        }
    }
}
