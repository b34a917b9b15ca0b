using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using TorteRen.Core.Trace;
using TorteRen.ProConOS.Configuration;
using TorteRen.ProConOS.Serializer;
using TorteRen.ProConOS.Serializer.FrameTypes;
using TorteRen.ProConOS.Serializer.Protocols;

namespace TorteRen.ProConOS.Channel
{
    public sealed class Channel : IProConOsChannel
    {
        /// <summary>
        /// This list is shared by all instances and holds up to 15 distinct messages. A repeated
        /// message is logged only at ProgramFlow level. When the list is full, it is emptied and
        /// starts over.
        /// </summary>
        private static readonly List<string> ExceptionMessages = new List<string>(15);
        /// <summary>
        /// The buffer is sized to exactly one confirm header and is reused for every read.
        /// </summary>
        private static readonly int FrameBufferLength = Marshal.SizeOf<ConfirmHeader>();
        private readonly byte[] FrameBuffer = new byte[FrameBufferLength];
        private static readonly uint ListHeaderLength = (uint) ByteSerializer.SizeOf<ProtocolWriteListReq>();
        /// <summary>
        /// This fixed list id is used for every single-variable overwrite.
        /// </summary>
        private static readonly byte OverWriteListId = 254;
        private static readonly uint SizeOfListElement = (uint) ByteSerializer.SizeOf<VarStatusList>();
        private readonly string ip;
        private readonly int port;
        private readonly object sync = new object();

        private BinaryReader binaryReader;
        private TcpClient client;
        private byte currentBid;
        private int fatalErrorCounter;

        private string lastError;

        private uint maxDataSize;
        private Timer reconnectTimer;
        private byte timerBid;

        public Channel(string ip, int port)
        {
            this.port = port;
            this.ip = ip;
        }

        ~Channel()
        {
            // Dispose(false) releases nothing. The stream and socket are freed only through
            // Dispose or Close.
            Dispose(false);
        }

        public event EventHandler ConnectionError;

        public bool IsConnected => client?.Connected ?? false;

        public void Close()
        {
            ExceptionMessages.Clear();
            Dispose();
        }

        /// <inheritdoc />
        public string GetLastError()
        {
            return lastError;
        }

        public PcVersion Login()
        {
            ProtocolFrame<PcVersion> protocol = new ProtocolFrame<PcVersion>(RequestHeader.Login, GetNextBid());
            CallService(protocol);
            if (!IsOk(protocol.ConfirmHeader, nameof(Login)))
            {
                HandleException(new InvalidDataException("Cannot login to ProConOS!"), nameof(Login));
            }
            else
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"Login to ProConOS {protocol.ReceivedStruct}");
            }

            return protocol.ReceivedStruct;
        }

        public void Logout()
        {
            ProtocolFrame protocol = new ProtocolFrame(RequestHeader.Logout, GetNextBid());
            CallService(protocol);
            if (!IsOk(protocol.ConfirmHeader, nameof(Logout)))
            {
                HandleException(new InvalidDataException("Cannot logout to ProConOS!"), nameof(Logout));
            }
            else
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("Logout from ProConOS.");
            }
        }

        public void Reconnect()
        {
            lock (sync)
            {
                Close();
                client = null;
                // Close already clears the message list. Clearing again after the 15 s wait lets
                // errors raised during the wait be logged in full on the new connection.
                Thread.Sleep(15000);
                ExceptionMessages.Clear();
                Connect();
            }
        }

        public uint SetDataSizeMax()
        {
            ProtocolFrame<PlcDataSizeHead> protocol = new ProtocolFrame<PlcDataSizeHead>(RequestHeader.GetMaxDataSize,
                GetNextBid());

            CallService(protocol);

            PlcDataSizeHead plcDataSizeHead = protocol.ReceivedStruct;

            // The frame payload is capped at 1428 bytes before the size is sent back to the
            // controller.
            if (IsOk(protocol.ConfirmHeader, nameof(SetDataSizeMax), "Cannot read max data size") &&
                plcDataSizeHead.DataSize > 1428)
            {
                plcDataSizeHead.DataSize = 1428;
            }

            ProtocolFrame<PlcDataSizeHead> setNewDataSizeProtocol = new ProtocolFrame<PlcDataSizeHead>(
                RequestHeader.SetDataSize, GetNextBid(), plcDataSizeHead);
            CallService(setNewDataSizeProtocol);
            if (IsOk(setNewDataSizeProtocol.ConfirmHeader, nameof(SetDataSizeMax),
                $"Cannot set max data size to {plcDataSizeHead.DataSize}"))
            {
                // maxDataSize keeps the size the controller confirmed, while the return value is
                // the size that was requested. On failure, 0 is returned and maxDataSize is left
                // unchanged.
                maxDataSize = setNewDataSizeProtocol.ReceivedStruct.DataSize;
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("{0} {1}", maxDataSize,
                    setNewDataSizeProtocol.ConfirmHeader);
                return plcDataSizeHead.DataSize;
            }
            else
            {
                return 0;
            }
        }

        public bool WriteVariable(ProConOsVariableDefinition var, byte[] data, uint position = 0)
        {
            // The chunk size is the room left after the list header, rounded down to whole list
            // elements. For example, if the room is 1400 bytes with 16-byte elements, count is 87
            // * 16 = 1392. It relies on maxDataSize having been set by SetDataSizeMax.
            int count = (int) (Math.DivRem(maxDataSize - ListHeaderLength, SizeOfListElement, out long _) *
                               SizeOfListElement);
            VarOverWriteList varOverWriteList = new VarOverWriteList
            {
                bitPos = var.StatusList.bitPos,
                noOfBytes = (ushort) data.Length,
                opAddr = var.StatusList.opAddr + (uint) (data.Length * position),
                opID = (byte) var.StatusList.opID,
                opPointer = 0,
                reserve = 0,
                taskId = 0,
                valOffset = 0
            };

            byte[] varListBuffer = ByteSerializer.SerializeFast(varOverWriteList);
            ProtocolReadListReq readListReq = new ProtocolReadListReq
            {
                Type = ListTypeDefinition.OVERWR_LIS,
                Id = OverWriteListId,
                Head = new ListHead
                {
                    NumberOfElements = 1,
                    DataLength = (ushort) varListBuffer.Concat(data).ToArray().Length
                }
            };

            varListBuffer = varListBuffer.Concat(data).ToArray();

            ProtocolListFrame protocol = new ProtocolListFrame(RequestHeader.DefineVariables, GetNextBid(), readListReq,
                count > varListBuffer.Length ? varListBuffer : varListBuffer.Take(count).ToArray());

            CallListService(protocol);

            // The first chunk goes out with DefineVariables, and the rest go out with
            // ReceiveMoreData under the same list header. Each pass drops the bytes already sent.
            // With 2500 bytes and count 1000, the frames carry 1000, 1000 and 500 bytes.
            for (int i = varListBuffer.Length; i > 0 && varListBuffer.Length > count; i -= Math.Min(i, count))
            {
                varListBuffer = varListBuffer.Skip(Math.Min(i, count)).ToArray();

                protocol = new ProtocolListFrame(RequestHeader.ReceiveMoreData, GetNextBid(), readListReq,
                    varListBuffer.Take(Math.Min(i, count)).ToArray());

                CallListService(protocol);
            }

            // Only the confirm of the last frame sent decides the result.
            return IsOk(protocol.ConfirmHeader, nameof(WriteVariable));
        }

        public byte DefineVariables(IList<ProConOsVariableDefinition> varList, byte listId)
        {
            int count = (int) (Math.DivRem(maxDataSize - ListHeaderLength, SizeOfListElement, out long _) *
                               SizeOfListElement);

            byte[] varListBuffer =
                ByteSerializer.ConvertToBufferFast(varList.Select(d => d.StatusList));

            ProtocolReadListReq readListReq = new ProtocolReadListReq
            {
                Type = ListTypeDefinition.DEF_VARSTAT_LIST, Id = listId,
                Head = new ListHead
                {
                    NumberOfElements = (ushort) varList.Count,
                    DataLength = (ushort) varListBuffer.Length
                }
            };

            ProtocolListFrame protocol = new ProtocolListFrame(RequestHeader.DefineVariables, GetNextBid(), readListReq,
                count > varListBuffer.Length ? varListBuffer : varListBuffer.Take(count).ToArray());

            CallListService(protocol);

            for (int i = varListBuffer.Length; i > 0 && varListBuffer.Length > count; i -= Math.Min(i, count))
            {
                varListBuffer = varListBuffer.Skip(Math.Min(i, count)).ToArray();

                protocol = new ProtocolListFrame(RequestHeader.ReceiveMoreData, GetNextBid(), readListReq,
                    varListBuffer.Take(Math.Min(i, count)).ToArray());

                CallListService(protocol);
            }

            return listId;
        }

        public void Connect()
        {
            // Checked before taking the lock, so a second Connect on a live socket fails fast.
            TcpClient clientTest = client;
            if (clientTest != null && clientTest.Connected)
            {
                throw new InvalidOperationException("Only one connection to ProConOS is possible!");
            }

            lock (sync)
            {
                // The 500 ms timeouts bound every blocking read and write on the stream.
                client = new TcpClient {ReceiveBufferSize = 4096, ReceiveTimeout = 500, SendTimeout = 500, NoDelay = true};
                client.Connect(ip, port);
                binaryReader = new BinaryReader(client.GetStream(), Encoding.ASCII, true);
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info("ProConOS : is connected: {0} - {1}", client.Connected,
                    client.Client.RemoteEndPoint);
                Login();
                SetDataSizeMax();
                GetState();
                // Every 60 s, CheckStatus runs on a thread-pool thread.
                reconnectTimer = new Timer(CheckStatus, new AutoResetEvent(false), 60000, 60000);
            }
        }
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        ///     Azyklischer Service die Variablen der Definitionsliste mit Angabe zum aktuellen Liststatus
        /// </summary>
        /// <param name="listId">Id der abzufragenden Liste</param>
        /// <returns>Liste mit VarStatusList Elementen der abzufragenden Liste</returns>
        public IList<VarStatusList> GetDefinedVariables(byte listId)
        {
            ProtocolListFrame protocol =
                new ProtocolListFrame(RequestHeader.GetDefinedVariables, GetNextBid(),
                    ListTypeDefinition.DEF_VARSTAT_LIST, listId);
            byte[] response = CallListService(protocol);
            // The capacity comes from the element count in the reply's list head.
            IList<VarStatusList> results = new List<VarStatusList>((int) protocol.ReceivedListHead.NumberOfElements);
            if (response.Length != 0)
            {
                ByteSerializer.DeserializeArray(response, results, destIndex: 0, sourceIndex: ByteSerializer.SizeOf<ListHead>());
            }

            return results;
        }

        /// <summary>
        ///     Azyklischer Service zum Lesen der Variablenwerte einer Definitionsliste
        /// </summary>
        /// <param name="listId">Id der abzufragenden Liste</param>
        /// <returns>
        ///     Byte Array mit den Variablenwerten der Definitionsliste - Achtung: Die Strings sind bereits aufgeteilt nach
        ///     Datenbytes, maximale Länge Länge, Länge String
        ///     Kodierung: kein Datentyp, DINT, REAL, STRING( 0xFF Endkennung im String), TIME
        /// </returns>
        public byte[] GetVarValues(byte listId)
        {
            ProtocolListFrame protocol =
                new ProtocolListFrame(RequestHeader.AskForValues, GetNextBid(), ListTypeDefinition.VAL_VARSTAT_LIST,
                    listId);
            return CallListService(protocol);
        }

        /// <summary>
        ///     Azyklischer Service zum Lesen des aktuellen Status der SPS
        /// </summary>
        /// <returns>SPS-Status</returns>
        public PlcState GetState()
        {
            ProtocolFrame<PlcState> protocol = new ProtocolFrame<PlcState>(RequestHeader.GetState, GetNextBid());
            CallService(protocol);
            if (!IsOk(protocol.ConfirmHeader, nameof(GetState)))
            {
                return new PlcState();
            }

            return protocol.ReceivedStruct;
        }

        public PlcStateExtended GetStateExtended()
        {
            ProtocolFrame<PlcStateExtended> protocol = new ProtocolFrame<PlcStateExtended>(RequestHeader.GetExtState, GetNextBid());
            CallService(protocol);
            if (!IsOk(protocol.ConfirmHeader, nameof(GetStateExtended)))
            {
                return new PlcStateExtended();
            }

            return protocol.ReceivedStruct;
        }
        /// <summary>
        ///     Zyklischer Service um auf den aktuellen ProConOS-Status zuzugreifen
        /// </summary>
        public PlcStateLong GetStateLong(byte bid)
        {
            ProtocolFrame<PlcStateLong> protocol = new ProtocolFrame<PlcStateLong>(RequestHeader.GetLongState, GetNextBid());
            CallService(protocol);
            if (IsOk(protocol.ConfirmHeader, nameof(GetStateLong)))
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(protocol.ReceivedStruct.ToString());
            }

            return protocol.ReceivedStruct;
        }

        /// <summary>
        ///     Azyklischer Service um die Ausführung des Anwenderprogrammes wieder aufzunehmen
        /// </summary>
        public void GeneralReset()
        {
            ProtocolFrame protocol = new ProtocolFrame(RequestHeader.Empty, GetNextBid());
            CallService(protocol);
            IsOk(protocol.ConfirmHeader, nameof(GeneralReset));
        }

        public string GetError()
        {
            ProtocolListFrame protocol =
                new ProtocolListFrame(RequestHeader.GetDefinedVariables, GetNextBid(), (ListTypeDefinition) 0xfe,
                    (byte) 0x01);
            CallListService(protocol);
            if (protocol.ReceivedData.Length == 0)
            {
                return string.Empty;
            }

            // The first four reply bytes form the error code in machine byte order. An empty reply
            // gives an empty string.
            return TransformError.GetErrorString(BitConverter.ToUInt32(protocol.ReceivedData, 0));
        }
        private byte[] CallListService(ProtocolListFrame protocolFrame)
        {
            byte[] returnValue = CallService(protocolFrame);

            if (!IsOk(protocolFrame.ConfirmHeader, nameof(CallListService)) || returnValue.Length == 0)
            {
                return returnValue;
            }

            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                "Get value data: Id: {0} {1} {2} bytes cnt {3}", protocolFrame.ReadListReq.Id,
                protocolFrame.RequestHeader, protocolFrame.ReceivedListHead, returnValue.Length);
            // The controller sets QS_MORE while it holds more list data. Follow-ups reuse the bid
            // of the confirm and are appended in order.
            while ((protocolFrame.ConfirmHeader.arg1 &
                    ConfirmHeader.ConfirmFlags.QS_MORE) ==
                   ConfirmHeader.ConfirmFlags.QS_MORE)
            {
                ProtocolFrame protocolFrame1 = new ProtocolFrame(RequestHeader.GetMoreData,
                    protocolFrame.ConfirmHeader.bid);
                CallService(protocolFrame1);
                // The outer frame's confirm is replaced, so the loop condition and the caller's
                // IsOk see the flags of the latest reply.
                protocolFrame.ConfirmHeader = protocolFrame1.ConfirmHeader;
                if (!IsOk(protocolFrame1.ConfirmHeader, nameof(CallListService),
                    "Cannot receive more data!"))
                {
                    // A failed follow-up discards everything gathered so far, rather than
                    // returning a partial list.
                    return Array.Empty<byte>();
                }

                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                    "Get more  data: Id: {0} {1} bytes cnt {2}", protocolFrame.ReadListReq.Id,
                    protocolFrame1.RequestHeader, protocolFrame1.ReceivedData.Length);
                returnValue = ByteSerializer.ConcatByteArrays(returnValue,
                    protocolFrame1.ReceivedData);
            }

            return returnValue;
        }
        private byte[] CallService(ProtocolFrame protocolFrame)
        {
            lock (sync)
            {
                const int maxTries = 10;
                int tryindex = 0;
                while (true)
                {
                    if (tryindex > 0)
                    {
                        // Each retry takes a fresh bid because Receive compares the reply bid with
                        // the request bid. Reusing the old one could pair a late reply with the
                        // wrong request.
                        protocolFrame.SetNewBid(GetNextBid());
                        Thread.Sleep(500);
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                            "ProConOS Retry Service Call {0}! {1}", protocolFrame.RequestHeader, tryindex);
                    }

                    WriteBuffer(protocolFrame.ToRequestBuffer());
                    ConfirmHeader confirmHeader;
                    byte[] returnValue = Receive(out confirmHeader, protocolFrame.RequestHeader.bid);
                    // A busy reply is resent until tryindex reaches maxTries, so there are at most
                    // 11 sends (the first plus 10 retries) and about 5 s of sleep. After that the
                    // busy confirm is handed back, and IsOk counts it as a failure.
                    if ((confirmHeader.arg1 & ConfirmHeader.ConfirmFlags.QS_BUSY) == 0 || tryindex++ >= maxTries)
                    {
                        protocolFrame.ConfirmHeader = confirmHeader;
                        protocolFrame.ToReceivedData(returnValue);
                        return returnValue;
                    }
                }
            }
        }
        private bool CheckClient()
        {
            lock (sync)
            {
                // On a missing or dropped client, this waits about 5.5 s in total while holding
                // the lock and counts a connection error. Every caller then gets an empty payload.
                if ((client == null) || (binaryReader == null) || !client.Connected)
                {
                    Thread.Sleep(500);
                    HandleException("ProConOS Client is not connected");
                    HandleConnectionError();
                    Thread.Sleep(5000);
                    return false;
                }

                return true;
            }
        }
        private void CheckStatus(object stateInfo)
        {
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("ProConOS GetState timer");
            // The timer reads state only if no service ran since the last tick. Any call advances
            // currentBid, so a changed bid means the link was in use and is simply recorded.
            if (currentBid != timerBid)
            {
                timerBid = currentBid;
                return; // Do nothing, task is processed
            }

            GetState(); // Do need an ACK in all cases!
        }
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                binaryReader?.Dispose();
                client?.Dispose();
                // Nulling the client makes IsConnected report false after disposal.
                client = null;
                reconnectTimer?.Dispose();                
                GC.SuppressFinalize(this);
            }
        }
        private byte GetNextBid()
        {
            // The bid is a byte that wraps and skips 0, so bids run from 1 to 255. On a wrap,
            // GetStateLong takes bid 1 through its own GetNextBid, which bumps currentBid to 2.
            // The caller then gets 2.
            if (++currentBid == 0)
            {
                currentBid = 1;
                GetStateLong(1); // Read state 
            }
            return currentBid;
        }

        private void HandleConnectionError()
        {
            // The event fires on the second call after a reset, because the old value is compared
            // with 1. It fires again when the incremented value reaches 99. Only an all-clear
            // reply in Receive resets the counter. With no subscriber, this throws instead.
            if (fatalErrorCounter++ == 1 ||
                fatalErrorCounter == 99) //KUKAs watch cycles after RunCycle -  ~  46 seconds. -> try a reconnect lead to no watch cycles.
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("ProConOS try ReInit");
                if (ConnectionError == null)
                {
                    throw new InvalidOperationException("ProConOs Connection problem");
                }
                ConnectionError?.Invoke(this, EventArgs.Empty);
            }
        }

        private void HandleException(Exception ex, string str, params object[] args)
        {
            // The inner exception's message, when present, is the key for suppressing repeats.
            string tmp = ex.InnerException == null ? ex.Message : ex.InnerException.Message;
            if (ExceptionMessages.Contains(tmp))
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(str, args);
                return;
            }

            if (ExceptionMessages.Count >= ExceptionMessages.Capacity)
                ExceptionMessages.Clear();
            ExceptionMessages.Add(tmp);
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ex, str, args);
        }

        private void HandleException(string str, params object[] args)
        {
            if (ExceptionMessages.Contains(str))
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(str, args);
                return;
            }

            if (ExceptionMessages.Count >= ExceptionMessages.Capacity)
                ExceptionMessages.Clear();
            ExceptionMessages.Add(str);
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(str, args);
            // Only this overload updates lastError, so GetLastError reflects string-based errors
            // alone.
            lastError = str;
        }
        private bool IsOk(ConfirmHeader confirm, string caller, string message = null)
        {
            // Busy counts as a failure here because CallService has already spent its retries.
            if ((confirm.arg1 & (ConfirmHeader.ConfirmFlags.QS_BUSY | ConfirmHeader.ConfirmFlags.QS_UNKNOWN | ConfirmHeader.ConfirmFlags.QS_ERROR | ConfirmHeader.ConfirmFlags.QS_DENIED)) != 0)
            {
                HandleException(string.IsNullOrWhiteSpace(caller)
                    ? "Protocol error! Cannot receive result! " + message
                    : "Protocol error! Cannot receive result of " + caller + "! " + message);

                return false;
            }

            if ((confirm.arg1 & ConfirmHeader.ConfirmFlags.QS_INFO) != 0)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(string.IsNullOrWhiteSpace(caller)
                    ? $"Protocol info! {confirm.arg2}! {message}"
                    : $"Protocol info from {caller}! {confirm.arg2}! {message}");
                // An info reply carrying ERR_DETECT is treated as a connection fault, not as
                // success.
                if ((confirm.arg2 & ConfirmHeader.ConfirmMessage.QSMLDG_ERR_DETECT) != 0)
                {
                    HandleConnectionError();
                    return false;
                }
            }

            if ((confirm.arg1 & ConfirmHeader.ConfirmFlags.QS_EVENT) != 0)
            {
                // An event flag prompts a long state read, so finished services are acknowledged.
                GetStateLong(currentBid); // Read state of finished services!
            }

            return true;
        }
        private byte[] Receive(out ConfirmHeader confirmHeader, byte requestHeaderBid)
        {
            byte[] commandData = Array.Empty<byte>();
            confirmHeader = new ConfirmHeader { arg1 = ConfirmHeader.ConfirmFlags.QS_ERROR };
            try
            {
                int watchDog = 0;

                if (!CheckClient())
                {
                    return Array.Empty<byte>();
                }

                NetworkStream networkStream = client?.GetStream();
                if (networkStream == null || binaryReader == null)
                {
                    return Array.Empty<byte>();
                }

                // This waits at most 10 polls of 10 ms, roughly 100 ms, for the first bytes. Each
                // poll also rechecks the connection.
                while (CheckClient() && !networkStream.DataAvailable && watchDog++ < 10)
                {
                    Thread.Sleep(10);
                }

                if ((client == null) || (binaryReader == null))
                {
                    return Array.Empty<byte>();
                }

                if (watchDog > 1 && !networkStream.DataAvailable)
                {
                    HandleException("ProConOS no data available!");
                    HandleConnectionError();
                    // Once the error counter reaches 100, the code falls through to a blocking
                    // read, bounded by the 500 ms receive timeout.
                    if (fatalErrorCounter < 100)
                        return Array.Empty<byte>();
                }

                if (binaryReader == null)
                {
                    return Array.Empty<byte>();
                }

                // The header is read into the instance buffer first, and its datalen decides how
                // many payload bytes follow. The two trailing checksum bytes are always consumed,
                // so the next frame starts at a header.
                if (binaryReader.Read(FrameBuffer, 0, FrameBufferLength) == FrameBufferLength)
                {
                    confirmHeader = ByteSerializer.DeserializeMsg<ConfirmHeader>(FrameBuffer);
                    if (confirmHeader.datalen > 0)
                    {
                        commandData = binaryReader.ReadBytes((int) confirmHeader.datalen);
                    }
                    ushort checksum = binaryReader.ReadUInt16();
                }

                // A bid mismatch is logged and counted toward the connection error, and the reply
                // is reported as an error without its data.
                if (requestHeaderBid != confirmHeader.bid)
                {
                    HandleException(new InvalidDataException("ProConOS received data has unexpected BID"),
                        $" {confirmHeader.bid}! Expected {requestHeaderBid}.");
                    HandleConnectionError();
                    confirmHeader.arg1 |= ConfirmHeader.ConfirmFlags.QS_ERROR;
                    return Array.Empty<byte>();
                }

                // A zero low byte means no flags are set. This is the only place the fatal error
                // counter is reset.
                if ((byte) confirmHeader.arg1 == 0)
                {
                    fatalErrorCounter = 0;
                    return commandData;
                }

                if ((confirmHeader.arg1 & ConfirmHeader.ConfirmFlags.QS_ERROR) != 0)
                {
                    HandleException("ProConOS Received error {0}!", confirmHeader.arg2);
                }

                if ((confirmHeader.arg1 & ConfirmHeader.ConfirmFlags.QS_INFO) != 0)
                {
                    HandleException("ProConOS Received information {0}!", confirmHeader.arg2);
                }

                if ((confirmHeader.arg1 & ConfirmHeader.ConfirmFlags.QS_DENIED) != 0)
                {
                    HandleException("ProConOS Access denied!");
                }

                return commandData;
            }
            catch (InvalidDataException exception)
            {
                HandleException(exception, "Protocol error (InvalidDataException: {0})", exception.Message);
                throw;
            }
            catch (TimeoutException exception)
            {
                HandleException(exception, "ProConOS Cannot read all data from network stream in 2000 ms!");
                throw;
            }
            catch (SocketException socketException)
            {
                HandleException(socketException, "ProConOS Cannot read from network stream! {0}",
                    socketException.SocketErrorCode);
                return Array.Empty<byte>();
            }
            catch (IOException iOException)
            {
                HandleException(iOException, "ProConOS Cannot read from network stream!");
                return Array.Empty<byte>();
            }
            catch (Exception exception)
            {
                HandleException(exception, "ProConOS Unexpected error!!! Cannot read from network stream!");
                return Array.Empty<byte>();
            }
        }
        private byte[] WriteBuffer(byte[] buffer)
        {
            try
            {
                if (!CheckClient())
                {
                    return Array.Empty<byte>();
                }

                // The stream is only written when CheckClient passed. Write failures are logged
                // and give an empty array, so the following Receive is what reports the missing
                // reply.
                client?.GetStream().Write(buffer, 0, buffer.Length);
                return buffer;
            }
            catch (IOException ioException)
            {
                if (ioException.InnerException is SocketException socketException)
                {
                    HandleException(ioException, "ProConOS Socket-Exception Cannot write to network stream! {0} {1}",
                        socketException.SocketErrorCode, socketException.ErrorCode);
                    return Array.Empty<byte>();
                }

                HandleException(ioException, "ProConOS IO-Exception Cannot write to network stream!");
                return Array.Empty<byte>();
            }
            catch (Exception exception)
            {
                HandleException(exception, "ProConOS Cannot write to network stream!");
                return Array.Empty<byte>();
            }
        }
    }
}
