/*
 * Defines the channel contract. A caller connects, defines a variable list under a list id and
 * then fetches that list's values as raw bytes; connection failures surface through an event.
 */
using System;
using System.Collections.Generic;
using TorteRen.ProConOS.Configuration;
using TorteRen.ProConOS.Serializer.FrameTypes;

namespace TorteRen.ProConOS.Channel
{
    /// <summary>
    /// The connection to the ProConOS PLC and the services the variable cache uses.
    /// </summary>
    public interface IProConOsChannel : IDisposable
    {
        event EventHandler ConnectionError;

        bool IsConnected { get; }

        void Connect();

        void Close();

        void Logout();

        void Reconnect();

        string GetLastError();

        PlcState GetState();

        PlcStateExtended GetStateExtended();

        /// <summary>
        /// GetVarValues later reads a list by the listId passed here.
        /// </summary>
        byte DefineVariables(IList<ProConOsVariableDefinition> varList, byte listId);

        byte[] GetVarValues(byte listId);

        bool WriteVariable(ProConOsVariableDefinition var, byte[] data, uint position = 0);
    }
}
