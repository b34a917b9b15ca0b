/*
 * Exposes one file through the six FileType methods (Open, Close, Read, Write, GetPosition,
 * SetPosition) and through read-only properties. GetMethodDispatcher returns a delegate that
 * routes each call by its method declaration id to a private handler. Every handler works through
 * one HandleRepository built over the file's Info, and the handle that Open returns is passed back
 * on later calls. In Close, Read and Write a StatusException becomes the returned status code,
 * while other exceptions propagate. GetValue serves the property reads and refreshes the cached
 * file info at most once per half of the minimum sampling interval.
 */
namespace TorteRen.Framework.Components.Files
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using TorteRen.Core.Time;
  using TorteRen.Framework.DataInfo;
  using TorteRen.Framework.DataInfo.File;
  using TorteRen.Framework.DataSource.File;
  using Trace = TorteRen.Core.Trace.LandaliaLoggerTemplate<TraceModule.ModuleInfo>;
  using NormeTra.UaBase;
  using NormeTra.UaServer;

  [UaTypeDefinition(NamespaceUri = LandaliaDataCollectorNamespace.LandaliaManagementNamespaceUri, NodeId = 1002)]
  internal class LandaliaFileModel<TProfile> : BaseObjectModel, IMethodDispatcher
      where TProfile : FileSourceProfile
  {
    /// <summary>
    /// Supplies the server timestamp, the UTC source timestamp and the high-resolution time used to
    /// throttle refreshes.
    /// </summary>
    private readonly IClock clock;

    /// <summary>
    /// Zero means no cap; otherwise SetPosition clamps to it and Write passes it on to the
    /// repository.
    /// </summary>
    private readonly int maxFileSize;

    /// <summary>
    /// In milliseconds; RefreshProperties waits half of it between refreshes, so 1000 gives 500 ms.
    /// </summary>
    private readonly int minimumSamplingInterval;

    private readonly ObjectNode node;

    private readonly HandleRepository repository;

    private readonly ITelbeliaUserAccessManager userAccessManager;

    /// <summary>
    /// UTC time of the last refresh, reported as the source timestamp of Value reads.
    /// </summary>
    private DateTime sourceTimeStamp;

    /// <summary>
    /// Starts at zero, so the first read refreshes once the high-resolution clock has passed half
    /// the interval.
    /// </summary>
    private TimeSpan lastUpdate = TimeSpan.Zero;

    /// <summary>
    /// This value and MinBufferSize are handed to every repository Read, with defaults of 16 KiB
    /// and 1 KiB.
    /// </summary>
    public int MaxBufferSize { get; set; } = 16 * 1024;

    public int MinBufferSize { get; set; } = 1 * 1024;

    /// <summary>
    /// Throws ArgumentNullException for a null fileData, node, userAccessManager or clock; writable
    /// seeds both Writable and UserWritable.
    /// </summary>
    public LandaliaFileModel(IFileDataInfo fileData, ObjectNode node, ITelbeliaUserAccessManager userAccessManager, IClock clock, int maxFileSize, int minimumSamplingInterval, bool writable)
    {
      this.FileData = fileData ?? throw new ArgumentNullException(nameof(fileData));
      this.node = node ?? throw new ArgumentNullException(nameof(node));
      this.userAccessManager = userAccessManager ?? throw new ArgumentNullException(nameof(userAccessManager));
      this.clock = clock ?? throw new ArgumentNullException(nameof(clock));
      this.maxFileSize = maxFileSize;
      this.minimumSamplingInterval = minimumSamplingInterval;
      this.Writable = writable;
      this.UserWritable = writable;

      // All handles share this one file info object, so OpenCount reflects every open handle on
      // the file.
      this.repository = new HandleRepository(this.FileData.Info);
    }

    /// <summary>
    /// The returned delegate dispatches on methodHandle.MethodDeclarationId; where a handle is
    /// taken it is always input argument 0.
    /// </summary>
    public CallMethodEventHandler GetMethodDispatcher(RequestContext context, NodeId objectId, NodeId methodId)
    {
      return (context1, methodHandle, inputArguments, inputArgumentResults, outputArguments) =>
      {
        if (methodHandle.MethodDeclarationId == MethodIds.FileType_Close)
        {
          return this.Close(context1, this.FileData, inputArguments[0].ToUInt32());
        }

        if (methodHandle.MethodDeclarationId == MethodIds.FileType_GetPosition)
        {
          var result = this.GetPosition(context1, inputArguments[0].ToUInt32(), out var position);

          if (result.IsGood())
          {
            // Output arguments are filled only on a good status, so a failed call leaves them
            // unset.
            outputArguments[0] = new Variant(position);
          }

          return result;
        }

        if (methodHandle.MethodDeclarationId == MethodIds.FileType_Open)
        {
          // Input 0 is the raw mode byte; Open keeps only its low four bits.
          var result = this.Open(context1, inputArguments[0].ToByte(), out var fileHandle);

          if (result.IsGood())
          {
            outputArguments[0] = new Variant(fileHandle);
          }

          return result;
        }

        if (methodHandle.MethodDeclarationId == MethodIds.FileType_Read)
        {
          // Input 1 is the requested length, read as Int32.
          var result = this.Read(context1, inputArguments[0].ToUInt32(), inputArguments[1].ToInt32(), out var data);

          if (result.IsGood())
          {
            outputArguments[0] = new Variant((IEnumerable<byte>)data);
          }

          return result;
        }

        if (methodHandle.MethodDeclarationId == MethodIds.FileType_SetPosition)
        {
          // Input 1 is the position as UInt64; SetPosition may clamp it to maxFileSize.
          return this.SetPosition(context1, inputArguments[0].ToUInt32(), inputArguments[1].ToUInt64());
        }

        if (methodHandle.MethodDeclarationId == MethodIds.FileType_Write)
        {
          return this.Write(context1, inputArguments[0].ToUInt32(), inputArguments[1].ToByteString());
        }

        // Any declaration id not matched above ends here.
        return StatusCodes.BadNodeIdUnknown;
      };
    }

    [UaInstanceDeclaration(NamespaceUri = LandaliaDataCollectorNamespace.LandaliaManagementNamespaceUri)]
    public DateTime CreationTime
    {
      get
      {
        return this.FileData.Info.CreationTime;
      }
    }

    public IFileDataInfo FileData { get; }

    [UaInstanceDeclaration(NamespaceUri = LandaliaDataCollectorNamespace.LandaliaManagementNamespaceUri)]
    public DateTime LastWriteTime
    {
      get
      {
        return this.FileData.Info.LastWriteTime;
      }
    }

    [UaInstanceDeclaration(NamespaceUri = LandaliaDataCollectorNamespace.UaNamespaceUri)]
    public ushort OpenCount
    {
      get
      {
        // Counts the handles currently held by the repository.
        return (ushort)this.repository.Count;
      }
    }

    [UaInstanceDeclaration(NamespaceUri = LandaliaDataCollectorNamespace.UaNamespaceUri)]
    public ulong Size
    {
      get
      {
        return (ulong)this.FileData.Info.Length;
      }
    }

    /// <summary>
    /// Settable at runtime; Open refuses write mode unless both this and Writable are true.
    /// </summary>
    [UaInstanceDeclaration(NamespaceUri = LandaliaDataCollectorNamespace.UaNamespaceUri)]
    public bool UserWritable { get; set; }

    [UaInstanceDeclaration(NamespaceUri = LandaliaDataCollectorNamespace.UaNamespaceUri)]
    public bool Writable { get; }

    /// <summary>
    /// Checks run in order: a FileData of the wrong profile type gives BadInternalError, a null
    /// mapping gives BadNoData, a mapping without CurrentRead gives BadNotReadable, and a bad
    /// mapping status is returned unchanged.
    /// </summary>
    public override DataValue GetValue(IMapperContext context, ModelMapping mapping)
    {
      if (this.FileData is not FileDataInfo<TProfile> fileDataInfo)
      {
        return new DataValue(StatusCodes.BadInternalError);
      }

      if (mapping == null)
      {
        return new DataValue(StatusCodes.BadNoData);
      }

      if ((mapping.AccessLevel & NormeTra.UaBase.AccessLevels.CurrentRead) == 0)
      {
        return new DataValue(StatusCodes.BadNotReadable);
      }

      if (StatusCode.IsBad(mapping.StatusCode))
      {
        return new DataValue(mapping.StatusCode);
      }

      switch (mapping.MappingData)
      {
        case PropertyDescriptor descriptor:
          {
            if (StatusCode.IsBad(mapping.StatusCode))
            {
              return new DataValue(mapping.StatusCode);
            }

            // The refresh comes first, so a file that was missing and is there again is seen.
            // While the file is missing, the cached values are not returned.
            this.RefreshProperties();

            if (!fileDataInfo.Info.Exists)
            {
              return new DataValue(StatusCodes.BadDataUnavailable);
            }

            Variant variant;

            switch (descriptor.Name)
            {
              case nameof(this.CreationTime):
                variant = new Variant(this.CreationTime);
                break;
              case nameof(this.LastWriteTime):
                variant = new Variant(this.LastWriteTime);
                break;
              case nameof(this.Size):
                variant = new Variant(this.Size);
                break;
              default:
                // Other property names, such as OpenCount or Writable, are resolved by the base
                // model.
                return base.GetValue(context, mapping);
            }

            // The status comes from the mapping, and the server timestamp is the current time.
            var result = new DataValue
            {
              WrappedValue = variant,
              StatusCode = mapping.StatusCode,
              ServerTimestamp = this.clock.UtcNow
            };

            // The source timestamp is the last refresh time, not now, so reads inside one throttle
            // window share it.
            if (mapping.AttributeId == Attributes.Value)
            {
              result.SourceTimestamp = this.sourceTimeStamp;
            }

            return result;
          }
        // For a non-empty delegate array, only the first entry is used, and only if it is a
        // ModelMappingGetValueHandler.
        case Delegate[] { Length: > 0 } handlers:
          {
            if (handlers[0] is ModelMappingGetValueHandler handler)
            {
              return handler(context);
            }

            break;
          }
      }

      // Reached for unrecognised mapping data or a first delegate of another type.
      return new DataValue(StatusCodes.BadNotReadable);
    }

    public StatusCode Open(RequestContext context, byte mode, out uint fileHandle)
    {
      fileHandle = 0;

      // Upper bits are dropped, e.g. mode 0x13 becomes 0x03.
      var fileAccessModes = (FileAccessModes)(mode & 0x0F);

      try
      {
        // Each later check overwrites resultCode, so the last failing check decides. For example,
        // a write request on a non-writable file by a user with Read permission gives
        // BadNotWritable, unless that user also lacks Write permission, which turns it into
        // BadUserAccessDenied.
        StatusCode resultCode = StatusCodes.Good;

        if ((fileAccessModes & FileAccessModes.Write) != 0)
        {
          if (!this.Writable || !this.UserWritable)
          {
            // A caller who can read is told the file is not writable; one who cannot read gets
            // access denied.
            resultCode = this.userAccessManager.HasAccess(context, this.node, PermissionType.Read) ? StatusCodes.BadNotWritable : StatusCodes.BadUserAccessDenied;
          }
        }

        if ((fileAccessModes & FileAccessModes.Read) != 0)
        {
          if (!this.userAccessManager.HasAccess(context, this.node, PermissionType.Read))
          {
            resultCode = StatusCodes.BadUserAccessDenied;
          }
        }

        if ((fileAccessModes & (FileAccessModes.Append | FileAccessModes.EraseExisting | FileAccessModes.Write)) != 0)
        {
          if (!this.userAccessManager.HasAccess(context, this.node, PermissionType.Write))
          {
            resultCode = StatusCodes.BadUserAccessDenied;
          }
        }

        if (!resultCode.IsGood())
        {
          // Logs the unmasked mode, including any dropped upper bits.
          Trace.Error("Mode Error {0} (FileAccessModes={1})", this.FileData.Info.FullName, ((FileAccessModes)mode).ToString());

          return resultCode;
        }

        // fileHandle stays 0 on every failure path, because it is assigned only here.
        fileHandle = this.repository.Open(context, fileAccessModes);
      }
      catch (Exception ex)
      {
        Trace.Error(
            "open failed {0} (FileAccessModes={1}) ({2})",
            this.FileData.Info.FullName,
            ((FileAccessModes)mode).ToString(),
            ex.Message);

        throw;
      }

      Trace.Debug("opened {0} (FileAccessModes={1}) (handle={2})", this.FileData.Info.FullName, fileAccessModes, fileHandle);

      return StatusCodes.Good;
    }

    /// <summary>
    /// fileDataInfo is used only in the log message.
    /// </summary>
    private StatusCode Close(RequestContext context, IFileDataInfo fileDataInfo, uint fileHandle)
    {
      try
      {
        this.repository.Close(context, fileHandle);
      }
      catch (StatusException exception)
      {
        return exception.StatusCode;
      }
      catch (Exception exception)
      {
        Trace.Error(
            "close failed {0} (handle={1}) ({2})",
            fileDataInfo.Info.FullName,
            fileHandle,
            exception.Message);

        throw;
      }

      return StatusCodes.Good;
    }

    private StatusCode GetPosition(RequestContext context, uint fileHandle, out ulong position)
    {
      // No catch here, so any repository exception reaches the dispatcher's caller.
      position = this.repository.GetCurrentPosition(context, fileHandle);

      return StatusCodes.Good;
    }

    private StatusCode Read(RequestContext context, uint fileHandle, int length, out byte[] data)
    {
      try
      {
        // On StatusException, data is set to an empty array so the out parameter is always
        // assigned.
        data = this.repository.Read(context, fileHandle, length, this.MaxBufferSize, this.MinBufferSize);
      }
      catch (StatusException exception)
      {
        data = Array.Empty<byte>();

        return exception.StatusCode;
      }
      catch (Exception exception)
      {
        Trace.Debug("read failed {0} (handle={1})! {2}", this.FileData.Info.FullName, fileHandle, exception.Message);

        throw;
      }

      Trace.Debug("read ok {0} (handle={1})", this.FileData.Info.FullName, fileHandle);

      return StatusCodes.Good;
    }

    private void RefreshProperties()
    {
      // For example, with a minimumSamplingInterval of 1000, reads within 500 ms of the last
      // refresh see the cached Info values; with an interval of 0, every read refreshes.
      if (this.clock.HighResolutionTimeStamp - this.lastUpdate >= TimeSpan.FromMilliseconds(this.minimumSamplingInterval / 2.0))
      {
        // Both timestamps are taken before Refresh, so the source timestamp marks the start of the
        // refresh.
        this.sourceTimeStamp = this.clock.UtcNow;
        this.lastUpdate = this.clock.HighResolutionTimeStamp;

        this.FileData.Info.Refresh();
      }
    }

    private StatusCode SetPosition(RequestContext context, uint fileHandle, ulong position)
    {
      var truncatedToMaxFileSize = position;

      // For example, with maxFileSize 4096, position 10000 becomes 4096, while a maxFileSize of 0
      // leaves any position as given.
      if (this.maxFileSize != 0 && position > (ulong)this.maxFileSize)
      {
        truncatedToMaxFileSize = (ulong)this.maxFileSize;
      }

      this.repository.SetCurrentPosition(context, fileHandle, truncatedToMaxFileSize);

      return StatusCodes.Good;
    }

    private StatusCode Write(RequestContext context, uint fileHandle, byte[] data)
    {
      try
      {
        // The cap goes to the repository; only StatusException is caught, and any other exception
        // propagates.
        this.repository.Write(context, fileHandle, data, this.maxFileSize);
      }
      catch (StatusException exception)
      {
        return exception.StatusCode;
      }

      Trace.Debug("read {0} (handle={1}) (len={2})", this.FileData.Info.FullName, fileHandle, data.Length);

      return StatusCodes.Good;
    }
  }
}
