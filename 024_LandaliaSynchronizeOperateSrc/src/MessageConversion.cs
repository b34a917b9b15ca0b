using System;
using PrimaryInterOp.Cross3Krc;

// ReSharper disable once CheckNamespace
namespace Landalia.SynchronizeOperateSrc
{
    /// <summary>
    ///     Utilities for handling Krc Message
    /// </summary>
    internal static class MessageConvert
    {
        /// <summary>
        /// Controller codes are single bits; unknown codes fall back to Info rather than failing.
        /// </summary>
        public static MessageData.MessageTypes ItemType(short type)
        {
            switch (type)
            {
                // The controller numbering differs from MessageTypes: controller 16 is Event and
                // 32 is Wait, while in the enum Wait is 8 and Event is 32, so the values must not
                // be cast directly.
                case 1:
                    return MessageData.MessageTypes.Info;
                case 2:
                    return MessageData.MessageTypes.State;
                case 4:
                    return MessageData.MessageTypes.Quitt;
                case 16:
                    return MessageData.MessageTypes.Event;
                case 32:
                    return MessageData.MessageTypes.Wait;
                case 256:
                    return MessageData.MessageTypes.Dialog;
                default:
                    return MessageData.MessageTypes.Info;
            }
        }

        /// <summary>
        /// Inverse of the mapping above; combined flags such as AllVisible or All have no case and
        /// become 1 (Info).
        /// </summary>
        public static short ItemType(MessageData.MessageTypes type)
        {
            switch (type)
            {
                case MessageData.MessageTypes.Info:
                    return 1;
                case MessageData.MessageTypes.State:
                    return 2;
                case MessageData.MessageTypes.Quitt:
                    return 4;
                case MessageData.MessageTypes.Event:
                    return 16;
                case MessageData.MessageTypes.Dialog:
                    return 256;
                case MessageData.MessageTypes.Wait:
                    return 32;
            }

            return 1;
        }

        /// <summary>
        ///     Gets the MessageTime.
        /// </summary>
        /// <param name="highTime">The high part of a file time.</param>
        /// <param name="lowTime">The low part of a file time.</param>
        /// <param name="bias">The time offset.</param>
        /// <returns></returns>
        public static DateTime MessageTime(int highTime, int lowTime, int bias)
        {
            // Rebuilds the 64-bit FILETIME from two signed halves; the bias is not applied here,
            // as FromFileTime already converts to local time.
            long high = ((long)highTime) << 32;
            // Masking keeps the low half unsigned, so a negative lowTime such as -1 becomes
            // 0xFFFFFFFF instead of sign-extending over the high bits.
            long low = lowTime & 0xffffffff;
            return DateTime.FromFileTime(high | low);
        }

        public static void MessageTime(DateTime time, out int highTime, out int lowTime, out int bias)
        {
            // ToFileTime treats the time as local and gives UTC ticks; the halves are split so
            // MessageTime above rebuilds the same value.
            long fileTime = time.ToFileTime();
            highTime = (int)(fileTime >> 32);
            lowTime = (int)(fileTime & 0xffffffff);
            // BaseUtcOffset ignores daylight saving; the bias is minutes to add to local time to
            // reach UTC, e.g. UTC+1 gives -60.
            TimeSpan nowBias = TimeZoneInfo.Local.BaseUtcOffset;
            bias = -(int)nowBias.TotalMinutes;
        }

        /// <summary>
        ///     Converts the <see cref="MessageData" /> to <see cref="TKMessage" />
        /// </summary>
        /// <param name="msg">The message.</param>
        /// <returns></returns>
        public static TKMessage ToTKMessage(MessageData msg)
        {
            TKMessage tk = new TKMessage {
                bDBCause = 0,
                bstrCause = msg.Source,
                bstrDBMessage = msg.DBMessage,
                bstrDBModule = msg.DBModuleName,
                eMessageType = (EKMessageType)ItemType(msg.Type)
            };
            // The time fields are out parameters of the struct, so they are set after the
            // initializer.
            MessageTime(msg.DateTime, out tk.nHighTimeStamp, out tk.nLowTimeStamp, out tk.nBiasTimeStamp);
            tk.nMessage = msg.MessageNo;
            tk.nMessageHandle = msg.Handle;
            tk.varDBParams = msg.AreParamsDB;
            tk.varParams = msg.Parameter;
            return tk;
        }
    }

    /// <summary>
    ///     Base class for message data.
    /// </summary>
    /// <seealso cref="Landalia.SynchronizeOperateSrc.MessageDataImpl" />
    public abstract class MessageData
    {
        /// <summary>
        /// The values here are bit flags used for filtering, not the controller codes; conversion
        /// goes through MessageConvert.ItemType.
        /// </summary>
        [Flags]
        public enum MessageTypes
        {
            Info = 1,
            State = 2,
            Quitt = 4,
            Wait = 8,
            Dialog = 16,
            Event = 32,
            /// <summary>
            /// AllVisible covers every type except Event; All covers all six.
            /// </summary>
            AllVisible = 31,
            All = 63
        }

        /// <summary>Any data the user have attached to this message.</summary>
        public object Tag;

        protected MessageData()
        {
        }

        /// <summary>Gets the flags which parameters are DB-messages.</summary>
        public abstract bool[] AreParamsDB { get; }

        /// <summary>Gets the Bias to <see cref="DateTime" />.</summary>
        public abstract int Bias { get; }

        /// <summary>Gets the time and date when the message was created on the KRC.</summary>
        public abstract DateTime DateTime { get; }

        /// <summary>Gets the message number of a DB-message.</summary>
        public abstract string DBMessage { get; }

        /// <summary>Gets the module name of a DB-message.</summary>
        public abstract string DBModuleName { get; }

        /// <summary>
        ///     Gets a unique message id. A message handle is unique as long as the message is still in the KRC directorys.
        /// </summary>
        public abstract int Handle { get; }

        /// <summary>Gets the message number of a text-message.</summary>
        public abstract int MessageNo { get; }

        /// <summary>Gets the parameters of a text-message.</summary>
        public abstract string[] Parameter { get; }

        /// <summary>
        ///     Gets the source of a message. Either the source module or an STD object can be the message's source.
        /// </summary>
        public abstract string Source { get; }

        /// <summary>Gets the Type of a message.</summary>
        public abstract MessageTypes Type { get; }
    }

    /// <summary>
    ///     Impelmentation for message data.
    /// </summary>
    /// <seealso cref="Landalia.SynchronizeOperateSrc.MessageData" />
    public class MessageDataImpl : MessageData
    {
        private readonly TKMessage tkMsg;

        public MessageDataImpl(TKMessage tkMsg)
        {
            // Type is read from the controller code once, when the object is built; the other
            // members read the stored message each time.
            Type = MessageConvert.ItemType((short)tkMsg.eMessageType);
            this.tkMsg = tkMsg;
        }

        /// <summary>
        /// The variant is cast on each read; a non-bool array variant throws InvalidCastException.
        /// </summary>
        public override bool[] AreParamsDB => (bool[])tkMsg.varDBParams;

        public override int Bias => tkMsg.nBiasTimeStamp;

        public override DateTime DateTime => MessageConvert.MessageTime(
            tkMsg.nHighTimeStamp, tkMsg.nLowTimeStamp, tkMsg.nBiasTimeStamp);

        public override string DBMessage => tkMsg.bstrDBMessage;

        public override string DBModuleName => tkMsg.bstrDBModule;

        public override int Handle => tkMsg.nMessageHandle;

        /// <summary>Gets a value indicating whether <see cref="MessageData.Source" /> is a KRC module.</summary>
        public virtual bool IsSourceDB => tkMsg.bDBCause != 0;

        public override int MessageNo => tkMsg.nMessage;

        public override string[] Parameter => (string[])tkMsg.varParams;

        public override string Source => tkMsg.bstrCause;

        public override MessageTypes Type { get; }
    }
}
