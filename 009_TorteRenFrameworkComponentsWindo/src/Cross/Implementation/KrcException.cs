namespace TorteRen.Framework.Components.Windows.KSS.Cross.Implementation
{
  using System;

  /// <summary>
  /// Provides an exception for all message based errors of the Controller.
  /// </summary>
  [Serializable]
  public class KrcException : Exception
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="KrcException"/> class.
    /// </summary>
    /// <param name="msg">Message of type <see cref="MessageData"/> returned by the KRC.</param>
    /// <param name="innerException">Inner exception.</param>
    public KrcException(MessageData msg, Exception innerException = null)
      : this(msg, $"{msg.DBModuleName}#{msg.MessageNo}: {msg.DBMessage}", innerException)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="KrcException"/> class.
    /// </summary>
    /// <param name="msg">Message of type <see cref="MessageData"/> returned by the KRC.</param>
    /// <param name="message">Message string.</param>
    /// <param name="innerException">Inner exception.</param>
    public KrcException(MessageData msg, string message, Exception innerException = null)
      : base(message, innerException)
    {
      // The property is get-only, so this is the only place it is set and it cannot change after
      // construction. This constructor stores msg without reading it, so a null MessageData can
      // get through here. The other constructor reads msg to build its text, such as
      // "ModuleName#MessageNo: text", so it needs a non-null msg.
      this.MessageData = msg;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="KrcException" /> class with 
    /// serialized data from <see cref="System.Runtime.Serialization.ISerializable" />.
    /// </summary>
    /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo" /> that holds the serialized object data about the exception being thrown.</param>
    /// <param name="context">The <see cref="System.Runtime.Serialization.StreamingContext" /> that contains contextual information about the source or destination.</param>
    /// <exception cref="ArgumentNullException">
    /// The <paramref name="info">info</paramref> parameter is <see langword="null" />.
    /// </exception>
    /// <exception cref="System.Runtime.Serialization.SerializationException">
    /// The class name is <see langword="null" /> or 
    /// <see cref="System.Exception.HResult" /> is zero (0).
    /// </exception>
    protected KrcException(
      System.Runtime.Serialization.SerializationInfo info,
      System.Runtime.Serialization.StreamingContext context)
      : base(info, context)
    {
    }

    /// <summary>
    /// Gets the <see cref="MessageData"/> which raised the exception.
    /// </summary>
    public MessageData MessageData { get; }
  }
}
