/*
 * Stores a send time per persistence key and reads it back, plus a Flush operation.
 */
namespace Landalia.OpcUaPublisher.LogBook
{
    using System;

    public interface ILogBookPersistence
    {
        void UpdateSendTime(string persistenceKey, DateTime dateTime);

        bool RestoreSendTime(string persistenceKey, out DateTime dateTime);

        void Flush();
    }
}
