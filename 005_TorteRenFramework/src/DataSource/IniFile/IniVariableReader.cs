using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using TorteRen.Core.Cache;
using TorteRen.Core.Configuration;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.SourceProfiles;
using Microsoft.Extensions.Caching.Memory;
using NormeTra.UaBase;

namespace TorteRen.Framework.DataSource.IniFile
{
	/// <summary>
	///     Defines a implementation of IVariableReader for reading values from ini files.
	/// </summary>
	[UsedImplicitly]
	public class IniVariableReader : IVariableReader<IniVariableSourceProfile>
	{
		private readonly IClock clock;
		private readonly MemoryCache fileCache;
		private readonly IFileSystem fileSystem;

		/// <summary>
		///     Initializes a new instance of the <see cref="IniVariableReader" /> class.
		/// </summary>
		/// <param name="fileSystem">The file system the address might reference.</param>
		/// <param name="clock">The clock.</param>
		public IniVariableReader(IFileSystem fileSystem, IClock clock)
		{
			this.fileSystem = fileSystem;
			this.clock = clock;
			// Entries are sized by file length, so SizeLimit 102400 caps the parsed files at about
			// 100 KB in total.
			this.fileCache = new MemoryCache(new MemoryCacheOptions() { Clock = new SystemClock(clock), SizeLimit = 102400, ExpirationScanFrequency = TimeSpan.FromMinutes(1) }, SimpleLoggerFactory.Instance);
		}

		/// <summary>
		///     Gets the implemented profile. This values is used from the framework to identify file sources at runtime
		/// </summary>
		/// <value>The profile implemented by this <see cref="IVariableReader{IniVariableSourceProfile}" />.</value>
		public IniVariableSourceProfile Profile => IniVariableSourceProfile.Instance;

		/// <summary>
		///     Reads the specified address from the ini file.
		///     The implicit awaited operation throws exceptions with Status Code BadNotFound, if the ini variable doesn't
		///     exist. Additionally other read exceptions are possible!
		/// </summary>
		/// <param name="readParameter">wrapper around the VariableInfo and the initial value and/or valid timestamp..</param>
		/// <returns>Task wrapping the result.</returns>
		public Task<DataSourceValue> ReadAsync(ReadParameter readParameter)
		{
			// exception guarantee, address could not be null, check type and extract info and variable instance!
			Profile.VerifyAddress(readParameter.VariableInfo.Address);
			// The address is checked before the type of the info object. Both checks throw
			// synchronously, not through the returned task.
			if (!(readParameter.VariableInfo is IniVariableSource.IniVariableInfo variableInfoInstance))
				throw new ArgumentException("Only ini addresses can be read!", nameof(readParameter.VariableInfo));

			var state = readParameter.CallerState;
			return Task.Run(() =>
			{
				// remove slash, if introduced by combining file name (a drive path on Windows; elsewhere the slash is the root)
				var fileName = readParameter.VariableInfo.Address.NormalizedLocalPath;
				if (OperatingSystem.IsWindows())
					fileName = fileName.TrimStart('/');

				// .\Folder\File => .\folder\file
				if (string.IsNullOrEmpty(fileName))
					throw new StatusException(StatusCodes.BadNotReadable);

				// The cache key is the lower-cased full path so one file maps to one cache entry
				// regardless of path spelling; the file itself is opened under its own spelling.
				var fullFileName = fileSystem.Path.GetFullPath(fileName);
				var normalizedFileName = fullFileName.ToLowerInvariant();
				var fileInfo = fileSystem.FileInfo.FromFileName(fullFileName);
				if (!fileInfo.Exists)
					throw new StatusException(StatusCodes.BadWaitingForInitialData);
				try
				{
					// open file, ini reader could not open file with sharing flag!
					if (!fileCache.TryGetValue(normalizedFileName, out IDictionary<string, string> iniData))
						iniData = fileCache.Set(normalizedFileName, IniReader.Parse(fileInfo, null), new MemoryCacheEntryOptions() { AbsoluteExpirationRelativeToNow = TimeSpan.FromMinutes(1), Size = fileInfo.Length });
					// Lookup order is section-qualified key "Section:Key" first, then the bare key
					// as a fallback.
					if (!string.IsNullOrEmpty(variableInfoInstance.Section) && iniData.ContainsKey(variableInfoInstance.Section + ":" + variableInfoInstance.Key))
						return new DataSourceValue(variableInfoInstance, new DataValue(iniData[variableInfoInstance.Section + ":" + variableInfoInstance.Key], clock.UtcNow), state);
					if (iniData.ContainsKey(variableInfoInstance.Key))
						return new DataSourceValue(variableInfoInstance, new DataValue(iniData[variableInfoInstance.Key], clock.UtcNow), state);
					throw new StatusException(StatusCodes.BadNotFound);
				}
				catch (StatusException)
				{
					throw; // forward if already exception
				}
				catch (Exception exception)
				{
					LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(exception, $"Ini variable {readParameter.VariableInfo} can not be read!");
					// Other failures are logged and mapped to BadNotReadable, so callers only
					// receive StatusExceptions.
					throw new StatusException(StatusCodes.BadNotReadable);
				}
			});
		}

		/// <summary>
		///     Reads the variables one after the other; a variable that can not be read yields a value with its bad status code.
		/// </summary>
		public async Task<IEnumerable<DataSourceValue>> ReadAsync(IEnumerable<ReadParameter> readParameters, CancellationToken cancellationToken)
		{
			var results = new List<DataSourceValue>();
			foreach (var readParameter in readParameters)
			{
				if (cancellationToken.IsCancellationRequested)
					break;
				try
				{
					results.Add(await ReadAsync(readParameter));
				}
				catch (StatusException exception)
				{
					results.Add(new DataSourceValue(readParameter.VariableInfo, new DataValue(exception.StatusCode), readParameter.CallerState));
				}
			}
			return results;
		}

		/// <summary>
		///     The profile can only read, so no changes are reported.
		/// </summary>
		public IObservable<DataSourceValue> WatchChanges(IEnumerable<IVariableInfo> variableInfos)
		{
			return Observable.Never<DataSourceValue>();
		}
	}
}
