// Stand-in for the ProConOS soft PLC beside the robot controller, as 011's Channel talks to it over TCP:
// a loopback server that speaks the wire layout written at the top of 011's Serializer/ByteSerializer.cs
// (read here on its own, without 011's classes) and keeps the PLC's variables in a flat memory that
// variable lists and overwrites address by opAddr.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ProConOsPlc
{
    public sealed class PlcSimulator : IDisposable
    {
        private const byte QsMore = 0x02, QsUnknown = 0x04, QsError = 0x08, QsDenied = 0x10;
        private const byte DefVarStatList = 0x01, ValVarStatList = 0x02, OverwriteList = 0x03, ErrorList = 0xFE;
        private const int ConfirmHeaderLength = 7, StatusRecordLength = 14, OverwriteRecordLength = 16;
        private const uint AreaExceeded = 37; // "Operand not implemented or area exceeded!"

        /// <summary>
        /// Values in this memory change only through Write and the OverwriteList service, so they
        /// stay fixed even while State is 1 (run), unlike a running PLC, whose user program updates
        /// its variables each cycle.
        /// </summary>
        private readonly byte[] memory = new byte[0x10000];
        private readonly ushort maxDataSize;
        private readonly TcpListener listener;
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private readonly Stopwatch running = Stopwatch.StartNew();
        private ushort errorCount;
        private uint lastError;

        /// <summary>
        /// The variables of the simulated PLC project, with the values the PLC starts with.
        /// </summary>
        public static readonly IReadOnlyList<(string Name, string Type, uint Address, byte[] Initial)> Variables = new[]
        {
            ("@GV.PLCMODE_RUN", "BOOL", 0x100u, new byte[] { 1 }),
            ("@GV.nCounter", "DINT", 0x104u, BitConverter.GetBytes(42)),
            ("@GV.rSpeed", "REAL", 0x108u, BitConverter.GetBytes(1.5f)),
            ("@GV.lrPosition", "LREAL", 0x10Cu, BitConverter.GetBytes(-12.25)),
            ("Main.nSetpoint", "DINT", 0x200u, BitConverter.GetBytes(100))
        };

        public PlcSimulator(int port, ushort maxDataSize = 1428)
        {
            this.maxDataSize = maxDataSize;
            foreach (var variable in Variables)
            {
                Write(variable.Address, variable.Initial);
            }

            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
        }

        /// <summary>The port the simulator listens on (the given one, or the one chosen for port 0).</summary>
        public int Port => ((IPEndPoint) listener.LocalEndpoint).Port;

        /// <summary>0 stop, 1 run, 2 halt; service Empty sets run.</summary>
        public ushort State { get; set; } = 1;

        /// <summary>Number of logins served, over all connections.</summary>
        public int Logins { get; private set; }

        public void Start()
        {
            listener.Start();
            new Thread(Accept) { IsBackground = true, Name = "ProConOS PLC" }.Start();
        }

        public void Write(uint address, byte[] value)
        {
            lock (memory)
            {
                Buffer.BlockCopy(value, 0, memory, (int) address, value.Length);
            }
        }

        public byte[] Read(uint address, int length)
        {
            lock (memory)
            {
                return memory.Skip((int) address).Take(length).ToArray();
            }
        }

        public void Dispose()
        {
            listener.Stop();
            lock (clients)
            {
                clients.ForEach(client => client.Dispose());
                clients.Clear();
            }
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    lock (clients)
                    {
                        clients.Add(client);
                    }

                    new Thread(() => Serve(client)) { IsBackground = true, Name = "ProConOS PLC connection" }.Start();
                }
            }
            catch (Exception exception) when (exception is SocketException || exception is ObjectDisposedException || exception is InvalidOperationException)
            {
                // The listener was stopped.
            }
        }

        private void Serve(TcpClient client)
        {
            var session = new Session { DataSize = maxDataSize };
            try
            {
                using (NetworkStream stream = client.GetStream())
                using (var reader = new BinaryReader(stream))
                {
                    while (true)
                    {
                        byte[] header = reader.ReadBytes(4);
                        if (header.Length < 4)
                        {
                            return;
                        }

                        byte[] payload = reader.ReadBytes(BitConverter.ToUInt16(header, 2));
                        ushort checksum = reader.ReadUInt16();
                        byte[] reply;
                        try
                        {
                            reply = checksum == Sum(header.Concat(payload))
                                ? Handle(session, header[0], header[1], payload)
                                : Confirm(header[0], QsError, Array.Empty<byte>());
                        }
                        catch (Exception exception) when (exception is ArgumentException || exception is IndexOutOfRangeException)
                        {
                            // A request too short for its service.
                            reply = Confirm(header[0], QsError, Array.Empty<byte>());
                        }

                        stream.Write(reply, 0, reply.Length);
                    }
                }
            }
            catch (Exception exception) when (exception is IOException || exception is ObjectDisposedException)
            {
                // The client or the simulator closed the connection.
            }
            finally
            {
                client.Dispose();
            }
        }

        private byte[] Handle(Session session, byte bid, byte service, byte[] payload)
        {
            if (service != 0x01 && !session.LoggedIn)
            {
                return Confirm(bid, QsDenied, Array.Empty<byte>());
            }

            switch (service)
            {
                case 0x01: // Login -> PcVersion 4.1.0
                    session.LoggedIn = true;
                    Logins++;
                    return Confirm(bid, 0, new byte[] { 4, 1, 0, 0 });
                case 0x02: // Logout
                    session.LoggedIn = false;
                    return Confirm(bid, 0, Array.Empty<byte>());
                case 0x03: // GetMaxDataSize
                    return Confirm(bid, 0, BitConverter.GetBytes(maxDataSize));
                case 0x04: // SetDataSize: the PLC takes at most its own maximum
                    session.DataSize = Math.Min(BitConverter.ToUInt16(payload, 0), maxDataSize);
                    return Confirm(bid, 0, BitConverter.GetBytes(session.DataSize));
                case 0x05: // GetState
                case 0x06: // GetExtState
                case 0x07: // GetLongState
                    return Confirm(bid, 0, StateRecord(service));
                case 0x10: // DefineVariables
                case 0x11: // ReceiveMoreData
                    return Receive(session, bid, service == 0x10, payload);
                case 0x12: // GetDefinedVariables
                    return DefinedVariables(session, bid, payload[0], payload[1]);
                case 0x13: // AskForValues
                    return payload[0] == ValVarStatList && session.Lists.TryGetValue(payload[1], out byte[][] list)
                        ? Values(session, bid, list)
                        : Confirm(bid, QsError, Array.Empty<byte>());
                case 0x14: // GetMoreData
                    return session.More.Length == 0 ? Confirm(bid, QsUnknown, Array.Empty<byte>()) : Part(session, bid);
                case 0x20: // Empty: resume the user program
                    State = 1;
                    return Confirm(bid, 0, Array.Empty<byte>());
                default:
                    return Confirm(bid, QsUnknown, Array.Empty<byte>());
            }
        }

        private byte[] StateRecord(byte service)
        {
            var record = new List<byte>();
            record.AddRange(BitConverter.GetBytes(State));
            record.AddRange(BitConverter.GetBytes(errorCount));
            if (service >= 0x06)
            {
                record.AddRange(BitConverter.GetBytes(lastError));
                // The simulated resource runs a 10 ms cycle.
                record.AddRange(BitConverter.GetBytes((uint) (running.ElapsedMilliseconds / 10)));
            }

            if (service == 0x07)
            {
                record.AddRange(BitConverter.GetBytes((ushort) 0));
            }

            return record.ToArray();
        }

        /// <summary>
        /// Gathers a list sent in one DefineVariables frame and its ReceiveMoreData frames, and applies it
        /// once all of its DataLength bytes are in.
        /// </summary>
        private byte[] Receive(Session session, byte bid, bool first, byte[] payload)
        {
            byte[] listRequest = payload.Take(6).ToArray();
            if (first)
            {
                session.ListRequest = listRequest;
                session.ListData = new List<byte>();
            }
            else if (session.ListRequest == null || !session.ListRequest.SequenceEqual(listRequest))
            {
                return Confirm(bid, QsError, Array.Empty<byte>());
            }

            session.ListData.AddRange(payload.Skip(6));
            if (session.ListData.Count < BitConverter.ToUInt16(listRequest, 4))
            {
                return Confirm(bid, 0, Array.Empty<byte>());
            }

            byte[] data = session.ListData.ToArray();
            session.ListRequest = null;
            switch (listRequest[0])
            {
                case DefVarStatList:
                    byte[][] records = Enumerable.Range(0, BitConverter.ToUInt16(listRequest, 2))
                        .Select(i => data.Skip(i * StatusRecordLength).Take(StatusRecordLength).ToArray()).ToArray();
                    if (records.Any(record => record.Length < StatusRecordLength ||
                                              !InMemory(BitConverter.ToUInt32(record, 0), BitConverter.ToUInt16(record, 6))))
                    {
                        return Fail(bid, AreaExceeded);
                    }

                    session.Lists[listRequest[1]] = records;
                    return Confirm(bid, 0, Array.Empty<byte>());
                case OverwriteList:
                    uint address = BitConverter.ToUInt32(data, 0) + BitConverter.ToUInt16(data, 8);
                    ushort length = BitConverter.ToUInt16(data, 10);
                    if (data.Length != OverwriteRecordLength + length || !InMemory(address, length))
                    {
                        return Fail(bid, AreaExceeded);
                    }

                    Write(address, data.Skip(OverwriteRecordLength).ToArray());
                    return Confirm(bid, 0, Array.Empty<byte>());
                default:
                    return Confirm(bid, QsUnknown, Array.Empty<byte>());
            }
        }

        private byte[] DefinedVariables(Session session, byte bid, byte type, byte id)
        {
            if (type == ErrorList)
            {
                return Confirm(bid, 0, ListHead(1, 4).Concat(BitConverter.GetBytes(lastError)).ToArray());
            }

            return type == DefVarStatList && session.Lists.TryGetValue(id, out byte[][] list)
                ? Confirm(bid, 0, ListHead(list.Length, list.Length * StatusRecordLength).Concat(list.SelectMany(r => r)).ToArray())
                : Confirm(bid, QsError, Array.Empty<byte>());
        }

        /// <summary>
        /// The list head and the values of the list's variables; what does not fit one confirm is held
        /// back for GetMoreData.
        /// </summary>
        private byte[] Values(Session session, byte bid, byte[][] list)
        {
            byte[] values = list.SelectMany(record => Read(BitConverter.ToUInt32(record, 0), BitConverter.ToUInt16(record, 6))).ToArray();
            session.More = ListHead(list.Length, values.Length).Concat(values).ToArray();
            return Part(session, bid);
        }

        private byte[] Part(Session session, byte bid)
        {
            int length = Math.Min(session.More.Length, session.DataSize - ConfirmHeaderLength);
            byte[] part = session.More.Take(length).ToArray();
            session.More = session.More.Skip(length).ToArray();
            return Confirm(bid, session.More.Length > 0 ? QsMore : (byte) 0, part);
        }

        private byte[] Fail(byte bid, uint error)
        {
            lastError = error;
            errorCount++;
            return Confirm(bid, QsError, Array.Empty<byte>());
        }

        private bool InMemory(uint address, int length)
        {
            return address + (ulong) length <= (ulong) memory.Length;
        }

        private static byte[] ListHead(int numberOfElements, int dataLength)
        {
            return BitConverter.GetBytes((ushort) numberOfElements).Concat(BitConverter.GetBytes((ushort) dataLength)).ToArray();
        }

        private static byte[] Confirm(byte bid, byte flags, byte[] payload)
        {
            byte[] frame = new[] { bid }.Concat(BitConverter.GetBytes((ushort) flags)).Concat(BitConverter.GetBytes((ushort) 0))
                .Concat(BitConverter.GetBytes((ushort) payload.Length)).Concat(payload).ToArray();
            return frame.Concat(BitConverter.GetBytes(Sum(frame))).ToArray();
        }

        private static ushort Sum(IEnumerable<byte> bytes)
        {
            return (ushort) bytes.Sum(b => b);
        }

        private sealed class Session
        {
            public bool LoggedIn;
            public ushort DataSize;
            public readonly Dictionary<byte, byte[][]> Lists = new Dictionary<byte, byte[][]>();
            public byte[] ListRequest;
            public List<byte> ListData;
            public byte[] More = Array.Empty<byte>();
        }
    }
}
