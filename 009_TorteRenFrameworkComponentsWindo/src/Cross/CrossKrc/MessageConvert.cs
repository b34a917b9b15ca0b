/*
 * Translates message data between the managed MessageData form and the TKMessage form used by the
 * Cross3Krc interop layer. One pair of methods maps message types in both directions, and another
 * pair splits a DateTime into the high/low/bias timestamp triple and joins it back. ToTKMessage
 * uses both pairs to build a complete TKMessage from a MessageData.
 */
using System;
using PrimaryInterOp.Cross3Krc;
using TorteRen.Framework.Components.Windows.KSS.Cross.Implementation;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc
{
    internal static class MessageConvert
    {
        public static MessageData.MessageTypes ItemType(Int16 type)
        {
            MessageData.MessageTypes mt;

            // Only the six listed single codes are matched, so any other value, including a
            // combination such as 0x0003, falls back to Info.
            switch (type)
            {
                case 0x0001: // ek_MsgType_Info
                    mt = MessageData.MessageTypes.Info;
                    break;
                case 0x0002: // ek_MsgType_State
                    mt = MessageData.MessageTypes.State;
                    break;
                case 0x0004: // ek_MsgType_Quitt
                    mt = MessageData.MessageTypes.Quitt;
                    break;
                case 0x0010: // ek_MsgType_Event
                    mt = MessageData.MessageTypes.Event;
                    break;
                case 0x0020: // ek_MsgType_Wait
                    mt = MessageData.MessageTypes.Wait;
                    break;
                case 0x0100: // ek_MsgType_Dialog
                    mt = MessageData.MessageTypes.Dialog;
                    break;
                default:
                    mt = MessageData.MessageTypes.Info;
                    break;
            }
            return mt;
        }

        public static Int16 ItemType(MessageData.MessageTypes type)
        {
            // Info and any type not listed map to ek_MsgType_Info.
            switch (type)
            {
                case MessageData.MessageTypes.Event:
                    return (Int16)EKMessageType.ek_MsgType_Event;
                case MessageData.MessageTypes.Quitt:
                    return (Int16)EKMessageType.ek_MsgType_Quitt;
                case MessageData.MessageTypes.State:
                    return (Int16)EKMessageType.ek_MsgType_State;
                case MessageData.MessageTypes.Dialog:
                    return (Int16)EKMessageType.ek_MsgType_Dialog;
                case MessageData.MessageTypes.Wait:
                    return (Int16)EKMessageType.ek_MsgType_Wait;
                default:
                    return (Int16)EKMessageType.ek_MsgType_Info;
            }
        }

        /// <summary>
        /// Opposite direction: See MessageTime(DateTime, out Int32, out Int32, out Int32)
        /// </summary>
        public static DateTime MessageTime(int highTime, int lowTime, int bias)
        {
            // The bias argument is not read, so the result depends only on the two halves of the
            // 64-bit FILETIME.
            long filetime = (long)highTime << 32;
            unchecked
            {
                // Casting a negative lowTime to ulong sign-extends it, and the mask keeps only the
                // low 32 bits. For example, -1 becomes 0xFFFFFFFF instead of setting the high
                // half.
                var low = (ulong)lowTime & 0xffffffff;
                filetime |= (long)low;
            }
            return DateTime.FromFileTime(filetime);
        }

        public static void MessageTime(DateTime time, out int highTime, out int lowTime, out int bias)
        {
            long filetime = time.ToFileTime();
            highTime = (int)(filetime >> 32);
            // The cast wraps in the default unchecked context, so a low half of 0x80000000 is
            // stored as -2147483648, which the mask in the reverse method recovers.
            lowTime = (int)(filetime & 0xffffffff);
            TimeSpan utcOffset = TimeZoneInfo.Local.GetUtcOffset(time);
            // The bias is the negated UTC offset in minutes, so a local time at UTC+1 gives -60.
            bias = -(int)(utcOffset.TotalMinutes);
        }

        public static TKMessage ToTKMessage(MessageData msg)
        {
            TKMessage tkMsg = new TKMessage();
            // bDBCause is always written as 0, so the source is never marked as DB here.
            tkMsg.bDBCause = 0;
            tkMsg.eMessageType = (EKMessageType)ItemType(msg.Type);
            MessageTime(msg.DateTime, out tkMsg.nHighTimeStamp, out tkMsg.nLowTimeStamp, out tkMsg.nBiasTimeStamp);
            tkMsg.nMessageHandle = msg.Handle;
            tkMsg.bstrCause = msg.Source;
            tkMsg.nMessage = msg.MessageNo;
            tkMsg.bstrDBMessage = msg.DBMessage;
            tkMsg.bstrDBModule = msg.DBModuleName;
            tkMsg.varDBParams = msg.AreParamsDB;
            tkMsg.varParams = msg.Parameter;
            return tkMsg;
        }
    }
}
