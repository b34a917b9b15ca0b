/*
 * Turns a component configuration's string options into typed settings for building a structure,
 * each property reading its option on demand and otherwise falling back to a default that its
 * setter replaces. Setters never override a configured option; they only change the fallback.
 * Parsed values are cached in nullable fields, so later option changes are not seen, while
 * BrowseName and Options are read fresh each time. The two node id properties share one helper
 * that parses, logs failures and falls back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using NormeTra.UaBase;
using static TorteRen.Core.Trace.LandaliaLoggerTemplate<TorteRen.Framework.TraceModule.ModuleInfo>;

namespace TorteRen.Framework.Implementation
{
    public class StructureParameter
    {
        public StructureParameter(TelbeliaComponentConfig configuration, Uri defaultPath = null)
        {
            // Null is rejected here so every property can read Options without its own check.
            this.Configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
            // The constructor argument is only the StartPath fallback; a "StartPath" option takes
            // precedence.
            this.defaultStartPath = defaultPath;
        }

        /// <summary>
        /// Parsed once and cached; a missing or unparsable "AddMachinery" option is retried on each
        /// read and yields the default (true unless set).
        /// </summary>
        public bool AddMachinery
        {
            get
            {
                if (this.addMachinery == null && this.Configuration.Options.TryGetValue("AddMachinery", out var addMachineryString) &&
                    bool.TryParse(addMachineryString, out var addMachinery))
                {
                    this.addMachinery = addMachinery;
                }

                return this.addMachinery ?? this.defaultAddMachinery;
            }
            // Assigning only changes the fallback; a valid configuration option still wins.
            set => this.defaultAddMachinery = value;
        }

        public string BrowseName
        {
            get
            {
                // Not cached: a present option is returned as-is, even when empty, and the
                // fallback is null unless a value was set.
                if (!this.Configuration.Options.TryGetValue("BrowseName", out var configurationBrowseName))
                {
                    return this.defaultBrowseName;
                }

                return configurationBrowseName;
            }
            set => this.defaultBrowseName = value;
        }

        public ExpandedNodeId FolderTypeNodeId
        {
            // The helper's result is always stored, including the fallback, so after the first
            // read neither the setter nor a changed option has any effect; e.g. with no option,
            // FolderType is stored and a later set is ignored.
            get => this.folderTypeNodeId =
                this.ExpandedNodeId(this.folderTypeNodeId, "FolderTypeNodeId",
                                    this.defaultFolderTypeNodeId ?? ObjectTypeIds.FolderType);
            set => this.defaultFolderTypeNodeId = value;
        }

        public TimeSpan MinimumSamplingInterval
        {
            get
            {
                // Only a successfully parsed value is cached; a missing or unparsable option is
                // retried on every read, returning TimeSpan.MinValue unless a fallback was set.
                if (this.minimumSamplingInterval == null &&
                    this.Configuration.Options.TryGetValue("MinimumSamplingInterval", out var minimumSamplingIntervalString) &&
                    TimeSpan.TryParse(minimumSamplingIntervalString, out var minimumSamplingInterval))
                {
                    this.minimumSamplingInterval = minimumSamplingInterval;
                }

                return this.minimumSamplingInterval ?? this.defaultSamplingInterval;
            }
            set => this.defaultSamplingInterval = value;
        }

        /// <summary>
        /// A new read-only wrapper is created on each read; callers cannot modify the configuration
        /// through it.
        /// </summary>
        public IDictionary<string, string> Options => new ReadOnlyDictionary<string, string>(this.Configuration.Options);

        public ExpandedNodeId ParentNodeId
        {
            // Same caching as FolderTypeNodeId, with the Objects folder as the built-in fallback.
            get => this.parentNodeId =
                this.ExpandedNodeId(this.parentNodeId, "ParentNodeId", this.defaultParentNodeId ?? ObjectIds.ObjectsFolder);
            set => this.defaultParentNodeId = value;
        }

        public Uri StartPath
        {
            get
            {
                if (this.startPath == null && this.Configuration.Options.TryGetValue("StartPath", out var startPathString))
                {
                    // A relative or malformed string makes the Uri constructor throw; nothing is
                    // cached then, so each read throws again.
                    this.startPath = new Uri(startPathString);
                    if (string.IsNullOrEmpty(this.startPath.AbsolutePath))
                    {
                        Warning($"The start path {startPathString} includes no path! The root path is added automatically.");
                        // The URI is rebuilt with path "/" and an empty host, keeping scheme,
                        // query and fragment; the leading '#' and '?' are trimmed so the builder's
                        // own separators are not doubled.
                        var cleanUriBuilder = new UriBuilder
                        {
                            Scheme = this.startPath.Scheme,
                            Path = "/",
                            Host = string.Empty,
                            Fragment = this.startPath.Fragment.TrimStart('#'),
                            Query = this.startPath.Query.TrimStart('?')
                        };

                        this.startPath = cleanUriBuilder.Uri;
                    }
                }

                // Without an option the fallback is returned but not cached, so a later setter
                // call still applies.
                return this.startPath ?? this.defaultStartPath;
            }
            set => this.defaultStartPath = value;
        }

        public bool Writable
        {
            get
            {
                // Same pattern as AddMachinery, with true as the fallback unless set.
                if (this.writable == null && this.Configuration.Options.TryGetValue("Writable", out var writableString) &&
                    bool.TryParse(writableString, out var addMachinery))
                {
                    this.writable = addMachinery;
                }

                return this.writable ?? this.defaultWritable;
            }
            set => this.defaultWritable = value;
        }

        protected readonly TelbeliaComponentConfig Configuration;
        private bool? addMachinery;
        private bool defaultAddMachinery = true;
        private string defaultBrowseName;

        private ExpandedNodeId defaultFolderTypeNodeId;

        private ExpandedNodeId defaultParentNodeId;

        private Uri defaultStartPath;

        private TimeSpan defaultSamplingInterval = TimeSpan.MinValue;

        private bool defaultWritable = true;

        private ExpandedNodeId folderTypeNodeId;

        private TimeSpan? minimumSamplingInterval;

        private ExpandedNodeId parentNodeId;

        private Uri startPath;

        private bool? writable;

        /// <summary>
        /// Returns an already cached id unchanged; otherwise parses the named option or returns the
        /// given fallback when it is absent.
        /// </summary>
        private ExpandedNodeId ExpandedNodeId(ExpandedNodeId currentValue, string parameterName, ExpandedNodeId defaultNodeId)
        {
            if (currentValue != null)
            {
                return currentValue;
            }

            // Initialised so the error message can include the configured text when Parse throws.
            var configurationString = "";
            try
            {
                currentValue = this.Configuration.Options.TryGetValue(parameterName, out configurationString)
                                    ? NormeTra.UaBase.ExpandedNodeId.Parse(configurationString)
                                    : defaultNodeId;
            }
            catch (Exception ex)
            {
                // Parse failures are logged and the fallback returned; the calling property then
                // caches it, so the bad option is not parsed again.
                Error(ex, $"Invalid configuration! The NodeId for {parameterName} can not parsed from {configurationString}");
                return defaultNodeId;
            }

            return currentValue;
        }
    }
}
