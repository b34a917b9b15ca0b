using System;

namespace TorteRen.Core.XmlResourceManager.Model
{
	/// <summary>
	/// Determines what values are allowed for a element given to be returned from a kxr resource file or to be filled into an instance of runtime classes.
	/// </summary>
	[Flags]
	public enum ElementFilter
	{
		/// <summary>
		/// Default value.
		/// </summary>
		None,
		/// <summary>
		/// Element text can be returned or filled.
		/// </summary>
		Texts = 1,
		/// <summary>
		/// Any parameter info content can be returned or filled.
		/// </summary>
		ParameterInfos = 2,
		/// <summary>
		/// Element description can be returned or filled.
		/// </summary>
		Descriptions = 4,
		/// <summary>
		/// Any message info (all kinds) content can be returned or filled.
		/// </summary>
		MessageInfos = 8,
		/// <summary>
		/// Any supported element content can be returned or filled.
		/// </summary>
		All = 255
	}

	/// <summary>
	/// Available Element blocking values
	/// </summary>
	public enum Blocking
	{
		/// <summary>
		/// Default value.
		/// </summary>
		Unknown = -1,
		/// <summary>
		/// None (0) is an explicit value, distinct from Unknown (-1), which marks a value that was
		/// not set.
		/// </summary>
		None = 0,
		SingleAxis = 1,
		ActiveCommands = 2,
		ActiveCommandsOfSerialIO = 3,
		ActiveCommandsOfKcp = 4,
	}
	
	/// <summary>
	/// Available MessageInfo types)
	/// </summary>
	public enum MessageInfoKind
	{
		/// <summary>
		/// Numbered 0 to 2 explicitly, so the numbers stay stable if members are reordered.
		/// </summary>
		Cause = 0,
		Effect = 1,
		Remedy = 2
	}

	/// <summary>
	/// Available element types.
	/// </summary>
	public enum MessageType
	{
		/// <summary>
		/// Default value.
		/// </summary>
		Unknown = -1,
		/// <summary>
		/// Numbers are explicit and Unknown (-1) sits below Info (0). Code that relies on the
		/// numbers or their order depends on these assignments.
		/// </summary>
		Info = 0,
		Warning = 1,
		Error = 2,
		State = 3,
		Acknowledgment = 4,
		Wait = 5,
		Dialog = 6,
		Event = 7,
		InfoOrAcknowledgment = 8,
		LogOnly = 9
	}

	/// <summary>
	/// Available SignalHandling values
	/// </summary>
	public enum SignalHandling
	{
		/// <summary>
		/// Default value.
		/// </summary>
		Unknown = -1,
		/// <summary>
		/// None (0) means no signal handling was given explicitly; Unknown (-1) means the value was
		/// not set.
		/// </summary>
		None = 0,
		ResetRcReady = 1,
		SetEmStop = 2,
	}

	/// <summary>
	/// Available StopAction values
	/// </summary>
	public enum StopAction
	{
		/// <summary>
		/// Default value.
		/// </summary>
		Unknown = -1,
		/// <summary>
		/// None (0) means no stop action was given explicitly; Unknown (-1) means the value was not
		/// set.
		/// </summary>
		None = 0,
		Ramp = 1,
		MaximumBraking = 2,
		PathMaintaining = 3,
	}
}
